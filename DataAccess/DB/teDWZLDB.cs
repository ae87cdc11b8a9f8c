/*
 * Reads and writes teDWZL rows keyed by nDWZLID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teDWZLDB : DbBase
	{
		public teDWZLDetail GetteDWZLInfo(int nDWZLID)
		{
			return Get<teDWZLDetail>("teDWZL", "nDWZLID", nDWZLID);
		}

		public int InsertRecord(teDWZLDetail rDetail)
		{
			// Returns the new key, or -10005 if the database rejects the row.
			return Insert("teDWZL", "nDWZLID", rDetail);
		}

		public int UpdateRecord(teDWZLDetail rDetail)
		{
			return Update("teDWZL", "nDWZLID", rDetail);
		}

		public int DeleteRecord(int nDWZLID)
		{
			return Delete("teDWZL", "nDWZLID", nDWZLID);
		}
	}
}
