/*
 * Reads, inserts, updates and deletes single acFKFS rows by the nFKFSID key. Each method returns
 * the result of the matching DbBase helper unchanged.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class acFKFSDB : DbBase
	{
		public acFKFSDetail GetacFKFSInfo(int nFKFSID)
		{
			return Get<acFKFSDetail>("acFKFS", "nFKFSID", nFKFSID);
		}

		public int InsertRecord(acFKFSDetail rDetail)
		{
			return Insert("acFKFS", "nFKFSID", rDetail);
		}

		public int UpdateRecord(acFKFSDetail rDetail)
		{
			return Update("acFKFS", "nFKFSID", rDetail);
		}

		public int DeleteRecord(int nFKFSID)
		{
			return Delete("acFKFS", "nFKFSID", nFKFSID);
		}
	}
}
