/*
 * Plain record holder with public fields and no behaviour; its strings start empty rather than
 * null, its integer at zero.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of teCPDA.</summary>
	public class teCPDADetail
	{
		public int nCPDAID;
		public string sCPBH = "";
		public string sCPJC = "";
		public string sCPMC = "";
		public string sCPGG = "";
		public string sCPLB = "";
		public string sKCDW = "";
		public string sCPDW = "";
		public string sField1 = "";
		public string sYHID = "";
	}
}
