/*
 * Plain smXSFP record; nSHDID matches smSHDDetail's id name, and the three DateTime fields start
 * at DateTime.MinValue.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of smXSFP.</summary>
	public class smXSFPDetail
	{
		public int nXSFPID;
		public string sFPBH = "";
		public decimal dlFPDJ;
		public int nSHDSL;
		public int nSHDID;
		/// <summary>
		/// dlFPJE is a stored decimal; the class does not derive it from dlFPDJ and nSHDSL.
		/// </summary>
		public decimal dlFPJE;
		public int nFPZT;
		public DateTime dtFPRQ;
		public DateTime dtJHRQ;
		public DateTime dtXTSJ;
		public string sBZ = "";
		public string sFPBZ = "";
		public string sFPLXR = "";
		public string sKHBH = "";
		public string sKHDH = "";
		public string sKHFPDZ = "";
		public string sKHMC = "";
		public string sKHSHDZ = "";
		public string sLoading = "";
		public string sDischarge = "";
		public string sSailing = "";
		public string sVessel = "";
		public string sYHID = "";
	}
}
