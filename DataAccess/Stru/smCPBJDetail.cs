using System;

namespace DataAccess.Stru
{
	/// <summary>A row of smCPBJ as the quotation page edits it (its status nCPBJZT and currency sSKBZ stay as they are).</summary>
	public class smCPBJDetail
	{
		public int nCPBJID;
		public string sBJDH = "";
		public DateTime dtBJRQ = DateTime.Today;
		public string sKHBH = "";
		public string sCPBH = "";
		public decimal dlBJDJ;
		public int nZDDGL;
		public string sXSY = "";
		public string sJHQZQ = "";
		public decimal dlYLBL;
		public decimal dlJGBL;
		public decimal dlGLFBL;
		public string sBJBZ = "";
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
	}
}
