using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Sign-on business rules; the main frame and the menu editor create one.</summary>
	public class LoginMng : DbBase
	{
		/// <summary>Gives a role the pages and functions of a comma-separated list of SystemOperate IDs, and no others: 0.</summary>
		public int nRoleSaveRight(int nRoleID, string sOperateList, OperatorDetail rOperator)
		{
			int[] ids = System.Array.ConvertAll(sOperateList.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries), int.Parse);
			ExecSql("delete from A_Role2SystemOperate where RoleID=@p0", nRoleID);
			ExecSql("insert into A_Role2SystemOperate (RoleID, SystemOperateID) select @p0, s from unnest(@p1) s on conflict do nothing", nRoleID, ids);
			return 0;
		}
	}
}
