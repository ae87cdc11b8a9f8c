using DataAccess.Stru;

namespace DataAccess.DB
{
	public class A_CompaniesDB : DbBase
	{
		public A_CompaniesDetail GetA_CompaniesInfo(int CompanyID)
		{
			return Get<A_CompaniesDetail>("A_Companies", "CompanyID", CompanyID);
		}
	}
}
