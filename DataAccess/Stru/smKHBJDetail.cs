/*
 * Plain smKHBJ record laid out like smCPBJDetail without its three ratio fields but with sSHDD;
 * its id is also named nCPBJID.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of smKHBJ.</summary>
	public class smKHBJDetail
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
		public string sSHDD = "";
		public string sBJBZ = "";
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
	}
}
