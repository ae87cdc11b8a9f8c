/*
 * Plain prSCBZ record; nGZDID matches prGZDDetail's id name, and nSCBZID reappears in
 * stCPJCDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prSCBZ.</summary>
	public class prSCBZDetail
	{
		public int nSCBZID;
		public int nGZDID;
		public string sGZDH = "";
		public string sDDBH = "";
		public string sCPBH = "";
		public string sCPDW = "";
		public int nBZSL;
		public int nBZXS;
		public int nDXSL;
		/// <summary>
		/// Unlike the defaulted dates of prGZDDetail, dtBZRQ and dtXTSJ start at DateTime.MinValue.
		/// </summary>
		public DateTime dtBZRQ;
		public string sBZBZ = "";
		public string sBZRY = "";
		public string sBZXX = "";
		public string sPKG_1 = "";
		public string sPKG_2 = "";
		public string sPKG_3 = "";
		public string sQARY = "";
		public string sYHID = "";
		public DateTime dtXTSJ;
	}
}
