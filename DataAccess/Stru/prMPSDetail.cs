namespace DataAccess.Stru
{
	/// <summary>A row of prMPS.</summary>
	public class prMPSDetail
	{
		public int nMPSID;
		public int nDDID;
		public int nSYDW;
		public string sCPBH = "";
	}
}
