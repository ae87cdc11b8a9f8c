/*
 * Main framed page. On the first request it sends a visitor without Session["DefaultUrl"] to
 * LoginPage.aspx; otherwise it renders an iframe named MainFrame on that URL into lblFrame and
 * builds the MainMeun tree. The tree has one root per module from ModulesDB, and AddFirstNode then
 * recurses through active menu entries by parent id, attaching each child under its parent. An
 * entry gets a link into MainFrame only when the right check for the user in Session["nUserID"]
 * returns 1.
 */
namespace Web2004
{
	using System;
	using System.Configuration;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using DataAccess.Stru;
	using DataAccess.DB;
	using Microsoft.Web.UI.WebControls;
	public class MainForm : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton ibtLogin;
		protected System.Web.UI.WebControls.ImageButton ibtTools;
		protected System.Web.UI.WebControls.ImageButton ibtHelp;
		protected System.Web.UI.WebControls.HyperLink Hyperlink5;
		protected System.Web.UI.WebControls.HyperLink hplCalculator;
		protected System.Web.UI.WebControls.HyperLink hplCalendar;
		protected System.Web.UI.WebControls.HyperLink Hyperlink4;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.HyperLink Hyperlink2;
		protected System.Web.UI.WebControls.HyperLink Hyperlink3;
		protected Microsoft.Web.UI.WebControls.TreeView MainMeun;
		protected System.Web.UI.WebControls.Label lblFrame;
		protected System.Web.UI.WebControls.HyperLink hplHomepage;
		protected System.Web.UI.WebControls.Panel pnlIndex1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				
				// The redirect ends the response, so the tree is built only for a session that has
				// a DefaultUrl.
				if(Session["DefaultUrl"] == null) 
					Response.Redirect("LoginPage.aspx");
				else
				{
					string url = Session["DefaultUrl"].ToString();

					// Tree node Targets name this frame, so menu pages open inside it.
					lblFrame.Text = "<IFRAME id='MainFrame' style='WIDTH: 100%; HEIGHT: 100%' name='MainFrame' src='" + url + "' frameBorder='0' scrolling='auto' runat='server'></IFRAME>";
				}


				PageRefresh();
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void PageRefresh()
		{
			InitMainMenu();
		}

		private void InitMainMenu()
		{
			int LangaueVer = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString());
			string RootPath ="";
				RootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
				
			// Empty filter arguments return all modules; each root node has no link and keeps the
			// module id in NodeData.
			DataAccess.Stru.ModulesDetail[] Modules = new DataAccess.DB.ModulesDB().GetModulesInfo("*", "", "");
			for (int i=0;i<Modules.Length;i++)
			{
				Microsoft.Web.UI.WebControls.TreeNode myTn = new Microsoft.Web.UI.WebControls.TreeNode();
				myTn.ImageUrl = "Images/111.gif";
				myTn.Text = Modules[i].sModuleName;
				myTn.NavigateUrl = "";
				myTn.NodeData = Modules[i].nModuleID.ToString();
				myTn.Target = "MainFrame";
				AddFirstNode(myTn, Modules[i].nModuleID, 0, RootPath);

				this.MainMeun.Nodes.Add(myTn);
			}
		}

		/// <summary>
		/// Adds child nodes under node for nModuleID and nParentMenuID, and returns node itself.
		/// Filters pair column names with operator-prefixed values: parent menu 12 in module 3
		/// gives "=3", "=12" and "=1", the last limiting entries to status 1.
		/// </summary>
		private Microsoft.Web.UI.WebControls.TreeNode AddFirstNode(Microsoft.Web.UI.WebControls.TreeNode node, int nModuleID, int nParentMenuID, string RootPath)
		{
			LoginMng login = new LoginMng();
			int nFlag = 0;
			string[] resultColumns = new string[1];
			string[] keyColumns = new string[3];
			string[] keyValues = new string[3];
			resultColumns[0] = "*";
			keyColumns[0] = "nModuleID";
			keyValues[0] = "=" + nModuleID.ToString();
			keyColumns[1] = "nParentMenuID";
			keyValues[1] = "=" + nParentMenuID.ToString();
			keyColumns[2] = "nMenuStatus";
			keyValues[2] = "=" + '1'; 
			DataAccess.Stru.MenuDictionaryDetail[] Menus = new DataAccess.DB.MenuDictionaryDB().GetMenuDictionaryInfo(resultColumns, keyColumns, keyValues);

			if ( Menus != null )
			{
				for (int i=0 ; i<Menus.Length ; i++)
				{
					int nSOID = Menus[i].nSystemOperateID;
					DataAccess.Stru.SystemOperateDetail[] SysOper = new DataAccess.DB.SystemOperateDB().GetSystemOperateInfo("*", "nSystemOperateID", "=" + nSOID.ToString());
					string strPage = "";
					// Only the first operation row's page code is used; an entry without one gets
					// no link but still appears.
					if(SysOper != null) 
						strPage = SysOper[0].sOperatePageCode; 

					Microsoft.Web.UI.WebControls.TreeNode mynode = new Microsoft.Web.UI.WebControls.TreeNode();
					mynode.Text = Menus[i].sMenuName;
					mynode.NodeData = Menus[i].nMenuID.ToString();
					mynode.ImageUrl = "Images/111.gif";
					if (strPage != null && strPage != "")
					{
						// A result other than 1 leaves the default icon and no link.
						nFlag = new RightDB().nGetFunctionRightByUserID(Session["nUserID"].ToString(),strPage,strPage);
						if (nFlag == 1)
						{
							mynode.ImageUrl = "Images/110.gif";
							mynode.NavigateUrl = RootPath + Menus[i].sOperatePage;
						}
					}

					mynode.Target = "MainFrame";
					// Recursing before the Add means each subtree is complete when it is attached;
					// the recursion stops where no child rows come back.
					AddFirstNode(mynode, Menus[i].nModuleID, Menus[i].nMenuID, RootPath);
					node.Nodes.Add(mynode);
				}
			}
			return node;
		}
	}
}
