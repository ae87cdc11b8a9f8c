/*
 * Plain smSHD record; nXSDDID shares its name with smXSDDDetail's id, and nSHDID is the name the
 * paYFZK, paYSZK, smXSFP and stSHDCC classes use.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of smSHD.</summary>
	public class smSHDDetail
	{
		public int nSHDID;
		public string sSHDBH = "";
		public int nBZXS;
		public int nXSDDID;
		public int nSHSL;
		public int nSHDZT;
		public int nSFYKFP;
		public string sCPBH = "";
		public string sKHBH = "";
		public string sSHDZ = "";
		public string sYSFS = "";
		public string sBZXH = "";
		public string sBZXX = "";
		public string sYHID = "";
		public DateTime dtSHRQ;
		public DateTime dtXTSJ;
		/// <summary>
		/// These three weights are floats here but decimals in smSHD01Detail.
		/// </summary>
		public float dlBZDXZL;
		public float dlBZJZ;
		public float dlBZZL;
	}
}
