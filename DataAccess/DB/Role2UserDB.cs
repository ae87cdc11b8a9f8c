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

		/// <summary>Makes the users of a comma-separated list of IDs the users of a role: 0.</summary>
		public int nUpdateBatch(int nRoleID, string sUserIDs)
		{
			ExecSql("delete from A_Role2User where RoleID=@p0 and not UserID=any(@p1)", nRoleID, Ids(sUserIDs));
			ExecSql("insert into A_Role2User (RoleID, UserID) select @p0, u from unnest(@p1) u on conflict do nothing", nRoleID, Ids(sUserIDs));
			return Defaults();
		}

		/// <summary>Makes the roles of a comma-separated list of IDs the roles of a user: 0.</summary>
		public int nUpdateBatchUser2Role(int nUserID, string sRoleIDs)
		{
			ExecSql("delete from A_Role2User where UserID=@p0 and not RoleID=any(@p1)", nUserID, Ids(sRoleIDs));
			ExecSql("insert into A_Role2User (RoleID, UserID) select r, @p0 from unnest(@p1) r on conflict do nothing", nUserID, Ids(sRoleIDs));
			return Defaults();
		}

		static int[] Ids(string sList)
		{
			return System.Array.ConvertAll(sList.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries), int.Parse);
		}

		/// <summary>A user left without a default role signs on with the first of the user's roles.</summary>
		int Defaults()
		{
			ExecSql("update A_Role2User ru set IsDefault=1 where not exists (select 1 from A_Role2User d where d.UserID=ru.UserID and d.IsDefault=1)"
				+ " and RoleID=(select min(RoleID) from A_Role2User m where m.UserID=ru.UserID)");
			return 0;
		}

		/// <summary>The user in the given role; null when the role is not the user's.</summary>
		public UserAndRoleDetail rGetUserRole(string sUserCode, int nRoleID)
		{
			UserAndRoleDetail[] r = Rows<UserAndRoleDetail>(RunSql(UserAndRole + "and r.RoleID=@p1", sUserCode, nRoleID));
			return r == null ? null : r[0];
		}
	}
}
