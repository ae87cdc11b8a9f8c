/*
 * Holds stCPJC rows under nCPJCID, with DbBase building each statement from the Detail's public
 * fields.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class stCPJCDB : DbBase
	{
		public stCPJCDetail GetstCPJCInfo(int nCPJCID)
		{
			return Get<stCPJCDetail>("stCPJC", "nCPJCID", nCPJCID);
		}

		public int InsertRecord(stCPJCDetail rDetail)
		{
			return Insert("stCPJC", "nCPJCID", rDetail);
		}

		public int UpdateRecord(stCPJCDetail rDetail)
		{
			return Update("stCPJC", "nCPJCID", rDetail);
		}

		public int DeleteRecord(int nCPJCID)
		{
			// Returns 0 on success and -10003 otherwise.
			return Delete("stCPJC", "nCPJCID", nCPJCID);
		}
	}
}
