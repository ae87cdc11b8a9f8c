/*
 * Plain stYCLSL record; nCGDID shares its name with puCGDDetail's id.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of stYCLSL.</summary>
	public class stYCLSLDetail
	{
		public int nYCLSLID;
		public int nCGDID;
		public int nSLDZT;
		/// <summary>
		/// nSLSL is declared decimal, so unlike the int n fields it keeps fractional quantities.
		/// </summary>
		public decimal nSLSL;
		public string sSLDH = "";
		public string sYCLBH = "";
		public string sHCBH = "";
		public string sGYSSHDH = "";
		public string sSLBZ = "";
		public string sSLDW = "";
		public string sSLRY = "";
		public string sYHID = "";
		public DateTime dtSLRQ;
		public DateTime dtXTSJ;
	}
}
