/*
 * Serves as a generic maintenance page for whichever table txtTableName names: the data dictionary
 * supplies captions and the select SQL, and WebTools builds the grid and detail panel and performs
 * the reads, inserts, updates and deletes. Page_Load rebinds on every request at the page and row
 * stored in txtPageIndex and txtItemIndex, which the grid event handlers update. txtStatus holds
 * "Insert" or "Update" between the toolbar click that opens the panel and the Save click that
 * reads it. The myUCButtonList toolbar buttons are wired in OnInit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web2004
{
	public class PackingRecordPage : PageBase
	{
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid RecordGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label txtStatus;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// An unknown table name makes GetTableInfo return null and the page stops before
			// captions, grid or panel are set up.
			string sTableName = txtTableName.Text;
			DataAccess.DB.DataDictionaryDB dd = new DataAccess.DB.DataDictionaryDB();
			DataAccess.Stru.DataDictionaryDetail	TestDataDictionary = dd.GetTableInfo (sTableName);
			if (null ==TestDataDictionary)
			{
				return ;
			}
			lblCaption.Text = TestDataDictionary.sObjectCaptionCn+"--列表";
			lblDetailCaption.Text = TestDataDictionary.sObjectCaptionCn+"--明细";
              
			// The grid and panel are initialised on every request, postbacks included, before the
			// button and grid handlers that use them run.
			WebTools  myWebTools = new WebTools(txtTableName.Text,this);
			myWebTools.InitDataGrid(RecordGrid);
			myWebTools.InitPanel(tbDetail);

			// int.Parse throws if either hidden box is empty or non-numeric.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
 
			if (Page.IsPostBack==false)
			{
				new LanguageChange().WriteControlText(this);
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
		
			// Attaching the toolbar handlers in OnInit puts them in place on every request before
			// postback events are raised.
			CALDETEC_PageInit(this);

			//插入记录
            myUCButtonList.ibtInsert.Click += new System.EventHandler(ibtInsert_Click);
			//保存记录
			myUCButtonList.ibtSave.Click += new System.EventHandler(ibtSave_Click);
			//删除记录
			myUCButtonList.ibtDelete.Click += new System.EventHandler(ibtDelete_Click);
			//退出
			myUCButtonList.ibtCancel.Click += new System.EventHandler(ibtCancel_Click);
			///更正
			myUCButtonList.ibtUpdate.Click += new System.EventHandler(ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.RecordGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.RecordGrid_PageIndexChanged);
			this.RecordGrid.SelectedIndexChanged += new System.EventHandler(this.RecordGrid_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			DataAccess.DB.DataDictionaryDB dd = new DataAccess.DB.DataDictionaryDB() ;
			//得到主表记录
			string sql = dd.GetSelectSQL (txtTableName.Text,"" );

			DataAccess.DB.PublicAccess  myPublicAccess  = new DataAccess.DB.PublicAccess() ;
			DataTable dt =(DataTable)myPublicAccess.PublicSearchDataTable( sql ) ;

			RecordGrid.DataSource = dt;
			if (RecordGrid.PageCount > nPageIndex)
				RecordGrid.CurrentPageIndex = nPageIndex;
			else
				RecordGrid.CurrentPageIndex =0;
			try
			{
				RecordGrid.DataBind();
			}
			catch
			{
				RecordGrid.CurrentPageIndex =0;
				RecordGrid.DataBind();
			}
			// Stays 0 when the requested row is not on the page; rGetDetail then gets the same id
			// 0 that ibtInsert_Click passes.
			int nCurrenId =0;
			if (RecordGrid.Items.Count >nRowIndex)
			{
				RecordGrid.SelectedIndex = nRowIndex;
				nCurrenId =int.Parse(RecordGrid.SelectedItem.Cells[0].Text) ;
			}
			else
				RecordGrid.SelectedIndex=-1;

			//主表
			rGetDetail(nCurrenId);
			// Because Page_Load rebinds on each postback, the panel is read-only before any
			// handler runs; the insert and update handlers enable it again afterwards.
			SetEnabled(false);
		}

		private void SetEnabled(bool b)
		{
			WebTools  myWebTools = new WebTools(txtTableName.Text,this);
			myWebTools.SetPanelStatus(b);		
		}


	   //显示详细信息
		private void rGetDetail(int nID)
		{
			WebTools  myWebTools = new WebTools(txtTableName.Text,this);

			myWebTools.InvokeDBGetDetail(nID);

		}


		private void ibtInsert_Click(object sender, System.EventArgs e)
		{

			// Loads id 0 into the panel and makes it editable; "Insert" tells ibtSave_Click to
			// call InsertRecord.
			rGetDetail(0);
			SetEnabled(true);	
			txtStatus.Text ="Insert";	

		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if (RecordGrid.Items.Count ==0 || RecordGrid.SelectedItem ==null)
			{
				return;
			}
			int nRowID =int.Parse(RecordGrid.SelectedItem.Cells[0].Text) ;

			DataAccess.DB.DataDictionaryDB dd = new DataAccess.DB.DataDictionaryDB() ;
			// Writes the log entry before the delete; a missing nUserID in the session throws
			// before anything is deleted.
			dd.WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nRowID.ToString(),"删除前的值");
			
			WebTools  myWebTools = new WebTools(txtTableName.Text,this);
			myWebTools.InvokeDBDelete(nRowID);
			// If the deleted row was the last one on its page, the stored row index is out of
			// range and the selection becomes -1.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);	
			txtStatus.Text ="Update";	
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			WebTools  myWebTools = new WebTools(txtTableName.Text,this);
			int nRes =0;
			// Any status other than "Insert", including an empty one, is saved through
			// UpdateRecord.
			if ( txtStatus.Text !="Insert" )
			{
				
				nRes = myWebTools.InvokeDBMethod("UpdateRecord");
				if (nRes ==-1)
					myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				// Before inserting, a TextBox named sYHID gets the session's nUserID; controls of
				// any other type are left as they are.
				Control myControl1 = MyFindControl(this,"sYHID");
				if (myControl1!=null)
				{	
					switch(myControl1.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox)myControl1).Text = Session["nUserID"].ToString();
							}
							catch
							{
							}
							break;
					}
				}
				nRes =myWebTools.InvokeDBMethod("InsertRecord");
				if (nRes ==-1)
					myUCButtonList.ibtListSaveAndCancel();
			}
			// A result of -1 skips the rebind and keeps the toolbar in its save and cancel state,
			// so the panel keeps the entered values.
			if (nRes !=-1)
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);	
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void RecordGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID =int.Parse(RecordGrid.SelectedItem.Cells[0].Text) ;
			rGetDetail(nID);
			SetEnabled(false);
			// Storing the indexes lets the next Page_Load rebind restore this page and row.
			txtPageIndex.Text =RecordGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text =RecordGrid.SelectedIndex.ToString();


		}

		private void RecordGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
			// Stores row 0, or -1 if the new page has no rows.
			txtPageIndex.Text =RecordGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text =RecordGrid.SelectedIndex.ToString();
		}

	}
}
