/*
 * Runtime parameters of A_RunTimeParameter, where a row is picked by its ID together with its
 * ParameterName. Lists come from either a single filter or array filters, sorted by ID in both
 * cases.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class RunTimeParameterDB : DbBase
	{
		public RunTimeParameterDetail[] GetRunTimeParameterInfo(string sResultColumns, string sWhereColumn, string sWhereExpr)
		{
			return Select<RunTimeParameterDetail>("A_RunTimeParameter", "ID", sResultColumns, sWhereColumn, sWhereExpr);
		}

		public RunTimeParameterDetail[] GetRunTimeParameterInfo(string[] sResultColumns, string[] sWhereColumns, string[] sWhereExprs)
		{
			return Select<RunTimeParameterDetail>("A_RunTimeParameter", "ID", sResultColumns, sWhereColumns, sWhereExprs);
		}

		/// <summary>
		/// Only the caption and the first value change. If no row has both the ID and the name,
		/// nothing is written and no error is returned.
		/// </summary>
		public void UpdateRunTimeParameterInfo(int nID, string sParameterName, string sParameterCaption, string sParameterValue1)
		{
			ExecSql("update A_RunTimeParameter set ParameterCaption=@p2, ParameterValue1=@p3 where ID=@p0 and ParameterName=@p1",
				nID, sParameterName, sParameterCaption, sParameterValue1);
		}

		/// <summary>
		/// A negative helper result becomes -10005; any other result becomes 0.
		/// </summary>
		public int nInsertRunTimeParameter(RunTimeParameterDetail rDetail)
		{
			return Insert("A_RunTimeParameter", "nID", rDetail) < 0 ? -10005 : 0;
		}

		public int nDeleteRunTimeParameter(int nID, string sParameterName)
		{
			// Returns 0 only when exactly one row matched the ID and name pair. A match of no rows
			// or of several gives -10003.
			return ExecSql("delete from A_RunTimeParameter where ID=@p0 and ParameterName=@p1", nID, sParameterName) == 1 ? 0 : -10003;
		}
	}
}
