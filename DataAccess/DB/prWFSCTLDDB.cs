/*
 * Wraps prWFSCTLD for prWFSCTLDDetail records keyed by nWFSCTLDID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class prWFSCTLDDB : DbBase
	{
		public prWFSCTLDDetail GetprWFSCTLDInfo(int nWFSCTLDID)
		{
			return Get<prWFSCTLDDetail>("prWFSCTLD", "nWFSCTLDID", nWFSCTLDID);
		}

		public int InsertRecord(prWFSCTLDDetail rDetail)
		{
			return Insert("prWFSCTLD", "nWFSCTLDID", rDetail);
		}

		public int UpdateRecord(prWFSCTLDDetail rDetail)
		{
			// The string nWFSCTLDID must match the Detail's key field name exactly, because the
			// update reads the key value through that field.
			return Update("prWFSCTLD", "nWFSCTLDID", rDetail);
		}

		public int DeleteRecord(int nWFSCTLDID)
		{
			return Delete("prWFSCTLD", "nWFSCTLDID", nWFSCTLDID);
		}
	}
}
