/*
 * Module rows of A_Modules: one row by key, a filtered list sorted by ModuleID, and an update.
 * Each is passed straight to a DbBase helper.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class ModulesDB : DbBase
	{
		public ModulesDetail GetModulesInfo(int nModuleID)
		{
			return Get<ModulesDetail>("A_Modules", "nModuleID", nModuleID);
		}

		public ModulesDetail[] GetModulesInfo(string sResultColumns, string sWhereColumn, string sWhereExpr)
		{
			return Select<ModulesDetail>("A_Modules", "ModuleID", sResultColumns, sWhereColumn, sWhereExpr);
		}

		public int nUpdateModules(ModulesDetail rDetail)
		{
			return Update("A_Modules", "nModuleID", rDetail);
		}
	}
}
