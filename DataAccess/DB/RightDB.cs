using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>A user has a function of a page when one of the user's roles holds it (A_Role2SystemOperate).</summary>
	public class RightDB : DbBase
	{
		const string Held = "exists (select 1 from A_Role2SystemOperate rs join A_Role2User ru on ru.RoleID=rs.RoleID"
			+ " where rs.SystemOperateID=so.SystemOperateID and ru.UserID=@p0)";

		static int UserID(string sUserID)
		{
			int n;
			return int.TryParse(sUserID, out n) ? n : 0;
		}

		/// <summary>1 when the user has the function of the page, else 0.</summary>
		public int nGetFunctionRightByUserID(string sUserID, string sPageCode, string sFunctionCode)
		{
			return RunSql("select 1 from A_SystemOperate so where so.OperatePageCode=@p1 and so.SystemOperateCode=@p2 and " + Held,
				UserID(sUserID), sPageCode, sFunctionCode).Rows.Count > 0 ? 1 : 0;
		}

		/// <summary>The functions of a page other than the page itself, each with the user's right to it.</summary>
		public RightDetailNew[] nGetPageRight(string sUserID, string sPageCode)
		{
			return Rows<RightDetailNew>(RunSql("select so.SystemOperateCode as sFunctionCode, case when " + Held + " then 1 else 0 end as nRight"
				+ " from A_SystemOperate so where so.OperatePageCode=@p1 and so.SystemOperateCode<>@p1", UserID(sUserID), sPageCode));
		}
	}
}
