/*
 * Carries one syXTCSB row as public fields; its strings start empty, not null.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of syXTCSB.</summary>
	public class syXTCSBDetail
	{
		public int nXTCSBID;
		public string sCSMK = "";
		public int nCSLB;
		public int nCSZSZ;
		public string sCSZFZ = "";
	}
}
