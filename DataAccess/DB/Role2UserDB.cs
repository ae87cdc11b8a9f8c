using DataAccess.Stru;

namespace DataAccess.DB
{
	public class Role2UserDB : DbBase
	{
		const string UserAndRole = "select u.UserID, r.RoleID, u.ProjectID, u.CompanyID, u.LeaderID, u.UserCode, u.Name as UserName, r.DefaultURL"
			+ " from A_Users u join A_Role2User ru on ru.UserID=u.UserID join A_Roles r on r.RoleID=ru.RoleID where u.UserCode=@p0 ";

		public Role2UserDetail[] GetRole2UserInfo(string sResultColumns, string sWhereColumn, string sWhereExpr)
		{
			return Select<Role2UserDetail>("A_Role2User", "IsDefault desc, RoleID", sResultColumns, sWhereColumn, sWhereExpr);
		}

		/// <summary>The user in the role marked as the user's default; null when there is none.</summary>
		public UserAndRoleDetail rGetUserDefaultRole(string sUserCode)
		{
			UserAndRoleDetail[] r = Rows<UserAndRoleDetail>(RunSql(UserAndRole + "and ru.IsDefault=1", sUserCode));
			return r == null ? null : r[0];
		}

		/// <summary>The user in the given role; null when the role is not the user's.</summary>
		public UserAndRoleDetail rGetUserRole(string sUserCode, int nRoleID)
		{
			UserAndRoleDetail[] r = Rows<UserAndRoleDetail>(RunSql(UserAndRole + "and r.RoleID=@p1", sUserCode, nRoleID));
			return r == null ? null : r[0];
		}
	}
}
