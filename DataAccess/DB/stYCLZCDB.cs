/*
 * Persists stYCLZC rows keyed by nYCLZCID, with each call opening its own connection.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class stYCLZCDB : DbBase
	{
		public stYCLZCDetail GetstYCLZCInfo(int nYCLZCID)
		{
			return Get<stYCLZCDetail>("stYCLZC", "nYCLZCID", nYCLZCID);
		}

		public int InsertRecord(stYCLZCDetail rDetail)
		{
			// The database assigns the key; a refused row gives -10005.
			return Insert("stYCLZC", "nYCLZCID", rDetail);
		}

		public int UpdateRecord(stYCLZCDetail rDetail)
		{
			return Update("stYCLZC", "nYCLZCID", rDetail);
		}

		public int DeleteRecord(int nYCLZCID)
		{
			return Delete("stYCLZC", "nYCLZCID", nYCLZCID);
		}
	}
}
