/*
 * Plain prWFSCTLD record; dtTLRQ defaults to today and dtXTSJ to construction time.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prWFSCTLD.</summary>
	public class prWFSCTLDDetail
	{
		public int nWFSCTLDID;
		public string sWFSCTLDBH = "";
		public DateTime dtTLRQ = DateTime.Today;
		public string sTLRY = "";
		public string sTLBZ = "";
		public string sYLBH = "";
		/// <summary>
		/// Decimals, unlike the float quantities in prBLDDetail.
		/// </summary>
		public decimal dlTLSL;
		public decimal dlYTSL;
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
		public int nWFSCTLDZT;
		/// <summary>
		/// Same field name as prWFGZDDetail.sWFGZDBH.
		/// </summary>
		public string sWFGZDBH = "";
	}
}
