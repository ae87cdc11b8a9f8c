using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Allocations of sales orders to one another (smXXDDFPB).</summary>
	public class AllocationDatabase : DbBase
	{
		public int InsertRecord(AllocationDetail rDetail)
		{
			return Insert("smXXDDFPB", "nXXDDFPBID", rDetail);
		}
	}
}
