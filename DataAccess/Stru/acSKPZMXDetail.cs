namespace DataAccess.Stru
{
	/// <summary>A row of acSKPZMX.</summary>
	public class acSKPZMXDetail
	{
		public int nSKPZMXID;
		public int nSKPZID;
		public int nYSZKID;
		public decimal dlSKJE;
	}
}
