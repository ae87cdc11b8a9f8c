namespace DataAccess.Stru
{
	/// <summary>A row of acFKPZMX.</summary>
	public class acFKPZMXDetail
	{
		public int nFKPZMXID;
		public int nFKPZID;
		public int nYFZKID;
		public decimal dlFKJE;
	}
}
