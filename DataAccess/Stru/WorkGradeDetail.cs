namespace DataAccess.Stru
{
	/// <summary>A row of A_WorkGrade.</summary>
	public class WorkGradeDetail
	{
		public int nWorkGradeID;
		public string sWorkGradeName = "";
		public int nActivityStatus;
	}
}
