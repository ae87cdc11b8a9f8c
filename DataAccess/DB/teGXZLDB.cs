/*
 * Keeps teGXZL rows by nGXZLID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teGXZLDB : DbBase
	{
		public teGXZLDetail GetteGXZLInfo(int nGXZLID)
		{
			// A key that matches no row gives a fresh teGXZLDetail with default fields, not null.
			return Get<teGXZLDetail>("teGXZL", "nGXZLID", nGXZLID);
		}

		public int InsertRecord(teGXZLDetail rDetail)
		{
			return Insert("teGXZL", "nGXZLID", rDetail);
		}

		public int UpdateRecord(teGXZLDetail rDetail)
		{
			return Update("teGXZL", "nGXZLID", rDetail);
		}

		public int DeleteRecord(int nGXZLID)
		{
			return Delete("teGXZL", "nGXZLID", nGXZLID);
		}
	}
}
