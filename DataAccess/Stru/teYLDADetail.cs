/*
 * Plain record holder with public fields and no methods; each string starts as an empty string
 * rather than null, while nYLDAID and dlDWZHL start at zero.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of teYLDA.</summary>
	public class teYLDADetail
	{
		public int nYLDAID;
		public string sYLBH = "";
		public string sYLJC = "";
		public string sYLMC = "";
		public string sYLGG = "";
		public string sYLLB = "";
		public string sZZCS = "";
		public string sWLY = "";
		public string sKCDW = "";
		public string sCGDW = "";
		public float dlDWZHL;
		public string sYLBZ = "";
		public string sYHID = "";
	}
}
