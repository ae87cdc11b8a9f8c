namespace DataAccess.Stru
{
	/// <summary>A row of teWLLB.</summary>
	public class teWLLBDetail
	{
		public int nWLLBID;
		public string sWLLBBH = "";
		public string sWLLBMC = "";
	}
}
