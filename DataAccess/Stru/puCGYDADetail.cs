/*
 * Plain puCGYDA record; dtXTSJ stays DateTime.MinValue until set.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of puCGYDA.</summary>
	public class puCGYDADetail
	{
		public int nCGYID;
		public string sCGYBH = "";
		public string sCGYMC = "";
		public string sYHID = "";
		public DateTime dtXTSJ;
	}
}
