/*
 * Plain record of an acDCPZ row; strings start empty and both DateTime fields start at
 * DateTime.MinValue until set.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of acDCPZ.</summary>
	public class acDCPZDetail
	{
		public int nDCPZID;
		public string sDCPZH = "";
		public DateTime dtDCRQ;
		public string sSKDXBH = "";
		public string sSKDXMC = "";
		public string sSKBZ = "";
		public string sFKDXBH = "";
		public string sFKDXMC = "";
		public string sFKBZ = "";
		public string sDCZY = "";
		public decimal dlDCJE;
		public string sDCBZ = "";
		public string sDCPZZ = "";
		public string sSHRY = "";
		/// <summary>
		/// sSHRQ is a string rather than a DateTime, unlike dtDCRQ and dtXTSJ.
		/// </summary>
		public string sSHRQ = "";
		public string sJSR = "";
		public int nDCPZZT;
		public string sYHID = "";
		public DateTime dtXTSJ;
	}
}
