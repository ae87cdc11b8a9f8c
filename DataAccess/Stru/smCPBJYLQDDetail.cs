/*
 * Plain smCPBJYLQD record sharing nCPBJID with smCPBJDetail; dlYLCB is stored, not computed here.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of smCPBJYLQD.</summary>
	public class smCPBJYLQDDetail
	{
		public int nYLQDID;
		public int nCPBJID;
		public string sYLBH = "";
		public string sYLJC = "";
		public decimal dlDWYH;
		public decimal dlKCDJ;
		public decimal dlYLCB;
	}
}
