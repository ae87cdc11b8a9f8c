/*
 * Reads and saves prWFBLD rows keyed by nWFBLDID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class prWFBLDDB : DbBase
	{
		public prWFBLDDetail GetprWFBLDInfo(int nWFBLDID)
		{
			return Get<prWFBLDDetail>("prWFBLD", "nWFBLDID", nWFBLDID);
		}

		public int InsertRecord(prWFBLDDetail rDetail)
		{
			// A database refusal, such as a broken constraint, comes back as -10005 instead of an
			// exception.
			return Insert("prWFBLD", "nWFBLDID", rDetail);
		}

		public int UpdateRecord(prWFBLDDetail rDetail)
		{
			return Update("prWFBLD", "nWFBLDID", rDetail);
		}

		public int DeleteRecord(int nWFBLDID)
		{
			return Delete("prWFBLD", "nWFBLDID", nWFBLDID);
		}
	}
}
