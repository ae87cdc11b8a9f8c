/*
 * Plain paYSZK record laid out like paYFZKDetail plus sKHDDBH and sCPJC; nSHDID and nSKPZID match
 * the id names of smSHDDetail and acSKPZDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of paYSZK.</summary>
	public class paYSZKDetail
	{
		public int nYSZKID;
		public int nSHDID;
		public string sSHDBH = "";
		public string sFPBH = "";
		public string sKHDDBH = "";
		public string sCPJC = "";
		public string sSKDXBH = "";
		public string sSKDXMC = "";
		public string sSKBZ = "";
		public string sYSZKBZ = "";
		public string sYHID = "";
		public DateTime dtYSRQ;
		public DateTime dtXTSJ;
		public decimal dlSL;
		public decimal dlYSDJ;
		/// <summary>
		/// Stored as given; the class does not derive it from dlSL and dlYSDJ.
		/// </summary>
		public decimal dlYSJE;
		public decimal dlYSJY;
		public int nYSZKZT;
		public decimal dlSKJE;
		public int nSKPZID;
	}
}
