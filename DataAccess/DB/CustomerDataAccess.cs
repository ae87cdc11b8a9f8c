using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>The customer archive (acKHDA) as the sales and accounts pages look it up.</summary>
	public class CustomerDataAccess : DbBase
	{
		public acKHDADetail GetacKHDAInfoBysKHBH(string sKHBH)
		{
			return Find<acKHDADetail>("acKHDA", "sKHBH", sKHBH);
		}
	}
}
