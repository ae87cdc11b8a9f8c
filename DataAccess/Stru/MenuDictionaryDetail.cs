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
	}
}
