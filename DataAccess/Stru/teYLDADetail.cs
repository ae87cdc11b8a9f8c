namespace DataAccess.Stru
{
	/// <summary>A row of teYLDA.</summary>
	public class teYLDADetail
	{
		public int nYLDAID;
		public string sYLBH = "";
		public string sYLJC = "";
		public float dlDWZHL;
	}
}
