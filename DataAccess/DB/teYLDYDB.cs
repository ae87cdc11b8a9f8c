/*
 * Loads and stores teYLDY rows by nYLDYID through DbBase.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teYLDYDB : DbBase
	{
		public teYLDYDetail GetteYLDYInfo(int nYLDYID)
		{
			return Get<teYLDYDetail>("teYLDY", "nYLDYID", nYLDYID);
		}

		public int InsertRecord(teYLDYDetail rDetail)
		{
			return Insert("teYLDY", "nYLDYID", rDetail);
		}

		public int UpdateRecord(teYLDYDetail rDetail)
		{
			return Update("teYLDY", "nYLDYID", rDetail);
		}

		public int DeleteRecord(int nYLDYID)
		{
			// Yields 0 when one row is deleted and -10003 otherwise.
			return Delete("teYLDY", "nYLDYID", nYLDYID);
		}
	}
}
