/*
 * Reads and writes acSKPZMX rows by their nSKPZMXID key through DbBase, so each call opens its own
 * connection and reports failure as a negative code.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class acSKPZMXDB : DbBase
	{
		public acSKPZMXDetail GetacSKPZMXInfo(int nSKPZMXID)
		{
			return Get<acSKPZMXDetail>("acSKPZMX", "nSKPZMXID", nSKPZMXID);
		}

		public int InsertRecord(acSKPZMXDetail rDetail)
		{
			return Insert("acSKPZMX", "nSKPZMXID", rDetail);
		}

		public int UpdateRecord(acSKPZMXDetail rDetail)
		{
			return Update("acSKPZMX", "nSKPZMXID", rDetail);
		}

		public int DeleteRecord(int nSKPZMXID)
		{
			return Delete("acSKPZMX", "nSKPZMXID", nSKPZMXID);
		}
	}
}
