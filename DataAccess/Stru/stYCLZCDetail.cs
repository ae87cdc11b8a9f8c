/*
 * Plain stYCLZC record; sLYHCBH and sMDHCBH also appear by name in syWLJYBDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of stYCLZC.</summary>
	public class stYCLZCDetail
	{
		public int nYCLZCID;
		public int nZCZT;
		public string sZCDH = "";
		public string sYCLBH = "";
		public string sLYHCBH = "";
		public string sMDHCBH = "";
		public string sZCPH = "";
		public string sZCRY = "";
		public string sZCBZ = "";
		public string sYHID = "";
		public DateTime dtZCRQ;
		public DateTime dtXTSJ;
		/// <summary>
		/// A float quantity; dtZCRQ and dtXTSJ above start at DateTime.MinValue.
		/// </summary>
		public float dlZCSL;
	}
}
