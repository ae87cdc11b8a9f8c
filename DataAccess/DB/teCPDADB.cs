/*
 * Wraps teCPDA rows keyed by nCPDAID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teCPDADB : DbBase
	{
		public teCPDADetail GetteCPDAInfo(int nCPDAID)
		{
			// Returns the matching row, or a new teCPDADetail with default fields when nothing
			// matches.
			return Get<teCPDADetail>("teCPDA", "nCPDAID", nCPDAID);
		}

		public int InsertRecord(teCPDADetail rDetail)
		{
			return Insert("teCPDA", "nCPDAID", rDetail);
		}

		public int UpdateRecord(teCPDADetail rDetail)
		{
			return Update("teCPDA", "nCPDAID", rDetail);
		}

		public int DeleteRecord(int nCPDAID)
		{
			return Delete("teCPDA", "nCPDAID", nCPDAID);
		}
	}
}
