/*
 * Role rows of A_Roles: one by key, a filtered list sorted by RoleID, an insert reported as 0 or
 * -10005, an update, and a delete that clears the role's links first.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class RolesDB : DbBase
	{
		public RolesDetail GetRolesInfo(int nRoleID)
		{
			return Get<RolesDetail>("A_Roles", "nRoleID", nRoleID);
		}

		public RolesDetail[] GetRolesInfo(string sResultColumns, string sWhereColumn, string sWhereExpr)
		{
			return Select<RolesDetail>("A_Roles", "RoleID", sResultColumns, sWhereColumn, sWhereExpr);
		}

		public int nInsertRoles(RolesDetail rDetail)
		{
			return Insert("A_Roles", "nRoleID", rDetail) < 0 ? -10005 : 0;
		}

		public int nUpdateRoles(RolesDetail rDetail)
		{
			return Update("A_Roles", "nRoleID", rDetail);
		}

		/// <summary>Deletes the role with its users and rights.</summary>
		public int nDeleteRoles(int nRoleID)
		{
			// Both link tables are cleared before the role row, so no user link or right link is
			// left naming a removed role.
			ExecSql("delete from A_Role2User where RoleID=@p0", nRoleID);
			ExecSql("delete from A_Role2SystemOperate where RoleID=@p0", nRoleID);
			return Delete("A_Roles", "nRoleID", nRoleID);
		}
	}
}
