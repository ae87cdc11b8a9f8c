/*
 * Keeps prBLD rows by nBLDID through the shared DbBase helpers.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class prBLDDB : DbBase
	{
		public prBLDDetail GetprBLDInfo(int nBLDID)
		{
			return Get<prBLDDetail>("prBLD", "nBLDID", nBLDID);
		}

		public int InsertRecord(prBLDDetail rDetail)
		{
			// Writes every Detail field except nBLDID; the database assigns the key and it is
			// returned.
			return Insert("prBLD", "nBLDID", rDetail);
		}

		public int UpdateRecord(prBLDDetail rDetail)
		{
			return Update("prBLD", "nBLDID", rDetail);
		}

		public int DeleteRecord(int nBLDID)
		{
			return Delete("prBLD", "nBLDID", nBLDID);
		}
	}
}
