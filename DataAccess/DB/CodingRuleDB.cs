using System.Data;

namespace DataAccess.DB
{
	/// <summary>Document numbers: prefix, date and a serial that starts again at 1 when the date part changes.</summary>
	public class CodingRuleDB : DbBase
	{
		/// <summary>The next number of a document type under a coding rule; "" when the rule is not set up.</summary>
		public string sGetSerial(int nRuleNo, string sDocType)
		{
			DataTable dt = RunSql("update A_CodingRule set CurrentSerial=case when CurrentDate=to_char(now(),DateFormat) then CurrentSerial+1 else 1 end,"
				+ " CurrentDate=to_char(now(),DateFormat) where RuleNo=@p0 and DocType=@p1"
				+ " returning Prefix||CurrentDate||lpad(CurrentSerial::text,SerialLength,'0')", nRuleNo, sDocType);
			return dt.Rows.Count == 0 ? "" : dt.Rows[0][0].ToString();
		}
	}
}
