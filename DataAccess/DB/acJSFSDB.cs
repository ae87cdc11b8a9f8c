/*
 * Reads, inserts, updates and deletes single acJSFS rows by the nJSFSID key. Each method returns
 * the result of the matching DbBase helper unchanged.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class acJSFSDB : DbBase
	{
		public acJSFSDetail GetacJSFSInfo(int nJSFSID)
		{
			return Get<acJSFSDetail>("acJSFS", "nJSFSID", nJSFSID);
		}

		public int InsertRecord(acJSFSDetail rDetail)
		{
			return Insert("acJSFS", "nJSFSID", rDetail);
		}

		public int UpdateRecord(acJSFSDetail rDetail)
		{
			return Update("acJSFS", "nJSFSID", rDetail);
		}

		public int DeleteRecord(int nJSFSID)
		{
			return Delete("acJSFS", "nJSFSID", nJSFSID);
		}
	}
}
