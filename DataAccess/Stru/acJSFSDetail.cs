namespace DataAccess.Stru
{
	/// <summary>A row of acJSFS.</summary>
	public class acJSFSDetail
	{
		public int nJSFSID;
		public string sJSFSMC = "";
		public int nJSTS;
	}
}
