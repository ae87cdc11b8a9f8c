/*
 * Plain acKHDA record, mostly strings with three ints and no DateTime fields.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of acKHDA.</summary>
	public class acKHDADetail
	{
		public int nKHDAID;
		/// <summary>
		/// sKHBH recurs by name in smXSDDDetail, smKHBJDetail, smSHDDetail and smXSFPDetail.
		/// </summary>
		public string sKHBH = "";
		public string sKHMC = "";
		public string sKHJC = "";
		public string sKHDZ = "";
		public string sKHLXR = "";
		public string sKHLXDH = "";
		public string sKHCZ = "";
		public string sSZGJ = "";
		public string sSKBZ = "";
		/// <summary>
		/// nJSFS has the same name and type as in acGYSDADetail.
		/// </summary>
		public int nJSFS;
		public string sYJDZ = "";
		public string sGSWZ = "";
		public string sFPDZ = "";
		public string sFPLXR = "";
		public string sDZDLXR = "";
		public string sDZDLXDH = "";
		public string sDZDDZ = "";
		public int nSHDBH;
		public int nFPXSW;
		public string sDABZ = "";
		public string sYHID = "";
	}
}
