/*
 * Wraps teYLDA rows under nYLDAID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teYLDADB : DbBase
	{
		public teYLDADetail GetteYLDAInfo(int nYLDAID)
		{
			return Get<teYLDADetail>("teYLDA", "nYLDAID", nYLDAID);
		}

		public int InsertRecord(teYLDADetail rDetail)
		{
			// Omits nYLDAID from the insert and returns the value the database gives it, or -10005
			// on refusal.
			return Insert("teYLDA", "nYLDAID", rDetail);
		}

		public int UpdateRecord(teYLDADetail rDetail)
		{
			return Update("teYLDA", "nYLDAID", rDetail);
		}

		public int DeleteRecord(int nYLDAID)
		{
			return Delete("teYLDA", "nYLDAID", nYLDAID);
		}
	}
}
