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
	}
}
