/*
 * Plain teBOMGX record sharing nBOMZDID with teBOMZBDetail's id.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of teBOMGX.</summary>
	public class teBOMGXDetail
	{
		public int nBOMGXID;
		public int nBOMZDID;
		public string sCPBH = "";
		public string sGXBH = "";
		public int nJGSX;
		public int nJGCS;
		public string sJGBZ = "";
	}
}
