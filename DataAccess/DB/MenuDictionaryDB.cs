using DataAccess.Stru;

namespace DataAccess.DB
{
	public class MenuDictionaryDB : DbBase
	{
		public MenuDictionaryDetail[] GetMenuDictionaryInfo(string[] sResultColumns, string[] sWhereColumns, string[] sWhereExprs)
		{
			return Select<MenuDictionaryDetail>("A_MenuDictionary", "MenuOrder, MenuID", sResultColumns, sWhereColumns, sWhereExprs);
		}
	}
}
