/*
 * Gives prMPS rows to callers as prMPSDetail objects, keyed by nMPSID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class prMPSDB : DbBase
	{
		public prMPSDetail GetprMPSInfo(int nMPSID)
		{
			return Get<prMPSDetail>("prMPS", "nMPSID", nMPSID);
		}

		public int InsertRecord(prMPSDetail rDetail)
		{
			return Insert("prMPS", "nMPSID", rDetail);
		}

		public int UpdateRecord(prMPSDetail rDetail)
		{
			// Returns 0 only when exactly one row changes, otherwise -10004.
			return Update("prMPS", "nMPSID", rDetail);
		}

		public int DeleteRecord(int nMPSID)
		{
			return Delete("prMPS", "nMPSID", nMPSID);
		}
	}
}
