/*
 * Plain smXSDD record; dtDDRQ and dtJHRQ default to today and dtXTSJ to construction time.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of smXSDD.</summary>
	public class smXSDDDetail
	{
		public int nXSDDID;
		public string sNBDDBH = "";
		public string sKHDDBH = "";
		public DateTime dtDDRQ = DateTime.Today;
		public string sYWYBH = "";
		public string sKHBH = "";
		public int nDDHH;
		public string sCPBH = "";
		public int nDGSL;
		public decimal dlDGDJ;
		/// <summary>
		/// dlDDJE is stored alongside nDGSL and dlDGDJ; nothing in the class computes it from them.
		/// </summary>
		public decimal dlDDJE;
		public DateTime dtJHRQ = DateTime.Today;
		public string sDDBZ = "";
		public int nBJDID;
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
		public int nDDZT;
		public int nSYDW;
		public string sDDLB = "";
		public string sSHDZ = "";
	}
}
