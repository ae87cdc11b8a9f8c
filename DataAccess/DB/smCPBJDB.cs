/*
 * Passes smCPBJDetail records to and from smCPBJ by nCPBJID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Product quotations (smCPBJ) as WebTools edits them (ProductQuotationEditPage).</summary>
	public class smCPBJDB : DbBase
	{
		public smCPBJDetail GetsmCPBJInfo(int nCPBJID)
		{
			return Get<smCPBJDetail>("smCPBJ", "nCPBJID", nCPBJID);
		}

		public int InsertRecord(smCPBJDetail rDetail)
		{
			// Returns the database-assigned key, or -10005 when the row is refused, so check for a
			// negative result first.
			return Insert("smCPBJ", "nCPBJID", rDetail);
		}

		public int UpdateRecord(smCPBJDetail rDetail)
		{
			return Update("smCPBJ", "nCPBJID", rDetail);
		}

		public int DeleteRecord(int nCPBJID)
		{
			return Delete("smCPBJ", "nCPBJID", nCPBJID);
		}
	}
}
