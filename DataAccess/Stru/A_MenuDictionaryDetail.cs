namespace DataAccess.Stru
{
	/// <summary>A row of A_MenuDictionary under its own column names, as the menu editor (WebTools) fills it.</summary>
	public class A_MenuDictionaryDetail
	{
		public int MenuID;
		public int ModuleID;
		public int ParentMenuID;
		public int RootID;
		public int MenuLevel;
		public int MenuOrder;
		public int MenuStatus;
		public int SystemOperateID;
		public string MenuName = "";
		public string OperatePage = "";
	}
}
