/*
 * Plain user record; nLeaderID, nCompanyID and nProjectID reappear by name in UserAndRoleDetail.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of A_Users.</summary>
	public class UsersDetail
	{
		public int nUserID;
		public string sUserCode = "";
		public string sName = "";
		public string sPassword = "";
		public int nCompanyID;
		public int nProjectID;
		public int nLeaderID;
		public string sDuty = "";
		public string sPosition = "";
		public string sEMailAddress = "";
		/// <summary>
		/// Kept as a string, so nothing here parses it as a date.
		/// </summary>
		public string sCreateDate = "";
	}
}
