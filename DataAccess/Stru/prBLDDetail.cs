namespace DataAccess.Stru
{
	/// <summary>A row of prBLD.</summary>
	public class prBLDDetail
	{
		public int nBLDID;
		public string sBLDBH = "";
		public int nGZDID;
		public string sBLBM = "";
		public string sBLRY = "";
	}
}
