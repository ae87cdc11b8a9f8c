/*
 * Plain stYCLLY record; dtCCRQ and dtXTSJ start at DateTime.MinValue until set.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of stYCLLY.</summary>
	public class stYCLLYDetail
	{
		public int nYCLLYID;
		public int nTLDID;
		public int nLYLB;
		public string sLLDBH = "";
		public string sGZDBH = "";
		public string sYCLBH = "";
		public string sHCBH = "";
		public string sLYBM = "";
		public string sLYRY = "";
		public string sCCPH = "";
		public string sYHID = "";
		public DateTime dtCCRQ;
		public DateTime dtXTSJ;
		/// <summary>
		/// A float, so it holds about seven significant digits.
		/// </summary>
		public float dlYLSL;
	}
}
