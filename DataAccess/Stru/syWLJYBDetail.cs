/*
 * Plain syWLJYB record; sLYHCBH and sMDHCBH match the same-named strings in stYCLZCDetail.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of syWLJYB.</summary>
	public class syWLJYBDetail
	{
		public int nWLJYBID;
		public string sWLJYM = "";
		public string sWLJYSM = "";
		public string sLYHCBH = "";
		public string sMDHCBH = "";
		public int nCSLB;
		public int nCSZSZ;
	}
}
