namespace DataAccess.Stru
{
	/// <summary>A row of acFKFS.</summary>
	public class acFKFSDetail
	{
		public int nFKFSID;
		public string sFKFSMC = "";
	}
}
