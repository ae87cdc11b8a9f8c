/*
 * Persists prWFTHD rows through DbBase, keyed by nWFTHDID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class prWFTHDDB : DbBase
	{
		public prWFTHDDetail GetprWFTHDInfo(int nWFTHDID)
		{
			return Get<prWFTHDDetail>("prWFTHD", "nWFTHDID", nWFTHDID);
		}

		public int InsertRecord(prWFTHDDetail rDetail)
		{
			// Sends every field except nWFTHDID, then returns the key the insert produced, or
			// -10005 if the row is refused.
			return Insert("prWFTHD", "nWFTHDID", rDetail);
		}

		public int UpdateRecord(prWFTHDDetail rDetail)
		{
			return Update("prWFTHD", "nWFTHDID", rDetail);
		}

		public int DeleteRecord(int nWFTHDID)
		{
			return Delete("prWFTHD", "nWFTHDID", nWFTHDID);
		}
	}
}
