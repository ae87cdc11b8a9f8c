/*
 * Wraps smSHD rows keyed by nSHDID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class smSHDDB : DbBase
	{
		public smSHDDetail GetsmSHDInfo(int nSHDID)
		{
			return Get<smSHDDetail>("smSHD", "nSHDID", nSHDID);
		}

		public int InsertRecord(smSHDDetail rDetail)
		{
			// Omits nSHDID from the insert so the database assigns it, then returns that key.
			return Insert("smSHD", "nSHDID", rDetail);
		}

		public int UpdateRecord(smSHDDetail rDetail)
		{
			return Update("smSHD", "nSHDID", rDetail);
		}

		public int DeleteRecord(int nSHDID)
		{
			return Delete("smSHD", "nSHDID", nSHDID);
		}
	}
}
