namespace DataAccess.Stru
{
	/// <summary>A row of A_Role2SystemOperate.</summary>
	public class Role2SystemOperateDetail
	{
		public int nRoleID;
		public int nSystemOperateID;
	}
}
