/*
 * Lists records from v_prWFSCTLD in MasterGrid, filtered by a substring of the code typed in
 * txtBLBH, and edits the selected record in a panel that WebTools loads, enables and saves, keyed
 * by the table name in txtTableName. The hidden boxes txtPageIndex and txtItemIndex carry the grid
 * page and row across postbacks, so each rebind returns to the same place. txtStatus holds
 * "Insert" or "Update" and tells ibtSave_Click which WebTools method to call. ckbDetailFlag picks
 * whether Insert clears only the line fields or starts a new record with a generated serial. Two
 * picker controls help fill sYLBH and sWFGZDBH.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web2004
{
	public class ProductionReturnPage : PageBase
	{
		/// <summary>
		/// Its insert, save, delete, cancel and update buttons are wired to this page's handlers in
		/// OnInit.
		/// </summary>
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid MasterGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		/// <summary>
		/// Passed to every WebTools call to choose the panel and the database methods they act on.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName; //表名
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// With txtItemIndex, read through int.Parse by almost every rebind, so both must always
		/// hold integer text or a FormatException is thrown.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Button btnSearch;
		/// <summary>
		/// Holds "Insert" after ibtInsert_Click and "Update" after ibtUpdate_Click; any value other
		/// than "Insert" makes a save run UpdateRecord.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;
		protected System.Web.UI.WebControls.CheckBox ckbDetailFlag;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nDDZT;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label 采购员;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtBLBH;
		protected System.Web.UI.WebControls.TextBox sYLBH;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.LinkButton WorkOrderLink;
		protected System.Web.UI.WebControls.LinkButton ItemCodeLink;
		protected System.Web.UI.WebControls.Label LBLYWY;
		public MaterialPickerControl ItemPicker;
		protected System.Web.UI.WebControls.TextBox nWFSCTLDZT;
		protected System.Web.UI.WebControls.TextBox nWFSCTLDID;
		protected System.Web.UI.WebControls.TextBox dlYTSL;
		protected System.Web.UI.WebControls.TextBox sWFSCTLDBH;
		protected System.Web.UI.WebControls.TextBox dtTLRQ;
		protected System.Web.UI.WebControls.TextBox sTLRY;
		protected System.Web.UI.WebControls.TextBox sTLBZ;
		protected System.Web.UI.WebControls.TextBox dlTLSL;
		protected System.Web.UI.WebControls.TextBox sWFGZDBH;
		public WorkOrderPicker WorkOrderPicker;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// On the first request only, set the control texts, lock the panel and show the stored
			// page and row.
			if(!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				this.SetEnabled(false);
				this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);

			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			// These handlers are attached again on every request, so a click on the shared button
			// list reaches this page on postback.
			myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.ckbDetailFlag.CheckedChanged += new System.EventHandler(this.ckbDetailFlag_CheckedChanged);
			this.sWFGZDBH.TextChanged += new System.EventHandler(this.sWFGZDBH_TextChanged);
			this.WorkOrderLink.Click += new System.EventHandler(this.lbtnGZDH_Click);
			this.sYLBH.TextChanged += new System.EventHandler(this.sYLBH_TextChanged);
			this.ItemCodeLink.Click += new System.EventHandler(this.lbtnYLBH_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles each single quote so the text stays inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlEscape(string s)
		{
			if (s == null) return "";
			return s.Replace("'", "''");
		}

		//DataGrid显示函数
		private void myDataGridBind(int nPageIndex,int nRowIndex, int nOrderby)
		{
			// An empty txtBLBH gives like '%%', which matches every non-null sWFSCTLDBH.
			string sql = 
				" SELECT nWFSCTLDID, sWFSCTLDBH, dtTLRQ, sTLRY, sTLBZ, sYLBH, dlTLSL, dlYTSL,      sYHID, dtXTSJ, nWFSCTLDZT, sWFGZDBH, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS,       sWLY, sKCDW, ZWSM FROM dbo.v_prWFSCTLD where  sWFSCTLDBH like '%"+ SqlEscape(txtBLBH.Text)+"%' ";
			// nOrderby 0 sorts ascending by nWFSCTLDID and any other value sorts descending; after
			// an insert the save passes 1 and row 0, which selects the first row of the requested
			// page in descending order.
			if (nOrderby==0) sql =sql + "order by nWFSCTLDID " ;
			else sql=sql+" order by nWFSCTLDID desc " ;
		
			DataTable dt=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
			MasterGrid.DataSource=dt;

			// A requested page at or beyond PageCount falls back to page 0, and if DataBind still
			// throws because the page index is out of range, the bind is retried on page 0.
			if (MasterGrid.PageCount>nPageIndex) MasterGrid.CurrentPageIndex=nPageIndex; else MasterGrid.CurrentPageIndex=0;

			try{MasterGrid.DataBind();}
			catch{MasterGrid.CurrentPageIndex=0;MasterGrid.DataBind();}
			int nID=0;
			// If the requested row exists, its id is read from cell 0; otherwise the selection is
			// cleared and the detail is loaded for id 0. For example, a page with 3 items and
			// nRowIndex 5 selects nothing.
			if (MasterGrid.Items.Count>nRowIndex)
			{
				MasterGrid.SelectedIndex=nRowIndex;
				nID=int.Parse(MasterGrid.SelectedItem.Cells[0].Text);
			}
			else
				MasterGrid.SelectedIndex=-1;
			rGetDetail(nID);
			// Every rebind leaves the panel read-only until Insert or Update enables it.
			this.SetEnabled(false);
		}
		private void SetEnabled(bool b)
		{
			new WebTools(this.txtTableName.Text,this).SetPanelStatus(b);
		}
		private void rGetDetail(int nID)
		{
			new WebTools(this.txtTableName.Text,this).InvokeDBGetDetail(nID);
		}
		//插入记录
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			if (ckbDetailFlag.Checked)
			{
				// Line mode resets only the line fields and enables just sYLBH and dlTLSL, so the
				// current sWFSCTLDBH and other header values stay in place.
				this.nWFSCTLDID.Text = "0";
				this.sYLBH.Text = "";
				this.dlTLSL.Text = "0";
				this.dlYTSL.Text = "0";
				this.dtXTSJ.Text = System.DateTime.Today.ToString("d");
				this.nWFSCTLDZT.Text = "0";
				this.sYLBH.Enabled = true;
				this.dlTLSL.Enabled =true;
			}
			else 
			{
				// Header mode loads an empty detail for id 0, fills sWFSCTLDBH with a new serial
				// from CodingRuleDB and enables the whole panel.
				rGetDetail(0);
				sWFSCTLDBH.Text = new DataAccess.DB.CodingRuleDB().sGetSerial(4,"prWFSCTLD");
				this.SetEnabled(true);
			}
			txtStatus.Text="Insert";
			// Session["sUserName"] must be set, or ToString throws NullReferenceException.
			sTLRY.Text = Session["sUserName"].ToString();
		}
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if(MasterGrid.Items.Count == 0 || MasterGrid.SelectedItem == null ) return;
			int nID=int.Parse(MasterGrid.SelectedItem.Cells[0].Text);
			//=========Delete到日志======================
			new DataAccess.DB.DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),this.txtTableName.Text,nID.ToString(),"删除前的值");
			new WebTools(this.txtTableName.Text,this).InvokeDBDelete(nID);
			// If the deleted row was the last on its page, the stored row index can exceed the
			// item count, and the rebind then clears the selection.
			this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			// Only unlocks the panel; the write happens in ibtSave_Click.
			this.SetEnabled(true);
			txtStatus.Text="Update";
		}
		//保存记录
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nReturn=0;
			// Copying the code into the search box makes the rebind after saving show the rows
			// that match this code.
			txtBLBH.Text = sWFSCTLDBH.Text;


			if (nReturn==-1) myUCButtonList.ibtListSaveAndCancel(); 
			else if (txtStatus.Text !="Insert")
			{
				// A return of -1 calls ibtListSaveAndCancel instead of rebinding, so the entered
				// values stay on the form.
				nReturn=new WebTools(this.txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
				if (nReturn==-1) myUCButtonList.ibtListSaveAndCancel();
				else
				{
					this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
				}
			}		
			else
			{
				//======明细Insert ====
				if (sWFSCTLDBH.Text.Trim().Length == 0) ckbDetailFlag.Checked = true;
				// When sWFSCTLDBH is blank, ckbDetailFlag has just been forced on for this insert,
				// and it is turned back off if InsertRecord returns -1.
				sYHID.Text = Session["nUserID"].ToString();
				nReturn=new WebTools(this.txtTableName.Text,this).InvokeDBMethod("InsertRecord");
				if (nReturn==-1) 
				{
					myUCButtonList.ibtListSaveAndCancel();
					if (sWFSCTLDBH.Text.Trim().Length == 0) ckbDetailFlag.Checked = false;
				}
				else
				{
					this.myDataGridBind(int.Parse(txtPageIndex.Text),0,1);
				}
			}
		}
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled(false);
			// Discards edits by reloading the stored row from the database.
			this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
		}

		//响应Select事件，获取一条详细信息
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stores the current page and row so later rebinds, such as after save, delete or
			// cancel, return to this record.
			int nID=int.Parse(MasterGrid.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			this.SetEnabled(false);
			txtPageIndex.Text = MasterGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text = MasterGrid.SelectedIndex.ToString();
		}
		//响应翻页事件
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Moves to row 0 of the new page and then stores CurrentPageIndex, which may have been
			// reset to 0 by the clamp in myDataGridBind.
			this.myDataGridBind(e.NewPageIndex,0,0);
			txtPageIndex.Text = MasterGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text = MasterGrid.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// Restarts at page 0, row 0, with the current txtBLBH filter.
			this.myDataGridBind(0,0,0);
		}

		private void ckbDetailFlag_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switching between line and header mode locks the panel and refreshes the button
			// list.
			this.SetEnabled(false);
			myUCButtonList.ibtListRefresh();
		}
		public void SetRemarkNo(String sResult)
		{ 
		}
		private void lbtnYLBH_Click(object sender, System.EventArgs e)
		{
			ItemPicker.Visible =true;
			// The picker is shown and bound with the current sYLBH text as its starting filter.
			ItemPicker.myDataGridBind(0,0,sYLBH.Text,10);
		}
		/// <summary>
		/// Accepts either a code or a short name and matches it against sYLBH or sYLJC, leaving out
		/// sYLLB 'RH'; the first match's trimmed code replaces the text, and no match clears the
		/// field.
		/// </summary>
		public void setsYLBH(string sResult)
		{ 
			//=======通过 编号 或者 简称 获取编号
			String sql=" select * from teYLDA where ( sYLBH ='"+SqlEscape(sResult)+"' or sYLJC ='"+SqlEscape(sResult)+"' )  and sYLLB <> 'RH' ";
			DataTable dt=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
			if (dt.Rows.Count>0)
				sYLBH.Text= dt.Rows[0]["sYLBH"].ToString().Trim();
			else  sYLBH.Text="";
		}
		private void lbtnGZDH_Click(object sender, System.EventArgs e)
		{
			WorkOrderPicker.Visible = true;
			WorkOrderPicker.myDataGridBind(0,0,sWFGZDBH.Text,3);
		}
		public void SetWorkOrderNo(string sResult)
		{ 
			sWFGZDBH.Text = sResult;
		}

		private void sYLBH_TextChanged(object sender, System.EventArgs e)
		{
			// Runs when the posted text differs from the previous value, so a typed short name is
			// replaced by its code.
			this.setsYLBH(sYLBH.Text);
		}

		private void sWFGZDBH_TextChanged(object sender, System.EventArgs e)
		{
			// Writes the posted value straight back, because SetWorkOrderNo only assigns the text.
			this.SetWorkOrderNo(sWFGZDBH.Text);
		}

	}
}
