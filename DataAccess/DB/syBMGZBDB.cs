/*
 * Reads and writes syBMGZB rows by nBMGZBID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class syBMGZBDB : DbBase
	{
		public syBMGZBDetail GetsyBMGZBInfo(int nBMGZBID)
		{
			// An absent key gives a new syBMGZBDetail with default fields instead of null.
			return Get<syBMGZBDetail>("syBMGZB", "nBMGZBID", nBMGZBID);
		}

		public int InsertRecord(syBMGZBDetail rDetail)
		{
			return Insert("syBMGZB", "nBMGZBID", rDetail);
		}

		public int UpdateRecord(syBMGZBDetail rDetail)
		{
			// Returns 0 when exactly one row changes, -10004 otherwise.
			return Update("syBMGZB", "nBMGZBID", rDetail);
		}

		public int DeleteRecord(int nBMGZBID)
		{
			return Delete("syBMGZB", "nBMGZBID", nBMGZBID);
		}
	}
}
