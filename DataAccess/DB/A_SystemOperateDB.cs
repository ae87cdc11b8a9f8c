/*
 * Reads, inserts, updates and deletes single A_SystemOperate rows keyed by SystemOperateID.
 * RightDB and the role links refer to these rows. Each method forwards to the DbBase helper for
 * its action.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class A_SystemOperateDB : DbBase
	{
		public A_SystemOperateDetail GetA_SystemOperateInfo(int SystemOperateID)
		{
			return Get<A_SystemOperateDetail>("A_SystemOperate", "SystemOperateID", SystemOperateID);
		}

		public int InsertRecord(A_SystemOperateDetail rDetail)
		{
			return Insert("A_SystemOperate", "SystemOperateID", rDetail);
		}

		public int UpdateRecord(A_SystemOperateDetail rDetail)
		{
			return Update("A_SystemOperate", "SystemOperateID", rDetail);
		}

		public int DeleteRecord(int SystemOperateID)
		{
			return Delete("A_SystemOperate", "SystemOperateID", SystemOperateID);
		}
	}
}
