/*
 * Reads, inserts, updates and deletes single BOM item rows of teBOMLJ by nBOMLJID through the
 * DbBase helpers. The items that BomHeaderDatabase.CopyBOM copies are written by its own SQL, not
 * through this class.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>The items of a BOM (teBOMLJ).</summary>
	public class BomItemDatabase : DbBase
	{
		public teBOMLJDetail GetteBOMLJInfo(int nBOMLJID)
		{
			return Get<teBOMLJDetail>("teBOMLJ", "nBOMLJID", nBOMLJID);
		}

		public int InsertRecord(teBOMLJDetail rDetail)
		{
			return Insert("teBOMLJ", "nBOMLJID", rDetail);
		}

		public int UpdateRecord(teBOMLJDetail rDetail)
		{
			return Update("teBOMLJ", "nBOMLJID", rDetail);
		}

		public int DeleteRecord(int nBOMLJID)
		{
			return Delete("teBOMLJ", "nBOMLJID", nBOMLJID);
		}
	}
}
