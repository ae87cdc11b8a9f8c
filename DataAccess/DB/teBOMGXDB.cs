/*
 * Loads and saves teBOMGX rows by nBOMGXID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teBOMGXDB : DbBase
	{
		public teBOMGXDetail GetteBOMGXInfo(int nBOMGXID)
		{
			return Get<teBOMGXDetail>("teBOMGX", "nBOMGXID", nBOMGXID);
		}

		public int InsertRecord(teBOMGXDetail rDetail)
		{
			return Insert("teBOMGX", "nBOMGXID", rDetail);
		}

		public int UpdateRecord(teBOMGXDetail rDetail)
		{
			// The key name has to equal the Detail's field name, because the update reads the key
			// value through it.
			return Update("teBOMGX", "nBOMGXID", rDetail);
		}

		public int DeleteRecord(int nBOMGXID)
		{
			return Delete("teBOMGX", "nBOMGXID", nBOMGXID);
		}
	}
}
