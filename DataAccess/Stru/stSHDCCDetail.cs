/*
 * Plain stSHDCC record carrying smSHDDetail's id name nSHDID; its dates start at
 * DateTime.MinValue.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of stSHDCC.</summary>
	public class stSHDCCDetail
	{
		public int nSHDCCID;
		public int nSHDID;
		public int nCCSL;
		public string sCPBH = "";
		public string sHCBH = "";
		public string sYHID = "";
		public DateTime dtCCRQ;
		public DateTime dtXTSJ;
	}
}
