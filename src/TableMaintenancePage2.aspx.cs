/*
 * Maintains one database table whose name comes from the hidden txtTableName box: it looks up the
 * table's metadata, has WebTools build the grid, detail panel and search table, and lists rows
 * through a generated query. The current grid page and selected row live as text in txtPageIndex
 * and txtItemIndex. Most handlers rebind the grid from them, which also loads and locks the
 * selected row's detail. Insert and Update unlock the panel and record the mode in txtStatus,
 * which Save reads to choose InsertRecord or UpdateRecord.
 */
using System;
using System.Web.UI.WebControls;

namespace Web2004
{

	public class TableMaintenancePage2 : PageBase
	{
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

		private void Page_Load(object sender, System.EventArgs e)
		{
			string sTableName=this.txtTableName.Text;
			DataAccess.DB.DataDictionaryDB myDD=new DataAccess.DB.DataDictionaryDB();
			DataAccess.Stru.DataDictionaryDetail myDetail;
			myDetail=myDD.GetTableInfo(sTableName);
			// With no table info the page returns before any grid, panel or search controls are
			// set up.
			if (myDetail==null) 
			{
				return;
			}
			this.lblCaption.Text=myDetail.sObjectCaptionCn+"--列表";
			this.lblDetailCaption.Text=myDetail.sObjectCaptionCn+"--明细";
			WebTools c=new WebTools(this.txtTableName.Text,this);
			
			// These run on every request, postbacks included; only the first request applies
			// language texts and does the initial bind.
			c.InitDataGrid(this.dgd);
			c.InitPanel(this.tbDetail);
			c.InitSearchTable(this.tbSearch);
			if (!this.Page.IsPostBack)
			{
				LanguageChange myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
				// int.Parse throws if either hidden index box is not numeric.
				this.myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
				this.SetEnabled(false);
			}
		}
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN 代码编辑器所需的调用。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);

			// The button list's clicks are wired here during init, so the handlers are attached
			// before postback events are raised.
			this.myUCButtonList.ibtInsert.Click+=new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click+=new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click+=new System.EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click+=new System.EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click+=new System.EventHandler(this.ibtUpdate_Click);
		}
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged+=new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#region MyMethod
		/// <summary>
		/// Builds the where-clause from the search table, appends a fixed ordering, combines both
		/// via GetSelectSQL and binds the result.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			WebTools myWebTools=new WebTools(this.txtTableName.Text, this ) ;
			string strSQL=myWebTools.sGetSearchSQL(this.tbSearch);
			//排序，按模块，类别，编码，子编码
			strSQL=strSQL+" order by sCSMK ,nCSLB, nCSZSZ ,sCSZFZ  ";
			// 组合SELECT语句
			string str=new DataAccess.DB.DataDictionaryDB().GetSelectSQL(this.txtTableName.Text,strSQL);
			System.Data.DataTable dt;
			dt=new  DataAccess.DB.PublicAccess().PublicSearchDataTable(str);
			//数据源
			this.dgd.DataSource=dt;
			// A page index not below PageCount falls back to page 0; if DataBind still throws, it
			// retries on page 0.
			if(this.dgd.PageCount>nPageIndex)
				this.dgd.CurrentPageIndex=nPageIndex;
			else
				this.dgd.CurrentPageIndex=0;
			try{
				this.dgd.DataBind();
			}
			catch{
				this.dgd.CurrentPageIndex=0;
				this.dgd.DataBind();
			}
			

			// The row's first cell must hold an integer ID. If the row index is past the page,
			// e.g. index 5 on a page of 3 items, the selection is cleared and nID stays 0.
			int nID=0;
			if (this.dgd.Items.Count>nRowIndex)
			{
				 this.dgd.SelectedIndex=nRowIndex;
				 nID=int.Parse(this.dgd.SelectedItem.Cells[0].Text);

			}
			else
				this.dgd.SelectedIndex=-1;
			rGetDetail(nID);

			// The panel always ends locked, so Insert and Update call SetEnabled(true) after
			// binding.
			this.SetEnabled(false);
		}


		private void SetEnabled(bool b)
		{
			WebTools myWebTools=new WebTools(this.txtTableName.Text, this ) ;
			myWebTools.SetPanelStatus(b);
		}

		private void rGetDetail(int nID)
		{
			WebTools myWebTools=new WebTools(this.txtTableName.Text, this ) ;
			myWebTools.InvokeDBGetDetail(nID);
		}

		#endregion

		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			this.myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
			// Detail for ID 0 replaces the selected row's values, as when nothing is selected.
			rGetDetail(0);
			this.SetEnabled(true);
			this.txtStatus.Text="Insert";
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// With no selection nothing happens; otherwise the log is written before the delete,
			// and a missing nUserID session value throws.
			if (this.dgd.Items.Count==0 || this.dgd.SelectedItem==null) return;
			int nID=int.Parse(this.dgd.SelectedItem.Cells[0].Text);
			new DataAccess.DB.DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),this.txtTableName.Text,nID.ToString(),"删除前的值");
			//删除管理表的信息，
			WebTools myWebTools=new WebTools(this.txtTableName.Text, this ) ;

			myWebTools.InvokeDBDelete(nID);
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
			this.SetEnabled(true);
			this.txtStatus.Text="Update";
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int MoveState=0;
			// Any status other than "Insert", including an empty one, saves as an update.
			if (this.txtStatus.Text!="Insert")
			{
			    MoveState=new WebTools(this.txtTableName.Text, this ).InvokeDBMethod("UpdateRecord");
			}
			else
			{
				//增加操作人字段
				System.Web.UI.Control c;
				// On insert, an sYHID text box gets the session user ID; any failure doing so is
				// ignored.
				c = MyFindControl(this,"sYHID");
				if (c!=null)
				{
					switch (c.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox)c).Text= Session["nUserID"].ToString();	
							}
							catch
							{
							}

							break;
					}
				}
				MoveState=new WebTools(this.txtTableName.Text, this ).InvokeDBMethod("InsertRecord");
			}

			// These codes keep the form in its save/cancel state and show an alert; -1 only keeps
			// that state; anything else rebinds, which locks the panel.
			if(MoveState==-10005|| MoveState==-10004)
			{
				myUCButtonList.ibtListSaveAndCancel();
				string strScript="<script language= javascript>alert('供应商编号或物料编号不正确!');</script>";
				this.Response.Write(strScript);	;
			}
			else if(MoveState==-1)
				myUCButtonList.ibtListSaveAndCancel();
			else
			{
				this.myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
			}		
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled(false);
			this.myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Detail is loaded here, then the new page and row are stored and the rebind loads the
			// same row's detail again.
			int nID=int.Parse(this.dgd.SelectedItem.Cells[0].Text);
			this.rGetDetail(nID);
			this.SetEnabled(false);
			this.txtPageIndex.Text=this.dgd.CurrentPageIndex.ToString();
			this.txtItemIndex.Text=this.dgd.SelectedIndex.ToString();
			this.myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}

		private void dgd_PageIndexChanged(object source,System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Moves to the new page at its first row, then stores the page and row the grid
			// actually settled on after clamping.
			this.myDataGridBind(e.NewPageIndex,0);
			this.txtPageIndex.Text=this.dgd.CurrentPageIndex.ToString();
			this.txtItemIndex.Text=this.dgd.SelectedIndex.ToString();
		}
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search starts from the first page and first row.
			this.txtPageIndex.Text="0";
			this.txtItemIndex.Text="0";
			this.myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));

		}

		
	}
}
