/*
 * Lists the role-to-function links of A_Role2SystemOperate that match a filter, sorted by RoleID
 * and then by SystemOperateID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class Role2SystemOperateDB : DbBase
	{
		public Role2SystemOperateDetail[] GetRole2SystemOperateInfo(string sResultColumns, string sWhereColumn, string sWhereExpr)
		{
			return Select<Role2SystemOperateDetail>("A_Role2SystemOperate", "RoleID, SystemOperateID", sResultColumns, sWhereColumn, sWhereExpr);
		}
	}
}
