/*
 * Wraps syWLJYB for syWLJYBDetail records keyed by nWLJYBID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class syWLJYBDB : DbBase
	{
		public syWLJYBDetail GetsyWLJYBInfo(int nWLJYBID)
		{
			return Get<syWLJYBDetail>("syWLJYB", "nWLJYBID", nWLJYBID);
		}

		public int InsertRecord(syWLJYBDetail rDetail)
		{
			// Writes every field except nWLJYBID and returns the generated key, or -10005 when the
			// row is refused.
			return Insert("syWLJYB", "nWLJYBID", rDetail);
		}

		public int UpdateRecord(syWLJYBDetail rDetail)
		{
			return Update("syWLJYB", "nWLJYBID", rDetail);
		}

		public int DeleteRecord(int nWLJYBID)
		{
			return Delete("syWLJYB", "nWLJYBID", nWLJYBID);
		}
	}
}
