/*
 * Holds teGCZL rows by nGCZLID through DbBase, with one connection per call.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teGCZLDB : DbBase
	{
		public teGCZLDetail GetteGCZLInfo(int nGCZLID)
		{
			return Get<teGCZLDetail>("teGCZL", "nGCZLID", nGCZLID);
		}

		public int InsertRecord(teGCZLDetail rDetail)
		{
			return Insert("teGCZL", "nGCZLID", rDetail);
		}

		public int UpdateRecord(teGCZLDetail rDetail)
		{
			return Update("teGCZL", "nGCZLID", rDetail);
		}

		public int DeleteRecord(int nGCZLID)
		{
			// Returns 0 when one row is removed, and -10003 when the key matches no row.
			return Delete("teGCZL", "nGCZLID", nGCZLID);
		}
	}
}
