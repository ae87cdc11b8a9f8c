/*
 * Plain prSCRB record carrying prGZDDetail's id name nGZDID; both DateTime fields start at
 * DateTime.MinValue until set.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prSCRB.</summary>
	public class prSCRBDetail
	{
		public int nSCRBID;
		public int nGZDID;
		public string sGZDH = "";
		public DateTime dtSCRQ;
		public int nSCSL;
		public int nFPSL;
		public int nSRYID;
		public string sSCBB = "";
		public string sSCBM = "";
		public string sSCBZ = "";
		public string sSCXZ = "";
		public string sYHID = "";
		public DateTime dtXTSJ;
	}
}
