using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Raw-material quotes: a quote names a supplier of acGYSDA and a material of teYLDA, else it is refused
	/// (-10005 new, -10004 changed), which puYLBJfrm01 reports as a wrong supplier or material code.</summary>
	public class puYLBJDB : DbBase
	{
		public puYLBJDetail GetpuYLBJInfo(int nYLBJID)
		{
			return Get<puYLBJDetail>("puYLBJ", "nYLBJID", nYLBJID);
		}

		public int InsertRecord(puYLBJDetail rDetail)
		{
			if (!Known(rDetail)) return -10005;
			return Insert("puYLBJ", "nYLBJID", rDetail);
		}

		public int UpdateRecord(puYLBJDetail rDetail)
		{
			if (!Known(rDetail)) return -10004;
			return Update("puYLBJ", "nYLBJID", rDetail);
		}

		public int DeleteRecord(int nYLBJID)
		{
			return Delete("puYLBJ", "nYLBJID", nYLBJID);
		}

		bool Known(puYLBJDetail rDetail)
		{
			return RunSql("select 1 where exists (select 1 from acGYSDA where sGYSBH=@p0) and exists (select 1 from teYLDA where sYLBH=@p1)",
				rDetail.sGYSBH.Trim(), rDetail.sYCLBH.Trim()).Rows.Count == 1;
		}
	}
}
