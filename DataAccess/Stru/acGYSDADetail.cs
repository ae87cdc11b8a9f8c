namespace DataAccess.Stru
{
	/// <summary>A row of acGYSDA.</summary>
	public class acGYSDADetail
	{
		public int nGYSDAID;
		public string sGYSBH = "";
		public string sGYSJC = "";
		public string sSKBZ = "";
		public int nJSFS;
	}
}
