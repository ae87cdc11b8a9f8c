/*
 * Plain role record; sDefaultURL has the same name as the field UserAndRoleDetail carries.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of A_Roles.</summary>
	public class RolesDetail
	{
		public int nRoleID;
		public string sRoleName = "";
		public string sRoleDescription = "";
		public string sDefaultURL = "";
		public int nSystemRole;
	}
}
