/*
 * Plain puCGD record; all three DateTime fields start at DateTime.MinValue, and nCGDID reappears
 * in stYCLSLDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of puCGD.</summary>
	public class puCGDDetail
	{
		public int nCGDID;
		public string sCGDH = "";
		public int nCGDHH;
		public int nCGDZT;
		public int nCGSL;
		public int nFGSID;
		public DateTime dtCGDRQ;
		public DateTime dtJHRQ;
		public DateTime dtXTSJ;
		public string sCGDBZ = "";
		public string sCGDLX = "";
		public string sCGY = "";
		public string sGFWLBH = "";
		public string sGYSBH = "";
		public string sGYSJQHF = "";
		public string sSHDZ = "";
		public string sYCLBH = "";
		public string sYHID = "";
		/// <summary>
		/// dlCGDJ is a float, so it keeps only about seven significant digits, unlike the decimal
		/// prices in other classes.
		/// </summary>
		public float dlCGDJ;
	}
}
