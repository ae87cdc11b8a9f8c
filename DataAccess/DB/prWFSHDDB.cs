using System;
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>
	/// Goods received from a subcontractor (外发收货单). A receipt is refused (-1, "收货数量不可超过加工数量") when the
	/// quantity received against its outsourced work order, this receipt with the others, would pass the quantity
	/// the order gives out for processing (nWFSCSL).
	/// </summary>
	public class prWFSHDDB : DbBase
	{
		public prWFSHDDetail GetprWFSHDInfo(int nWFSHDID)
		{
			return Get<prWFSHDDetail>("prWFSHD", "nWFSHDID", nWFSHDID);
		}

		public int InsertRecord(prWFSHDDetail rDetail)
		{
			if (Exceeds(rDetail)) return -1;
			return Insert("prWFSHD", "nWFSHDID", rDetail);
		}

		public int UpdateRecord(prWFSHDDetail rDetail)
		{
			if (Exceeds(rDetail)) return -1;
			return Update("prWFSHD", "nWFSHDID", rDetail);
		}

		public int DeleteRecord(int nWFSHDID)
		{
			return Delete("prWFSHD", "nWFSHDID", nWFSHDID);
		}

		bool Exceeds(prWFSHDDetail rDetail)
		{
			return Convert.ToBoolean(RunSql("select coalesce((select sum(dlSHSL) from prWFSHD where sWFGZDBH=@p0 and nWFSHDID<>@p1),0)+@p2"
				+ " > coalesce((select max(nWFSCSL) from prWFGZD where sWFGZDBH=@p0),0)",
				rDetail.sWFGZDBH, rDetail.nWFSHDID, rDetail.dlSHSL).Rows[0][0]);
		}
	}
}
