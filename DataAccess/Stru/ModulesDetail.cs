namespace DataAccess.Stru
{
	/// <summary>A row of A_Modules.</summary>
	public class ModulesDetail
	{
		public int nModuleID;
		public string sModuleName = "";
		public string sFootImage = "";
	}
}
