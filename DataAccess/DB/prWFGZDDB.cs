/*
 * Wraps the prWFGZD table for prWFGZDDetail records, keyed by nWFGZDID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class prWFGZDDB : DbBase
	{
		public prWFGZDDetail GetprWFGZDInfo(int nWFGZDID)
		{
			// With no matching row, the result is a new prWFGZDDetail whose fields hold their
			// defaults.
			return Get<prWFGZDDetail>("prWFGZD", "nWFGZDID", nWFGZDID);
		}

		public int InsertRecord(prWFGZDDetail rDetail)
		{
			return Insert("prWFGZD", "nWFGZDID", rDetail);
		}

		public int UpdateRecord(prWFGZDDetail rDetail)
		{
			return Update("prWFGZD", "nWFGZDID", rDetail);
		}

		public int DeleteRecord(int nWFGZDID)
		{
			return Delete("prWFGZD", "nWFGZDID", nWFGZDID);
		}
	}
}
