/*
 * Plain prWFBLD record; dtBLRQ defaults to today and dtXTSJ to the moment of construction.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prWFBLD.</summary>
	public class prWFBLDDetail
	{
		public int nWFBLDID;
		public string sWFBLDBH = "";
		public DateTime dtBLRQ = DateTime.Today;
		public string sBLRY = "";
		public string sBLBZ = "";
		public string sYLBH = "";
		public decimal dlBLSL;
		public decimal dlYLSL;
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
		public int nWFBLDZT;
		/// <summary>
		/// sWFGZDBH is the string name prWFGZDDetail also carries.
		/// </summary>
		public string sWFGZDBH = "";
	}
}
