/*
 * Work order rows of prGZD: read by the nGZDID key or by the sGZDBH document number through Find,
 * and inserted through the DbBase helper.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Work orders (prGZD).</summary>
	public class WorkOrderDb : DbBase
	{
		public prGZDDetail GetprGZDInfo(int nGZDID)
		{
			return Get<prGZDDetail>("prGZD", "nGZDID", nGZDID);
		}

		public prGZDDetail GetprGZDInfoBysGZDBH(string sGZDBH)
		{
			return Find<prGZDDetail>("prGZD", "sGZDBH", sGZDBH);
		}

		public int InsertRecord(prGZDDetail rDetail)
		{
			return Insert("prGZD", "nGZDID", rDetail);
		}
	}
}
