namespace DataAccess.Stru
{
	/// <summary>A row of syWLJYB.</summary>
	public class syWLJYBDetail
	{
		public int nWLJYBID;
		public string sLYHCBH = "";
		public string sMDHCBH = "";
	}
}
