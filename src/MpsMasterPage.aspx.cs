/*
 * A generic master/detail editor for the table named in txtTableName; that table's data dictionary
 * entry supplies the captions, and WebTools builds the grid columns and detail fields from it. On
 * every request, postback or not, it rebuilds the dynamic grid and detail panel and rebinds at the
 * page and row saved in txtPageIndex and txtItemIndex, so the dynamic controls exist before the
 * postback event handlers run. The button-list handlers switch the detail panel between read-only
 * and editable, and txtStatus records whether Save should insert or update. After each change the
 * grid is rebound at the saved position.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;		// 结构
using Microsoft.Web.UI.WebControls;

using System.Drawing.Drawing2D;
using Web2004;

namespace Web2004
{
	public class MpsMasterPage : Web2004.PageBase
	{
		public Web2004.UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		/// <summary>
		/// Names the table for every WebTools and DataDictionaryDB call on the page.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// txtPageIndex and txtItemIndex carry the grid position across postbacks and are read with
		/// int.Parse, so they must hold integers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		/// <summary>
		/// Holds "Insert" or "Update"; Save treats any value other than "Insert" as an update.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;


		void Page_Load(object sender, System.EventArgs e)
		{

			string tableName=txtTableName.Text;
			DataAccess.Stru.DataDictionaryDetail structDataDictionaryDetail = (new DataAccess.DB.DataDictionaryDB().GetTableInfo(tableName));
			// When the dictionary has no entry for the table, nothing is built or bound.
			if(structDataDictionaryDetail==null)return;
			lblCaption.Text=structDataDictionaryDetail.sObjectCaptionCn + "--列表";
			lblDetailCaption.Text=structDataDictionaryDetail.sObjectCaptionCn + "--明细";
			//创建动态控件
			WebTools myWebTools = new WebTools(txtTableName.Text ,this);
			//初始DataGrid
			myWebTools.InitDataGrid(this.ResultGrid);
			//初始明细面板
			myWebTools.InitPanel(this.tbDetail);
			// 绑定dataGrid和明细值
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
			// Only the first load applies language texts and locks the panel; on postbacks, the
			// myDataGridBind call above has already locked it.
			if(! this.Page.IsPostBack)
			{
				LanguageChange myLanguageChange = new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);

				SetEnabled(false);
			}
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this); // 权限控制
			myUCButtonList.ibtInsert.Click +=new EventHandler (ibtInsert_Click);
			myUCButtonList.ibtSave.Click +=new EventHandler (ibtSave_Click);
			myUCButtonList.ibtDelete.Click +=new EventHandler (ibtDelete_Click);
			myUCButtonList.ibtCancel.Click +=new EventHandler (ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click +=new EventHandler (ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所必需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ResultGrid.PageIndexChanged += new DataGridPageChangedEventHandler(this.ResultGrid_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new EventHandler(this.ResultGrid_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 自定义事件
		/// <summary>
		/// Loads the rows visible to the session's nLeaderID unit (0 means every unit) with the
		/// dictionary-built SELECT and binds the requested page and row. It then loads that row's
		/// detail and locks the panel. If the requested row is past the end of the page, nID stays
		/// 0 and the detail gets the same 0 state that Insert uses.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			//初始化DataGrid
			string sWhere = " where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "+ Session["nLeaderID"].ToString() + " = 0 ) ";
			string sSql = new DataAccess.DB.DataDictionaryDB().GetSelectSQL(txtTableName.Text,sWhere);
			DataTable dtData =(new DataAccess.DB.PublicAccess()).PublicSearchDataTable(sSql);
			this.ResultGrid.DataSource = dtData;
			if(this.ResultGrid.PageCount>nPageIndex)
				this.ResultGrid.CurrentPageIndex = nPageIndex;
			else this.ResultGrid.CurrentPageIndex=0;
			// //如果当前 checkForm 增、修、删后 当前页无数据，跳转到第一页
			try { this.ResultGrid.DataBind(); }
			catch { this.ResultGrid.CurrentPageIndex=0;this.ResultGrid.DataBind(); }
			int nID=0;
			if(this.ResultGrid.Items.Count>nRowIndex)
			{
				this.ResultGrid.SelectedIndex= nRowIndex;
				// The first cell must hold an integer key, or int.Parse throws.
				nID=int.Parse(this.ResultGrid.SelectedItem.Cells[0].Text);// nID初始化
			}
			rGetDetail(nID);// 初始化
			SetEnabled(false);
		}
		/// <summary>
		/// Builds a new WebTools for the current table on each call; true makes the detail panel
		/// editable and false locks it.
		/// </summary>
		private void SetEnabled(bool b)
		{
			WebTools myWebTools = new WebTools( txtTableName.Text ,this);
			myWebTools.SetPanelStatus(b);
		}
		//根据提供的关键字，调出明细。
		private void rGetDetail(int nID)
		{
			WebTools myWebTools = new WebTools( txtTableName.Text , this);
			myWebTools.InvokeDBGetDetail(nID);
		}
		#endregion

		#region 自定义事件
		/// <summary>
		/// Clears the detail to its 0 state, unlocks it and marks Save as an insert.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			this.rGetDetail(0);	// 将值变为0表示初始化
			this.SetEnabled(true);// 使明细部分可以编辑
			this.txtStatus.Text="Insert";
				
		}
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if(this.ResultGrid.Items.Count== 0) return;	//无记录
			// Stops the delete when no row is selected, since SelectedItem would then be null.
			if(this.ResultGrid.SelectedIndex < 0 || this.ResultGrid.SelectedIndex >= this.ResultGrid.Items.Count) return;
			int nID=int.Parse(this.ResultGrid.SelectedItem.Cells[0].Text);
			// The record is logged under the session user before it is deleted, so this call must
			// stay ahead of InvokeDBDelete.
			new DataAccess.DB.DataDictionaryDB().WriteLog(Session["nUserID"].ToString(), this.txtTableName.Text,nID.ToString(),"删除前的值"); 
			WebTools myWebTools = new WebTools(this.txtTableName.Text ,this); //并不加载	
			myWebTools.InvokeDBDelete(nID);//删除
			this.myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled(true);// 使明细部分可以编辑
			this.txtStatus.Text="Update";
		}
		private void ibtSave_Click(object sender, System.EventArgs e)
		{

			int nReturn=0;
			if(this.txtStatus.Text!="Insert")   // 修改
			{
				//继续准备其他数据属性
				WebTools myWebTools = new WebTools(this.txtTableName.Text ,this); //并不加载
				// A return of -1 calls ibtListSaveAndCancel and skips the rebind below, so the
				// entered values stay on screen.
				nReturn=myWebTools.InvokeDBMethod("UpdateRecord");
				if(nReturn==-1)myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				// On insert, an sYHID text box, if the panel has one, gets the session nUserID
				// before the record is written; other control types are left alone, and an error
				// while setting it is swallowed.
				System.Web.UI.Control c = MyFindControl(this,"sYHID");
				if(c!=null)
				{
					switch(c.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try { ((TextBox)c).Text=Session["nUserID"].ToString(); }
							catch {} break;
					}
				}

				WebTools myWebTools = new WebTools(this.txtTableName.Text ,this); //并不加载
				nReturn=myWebTools.InvokeDBMethod("InsertRecord"); // 带出Key
				if(nReturn==-1)myUCButtonList.ibtListSaveAndCancel();
			}
			if(nReturn!=-1)
				myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}

		private void ibtCancel_Click(object sender, System.EventArgs e) 
		{
			this.SetEnabled(false);// 关闭明细部分可以编辑
			// Rebinding reloads the saved row's stored values, dropping unsaved edits in the
			// panel.
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}
		/// <summary>
		/// Stores the new position so that later rebinds, including the one in every Page_Load,
		/// return to this row.
		/// </summary>
		private void ResultGrid_SelectedIndexChanged(object sender, System.EventArgs e) {
			int nID=int.Parse(this.ResultGrid.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false); // 使明细部分不可以编辑
			this.txtPageIndex.Text = this.ResultGrid.CurrentPageIndex.ToString();
			this.txtItemIndex.Text = this.ResultGrid.SelectedIndex.ToString();
		}
		/// <summary>
		/// myDataGridBind selects row 0 when the new page has rows, and that index is what gets
		/// stored.
		/// </summary>
		private void ResultGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
			myDataGridBind(e.NewPageIndex,0);
			this.txtPageIndex.Text = this.ResultGrid.CurrentPageIndex.ToString();
			this.txtItemIndex.Text = this.ResultGrid.SelectedIndex.ToString();
		}
		#endregion
	}
}
