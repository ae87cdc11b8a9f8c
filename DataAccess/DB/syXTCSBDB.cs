/*
 * Keeps syXTCSB rows under nXTCSBID via DbBase.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class syXTCSBDB : DbBase
	{
		public syXTCSBDetail GetsyXTCSBInfo(int nXTCSBID)
		{
			return Get<syXTCSBDetail>("syXTCSB", "nXTCSBID", nXTCSBID);
		}

		public int InsertRecord(syXTCSBDetail rDetail)
		{
			return Insert("syXTCSB", "nXTCSBID", rDetail);
		}

		public int UpdateRecord(syXTCSBDetail rDetail)
		{
			return Update("syXTCSB", "nXTCSBID", rDetail);
		}

		public int DeleteRecord(int nXTCSBID)
		{
			// Returns 0 when exactly one row is deleted, and -10003 when no row, or several, carry
			// the key.
			return Delete("syXTCSB", "nXTCSBID", nXTCSBID);
		}
	}
}
