/*
 * Plain smCPBJGXQD record sharing nCPBJID with smCPBJDetail; nJGSX and nJGCS match fields of
 * teBOMGXDetail.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of smCPBJGXQD.</summary>
	public class smCPBJGXQDDetail
	{
		public int nGXQDID;
		public int nCPBJID;
		public string sCPBH = "";
		public string sGXBH = "";
		public string sGXMC = "";
		public int nJGSX;
		public int nJGCS;
		public decimal dlDWCB;
		public decimal dlJGF;
	}
}
