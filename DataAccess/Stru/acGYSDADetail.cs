/*
 * Plain acGYSDA record of strings plus two ints, with no DateTime fields; every string starts
 * empty, so a fresh instance holds no nulls.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of acGYSDA.</summary>
	public class acGYSDADetail
	{
		public int nGYSDAID;
		/// <summary>
		/// sGYSBH is the name puCGDDetail and puYLBJDetail also use for a string field.
		/// </summary>
		public string sGYSBH = "";
		public string sGYSJC = "";
		public string sGYSMC = "";
		public string sGYSDZ = "";
		public string sGYSLXR = "";
		public string sGYSLXDH = "";
		public string sGYSCZ = "";
		public string sSZGJ = "";
		public string sSKBZ = "";
		public int nJSFS;
		public string sYJDZ = "";
		public string sGSWZ = "";
		public string sFPLXR = "";
		public string sFPLXDH = "";
		public string sFPDZ = "";
		public string sDZDLXR = "";
		public string sDZDLXDH = "";
		public string sDZDDZ = "";
		public string sDABZ = "";
		public string sYHID = "";
	}
}
