namespace DataAccess.Stru
{
	/// <summary>A row of A_Role2User: a role given to a user, nIsDefault=1 for the one the user signs on with.</summary>
	public class Role2UserDetail
	{
		public int nRoleID;
		public int nUserID;
		public int nIsDefault;
	}
}
