/*
 * Plain module record; nModuleID has the same name as MenuDictionaryDetail.nModuleID.
 */
namespace DataAccess.Stru
{
	/// <summary>A row of A_Modules.</summary>
	public class ModulesDetail
	{
		public int nModuleID;
		public string sModuleName = "";
		public string sFootImage = "";
		public string sHeadImage1 = "";
		public string sHeadImage2 = "";
		public string sHeadImage3 = "";
		public string sHeadImage4 = "";
		/// <summary>
		/// Colours are kept as raw strings; nothing here parses them.
		/// </summary>
		public string sHeadBackColor = "";
		public string sSelectedForeColor = "";
	}
}
