/*
 * Plain acFKPZ record; nFKPZID shares its name with the fields in paYFZKDetail and acFKPZMXDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of acFKPZ.</summary>
	public class acFKPZDetail
	{
		public int nFKPZID;
		public string sFKPZH = "";
		public DateTime dtFKRQ;
		public string sFKDXBH = "";
		public string sFKDXMC = "";
		/// <summary>
		/// Same name as the id of acFKFSDetail.
		/// </summary>
		public int nFKFSID;
		public string sFKBZ = "";
		public string sFKZY = "";
		public decimal dlFKJE;
		public string sZPHM = "";
		/// <summary>
		/// sZPRQ is a string, not a DateTime.
		/// </summary>
		public string sZPRQ = "";
		public string sFKLX = "";
		public string sFKPZZ = "";
		public string sYHMC = "";
		public string sYHZH = "";
		public string sJSR = "";
		public int nFKPZZT;
		public string sYHID = "";
		public DateTime dtXTSJ;
	}
}
