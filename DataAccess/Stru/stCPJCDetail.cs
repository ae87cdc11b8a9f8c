/*
 * Plain stCPJC record; nGZDID and nSCBZID share names with the ids of prGZDDetail and
 * prSCBZDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of stCPJC.</summary>
	public class stCPJCDetail
	{
		public int nCPJCID;
		public int nGZDID;
		public int nSCBZID;
		public int nJCSL;
		public string sCPBH = "";
		public string sHCBH = "";
		public string sJCBZ = "";
		public string sJCDH = "";
		public string sSCBM = "";
		public string sYHID = "";
		/// <summary>
		/// Both dates start at DateTime.MinValue.
		/// </summary>
		public DateTime dtJCRQ;
		public DateTime dtXTSJ;
	}
}
