/*
 * Single-row read, insert, update and delete of acBZ keyed by nBZID. Each method forwards the
 * table name and key name to the DbBase helper.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class acBZDB : DbBase
	{
		public acBZDetail GetacBZInfo(int nBZID)
		{
			return Get<acBZDetail>("acBZ", "nBZID", nBZID);
		}

		public int InsertRecord(acBZDetail rDetail)
		{
			return Insert("acBZ", "nBZID", rDetail);
		}

		public int UpdateRecord(acBZDetail rDetail)
		{
			return Update("acBZ", "nBZID", rDetail);
		}

		public int DeleteRecord(int nBZID)
		{
			return Delete("acBZ", "nBZID", nBZID);
		}
	}
}
