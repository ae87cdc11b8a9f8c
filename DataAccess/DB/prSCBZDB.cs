/*
 * Stores and fetches prSCBZ rows through DbBase, keyed by nSCBZID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class prSCBZDB : DbBase
	{
		public prSCBZDetail GetprSCBZInfo(int nSCBZID)
		{
			return Get<prSCBZDetail>("prSCBZ", "nSCBZID", nSCBZID);
		}

		public int InsertRecord(prSCBZDetail rDetail)
		{
			return Insert("prSCBZ", "nSCBZID", rDetail);
		}

		public int UpdateRecord(prSCBZDetail rDetail)
		{
			return Update("prSCBZ", "nSCBZID", rDetail);
		}

		public int DeleteRecord(int nSCBZID)
		{
			// Yields 0 when one row is removed and -10003 when the key matches none.
			return Delete("prSCBZ", "nSCBZID", nSCBZID);
		}
	}
}
