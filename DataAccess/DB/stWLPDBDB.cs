/*
 * Wraps stWLPDB rows keyed by nPDBID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class stWLPDBDB : DbBase
	{
		public stWLPDBDetail GetstWLPDBInfo(int nPDBID)
		{
			return Get<stWLPDBDetail>("stWLPDB", "nPDBID", nPDBID);
		}

		public int InsertRecord(stWLPDBDetail rDetail)
		{
			return Insert("stWLPDB", "nPDBID", rDetail);
		}

		public int UpdateRecord(stWLPDBDetail rDetail)
		{
			// The key column is found from nPDBID, as it stands or without its lower-case prefix,
			// before the update runs.
			return Update("stWLPDB", "nPDBID", rDetail);
		}

		public int DeleteRecord(int nPDBID)
		{
			return Delete("stWLPDB", "nPDBID", nPDBID);
		}
	}
}
