/*
 * Plain department record; nFGSID has the same name as fields in puCGDDetail and prWFGZDDetail.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of A_Dept.</summary>
	public class DeptDetail
	{
		public int nDeptID;
		public string sDeptCode = "";
		public string sDeptName = "";
		public int nFGSID;
		public int nDeptType;
		public string sManager = "";
	}
}
