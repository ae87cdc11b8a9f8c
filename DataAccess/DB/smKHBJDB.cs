/*
 * Moves smKHBJDetail records in and out of smKHBJ, keyed by nCPBJID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Customer quotations (smKHBJ) as WebTools edits them (smKHBJfrm01).</summary>
	public class smKHBJDB : DbBase
	{
		public smKHBJDetail GetsmKHBJInfo(int nCPBJID)
		{
			return Get<smKHBJDetail>("smKHBJ", "nCPBJID", nCPBJID);
		}

		public int InsertRecord(smKHBJDetail rDetail)
		{
			return Insert("smKHBJ", "nCPBJID", rDetail);
		}

		public int UpdateRecord(smKHBJDetail rDetail)
		{
			// Writes all fields except nCPBJID to the row with that key; returns 0 when one row
			// changes, else -10004.
			return Update("smKHBJ", "nCPBJID", rDetail);
		}

		public int DeleteRecord(int nCPBJID)
		{
			return Delete("smKHBJ", "nCPBJID", nCPBJID);
		}
	}
}
