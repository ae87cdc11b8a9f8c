/*
 * Single-row read, insert, update and delete of acFKPZ keyed by nFKPZID. Each method forwards the
 * table name and key name to the DbBase helper.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class acFKPZDB : DbBase
	{
		public acFKPZDetail GetacFKPZInfo(int nFKPZID)
		{
			return Get<acFKPZDetail>("acFKPZ", "nFKPZID", nFKPZID);
		}

		public int InsertRecord(acFKPZDetail rDetail)
		{
			return Insert("acFKPZ", "nFKPZID", rDetail);
		}

		public int UpdateRecord(acFKPZDetail rDetail)
		{
			return Update("acFKPZ", "nFKPZID", rDetail);
		}

		public int DeleteRecord(int nFKPZID)
		{
			return Delete("acFKPZ", "nFKPZID", nFKPZID);
		}
	}
}
