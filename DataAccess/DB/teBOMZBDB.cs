/*
 * Keeps teBOMZB rows, keyed by the nBOMZDID field and its column.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teBOMZBDB : DbBase
	{
		public teBOMZBDetail GetteBOMZBInfo(int nBOMZDID)
		{
			return Get<teBOMZBDetail>("teBOMZB", "nBOMZDID", nBOMZDID);
		}

		public int InsertRecord(teBOMZBDetail rDetail)
		{
			// nBOMZDID is left out of the insert, and the value the database gives it is returned.
			return Insert("teBOMZB", "nBOMZDID", rDetail);
		}

		public int UpdateRecord(teBOMZBDetail rDetail)
		{
			return Update("teBOMZB", "nBOMZDID", rDetail);
		}

		public int DeleteRecord(int nBOMZDID)
		{
			return Delete("teBOMZB", "nBOMZDID", nBOMZDID);
		}
	}
}
