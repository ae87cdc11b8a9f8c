/*
 * Loads and saves stHCDA rows by nHCDAID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class stHCDADB : DbBase
	{
		public stHCDADetail GetstHCDAInfo(int nHCDAID)
		{
			// Reads the first row whose nHCDAID column equals the key, or returns a new Detail if
			// none matches.
			return Get<stHCDADetail>("stHCDA", "nHCDAID", nHCDAID);
		}

		public int InsertRecord(stHCDADetail rDetail)
		{
			return Insert("stHCDA", "nHCDAID", rDetail);
		}

		public int UpdateRecord(stHCDADetail rDetail)
		{
			return Update("stHCDA", "nHCDAID", rDetail);
		}

		public int DeleteRecord(int nHCDAID)
		{
			return Delete("stHCDA", "nHCDAID", nHCDAID);
		}
	}
}
