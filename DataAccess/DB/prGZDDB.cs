using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Work orders (prGZD) as WebTools reaches them (JobOrderPage); the pages' direct calls use WorkOrderDb.</summary>
	public class prGZDDB : DbBase
	{
		public prGZDDetail GetprGZDInfo(int nGZDID)
		{
			return Get<prGZDDetail>("prGZD", "nGZDID", nGZDID);
		}

		public int InsertRecord(prGZDDetail rDetail)
		{
			return Insert("prGZD", "nGZDID", rDetail);
		}

		public int UpdateRecord(prGZDDetail rDetail)
		{
			return Update("prGZD", "nGZDID", rDetail);
		}

		public int DeleteRecord(int nGZDID)
		{
			return Delete("prGZD", "nGZDID", nGZDID);
		}
	}
}
