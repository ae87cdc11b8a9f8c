/*
 * Keeps puCGYDA rows keyed by nCGYID, with failures turned into negative codes by DbBase.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class puCGYDADB : DbBase
	{
		public puCGYDADetail GetpuCGYDAInfo(int nCGYID)
		{
			return Get<puCGYDADetail>("puCGYDA", "nCGYID", nCGYID);
		}

		public int InsertRecord(puCGYDADetail rDetail)
		{
			return Insert("puCGYDA", "nCGYID", rDetail);
		}

		public int UpdateRecord(puCGYDADetail rDetail)
		{
			// Overwrites every non-key column with the Detail's values.
			return Update("puCGYDA", "nCGYID", rDetail);
		}

		public int DeleteRecord(int nCGYID)
		{
			return Delete("puCGYDA", "nCGYID", nCGYID);
		}
	}
}
