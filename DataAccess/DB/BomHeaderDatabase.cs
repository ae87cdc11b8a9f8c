using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>BOM headers (teBOMZB).</summary>
	public class BomHeaderDatabase : DbBase
	{
		public teBOMZBDetail GetteBOMZBInfo(int nBOMZDID)
		{
			return new teBOMZBDB().GetteBOMZBInfo(nBOMZDID);
		}

		/// <summary>
		/// Copies a BOM with its items, processes and substitute materials into a new BOM of the same product, made
		/// by the user now; the copy has no version and is not approved, so it is defined anew.
		/// </summary>
		public void CopyBOM(int nBOMZDID, string sYHID)
		{
			int nNew = System.Convert.ToInt32(RunSql("insert into teBOMZB (sCPBH, sKHJC, sSJRY, dtSJRQ, sCPJGT, sBZ, sYHID, dtXTSJ)"
				+ " select sCPBH, sKHJC, sSJRY, dtSJRQ, sCPJGT, sBZ, @p1, now() from teBOMZB where nBOMZDID=@p0 returning nBOMZDID", nBOMZDID, sYHID).Rows[0][0]);
			ExecSql("insert into teBOMLJ (nBOMZDID, sZJBH, dlDWYH, nSHL, sYLSM, nZJLB, sGXBH, sYHID, dtXTSJ)"
				+ " select @p1, sZJBH, dlDWYH, nSHL, sYLSM, nZJLB, sGXBH, @p2, now() from teBOMLJ where nBOMZDID=@p0", nBOMZDID, nNew, sYHID);
			ExecSql("insert into teBOMGX (nBOMZDID, sCPBH, sGXBH, nJGCS, nJGSX, sJGBZ, sYHID, dtXTSJ)"
				+ " select @p1, sCPBH, sGXBH, nJGCS, nJGSX, sJGBZ, @p2, now() from teBOMGX where nBOMZDID=@p0", nBOMZDID, nNew, sYHID);
			ExecSql("insert into teYLDY (nBOMZDID, nBOMLJID, sYYLBH, sDYLBH, dlDWYL, sDYBZ, sYHID, dtXTSJ)"
				+ " select @p1, n.nBOMLJID, y.sYYLBH, y.sDYLBH, y.dlDWYL, y.sDYBZ, @p2, now() from teYLDY y join teBOMLJ o on o.nBOMLJID=y.nBOMLJID"
				+ " join teBOMLJ n on n.nBOMZDID=@p1 and n.sZJBH=o.sZJBH where y.nBOMZDID=@p0", nBOMZDID, nNew, sYHID);
		}
	}
}
