/*
 * Plain record holder with public fields; strings start empty, numbers at zero, and dtXTSJ at
 * DateTime.MinValue until assigned.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of teYLDY.</summary>
	public class teYLDYDetail
	{
		public int nYLDYID;
		public int nBOMZDID;
		public int nBOMLJID;
		public string sYYLBH = "";
		public string sDYLBH = "";
		public string sDYBZ = "";
		public string sYHID = "";
		public DateTime dtXTSJ;
		public float dlDWYL;
	}
}
