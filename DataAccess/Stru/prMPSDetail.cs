using System;

namespace DataAccess.Stru
{
	/// <summary>A row of prMPS: the fields of the MPS upkeep (the status and approval are the procedures').</summary>
	public class prMPSDetail
	{
		public int nMPSID;
		public string sCPBH = "";
		public int nDDID;
		public int nSYDW;
		public int nJHSYSL;
		public string sJHRY = "";
		public DateTime dtPDRQ = DateTime.Today;
		public DateTime dtJHSCRQ = DateTime.Today;
		public DateTime dtJHCHRQ = DateTime.Today;
		public string sJHBZ = "";
		public string sYHID = "";
		public DateTime dtXTSJ = DateTime.Now;
	}
}
