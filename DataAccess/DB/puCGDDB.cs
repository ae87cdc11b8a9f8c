using System;
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Purchase order lines. A line without an order number starts a new order, numbered by the coding rule
	/// (rule 5, puCGD); a line without a line number takes the next one of its order.</summary>
	public class puCGDDB : DbBase
	{
		public puCGDDetail GetpuCGDInfo(int nCGDID)
		{
			return Get<puCGDDetail>("puCGD", "nCGDID", nCGDID);
		}

		public int InsertRecord(puCGDDetail rDetail)
		{
			if (rDetail.sCGDH.Trim().Length == 0)
				rDetail.sCGDH = new CodingRuleDB().sGetSerial(5, "puCGD");
			if (rDetail.nCGDHH == 0)
				rDetail.nCGDHH = Convert.ToInt32(RunSql("select coalesce(max(nCGDHH), 0) + 1 from puCGD where sCGDH=@p0", rDetail.sCGDH).Rows[0][0]);
			return Insert("puCGD", "nCGDID", rDetail);
		}

		public int UpdateRecord(puCGDDetail rDetail)
		{
			return Update("puCGD", "nCGDID", rDetail);
		}

		public int DeleteRecord(int nCGDID)
		{
			return Delete("puCGD", "nCGDID", nCGDID);
		}
	}
}
