/*
 * Plain field holder; dtFPRQ stays DateTime.MinValue until a caller sets it.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of smXXDDFPB.</summary>
	public class AllocationDetail
	{
		public int nXXDDFPBID;
		public int nZSDDID;
		public int nXXDDID;
		public int nFPSL;
		public DateTime dtFPRQ;
	}
}
