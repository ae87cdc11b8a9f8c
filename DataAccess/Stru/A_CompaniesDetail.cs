namespace DataAccess.Stru
{
	/// <summary>A row of A_Companies under its own column names, as syCompanies (WebTools) fills it.</summary>
	public class A_CompaniesDetail
	{
		public int CompanyID;
		public string CompanyName = "";
		public string ShopCard = "";
		public string QualificationNo = "";
		public string JuridicalPerson = "";
		public string Tel = "";
		public string FAX = "";
	}
}
