/*
 * Keeps stSHDCC rows, keyed by nSHDCCID, through DbBase.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class stSHDCCDB : DbBase
	{
		public stSHDCCDetail GetstSHDCCInfo(int nSHDCCID)
		{
			return Get<stSHDCCDetail>("stSHDCC", "nSHDCCID", nSHDCCID);
		}

		public int InsertRecord(stSHDCCDetail rDetail)
		{
			// A PostgresException from the insert becomes -10005; otherwise the new nSHDCCID comes
			// back.
			return Insert("stSHDCC", "nSHDCCID", rDetail);
		}

		public int UpdateRecord(stSHDCCDetail rDetail)
		{
			return Update("stSHDCC", "nSHDCCID", rDetail);
		}

		public int DeleteRecord(int nSHDCCID)
		{
			return Delete("stSHDCC", "nSHDCCID", nSHDCCID);
		}
	}
}
