namespace DataAccess.Stru
{
	/// <summary>A row of A_SystemOperate under its own column names, as the page-function editor (WebTools) fills it.</summary>
	public class A_SystemOperateDetail
	{
		public int SystemOperateID;
		public string SystemOperateCode = "";
		public string SystemOperateName = "";
		public string OperatePageCode = "";
	}
}
