/*
 * Reads one sales order row of smXSDD by its nXSDDID key.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Sales orders (smXSDD).</summary>
	public class SalesOrderDataAccess : DbBase
	{
		public smXSDDDetail GetsmXSDDInfo(int nXSDDID)
		{
			return Get<smXSDDDetail>("smXSDD", "nXSDDID", nXSDDID);
		}
	}
}
