/*
 * Plain acSKPZ record; nSKPZID is also the name of fields in paYSZKDetail and acSKPZMXDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of acSKPZ.</summary>
	public class acSKPZDetail
	{
		public int nSKPZID;
		public string sSKPZH = "";
		public DateTime dtSKRQ;
		public string sSKDXBH = "";
		public string sSKDXMC = "";
		/// <summary>
		/// Same name as acFKFSDetail's id, as in acFKPZDetail.
		/// </summary>
		public int nFKFSID;
		public string sSKBZ = "";
		public string sSKZY = "";
		public decimal dlSKJE;
		public string sYHID = "";
		public DateTime dtXTSJ;
		public string sZPHM = "";
		/// <summary>
		/// A string, not a DateTime.
		/// </summary>
		public string sZPRQ = "";
		public string sSKLX = "";
		public string sSKPZZ = "";
		public string sYHMC = "";
		public string sYHZH = "";
		public string sJSR = "";
		public int nSKPZZT;
	}
}
