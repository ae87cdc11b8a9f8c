using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Sales invoices (smXSFP) as WebTools reaches them by the table's name; the typed code calls them SalesInvoiceDB.</summary>
	public class smXSFPDB : DbBase
	{
		public smXSFPDetail GetsmXSFPInfo(int nXSFPID)
		{
			return Get<smXSFPDetail>("smXSFP", "nXSFPID", nXSFPID);
		}

		public int InsertRecord(smXSFPDetail rDetail)
		{
			return Insert("smXSFP", "nXSFPID", rDetail);
		}

		public int UpdateRecord(smXSFPDetail rDetail)
		{
			return Update("smXSFP", "nXSFPID", rDetail);
		}

		public int DeleteRecord(int nXSFPID)
		{
			return Delete("smXSFP", "nXSFPID", nXSFPID);
		}
	}
}
