/*
 * Builds a tree of every module, with its menus nested below it by parent menu ID. Each node links
 * to MenuModify in the frame named treeModify, with a module node passing nModuleID and a menu
 * node passing nMenuID. The first module's edit page is loaded into that frame when the tree is
 * first built.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using DataAccess.Stru;
using DataAccess.DB;
using TreeNode = Microsoft.Web.UI.WebControls.TreeNode;

namespace Web2004
{
	public class MenuSetting : PageBase
	{
		protected Microsoft.Web.UI.WebControls.TreeView treMenu;
		protected System.Web.UI.WebControls.Label lblFrame;
		protected System.Web.UI.HtmlControls.HtmlGenericControl treeModify;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				InitTree();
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
			//注册当前页面在权限表中有数据的按钮，根据用户权限自动显示该按钮
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void InitTree()
		{
			ModulesDetail[] AllModulesInfo=new ModulesDB().GetModulesInfo("*","","");
			for(int i=0;i<AllModulesInfo.Length;i++)
			{
				TreeNode nodeTemp=new TreeNode();
				nodeTemp.Text=AllModulesInfo[i].sModuleName;
				// The module ID goes both into the link and into NodeData, the same pattern the
				// menu nodes follow with the menu ID.
				nodeTemp.NavigateUrl="MenuModify.aspx?nModuleID="+AllModulesInfo[i].nModuleID.ToString();
				nodeTemp.NodeData=AllModulesInfo[i].nModuleID.ToString();
				nodeTemp.Target="treeModify";
				AddFirstNode(nodeTemp,AllModulesInfo[i].nModuleID,0);

				treMenu.Nodes.Add(nodeTemp);
				// The frame is written only for the first module. With no modules, lblFrame keeps
				// whatever it already held and no frame is loaded.
				if(i==0)
					lblFrame.Text="<IFRAME id='treeModify' style='WIDTH: 580px; HEIGHT: 445px' name='treeModify' src='MenuModify.aspx?nModuleID="+AllModulesInfo[i].nModuleID.ToString()+"' frameBorder='0' scrolling='auto' runat='server'></IFRAME>";
			}
		}

		/// <summary>
		/// Adds to the given node every menu of the module whose parent is nParentMenuID, then
		/// recurses on each one. For example, module 3 with parent 0 finds menu 12, which gets a
		/// Level=1 link, and the call with parent 12 then adds its children. The recursion ends
		/// only at menus with no children, so parent links must not form a loop. It returns the
		/// node it was given.
		/// </summary>
		private TreeNode AddFirstNode(TreeNode node,int nModuleID,int nParentMenuID)
		{
			string[] strFieldNames={"*"};
			string[] strWheresName={"nModuleID","nParentMenuID"};
			string[] strWheresCondition={"="+nModuleID.ToString(),"="+nParentMenuID.ToString()};
			MenuDictionaryDetail[] AllMenuInfo=new MenuDictionaryDB().GetMenuDictionaryInfo(strFieldNames,strWheresName,strWheresCondition);
			if(AllMenuInfo!=null)
			{
				for(int i=0;i<AllMenuInfo.Length;i++)
				{
					TreeNode nodeTemp=new TreeNode();
					nodeTemp.Text=AllMenuInfo[i].sMenuName;
					nodeTemp.NodeData=AllMenuInfo[i].nMenuID.ToString();
					// Only first-level menus, those with parent 0, get Level=1. That flag makes
					// MenuModify show their picture fields.
					if(nParentMenuID==0)
						nodeTemp.NavigateUrl="MenuModify.aspx?nMenuID="+AllMenuInfo[i].nMenuID.ToString()+"&Level=1";
					else
						nodeTemp.NavigateUrl="MenuModify.aspx?nMenuID="+AllMenuInfo[i].nMenuID.ToString();
					nodeTemp.Target="treeModify";
					AddFirstNode(nodeTemp,AllMenuInfo[i].nModuleID,AllMenuInfo[i].nMenuID);

					node.Nodes.Add(nodeTemp);
				}
			}
			return node;
		}
	}
}
