/*
 * Builds a navigation tree with one top node per module and, under each one, that module's menu
 * entries loaded recursively by parent menu ID. Module nodes link to wFmMenuDetail.aspx with
 * ModuldID, and menu nodes link to it with MenuID; every link opens in the frame named MainFrame.
 * The tree is built on the first load and rebuilt by the refresh button. The dictionary button
 * redirects to Manage.aspx.
 */
namespace Web2004
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess.DB;
	using DataAccess.Stru;
	using Licence;

	/// <summary>
	///		wFmMenuInfo 的摘要说明。
	/// </summary>
	public class wFmMenuInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lblFrame;
		protected Microsoft.Web.UI.WebControls.TreeView MainMeun;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		protected System.Web.UI.WebControls.Button btnRefresh;
		protected System.Web.UI.WebControls.Button btnDict;
		protected System.Web.UI.WebControls.Button Button1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{
				LanguageChange LC=new LanguageChange();
				LC.WriteControlText(this);
				LC.ReadControlText(this);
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			this.btnDict.Click += new System.EventHandler(this.btnDict_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void PageRefresh()
		{
			InitMainMenu();				
		}
		public void InitMainMenu()
		{
			// Int32.Parse throws here if the LangaueVer setting is missing or not numeric.
			int liveID=Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString());
			string sPath="";
			sPath=(System.Configuration.ConfigurationSettings.AppSettings["RootPath"]);

			// Clearing first keeps a refresh from adding a second copy of every node.
			MainMeun.Nodes.Clear();

			ModulesDetail[] moduleD=(new ModulesDB()).GetModulesInfo("*","","");
			for(int i=0;i<moduleD.Length;i++)
			{
				Microsoft.Web.UI.WebControls.TreeNode nd = new Microsoft.Web.UI.WebControls.TreeNode();
				nd.ImageUrl="../Images/111.gif";
				nd.Text=moduleD[i].sModuleName;
				nd.NavigateUrl="";
				nd.NavigateUrl="wFmMenuDetail.aspx?ModuldID="+moduleD[i].nModuleID.ToString();//模块ID
				nd.NodeData=moduleD[i].nModuleID.ToString();//模块ID
				nd.Target="MainFrame";
				// Parent menu ID 0 fetches the module's top-level menus.
				AddFirstNode(nd,moduleD[i].nModuleID,0,sPath);
				MainMeun.Nodes.Add(nd);
			}
		}
		/// <summary>
		/// Fetches the menus whose nModuleID and nParentMenuID match. Each filter value is an
		/// operator-prefixed string such as "=3". The method then recurses with each menu's own ID
		/// as the parent, so tree depth follows the menu hierarchy, and it returns the node it was
		/// given.
		/// </summary>
		private Microsoft.Web.UI.WebControls.TreeNode AddFirstNode(Microsoft.Web.UI.WebControls.TreeNode node,int nModuleID,int nParentMenuID,string RootPath)
		{	
			LoginMng lm=new LoginMng();
			int nLeaves=0;
			string[] sField = new string[1];
			string[] sFieldName,sFieldValue;
			sField[0]="*";

			sFieldName=new string[2];
			sFieldValue=new string[2];
			sFieldName[0]="nModuleID";
			sFieldValue[0]="="+nModuleID.ToString();
			sFieldName[1]="nParentMenuID";
			sFieldValue[1]="="+nParentMenuID.ToString();

			MenuDictionaryDetail[] MD=(new MenuDictionaryDB()).GetMenuDictionaryInfo(sField,sFieldName,sFieldValue);

			if(MD!=null)
			{
				for(int i=0;i<MD.Length;i++)
				{
					int nShowBTN=MD[i].nSystemOperateID;

					// Reads the menu's operation record; when any are found, only the first
					// entry's page code is taken.
					SystemOperateDetail[] mdet=(new SystemOperateDB()).GetSystemOperateInfo("*","nSystemOperateID","="+nShowBTN.ToString());
					string OperatePageCode="";
					if(mdet!=null)
						OperatePageCode=mdet[0].sOperatePageCode;
					Microsoft.Web.UI.WebControls.TreeNode nd = new Microsoft.Web.UI.WebControls.TreeNode();
					nd.Text=MD[i].sMenuName;
					nd.NodeData=MD[i].nMenuID.ToString();//菜单ID
					nd.ImageUrl="../Images/111.gif";
					// nLeaves is set to 1 just before the test, so every menu node gets the
					// 110.gif image and a MenuID link.
					nLeaves=1;
					if(nLeaves==1)
					{
						nd.ImageUrl="../Images/110.gif";
						nd.NavigateUrl="wFmMenuDetail.aspx?MenuID="+MD[i].nMenuID.ToString();
					}
					nd.Target="MainFrame";				
					AddFirstNode(nd,MD[i].nModuleID,MD[i].nMenuID,RootPath);
					node.Nodes.Add(nd);
				}
			}
			return node;				
		}
		//-------------------------------------------------------		

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			// Rebuilds the whole tree from the database; InitMainMenu clears the old nodes first.
			InitMainMenu();				
		}

		private void btnDict_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Manage.aspx");
		}

	}
}
