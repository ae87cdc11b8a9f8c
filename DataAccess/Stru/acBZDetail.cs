namespace DataAccess.Stru
{
	/// <summary>A row of acBZ.</summary>
	public class acBZDetail
	{
		public int nBZID;
		public string sBZDM = "";
		public string sBZMC = "";
		public decimal dlDBHL;
	}
}
