namespace DataAccess.Stru
{
	/// <summary>A row of teZZCSB.</summary>
	public class teZZCSBDetail
	{
		public int nZZCSBID;
		public string sZZCSBH = "";
		public string sZZCSJC = "";
		public string sZZCSMC = "";
	}
}
