namespace DataAccess.Stru
{
	/// <summary>A row of teGXZL.</summary>
	public class teGXZLDetail
	{
		public int nGXZLID;
		public string sGXBH = "";
		public string sGXMC = "";
		public decimal dlDWCB;
	}
}
