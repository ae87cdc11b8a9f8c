namespace DataAccess.Stru
{
	/// <summary>A row of teCPFL.</summary>
	public class teCPFLDetail
	{
		public int nCPFLID;
		public string sCPFLBH = "";
		public string sCPFLMC = "";
	}
}
