/*
 * Single-row access to A_WorkGrade keyed by nWorkGradeID. It uses WorkGradeDetail, the same detail
 * type that WorkGradeDB's filtered list returns, and each method forwards to the matching DbBase
 * helper.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class A_WorkGradeDB : DbBase
	{
		public WorkGradeDetail GetA_WorkGradeInfo(int nWorkGradeID)
		{
			return Get<WorkGradeDetail>("A_WorkGrade", "nWorkGradeID", nWorkGradeID);
		}

		public int InsertRecord(WorkGradeDetail rDetail)
		{
			return Insert("A_WorkGrade", "nWorkGradeID", rDetail);
		}

		public int UpdateRecord(WorkGradeDetail rDetail)
		{
			return Update("A_WorkGrade", "nWorkGradeID", rDetail);
		}

		public int DeleteRecord(int nWorkGradeID)
		{
			return Delete("A_WorkGrade", "nWorkGradeID", nWorkGradeID);
		}
	}
}
