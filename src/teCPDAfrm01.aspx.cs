/*
 * Maintains records of the v_teCPDA view through a paged list grid, a search table and a detail
 * panel. WebTools lays out these controls from the data dictionary entry named in txtTableName.
 * Load rebuilds the panel and search table on every request that finds a dictionary entry, before
 * postback events run. txtPageIndex and txtItemIndex carry the grid position across postbacks, and
 * txtStatus tells Save whether to insert or update. The UCButtonList buttons wired in OnInit drive
 * editing; each completed change rebinds the grid, which reloads the selected row's detail and
 * locks the panel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DataAccess.Stru;
using DataAccess.DB;

namespace Web2004
{
	public class teCPDAfrm01 : PageBase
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
		protected System.Web.UI.WebControls.Button btnDC;

		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label txtStatus;

		/// <summary>
		/// Rebuilds the detail panel and search table on every request, postbacks included, so the
		/// dynamically created controls exist again before the button and grid events read them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			string TableName=txtTableName.Text;
			DataDictionaryDetail myTableInfo=new DataDictionaryDB().GetTableInfo(TableName);
			// Without a dictionary entry for the table, nothing is built or bound.
			if (myTableInfo==null)
				return;
			lblCaption.Text=myTableInfo.sObjectCaptionCn+ "--列表";
			lblDetailCaption.Text=myTableInfo.sObjectCaptionCn+"--明细";
			WebTools myWebtools=new WebTools(txtTableName.Text,this);
			myWebtools.InitPanel(tbDetail);
			myWebtools.InitSearchTable(tbSearch);
			if (!this.Page.IsPostBack)
			{
				LanguageChange myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
            
				// The initial grid position comes from the hidden text boxes, which must contain
				// integers.
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
                
				SetEnabled(false);

			}
			
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//修改本行代码请两侧同时修改权限管理功能，或使用共同的修改程序
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			// The button-list handlers are attached after the page-level init call, once the user
			// control exists.
			myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
		}
		
		/// <summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此函数的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// Appends the WHERE text produced by the search table directly after the view name, orders
		/// by sCPBH, then binds with page fallback and loads the chosen row into the detail panel.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
            WebTools myWebTools=new WebTools(txtTableName.Text,this);
            string mySql=myWebTools.sGetSearchSQL(tbSearch);
            mySql=mySql+" order by sCPBH ";
			string msSQL="select * from v_teCPDA "+mySql;
			System.Data.DataTable tb=new DataAccess.DB.PublicAccess().PublicSearchDataTable(msSQL);
			// Shows the row count of the whole result, not just of the current page.
			lblDetailCaption.Text="记录合计："+tb.Rows.Count.ToString();
			dgd.DataSource=tb;
			if (dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;		
			else dgd.CurrentPageIndex=0;
			try
			{				
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex=0;				
				dgd.DataBind();
			}
			// When nRowIndex is past the rows on the page, nothing is selected and the detail is
			// loaded for id 0. For example, with 10 rows and nRowIndex 12, SelectedIndex becomes
			// -1.
			int itemID = 0;
			if(dgd.Items.Count>nRowIndex)
			{
				dgd.SelectedIndex=nRowIndex;	
				itemID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
				dgd.SelectedIndex=-1;
			rGetDetail(itemID);
			SetEnabled(false);
		}
        
		/// <summary>
		/// Enables the generated detail controls for editing when b is true and locks them when it
		/// is false.
		/// </summary>
		private void SetEnabled(bool b)
		{
			new WebTools(txtTableName.Text,this).SetPanelStatus(b);
		}
		/// <summary>
		/// Fills the detail panel with the record whose id is nID; 0 is the value used for a new
		/// record.
		/// </summary>
		private void rGetDetail(int nID)
		{
			WebTools myWebtools=new WebTools(txtTableName.Text,this);
			myWebtools.InvokeDBGetDetail(nID);

		}
		/// <summary>
		/// Loads an empty detail, unlocks it, and marks the next Save as an insert.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			rGetDetail(0);
			SetEnabled(true);
			txtStatus.Text ="Insert";
		}

		/// <summary>
		/// Logs the record under the session user before deleting it, then rebinds at the stored
		/// position. A missing Session["nUserID"] throws before anything is deleted.
		/// </summary>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if (dgd.Items.Count==0 || dgd.SelectedItem==null)
				return;
			int itemID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			new DataAccess.DB.DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,itemID.ToString(),"删除前的值");
			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			myWebTools.InvokeDBDelete(itemID);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));

		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text ="Update";
		}

		/// <summary>
		/// Stamps the session user into sYHID, rejects an empty product number, short name or name
		/// with a browser alert, then inserts or updates according to txtStatus. Each rejection
		/// restores the button list and returns before any database call.
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int iRet=0;
			if (iRet ==-1) 
				myUCButtonList.ibtListSaveAndCancel();
			System.Web.UI.Control cl;
			// The type-name comparison matches only a plain TextBox, so a control of any other
			// type named sYHID is skipped.
			cl=MyFindControl(this,"sYHID");
			if(cl!=null)
				switch(cl.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						// If the session user is missing, the exception is swallowed and sYHID
						// keeps its previous text.
						try
						{
							((System.Web.UI.WebControls.TextBox)cl).Text=Session["nUserID"].ToString();
						}
						catch
						{
						}

						break;
				}

			cl=MyFindControl(this,"sCPBH");
			if(cl!=null)
				switch(cl.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						if(((System.Web.UI.WebControls.TextBox)cl).Text.Trim().Length==0)
						{						
							myUCButtonList.ibtListSaveAndCancel();
							string strAlertInfoEnd = "<script language= javascript>alert(\'成品编号不可为空!\');</script>";
							Response.Write(strAlertInfoEnd);
							return;
						}

						break;
				}
			cl=MyFindControl(this,"sCPJC");
			if(cl!=null)
				switch(cl.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						if(((System.Web.UI.WebControls.TextBox)cl).Text.Trim().Length==0)
						{						
							myUCButtonList.ibtListSaveAndCancel();
							string strAlertInfoEnd = "<script language= javascript>alert(\'成品简称不可为空!\');</script>";
							Response.Write(strAlertInfoEnd);
							return;
						}

						break;
				}
			cl=MyFindControl(this,"sCPMC");
			if(cl!=null)
				switch(cl.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						if(((System.Web.UI.WebControls.TextBox)cl).Text.Trim().Length==0)
						{						
							myUCButtonList.ibtListSaveAndCancel();
							string strAlertInfoEnd = "<script language= javascript>alert(\'成品名称不可为空!\');</script>";
							Response.Write(strAlertInfoEnd);
							return;
						}

						break;
				}

				
			// Any status other than "Insert", including an empty one, leads to an update.
			if (txtStatus.Text !="Insert")
			{
				//update
				WebTools myWebTools=new WebTools(txtTableName.Text,this);
				iRet=myWebTools.InvokeDBMethod("UpdateRecord");
				if (iRet ==-1) 
					myUCButtonList.ibtListSaveAndCancel();
					
			}
			else
			{
				//insert
				WebTools myWebTools=new WebTools(txtTableName.Text,this);
				iRet=myWebTools.InvokeDBMethod("InsertRecord");
				if (iRet ==-1) 
					myUCButtonList.ibtListSaveAndCancel();
			}

			// The values -10004 and -10005 are reported to the user as a duplicate number or name;
			// the grid is not rebound.
			if(iRet==-10005 || iRet==-10004)
			{
				myUCButtonList.ibtListSaveAndCancel();
				string strAlertInfoEnd = "<script language= javascript>alert(\'编号或名称重复!\');</script>";
				Response.Write(strAlertInfoEnd);
			}
			else if (iRet!=-1)
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));

		}

		/// <summary>
		/// Discards edits by locking the panel and reloading the stored grid position.
		/// </summary>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		/// <summary>
		/// Shows the clicked row read-only and saves its page and row so later rebinds return to
		/// it.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int itemID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(itemID);
			SetEnabled(false);
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text=dgd.SelectedIndex.ToString();


		}

		/// <summary>
		/// Stores the position after the bind, so a clamped page index or the first row is what
		/// gets saved.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text=dgd.SelectedIndex.ToString();
		}

		/// <summary>
		/// Resets the stored position so the new result opens at its first row.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			txtPageIndex.Text="0";
			txtItemIndex.Text="0";
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		/// <summary>
		/// Turns paging off so the grid renders every matching row, exports it to Excel under a
		/// name that combines YLDA with today's short date, then restores paging and rebinds.
		/// </summary>
		private void btnDC_Click(object sender, System.EventArgs e)
		{
			txtPageIndex.Text="0";
			txtItemIndex.Text="0";

			dgd.AllowPaging=false;
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));


			if(dgd.Items.Count==0)
				return;
		 
			ExportExcel.exportToExcel(Response,Server,dgd,"YLDA"+DateTime.Today.ToString("d"));

			dgd.AllowPaging=true;
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

	

	}
}
