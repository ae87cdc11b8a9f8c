/*
 * Plain prWFTHD record; dtTHRQ defaults to today, dtXTSJ to construction time, and dlTHSL is a
 * decimal.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prWFTHD.</summary>
	public class prWFTHDDetail
	{
		public int nWFTHDID;
		public string sWFTHDBH = "";
		public DateTime dtTHRQ = DateTime.Today;
		public string sTHRY = "";
		public string sTHBZ = "";
		public string sCPBH = "";
		public decimal dlTHSL;
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
		public int nWFTHDZT;
		/// <summary>
		/// Same name as prWFGZDDetail.sWFGZDBH.
		/// </summary>
		public string sWFGZDBH = "";
	}
}
