namespace DataAccess.Stru
{
	/// <summary>A row of A_MenuDictionary.</summary>
	public class A_MenuDictionaryDetail
	{
		public int MenuID;
		public int ModuleID;
		public int ParentMenuID;
		public int MenuOrder;
		public int MenuStatus;
		public int SystemOperateID;
		public string MenuName = "";
		public string OperatePage = "";
	}
}
