using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>The supplier archive (acGYSDA) as the purchasing and accounts pages look it up.</summary>
	public class SupplierArchiveDB : DbBase
	{
		public acGYSDADetail GetacGYSDAInfoBysGYSBH(string sGYSBH)
		{
			return Find<acGYSDADetail>("acGYSDA", "sGYSBH", sGYSBH);
		}
	}
}
