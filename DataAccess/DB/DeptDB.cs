/*
 * Department rows of A_Dept keyed by nDeptID. Insert turns a negative helper result into -10005
 * and anything else into 0, while update and delete return the helper's result unchanged.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class DeptDB : DbBase
	{
		public DeptDetail GetDeptInfo(int nDeptID)
		{
			return Get<DeptDetail>("A_Dept", "nDeptID", nDeptID);
		}

		public int nInsertDept(DeptDetail rDetail)
		{
			return Insert("A_Dept", "nDeptID", rDetail) < 0 ? -10005 : 0;
		}

		public int nUpdateDept(DeptDetail rDetail)
		{
			return Update("A_Dept", "nDeptID", rDetail);
		}

		public int nDeleteDept(int nDeptID)
		{
			return Delete("A_Dept", "nDeptID", nDeptID);
		}
	}
}
