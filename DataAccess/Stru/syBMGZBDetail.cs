/*
 * Plain syBMGZB record of ints and strings only; nothing in the class generates or checks any
 * value.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of syBMGZB.</summary>
	public class syBMGZBDetail
	{
		public int nBMGZBID;
		public int nGZBH;
		public string sBMDM = "";
		public string sBMMC = "";
		public string sBMQZ = "";
		public string sRQGS = "";
		public int nLSWS;
		public string sDQRQ = "";
		public int nDQLS;
	}
}
