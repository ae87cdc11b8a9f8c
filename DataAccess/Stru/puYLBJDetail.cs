/*
 * Plain puYLBJ record; sGYSBH and sYCLBH match names in puCGDDetail.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of puYLBJ.</summary>
	public class puYLBJDetail
	{
		public int nYLBJID;
		public string sBJDH = "";
		public string sGYSBH = "";
		public string sYCLBH = "";
		/// <summary>
		/// A float, like puCGDDetail.dlCGDJ, so precision is limited to about seven digits.
		/// </summary>
		public float dlBJDJ;
		public int nZDCGL;
		public string sCGY = "";
		public DateTime dtBJRQ;
		public string sCGDD = "";
		public int nJHQZQ;
		public string sBJBZ = "";
		public string sYHID = "";
		public DateTime dtXTSJ;
	}
}
