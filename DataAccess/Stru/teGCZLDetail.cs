namespace DataAccess.Stru
{
	/// <summary>A row of teGCZL.</summary>
	public class teGCZLDetail
	{
		public int nGCZLID;
		public string sGCBH = "";
		public string sGCMC = "";
	}
}
