using System.Data;

namespace DataAccess.DB
{
	/// <summary>Document numbers by the coding rules (syBMGZB): prefix, date and a serial that starts again at 1 when the date part changes.</summary>
	public class CodingRuleDB : DbBase
	{
		/// <summary>The next number of a document type under a coding rule; "" when the rule is not set up.</summary>
		public string sGetSerial(int nRuleNo, string sDocType)
		{
			return Next("nGZBH=@p0 and sBMDM=@p1", nRuleNo, sDocType);
		}

		/// <summary>The same with the rule given as text; text that is no rule number ("OFF") takes the document type's own rule.</summary>
		public string sGetSerial(string sRuleNo, string sDocType)
		{
			int nRuleNo;
			return int.TryParse(sRuleNo, out nRuleNo) ? sGetSerial(nRuleNo, sDocType) : Next("sBMDM=@p0", sDocType);
		}

		string Next(string sWhere, params object[] values)
		{
			DataTable dt = RunSql("update syBMGZB set nDQLS=case when sDQRQ=to_char(now(),sRQGS) then nDQLS+1 else 1 end,"
				+ " sDQRQ=to_char(now(),sRQGS) where " + sWhere
				+ " returning sBMQZ||sDQRQ||lpad(nDQLS::text,nLSWS,'0')", values);
			return dt.Rows.Count == 0 ? "" : dt.Rows[0][0].ToString();
		}
	}
}
