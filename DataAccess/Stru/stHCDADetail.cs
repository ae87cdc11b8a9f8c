namespace DataAccess.Stru
{
	/// <summary>A row of stHCDA (the fields of its data dictionary).</summary>
	public class stHCDADetail
	{
		public int nHCDAID;
		public string sHCBH = "";
		public string sHCMC = "";
		public int nHCLB;
		public string sSSBMBH = "";
		public int nHCZT;
		public string sYHID = "";
	}
}
