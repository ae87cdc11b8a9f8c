/*
 * Reads, adds and removes sales invoice rows of smXSFP by nXSFPID through the DbBase helpers.
 * Invoices are not updated through this class.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Sales invoices (smXSFP).</summary>
	public class SalesInvoiceDB : DbBase
	{
		public smXSFPDetail GetsmXSFPInfo(int nXSFPID)
		{
			return Get<smXSFPDetail>("smXSFP", "nXSFPID", nXSFPID);
		}

		public int InsertRecord(smXSFPDetail rDetail)
		{
			return Insert("smXSFP", "nXSFPID", rDetail);
		}

		public int DeleteRecord(int nXSFPID)
		{
			return Delete("smXSFP", "nXSFPID", nXSFPID);
		}
	}
}
