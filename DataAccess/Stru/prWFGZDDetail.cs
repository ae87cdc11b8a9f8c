/*
 * Plain prWFGZD record; its dates default to today or now at construction, and nMPSID and nBOMZDID
 * share names with the ids of prMPSDetail and teBOMZBDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prWFGZD.</summary>
	public class prWFGZDDetail
	{
		public int nWFGZDID;
		public string sWFGZDBH = "";
		public int nMPSID;
		public int nDDID;
		public int nWFLB;
		public string sDDBH = "";
		public string sGZDH = "";
		public string sCPBH = "";
		public int nWFSCSL;
		public DateTime dtWFSCRQ = DateTime.Today;
		public string sKHJC = "";
		public string sZDRY = "";
		public DateTime dtZDRQ = DateTime.Today;
		public int nWFGZDZT;
		public int nBOMZDID;
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
		public string sWFSCDW = "";
		public string sWFGZDBZ = "";
		/// <summary>
		/// The three decimals are stored separately; nothing here sums them into a total.
		/// </summary>
		public decimal dlGGDJ;
		public decimal dlCLDJ;
		public decimal dlQTFY;
		public string sJSBZ = "";
		public int nFGSID;
	}
}
