/*
 * Plain prWFSHD record, shaped like prWFTHDDetail with one more string, sJGFSHDBH.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prWFSHD.</summary>
	public class prWFSHDDetail
	{
		public int nWFSHDID;
		public string sWFSHDBH = "";
		/// <summary>
		/// Today and now are taken when the object is constructed, not when it is saved.
		/// </summary>
		public DateTime dtSHRQ = DateTime.Today;
		public string sSHRY = "";
		public string sSHBZ = "";
		public string sCPBH = "";
		public decimal dlSHSL;
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
		public int nWFSHDZT;
		public string sJGFSHDBH = "";
		public string sWFGZDBH = "";
	}
}
