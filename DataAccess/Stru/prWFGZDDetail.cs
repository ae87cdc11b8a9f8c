namespace DataAccess.Stru
{
	/// <summary>A row of prWFGZD.</summary>
	public class prWFGZDDetail
	{
		public int nWFGZDID;
		public string sWFGZDBH = "";
		public int nWFGZDZT;
		public string sWFSCDW = "";
		public string sCPBH = "";
	}
}
