/*
 * Adds and removes receivable rows of paYSZK by nYSZKID; this class offers no read or update.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Receivables (paYSZK).</summary>
	public class ReceivableDatabase : DbBase
	{
		public int InsertRecord(paYSZKDetail rDetail)
		{
			return Insert("paYSZK", "nYSZKID", rDetail);
		}

		public int DeleteRecord(int nYSZKID)
		{
			return Delete("paYSZK", "nYSZKID", nYSZKID);
		}
	}
}
