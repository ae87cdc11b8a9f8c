/*
 * Carries one acDCPZMX row as public fields: four ints and one decimal.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of acDCPZMX.</summary>
	public class acDCPZMXDetail
	{
		public int nDCPZMXID;
		public int nDCPZID;
		public int nDCZKID;
		public int nDCZKLB;
		public decimal dlDCJE;
	}
}
