/*
 * Lists the A_WorkGrade rows that match a filter, as WorkGradeDetail entries sorted by
 * nWorkGradeID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class WorkGradeDB : DbBase
	{
		public WorkGradeDetail[] GetWorkGradeInfo(string sResultColumns, string sWhereColumn, string sWhereExpr)
		{
			return Select<WorkGradeDetail>("A_WorkGrade", "nWorkGradeID", sResultColumns, sWhereColumn, sWhereExpr);
		}
	}
}
