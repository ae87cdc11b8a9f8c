/*
 * Plain smSHD01 record holding the same fields as smSHDDetail in another order, with decimals
 * where smSHDDetail uses floats.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of smSHD01.</summary>
	public class smSHD01Detail
	{
		public int nSHDID;
		public string sSHDBH = "";
		public DateTime dtSHRQ;
		public string sKHBH = "";
		public string sSHDZ = "";
		public int nXSDDID;
		public string sCPBH = "";
		public int nSHSL;
		public decimal dlBZDXZL;
		public int nBZXS;
		public decimal dlBZJZ;
		public decimal dlBZZL;
		public string sBZXX = "";
		public string sBZXH = "";
		public int nSHDZT;
		public string sYHID = "";
		/// <summary>
		/// Both DateTime fields start at DateTime.MinValue until set.
		/// </summary>
		public DateTime dtXTSJ;
		public int nSFYKFP;
		public string sYSFS = "";
	}
}
