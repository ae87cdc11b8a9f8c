namespace DataAccess.Stru
{
	/// <summary>A user in one of the user's roles, as the session holds them.</summary>
	public class UserAndRoleDetail
	{
		public int nUserID;
		public int nRoleID;
		public int nProjectID;
		public int nCompanyID;
		public int nModuleID;
		public int nLeaderID;
		public string sUserCode = "";
		public string sUserName = "";
		public string sDefaultURL = "";
	}
}
