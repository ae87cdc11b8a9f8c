/*
 * Plain teBOMLJ record sharing nBOMZDID with teBOMZBDetail; dlDWYH is a float and dtXTSJ starts at
 * DateTime.MinValue.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of teBOMLJ.</summary>
	public class teBOMLJDetail
	{
		public int nBOMLJID;
		public int nBOMZDID;
		public int nZJLB;
		public int nSHL;
		public string sZJBH = "";
		public string sGXBH = "";
		public string sYLSM = "";
		public float dlDWYH;
		public DateTime dtXTSJ;
	}
}
