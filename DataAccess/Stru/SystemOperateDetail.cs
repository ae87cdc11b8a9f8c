namespace DataAccess.Stru
{
	/// <summary>A row of A_SystemOperate: a page (sSystemOperateCode = sOperatePageCode) or a function of a page.</summary>
	public class SystemOperateDetail
	{
		public int nSystemOperateID;
		public string sSystemOperateCode = "";
		public string sSystemOperateName = "";
		public string sOperatePageCode = "";
	}
}
