namespace DataAccess.Stru
{
	/// <summary>A row of teDWZL.</summary>
	public class teDWZLDetail
	{
		public int nDWZLID;
		public string sDWLB = "";
		public string sDWYWM = "";
		public string sDWZWM = "";
	}
}
