/*
 * Reads and saves teWLLB rows keyed by nWLLBID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teWLLBDB : DbBase
	{
		public teWLLBDetail GetteWLLBInfo(int nWLLBID)
		{
			return Get<teWLLBDetail>("teWLLB", "nWLLBID", nWLLBID);
		}

		public int InsertRecord(teWLLBDetail rDetail)
		{
			return Insert("teWLLB", "nWLLBID", rDetail);
		}

		public int UpdateRecord(teWLLBDetail rDetail)
		{
			// Updates all non-key columns of that row; returns -10004 unless exactly one row
			// changes.
			return Update("teWLLB", "nWLLBID", rDetail);
		}

		public int DeleteRecord(int nWLLBID)
		{
			return Delete("teWLLB", "nWLLBID", nWLLBID);
		}
	}
}
