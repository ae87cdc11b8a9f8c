/*
 * Maintenance page for the table named in txtTableName, with a list taken from the dictionary
 * select plus the tbSearch filter, ordered by sZZCSJC. WebTools sets up the grid, detail panel and
 * search table on each request that finds dictionary info, and data is bound on the first request
 * and after each action. Page and row travel in txtPageIndex and txtItemIndex, and edit mode in
 * txtStatus. myDataGridBind moves a row index past the end of the page to the last row, so the
 * selection stays on the page after a delete.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using Microsoft.Web.UI.WebControls;
	using Microsoft.VisualBasic;

	using DataAccess.Stru;
	using DataAccess.DB; 
	/// <summary>
	///		teZZCSBfrm01 的摘要说明。
	/// </summary>
	public class teZZCSBfrm01 : PageBase
	{
		#region 控件定义
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label txtStatus;
		#endregion  

		#region WEBFORM设计代码
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{				
			string sTableName;
			sTableName=txtTableName.Text;
			
			//生成列表内容
			DataAccess.Stru.DataDictionaryDetail myDataDictionaryInfo;
			myDataDictionaryInfo=new DataDictionaryDB().GetTableInfo(sTableName);
			// Without dictionary info, nothing is set up or bound.
			if(myDataDictionaryInfo==null)
				return;
			else
			{
				lblCaption.Text=myDataDictionaryInfo.sObjectCaptionCn+"--列表";
				lblDetailCaption.Text=myDataDictionaryInfo.sObjectCaptionCn+"--明细";
			}		
			//生成列表及面板
			WebTools myWebTools;			
			myWebTools=new WebTools(txtTableName.Text,this);
			myWebTools.InitDataGrid(dgd);
			myWebTools.InitPanel(tbDetail);
			myWebTools.InitSearchTable(tbSearch);

			//加载语言
			if(!this.Page.IsPostBack)
			{
				LanguageChange myLanguageChange;
				myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);			

				// Only the first request binds here; postbacks bind from the handlers.
				this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
				SetEnabled(false);
			}


			
		}

		#region 页面中所用到的控件事件函数

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// The buttons are wired during init so their clicks are handled on postback.
			CALDETEC_PageInit(this);
			myUCButtonList.ibtInsert.Click += new EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new EventHandler(this.ibtUpdate_Click);
		}


		#endregion
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{			
			// The requested indices are stored before the SQL is built from the table's dictionary
			// select, the search filter and the order clause.
			txtPageIndex.Text = nPageIndex.ToString();
			txtItemIndex.Text = nRowIndex.ToString();

			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			string sSearchSQL=myWebTools.sGetSearchSQL(tbSearch);

			sSearchSQL += " order by sZZCSJC ";
			string sSQL="";
			sSQL=new DataDictionaryDB().GetSelectSQL(txtTableName.Text,sSearchSQL);			
			DataTable myDataTable;
			myDataTable=new PublicAccess().PublicSearchDataTable(sSQL);
			dgd.DataSource=myDataTable;	
			
			// Page indices at or beyond PageCount fall back to page 0; asking for page 3 with 2
			// pages shows page 0.
			if(dgd.PageCount > nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex = 0;
			// A bind that still throws is retried once on page 0.
			try
			{
				dgd.DataBind();				
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();	
			}
			int nID=0;
			if(dgd.Items.Count > nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex;
				nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else if(dgd.Items.Count > 0)
			{
				// Past the end, the last row is selected and its index stored; nRowIndex 5 on a
				// page of 3 rows selects row 2 and stores "2".
				dgd.SelectedIndex = dgd.Items.Count - 1;
				txtItemIndex.Text = dgd.SelectedIndex.ToString();
				nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
			{
				// An empty page selects nothing, stores "0" and loads detail for ID 0.
				dgd.SelectedIndex = -1;
				txtItemIndex.Text = "0";
			}
			rGetDetail(nID);
			
			SetEnabled(false);			
		}		
		
		private void SetEnabled(bool b)
		{
			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			myWebTools.SetPanelStatus(b);
		}

		private void rGetDetail(int nID)
		{
			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			myWebTools.InvokeDBGetDetail(nID);
		}

		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// The rebind reloads the selected row and locks the panel, so unlocking and loading ID
			// 0 must come after it.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			SetEnabled(true);
			txtStatus.Text = "Insert";
			rGetDetail(0);
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Only an empty grid is rejected, and Session["nUserID"] must be set for the log call.
			if (dgd.Items.Count == 0)
				return;
			int nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");	//日志
			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			myWebTools.InvokeDBDelete(nID);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			SetEnabled(true);
			txtStatus.Text = "Update";
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nReturnValue=0;
			
			if (nReturnValue==-1) myUCButtonList.ibtListSaveAndCancel();
			// Any status other than "Insert" saves as an update, and on insert the sYHID text box
			// gets the session user before the record is inserted.
			if(txtStatus.Text!="Insert")
			{
				WebTools myWebTools=new WebTools(txtTableName.Text,this);
				nReturnValue=myWebTools.InvokeDBMethod("UpdateRecord");
				if (nReturnValue==-1) myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				//登录用户。
				System.Web.UI.Control objCon;
				objCon=this.MyFindControl(this,"sYHID");
				if (objCon!=null)
				{
				switch(objCon.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						try
						{
							((TextBox)objCon).Text=Session["nUserID"].ToString();
						}
						catch
						{}
						break;
				}  
				}
				WebTools myWebTools=new WebTools(txtTableName.Text,this);
				nReturnValue=myWebTools.InvokeDBMethod("InsertRecord");
				if (nReturnValue==-1) myUCButtonList.ibtListSaveAndCancel();
			}					
			// A -1 result skips the rebind.
			if (nReturnValue!=-1)
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID=0;
			nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			// The clicked page and row are stored first, so the rebind reselects the same row.
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Shows the new page with row 0 selected, then records the page actually shown.
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search always starts at page 0, row 0.
			txtPageIndex.Text = "0";
			txtItemIndex.Text = "0";
			
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));	
		}
	}
}
