/*
 * Handles prSCRB rows by nSCRBID; each Detail field reaches the column of its own name, or else
 * the name without its lower-case prefix.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class prSCRBDB : DbBase
	{
		public prSCRBDetail GetprSCRBInfo(int nSCRBID)
		{
			return Get<prSCRBDetail>("prSCRB", "nSCRBID", nSCRBID);
		}

		public int InsertRecord(prSCRBDetail rDetail)
		{
			return Insert("prSCRB", "nSCRBID", rDetail);
		}

		public int UpdateRecord(prSCRBDetail rDetail)
		{
			return Update("prSCRB", "nSCRBID", rDetail);
		}

		public int DeleteRecord(int nSCRBID)
		{
			return Delete("prSCRB", "nSCRBID", nSCRBID);
		}
	}
}
