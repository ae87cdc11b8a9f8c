using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prBLD: one material line of a material preparation note.</summary>
	public class prBLDDetail
	{
		public int nBLDID;
		public string sBLDBH = "";
		public DateTime dtBLRQ = DateTime.Today;
		public string sBLBM = "";
		public string sBLRY = "";
		public int nGZDID;
		public string sBLBZ = "";
		public string sYLBH = "";
		public float dlBLSL;
		public float dlYLSL;
		public string sBLDW = "";
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
		public int nBLDZT;
	}
}
