namespace DataAccess.Stru
{
	/// <summary>A row of teCPDA.</summary>
	public class teCPDADetail
	{
		public int nCPDAID;
		public string sCPBH = "";
		public string sCPJC = "";
		public string sCPDW = "";
	}
}
