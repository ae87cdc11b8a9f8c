/*
 * Plain stWLPDB record; sSHRQ is a string while dtPDRQ and dtXTSJ are DateTimes.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of stWLPDB.</summary>
	public class stWLPDBDetail
	{
		public int nPDBID;
		public int nWLLB;
		public string sWLBH = "";
		public string sHCBH = "";
		public string sWLY = "";
		public string sSHRQ = "";
		public string sSHRY = "";
		public string sYHID = "";
		public DateTime dtPDRQ;
		public DateTime dtXTSJ;
		/// <summary>
		/// Both quantities are floats; nothing here computes their difference.
		/// </summary>
		public float dlKCSL;
		public float dlPDSL;
	}
}
