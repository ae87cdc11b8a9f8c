/*
 * Shows roles in a paged grid next to a tree of modules and their active menus, where every node
 * opens RightModify.aspx in the frame named treeModify. Selecting a role stores in session a comma
 * list of its granted operation IDs that starts with "0". Save strips that prefix and passes the
 * rest, with the role ID, to nRoleSaveRight. Update sets session "RightStatus" to "Modify", and
 * Select, Save and Cancel clear it.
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
	public partial class RightManage : PageBase
	{
		//用户操作列表
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgdRole;
		protected System.Web.UI.WebControls.Label lblFrame;
		protected System.Web.UI.HtmlControls.HtmlGenericControl treeModify;
		protected System.Web.UI.WebControls.Label Label1;
		protected Microsoft.Web.UI.WebControls.TreeView treMenu;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request, because InitTree adds nodes without clearing the
			// tree and would duplicate them on every postback.
			if (!this.Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				PageRefresh();
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);

			// The button handlers are attached here, during init, so they are in place before the
			// postback click events are raised.
			myUCButtonList.ibtListUpdate();
			myUCButtonList.ibtSave.Click+=new EventHandler(ibtSave_Click);
			myUCButtonList.ibtCancel.Click+=new EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click+=new EventHandler(ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdRole.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdRole_PageIndexChanged);
			this.dgdRole.SelectedIndexChanged += new System.EventHandler(this.dgdRole_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void PageRefresh()
		{
			//角色信息绑定
			RoleBind();
			//权限树绑定
			InitTree();
		}

		private void InitTree()
		{
			// A "*" field list with an empty condition fetches every module, and each module
			// becomes a root node whose children are its menus with parent ID 0.
			ModulesDetail []sModule=new ModulesDB().GetModulesInfo("*", "", "");
			for (int i=0;i<sModule.Length;++i)
			{
				TreeNode myNode=new TreeNode();
				myNode.Text=sModule[i].sModuleName; 
				myNode.NavigateUrl="RightModify.aspx";
				myNode.NodeData=sModule[i].nModuleID.ToString();
				myNode.Target="treeModify";
				AddFirstNode(myNode,sModule[i].nModuleID,0);
				treMenu.Nodes.Add(myNode);

			}
		}

		/// <summary>
		/// Adds under node the active menus (nMenuStatus=1) of the module whose parent is
		/// nParentMenuID, with each condition value paired by index to its field. It then recurses
		/// with each child's menu ID as the new parent, so depth follows the menu hierarchy. It
		/// returns the same node it was given.
		/// </summary>
		private TreeNode AddFirstNode(TreeNode node, int nModuleID, int nParentMenuID)
		{
			string []sFieldArr=new string[1];
			string []sWhereField=new string[3];
			string []sWhereValue=new string[3];
			sFieldArr[0]="*";
			sWhereField[0]="nModuleID";
			sWhereValue[0]="="+nModuleID.ToString();
			sWhereField[1]="nParentMenuID";
			sWhereValue[1]="="+nParentMenuID.ToString();
			sWhereField[2]="nMenuStatus";
			sWhereValue[2]="=1";
			
			MenuDictionaryDetail[] menuDictionary=new MenuDictionaryDB().GetMenuDictionaryInfo(sFieldArr, sWhereField, sWhereValue);
			if (menuDictionary!=null)
			{
				for (int i=0;i<menuDictionary.Length;++i)
				{
					int nSystemOperateID=menuDictionary[i].nSystemOperateID;
					SystemOperateDetail[] systemOperate=new SystemOperateDB().GetSystemOperateInfo("*", "nSystemOperateID", "="+nSystemOperateID.ToString());
					string pageCode="";
					// Only the first matching operation's page code is used.
					if (systemOperate!=null)
						pageCode=systemOperate[0].sOperatePageCode;

					TreeNode myNode=new TreeNode();
					myNode.Text=menuDictionary[i].sMenuName;
					myNode.NodeData=menuDictionary[i].nMenuID.ToString();
					// A node with a page code gets icon 110 and passes sPageCode in its URL, and
					// any other node gets icon 111 and the bare page.
					if (pageCode!=null && pageCode!="")
					{
						myNode.ImageUrl="../Images/110.gif";
						myNode.NavigateUrl="RightModify.aspx?sPageCode="+pageCode.ToString();
					}
					else
					{
						myNode.ImageUrl="../Images/111.gif";
						myNode.NavigateUrl="RightModify.aspx";
					}

					myNode.Target="treeModify";
					AddFirstNode(myNode,menuDictionary[i].nModuleID,menuDictionary[i].nMenuID);
					node.Nodes.Add(myNode);
				}
			}

			return node;
		}

		//获取角色信息中的操作权限列表
		private void GetSystemOperateList()
		{
			int nRoleID=0;
			try
			{
				// When no row is selected or the first cell is not a number, the exception is
				// swallowed and nRoleID stays 0, so the query runs for role 0.
				nRoleID=Int32.Parse(dgdRole.SelectedItem.Cells[0].Text);
			}
			catch	
			{}

			Role2SystemOperateDetail []role2SystemOperate=new Role2SystemOperateDB().GetRole2SystemOperateInfo("*", "nRoleID", "="+nRoleID.ToString());
			// The list starts with "0" so it is never empty, and operations 5 and 9 give "0,5,9".
			string sOperateList="0";
			if (role2SystemOperate!=null)
			{
				for (int i=0;i<role2SystemOperate.Length;++i)
					sOperateList=sOperateList+","+role2SystemOperate[i].nSystemOperateID.ToString();
			}
			Session["sOperateList"]=sOperateList.ToString();
		}

		private void dgdRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myUCButtonList.ibtListUpdate();
			GetSystemOperateList();
			Session["RightStatus"]=null;
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			Session["RightStatus"]="Modify";
			// The selected tree node's NavigateUrl becomes the iframe src, so the matching
			// RightModify page loads in treeModify.
			string sourcePage=treMenu.GetNodeFromIndex(treMenu.SelectedNodeIndex).NavigateUrl;
			this.lblFrame.Text="<IFRAME id='treeModify' style='WIDTH: 100%; HEIGHT: 100%' name='treeModify' src='"+sourcePage+"' frameBorder='0' scrolling='auto' runat='server'></IFRAME>";
	
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nRoleID=0;
			try
			{
				nRoleID=Int32.Parse(dgdRole.SelectedItem.Cells[0].Text);
			}
			catch	
			{}

			OperatorDetail rUser=rOperatorDetail;
			// Saving is refused when no role is parsed or when no role selection has built the
			// session list.
			if (Session["sOperateList"]==null || nRoleID==0)
			{
				Response.Write("<script language= javascript>alert('"+"操作数据库错误：保存失败！"+"');</script>");
				myUCButtonList.ibtListUpdate();
				Session["RightStatus"]=null;
				return ;
			}
			string sOperateList=Session["sOperateList"].ToString();
			// Substring(2) drops the "0," prefix, so "0,5,9" becomes "5,9" and a bare "0" becomes
			// an empty list.
			if (sOperateList.Length>2)
				sOperateList=sOperateList.Substring(2);
			else
				sOperateList="";
			
			if (nRoleID!=0)
			{
				int nReturn=new LoginMng().nRoleSaveRight(nRoleID,sOperateList,rUser);
				if (nReturn<0)
				{
					// A negative return value is used as an error ID to look up the alert text,
					// and nothing is shown if the lookup finds none.
					ErrorInformationsDetail tErrorInformationsDetail=new ErrorInformationsDB().GetErrorInformationsInfo(nReturn);
					if (tErrorInformationsDetail!=null)
					{
						string strJavaScript="<script language= javascript>"+
							"alert('"+"操作数据库错误："+tErrorInformationsDetail.sErrorDescription+"');</script>";
						Response.Write(strJavaScript);
					}
				}
			}
			myUCButtonList.ibtListUpdate();
			Session["RightStatus"]=null;
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			myUCButtonList.ibtListUpdate();
			Session["RightStatus"]=null;
			// Rebuilds the session list from the stored operations of the selected role.
			GetSystemOperateList();
		}

		private void dgdRole_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Moves the grid to the requested page and then rebinds so the grid shows that page.
			this.dgdRole.CurrentPageIndex=e.NewPageIndex;
			RoleBind();
		}


		/// <summary>Lists the roles in dgdRole, the role's ID in the first column.</summary>
		private void RoleBind()
		{
			RolesDetail[] myRolesDetail = new RolesDB().GetRolesInfo("*", "", "");
			dgdRole.DataSource = ArraryToDataTable.rConvertArraryToDataTable(myRolesDetail, typeof(RolesDetail));
			try
			{
				dgdRole.DataBind();
			}
			catch
			{
				// If binding fails, for example because the current page index is past the last
				// page, it rebinds from the first page.
				dgdRole.CurrentPageIndex = 0;
				dgdRole.DataBind();
			}
		}
	}
}
