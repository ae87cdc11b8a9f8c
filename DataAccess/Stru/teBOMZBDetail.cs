namespace DataAccess.Stru
{
	/// <summary>A row of teBOMZB.</summary>
	public class teBOMZBDetail
	{
		public int nBOMZDID;
		public string sCPBH = "";
		public string sCPJGT = "";
	}
}
