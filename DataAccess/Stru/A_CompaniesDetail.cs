namespace DataAccess.Stru
{
	/// <summary>A row of A_Companies.</summary>
	public class A_CompaniesDetail
	{
		public int CompanyID;
		public string CompanyName = "";
	}
}
