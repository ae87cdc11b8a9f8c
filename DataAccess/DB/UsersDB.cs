/*
 * User rows of A_Users: read by key, listed by single or array filters sorted by UserID, inserted
 * with failure reported as -10005, updated, and deleted together with their role links. A new
 * password is stored only when the old one matches.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class UsersDB : DbBase
	{
		public UsersDetail GetUsersInfo(int nUserID)
		{
			return Get<UsersDetail>("A_Users", "nUserID", nUserID);
		}

		public UsersDetail[] GetUsersInfo(string sResultColumns, string sWhereColumn, string sWhereExpr)
		{
			return Select<UsersDetail>("A_Users", "UserID", sResultColumns, sWhereColumn, sWhereExpr);
		}

		public UsersDetail[] GetUsersInfo(string[] sResultColumns, string[] sWhereColumns, string[] sWhereExprs)
		{
			return Select<UsersDetail>("A_Users", "UserID", sResultColumns, sWhereColumns, sWhereExprs);
		}

		public int nInsertUsers(UsersDetail rDetail)
		{
			return Insert("A_Users", "nUserID", rDetail) < 0 ? -10005 : 0;
		}

		public int nUpdateUsers(UsersDetail rDetail)
		{
			return Update("A_Users", "nUserID", rDetail);
		}

		/// <summary>Deletes the user with the user's roles.</summary>
		public int nDeleteUsers(int nUserID)
		{
			// The user's A_Role2User rows are removed first, so no role keeps a link to the
			// removed user.
			ExecSql("delete from A_Role2User where UserID=@p0", nUserID);
			return Delete("A_Users", "nUserID", nUserID);
		}

		/// <summary>Stores the new password when the old one is the user's: 0, else -10004.</summary>
		public int nUpdateUserPassword(int nUserID, string sNewPassword, string sOldPassword)
		{
			// Arguments follow the @p numbers: @p0 is the new password, @p1 the user, @p2 the old
			// password. A wrong old password or an unknown user matches no row and gives -10004.
			int n = ExecSql("update A_Users set Password=@p0 where UserID=@p1 and Password=@p2", sNewPassword, nUserID, sOldPassword);
			return n == 1 ? 0 : -10004;
		}
	}
}
