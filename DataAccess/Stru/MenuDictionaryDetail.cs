namespace DataAccess.Stru
{
	/// <summary>A row of A_MenuDictionary; sOperatePage is the page's URL under RootPath.</summary>
	public class MenuDictionaryDetail
	{
		public int nMenuID;
		public int nModuleID;
		public int nParentMenuID;
		public int nMenuOrder;
		public int nMenuStatus;
		public int nSystemOperateID;
		public string sMenuName = "";
		public string sOperatePage = "";
		public string sMenuPicture = "";
		public string sDisableMenuPicture = "";
		public int nMenuLevel;
		public int nRootID;
		/// <summary>The name of the menu's module (A_Modules), not a column of the menu.</summary>
		public string sModuleName = "";
	}
}
