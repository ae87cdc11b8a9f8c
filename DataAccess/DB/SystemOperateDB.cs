/*
 * Lists the A_SystemOperate rows that match a filter, sorted by SystemOperateID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class SystemOperateDB : DbBase
	{
		public SystemOperateDetail[] GetSystemOperateInfo(string sResultColumns, string sWhereColumn, string sWhereExpr)
		{
			return Select<SystemOperateDetail>("A_SystemOperate", "SystemOperateID", sResultColumns, sWhereColumn, sWhereExpr);
		}
	}
}
