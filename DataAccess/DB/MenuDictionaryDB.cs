using DataAccess.Stru;

namespace DataAccess.DB
{
	public class MenuDictionaryDB : DbBase
	{
		/// <summary>A menu row with its module's name; a new Detail when there is none.</summary>
		public MenuDictionaryDetail GetMenuDictionaryInfo(int nMenuID)
		{
			MenuDictionaryDetail[] r = Rows<MenuDictionaryDetail>(RunSql("select m.*, o.ModuleName from A_MenuDictionary m"
				+ " left join A_Modules o on o.ModuleID=m.ModuleID where m.MenuID=@p0", nMenuID));
			return r == null ? new MenuDictionaryDetail() : r[0];
		}

		/// <summary>Stores a menu row (its module's name stays in A_Modules): 0, or -10004.</summary>
		public int nUpdateMenuDictionary(MenuDictionaryDetail r)
		{
			return ExecSql("update A_MenuDictionary set ModuleID=@p1, ParentMenuID=@p2, MenuOrder=@p3, MenuStatus=@p4, SystemOperateID=@p5,"
				+ " MenuName=@p6, MenuPicture=@p7, DisableMenuPicture=@p8, MenuLevel=@p9, RootID=@p10 where MenuID=@p0",
				r.nMenuID, r.nModuleID, r.nParentMenuID, r.nMenuOrder, r.nMenuStatus, r.nSystemOperateID,
				r.sMenuName, r.sMenuPicture, r.sDisableMenuPicture, r.nMenuLevel, r.nRootID) == 1 ? 0 : -10004;
		}

		public MenuDictionaryDetail[] GetMenuDictionaryInfo(string[] sResultColumns, string[] sWhereColumns, string[] sWhereExprs)
		{
			return Select<MenuDictionaryDetail>("A_MenuDictionary", "MenuOrder, MenuID", sResultColumns, sWhereColumns, sWhereExprs);
		}
	}
}
