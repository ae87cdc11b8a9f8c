namespace DataAccess.Stru
{
	/// <summary>A row of acKHDA.</summary>
	public class acKHDADetail
	{
		public int nKHDAID;
		public string sKHBH = "";
		public string sKHMC = "";
		public string sKHJC = "";
		public string sKHDZ = "";
		public string sKHLXR = "";
		public string sFPDZ = "";
		public string sFPLXR = "";
		public string sSKBZ = "";
		public int nSHDBH;
		public int nFPXSW;
		public int nJSFS;
	}
}
