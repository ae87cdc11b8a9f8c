/*
 * Plain prGZD record; nBOMZDID and nMPSID share names with the ids of teBOMZBDetail and
 * prMPSDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prGZD.</summary>
	public class prGZDDetail
	{
		public int nGZDID;
		public string sGZDBH = "";
		public int nBOMZDID;
		public int nGZDZT;
		public int nSCSL;
		public int nSYDW;
		public string sCPBH = "";
		public string sDDBH = "";
		public string sDW = "";
		public string sKHJC = "";
		/// <summary>
		/// The three dates take today or now at construction, so an unfilled instance carries
		/// current dates rather than DateTime.MinValue.
		/// </summary>
		public DateTime dtSCRQ = DateTime.Today;
		public DateTime dtXTSJ = DateTime.Now;
		public DateTime dtZDRQ = DateTime.Today;
		public int nDDID;
		public int nDDLB;
		public int nMPSID;
		public string sGZDBZ = "";
		public string sKHDH = "";
		public string sSCBM = "";
		public string sYHID = "";
		public string sZDRY = "";
		public int nWCSL;
	}
}
