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
		public DateTime dtSCRQ;
		public DateTime dtXTSJ;
		public DateTime dtZDRQ;
		public int nDDID;
		public int nDDLB;
		public int nMPSID;
		public string sGZDBZ = "";
		public string sKHDH = "";
		public string sSCBM = "";
		public string sYHID = "";
		public string sZDRY = "";
	}
}
