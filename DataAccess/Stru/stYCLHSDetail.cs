/*
 * Plain stYCLHS record; nTLDID shares its name with stYCLLYDetail, and both DateTime fields start
 * at DateTime.MinValue.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of stYCLHS.</summary>
	public class stYCLHSDetail
	{
		public int nYCLHSID;
		public string sYCLHSDH = "";
		public DateTime dtYCLHSRQ;
		public string sYCLHSRY = "";
		public string sSCTLDH = "";
		public string sTLBM = "";
		public string sHCBH = "";
		public int nTLDID;
		public string sYCLBH = "";
		/// <summary>
		/// dlHSSL is a decimal, unlike the float quantity of stYCLLYDetail.
		/// </summary>
		public decimal dlHSSL;
		public string sHSBZ = "";
		public int nYCLHSZT;
		public string sYHID = "";
		public DateTime dtXTSJ;
	}
}
