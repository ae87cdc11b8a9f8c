/*
 * Gives stYCLHS rows as stYCLHSDetail, keyed by nYCLHSID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class stYCLHSDB : DbBase
	{
		public stYCLHSDetail GetstYCLHSInfo(int nYCLHSID)
		{
			return Get<stYCLHSDetail>("stYCLHS", "nYCLHSID", nYCLHSID);
		}

		public int InsertRecord(stYCLHSDetail rDetail)
		{
			return Insert("stYCLHS", "nYCLHSID", rDetail);
		}

		public int UpdateRecord(stYCLHSDetail rDetail)
		{
			return Update("stYCLHS", "nYCLHSID", rDetail);
		}

		public int DeleteRecord(int nYCLHSID)
		{
			// Deletes by key; 0 means one row went, -10003 means none or more than one.
			return Delete("stYCLHS", "nYCLHSID", nYCLHSID);
		}
	}
}
