/*
 * Single-row access to acFKPZMX keyed by nFKPZMXID. Each method hands the table name, the key
 * column and the detail or key value to the DbBase helper of the same action.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class acFKPZMXDB : DbBase
	{
		public acFKPZMXDetail GetacFKPZMXInfo(int nFKPZMXID)
		{
			return Get<acFKPZMXDetail>("acFKPZMX", "nFKPZMXID", nFKPZMXID);
		}

		public int InsertRecord(acFKPZMXDetail rDetail)
		{
			return Insert("acFKPZMX", "nFKPZMXID", rDetail);
		}

		public int UpdateRecord(acFKPZMXDetail rDetail)
		{
			return Update("acFKPZMX", "nFKPZMXID", rDetail);
		}

		public int DeleteRecord(int nFKPZMXID)
		{
			return Delete("acFKPZMX", "nFKPZMXID", nFKPZMXID);
		}
	}
}
