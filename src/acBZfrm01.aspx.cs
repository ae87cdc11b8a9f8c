/*
 * Generic list-and-detail page for the table named in the hidden txtTableName box. On each request
 * WebTools rebuilds the grid and detail panel from the data dictionary, and the grid is rebound at
 * the page and row stored in txtPageIndex and txtItemIndex. The button-list events switch the
 * panel between editing and read-only. Their status is kept in txtStatus, and saving calls the
 * insert or update method by name through WebTools.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;
namespace Web2004
{
	/// <summary>
	/// acBZfrm01 的摘要说明。
	/// </summary>
	public class acBZfrm01 :PageBase
	{
		/// <summary>
		/// Button-list user control whose buttons are wired to this page's handlers in OnInit.
		/// </summary>
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		/// <summary>
		/// Label holding "Insert" or "Update" between the edit click and the save click; its text
		/// is kept across postbacks by view state.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			string st=txtTableName.Text;
			DataDictionaryDetail tb=new DataDictionaryDB().GetTableInfo(st);
			// An unknown table name leaves the page unbuilt and unbound.
			if(tb==null)
				return;
			lblCaption.Text =tb.sObjectCaptionCn +"--列表";
			lblDetailCaption.Text =tb.sObjectCaptionCn +"--明细";

			WebTools wt=new WebTools(txtTableName.Text ,this);
			wt.InitDataGrid(dgd);
			wt.InitPanel(tbDetail);
			// Rebinds on every request, postbacks included, before any click handler runs; both
			// boxes must hold integers or int.Parse throws.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			if(!this.Page.IsPostBack)
			{
			
				new LanguageChange().WriteControlText(this );
				new LanguageChange().ReadControlText(this);
				SetEnabled(false);
				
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
			// Rights and session checks run after the base Init and before the button handlers are
			// attached; a denied user ends the response here.
			CALDETEC_PageInit(this);
			//事件订阅
			this.myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click +=new EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click +=new EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click +=new EventHandler(this.ibtUpdate_Click);
		
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region datagrid
		/// <summary>
		/// Clamps the requested page to 0 when it is not below PageCount and retries at page 0 if
		/// binding fails. It selects the requested row only when the page has that many rows. For
		/// example, row 3 on a page with 2 rows clears the selection and loads detail for ID 0.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string st=new DataDictionaryDB().GetSelectSQL (txtTableName.Text,"");
			DataTable dt=new PublicAccess().PublicSearchDataTable (st);
			dgd.DataSource=dt;
			if(dgd.PageCount > nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;
			else
				dgd.CurrentPageIndex=0;
			try
			{
				dgd.DataBind();  
			}
			catch
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();  
			}
			int nID=0;
			if(dgd.Items.Count>nRowIndex)
			{
				dgd.SelectedIndex =nRowIndex;
				// The first grid cell must hold the record's integer ID.
				nID=int.Parse(dgd.SelectedItem.Cells[0].Text );
			}
			else
				dgd.SelectedIndex=-1;
			rGetDetail(nID);
			// Every rebind leaves the detail panel read-only.
			SetEnabled(false);
		}
		#endregion 
		#region 按钮功能
		private void SetEnabled(bool b)
		{
			WebTools wt=new WebTools(txtTableName.Text ,this); 
			wt.SetPanelStatus(b);
		}
	
		private void rGetDetail(int nID)
		{
			WebTools wt=new WebTools(txtTableName.Text ,this); 
			wt.InvokeDBGetDetail (nID);
		}
		//插入
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// ID 0 loads the detail for a new record before the panel is enabled for input.
			rGetDetail(0);
			SetEnabled(true);
			txtStatus.Text ="Insert";
		}
		//删除
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
	
			// Needs a selected row; the log entry is written before the delete so the prior values
			// are recorded.
			if(dgd.Items.Count==0 || dgd.SelectedItem==null)return;
			int nID=int.Parse(dgd.SelectedItem.Cells[0].Text );
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString() ,txtTableName.Text ,nID.ToString ()
				,"删除前的值");
			WebTools wt=new WebTools(txtTableName.Text ,this); 
			wt.InvokeDBDelete (nID);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}
		//修改
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text ="Update";
		}
		//保存
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int ID=0;
		
			if(ID==-1)
				myUCButtonList.ibtListSaveAndCancel();
			if(txtStatus.Text=="Insert")
			{
				//如果是插入，则将操作员填成当前UserID
				Control cl=MyFindControl(this,"sYHID");
				if(cl!=null)
				{
					switch(cl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox)cl).Text =Session["nUserID"].ToString ();
							}
							catch{}
							break;
					}
				}
			}
			if(txtStatus.Text!="Insert")
			{
				WebTools wt=new WebTools(txtTableName.Text ,this); 
				// -1 from the insert or update call passes control to the button list's
				// save-and-cancel handling and skips the rebind.
				ID=wt.InvokeDBMethod("UpdateRecord");
				if(ID==-1)
					myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				WebTools wt=new WebTools(txtTableName.Text ,this); 
				ID=wt.InvokeDBMethod("InsertRecord");
				if(ID==-1)
					myUCButtonList.ibtListSaveAndCancel();
			}
			if(ID!=-1)
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}
		//取消
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}
		#endregion
		#region datagrid事件
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int ID=int.Parse(dgd.SelectedItem.Cells[0].Text );
			rGetDetail(ID);
			SetEnabled(false);
			// Stores the page and row so the rebind in Page_Load on later postbacks restores this
			// selection.
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text =dgd.SelectedIndex.ToString();
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// A page change always selects the first row of the new page.
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text =dgd.SelectedIndex.ToString();

		}
		#endregion

	}
}
