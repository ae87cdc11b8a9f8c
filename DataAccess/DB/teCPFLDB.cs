/*
 * Stores and reads teCPFL rows by nCPFLID through DbBase.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teCPFLDB : DbBase
	{
		public teCPFLDetail GetteCPFLInfo(int nCPFLID)
		{
			return Get<teCPFLDetail>("teCPFL", "nCPFLID", nCPFLID);
		}

		public int InsertRecord(teCPFLDetail rDetail)
		{
			return Insert("teCPFL", "nCPFLID", rDetail);
		}

		public int UpdateRecord(teCPFLDetail rDetail)
		{
			// Rewrites the non-key columns; returns 0 when one row changes, otherwise -10004.
			return Update("teCPFL", "nCPFLID", rDetail);
		}

		public int DeleteRecord(int nCPFLID)
		{
			return Delete("teCPFL", "nCPFLID", nCPFLID);
		}
	}
}
