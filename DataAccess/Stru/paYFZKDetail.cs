/*
 * Plain paYFZK record; nSHDID matches the id name of smSHDDetail, and nFKPZID that of
 * acFKPZDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of paYFZK.</summary>
	public class paYFZKDetail
	{
		public int nYFZKID;
		public int nSHDID;
		public string sSHDBH = "";
		public string sFPBH = "";
		public string sFKDXBH = "";
		public string sFKDXMC = "";
		public string sFKBZ = "";
		public string sYFZKBZ = "";
		public string sYHID = "";
		public DateTime dtYFRQ;
		public DateTime dtXTSJ;
		public decimal dlSL;
		public decimal dlYFDJ;
		/// <summary>
		/// dlYFJE is a stored decimal; nothing here computes it from dlSL and dlYFDJ.
		/// </summary>
		public decimal dlYFJE;
		public decimal dlYFJY;
		public int nYFZKZT;
		public decimal dlFKJE;
		public int nFKPZID;
	}
}
