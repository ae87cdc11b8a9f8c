/*
 * Single-row access to acDCPZMX keyed by nDCPZMXID. Each method hands the table name, the key
 * column and the detail or key value to the DbBase helper of the same action.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class acDCPZMXDB : DbBase
	{
		public acDCPZMXDetail GetacDCPZMXInfo(int nDCPZMXID)
		{
			return Get<acDCPZMXDetail>("acDCPZMX", "nDCPZMXID", nDCPZMXID);
		}

		public int InsertRecord(acDCPZMXDetail rDetail)
		{
			return Insert("acDCPZMX", "nDCPZMXID", rDetail);
		}

		public int UpdateRecord(acDCPZMXDetail rDetail)
		{
			return Update("acDCPZMX", "nDCPZMXID", rDetail);
		}

		public int DeleteRecord(int nDCPZMXID)
		{
			return Delete("acDCPZMX", "nDCPZMXID", nDCPZMXID);
		}
	}
}
