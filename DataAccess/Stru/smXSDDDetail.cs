namespace DataAccess.Stru
{
	/// <summary>A row of smXSDD.</summary>
	public class smXSDDDetail
	{
		public int nXSDDID;
		public int nDGSL;
		public int nSYDW;
		public string sCPBH = "";
		public string sKHBH = "";
		public string sKHDDBH = "";
		public string sNBDDBH = "";
		public string sDDLB = "";
	}
}
