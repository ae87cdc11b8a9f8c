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

		/// <summary>Stores the new password when the old one is the user's: 0, else -10004.</summary>
		public int nUpdateUserPassword(int nUserID, string sNewPassword, string sOldPassword)
		{
			int n = ExecSql("update A_Users set Password=@p0 where UserID=@p1 and Password=@p2", sNewPassword, nUserID, sOldPassword);
			return n == 1 ? 0 : -10004;
		}
	}
}
