/*
 * Plain teBOMZB record; nBOMZDID is the name teBOMGXDetail, teBOMLJDetail, prGZDDetail and
 * prWFGZDDetail also use.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of teBOMZB.</summary>
	public class teBOMZBDetail
	{
		public int nBOMZDID;
		public string sCPBH = "";
		public string sKHJC = "";
		public string sBBH = "";
		public string sSJRY = "";
		public DateTime dtSJRQ = DateTime.Today;
		public string sSHRY = "";
		/// <summary>
		/// sSHRQ is a string, unlike dtSJRQ, which defaults to today at construction.
		/// </summary>
		public string sSHRQ = "";
		public int nBOMZT;
		public int nZDBB;
		public string sBZ = "";
		public string sCPJGT = "";
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
	}
}
