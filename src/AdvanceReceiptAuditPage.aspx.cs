/*
 * Lists rows from the v_paYSZK views whose sFPBH is empty, filtered by the status radio list and
 * by optional code and date-range boxes. From that list the user can audit, reverse an audit, open
 * a report or export to Excel. Every search, paging, status-change and action handler ends in
 * myDataGridBind, which rebuilds the SQL from the current control values on each call. The audit
 * handlers read IDs and checkboxes only from the grid page now on screen, run one stored procedure
 * per checked row, then rebind to page 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;
using DataAccess.DB;

namespace Web2004
{
	public class AdvanceReceiptAuditPage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox CustomerCodeTextBox;
		protected System.Web.UI.WebControls.TextBox ReceiverCodeTextBox;
		protected System.Web.UI.WebControls.TextBox ReceiptDateTextBox;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnAudit;
		protected System.Web.UI.WebControls.Button btnUnAudit;
		protected System.Web.UI.WebControls.TextBox ClientCodeTextBox;
		protected System.Web.UI.WebControls.Button btnDY;
		protected System.Web.UI.WebControls.TextBox ReceiptDateEndTextBox;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.Button Button1;

		protected System.Web.UI.WebControls.Label lblCaption;

		/// <summary>
		/// Runs its setup only on the first request; postbacks rely on view state for the prompts,
		/// captions and grid contents.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// The setting must exist and parse as an integer, or Int32.Parse throws and the
				// page fails to load; the value 2 selects the English confirm prompt and any other
				// number selects the other one.
				if(Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				{
					// Returning the confirm result from the client click cancels the postback when
					// the user declines, so the server Click handler never runs.
					this.btnAudit.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
					this.btnUnAudit.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				}
				else
				{
					this.btnAudit.Attributes["OnClick"]="javascript:return confirm('确认？');";
					this.btnUnAudit.Attributes["OnClick"]="javascript:return confirm('确认？');";

				}

				// WriteControlText is called before ReadControlText, and both run before the first
				// bind.
				LanguageChange lg = new LanguageChange();
				lg.WriteControlText(this);
				lg.ReadControlText(this);

				myDataGridBind(0,0);
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent wires the event handlers before base.OnInit, so they are attached
		/// before Load and before postback events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ReceiptDateEndTextBox.TextChanged += new System.EventHandler(this.txtYSRQ1_TextChanged);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnAudit.Click += new System.EventHandler(this.btnAudit_Click);
			this.btnUnAudit.Click += new System.EventHandler(this.btnUnAudit_Click);
			this.btnDY.Click += new System.EventHandler(this.btnDY_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Builds the query from the current filters and binds it, trying to keep nPageIndex and
		/// nRowIndex; both are zero-based and fall back to 0 when out of range.
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sTableName="v_paYSZK";
			// Index 0 reads v_paYSZK, while 1 and 2 both read v_paYSZK01; any other index,
			// including -1 for no selection, keeps the default v_paYSZK.
			switch (rblStatus.SelectedIndex)
			{
				case 0:
					sTableName="v_paYSZK";
					
					
					break;
				case 1:
					sTableName="v_paYSZK01";
					
					
					break;
				case 2:
					sTableName="v_paYSZK01";
					
					
					break;
			}

         // The status filter uses the selected item's Value as it stands, so an item must be
         // selected or SelectedItem is null and this line throws.
         string strSQL="SELECT ZWSM, nYSZKID, sSKDXBH, sSKDXMC, dtYSRQ, dlYSJE, sSKBZ, nSHDID,       sSHDBH, sFPBH, sYSZKBZ, nYSZKZT, dlSKJE, dlYSJY, sYHID, dtXTSJ,sKHDDBH,sCPJC,       nSKPZID,dlYSDJ,dlSL FROM "+sTableName+" where sFPBH='' and nYSZKZT="+rblStatus.SelectedItem.Value;
			
			// A box counts as filled only if its trimmed text is non-empty, but the untrimmed text
			// goes into the LIKE pattern; doubling single quotes keeps the text inside the SQL
			// literal, so a'b becomes '%a''b%'.
			if(ReceiverCodeTextBox.Text.Trim().Length>0)
				strSQL=strSQL+" and sSHDBH like '%"+ReceiverCodeTextBox.Text.Replace("'","''")+"%'";

			if(CustomerCodeTextBox.Text.Trim().Length>0)
				strSQL=strSQL+" and sSKDXBH like '%"+CustomerCodeTextBox.Text.Replace("'","''")+"%'";

			if(ClientCodeTextBox.Text.Trim().Length>0)
				strSQL=strSQL+" and sKHDDBH like '%"+ClientCodeTextBox.Text.Replace("'","''")+"%'";

		// Both date bounds are inclusive and either can be left blank; the text is passed
		// unparsed, so the database has to convert it.
		if(ReceiptDateTextBox.Text.Trim().Length>0)
			strSQL=strSQL+ " and dtYSRQ >= '"+ReceiptDateTextBox.Text.Replace("'","''")+"' ";
		if(ReceiptDateEndTextBox.Text.Trim().Length>0)
			strSQL=strSQL+ " and  dtYSRQ <= '"+ReceiptDateEndTextBox.Text.Replace("'","''")+"' ";

			strSQL=strSQL+ " order by  sSKDXBH,sCPJC,dtYSRQ ";


             PublicAccess pa=new PublicAccess();
			DataTable dt=pa.PublicSearchDataTable(strSQL);
			ResultGrid.DataSource=dt;
			// The requested page is kept only while it is below PageCount; otherwise the grid
			// shows page 0.
			if(ResultGrid.PageCount>nPageIndex)
				ResultGrid.CurrentPageIndex=nPageIndex;
			else
				ResultGrid.CurrentPageIndex=0;
			// If binding still fails, for example because the new result has fewer pages than the
			// index, the grid retries once at page 0.
			try
			{
			    ResultGrid.DataBind();
			}
			catch
			{
				ResultGrid.CurrentPageIndex=0;
				ResultGrid.DataBind();
			};
						
			// An empty result leaves SelectedIndex as it was; otherwise an out-of-range nRowIndex
			// selects row 0.
			if(ResultGrid.Items.Count>nRowIndex)
				ResultGrid.SelectedIndex=nRowIndex;
			else if(ResultGrid.Items.Count>0)
				ResultGrid.SelectedIndex=0;

			// Audit is enabled only for status index 0 and Unaudit only for index 1, so index 2
			// leaves both disabled.
			if(rblStatus.SelectedIndex==0)
			   btnAudit.Enabled=true;
			else
				btnAudit.Enabled=false;
			if(rblStatus.SelectedIndex==1)
			{
                btnUnAudit.Enabled=true;
			}
			else
			{
				btnUnAudit.Enabled=false;
			}
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Only rows on the grid page now shown are scanned; each checked row is audited in its own
		/// call, with no transaction across rows.
		/// </summary>
		private void btnAudit_Click(object sender, System.EventArgs e)
		{
			int nID = 0;
			string sSQL="";
			PublicAccess pa=new PublicAccess();
			CheckBox cb = null;


			for(int i=0;i<ResultGrid.Items.Count;i++)
			{
				try
				{
					//创建该行对象
					TableRow row = ResultGrid.Items[i];
					cb = ((CheckBox)row.Cells[1].FindControl("chkSelect"));
					if(cb!=null)
						if (cb.Checked == true)
						{
                            // Cell 0 must hold the numeric ID; for ID 42 and user name a'b the
                            // command is exec sp_paYSZK_Audit 42,'a''b'.
                            nID=int.Parse(row.Cells[0].Text);
							sSQL= " exec sp_paYSZK_Audit "+nID.ToString() +",'" + Session["sUserName"].ToString().Replace("'","''")+"' ";
							pa.SQLExecute(sSQL);
						}

				}
				catch{}
			}
			// Rebinds to page 0 so the grid reflects the new statuses, which may move the audited
			// rows out of the current status list.
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Same flow as btnAudit_Click, but each checked row runs sp_paYSZK_UnAudit, and failures
		/// are skipped silently as well.
		/// </summary>
		private void btnUnAudit_Click(object sender, System.EventArgs e)
		{
			int nID = 0;
			string sSQL="";
			PublicAccess pa=new PublicAccess();
			CheckBox cb = null;


			for(int i=0;i<ResultGrid.Items.Count;i++)
			{
				try
				{
					//创建该行对象
					TableRow row = ResultGrid.Items[i];
					cb = ((CheckBox)row.Cells[1].FindControl("chkSelect"));
					if(cb!=null)
						if (cb.Checked == true)
						{
                            nID=int.Parse(row.Cells[0].Text);
							sSQL= " exec sp_paYSZK_UnAudit "+nID.ToString() +",'" + Session["sUserName"].ToString().Replace("'","''")+"' ";
							pa.SQLExecute(sSQL);
						}

				}
				catch{}
			}
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Validates the filters and then writes a script that opens rptYSZKCYB.aspx in a window
		/// named report, passing the customer code, the two dates and nZT=0.
		/// </summary>
		private void btnDY_Click(object sender, System.EventArgs e)
		{
			string sScript="";
			// UrlEncode leaves apostrophes as they are, so each one is replaced with %27 to keep
			// the value from closing the single-quoted JavaScript string.
			string sKHBH=Server.UrlEncode(CustomerCodeTextBox.Text).Replace("'","%27");
			string  dtStartDate=Server.UrlEncode(ReceiptDateTextBox.Text).Replace("'","%27");
			string dtEndDate=Server.UrlEncode(ReceiptDateEndTextBox.Text).Replace("'","%27");
			try
			{
				// Both date boxes must parse with DateTime.Parse; the formatted strings are
				// discarded, and a blank or invalid box triggers the alert and stops the handler.
				DateTime.Parse(ReceiptDateTextBox.Text).ToString("d");
				DateTime.Parse(ReceiptDateEndTextBox.Text).ToString("d");
			}
			catch
			{
				string sScript1="<script language= javascript>alert('请输入有效的收货日期段!');</script>";
				Response.Write(sScript1);
				return;
			}
				
			// Runs after the date check, so with both problems only the date alert is shown.
			if (CustomerCodeTextBox.Text.Trim().Length==0)
			{
				string sScript2="<script language= javascript>alert('请输入客户编号!');</script>";
				Response.Write(sScript2);
				return;
			}
			sScript="<script language='JavaScript'>";
			sScript=sScript+"	window.open ('rptYSZKCYB.aspx?sKHBH="+sKHBH+"&dtStartDate="+dtStartDate+"&dtEndDate="+dtEndDate+"&nZT="+"0"+"', 'report'," + @"'') " ;
			sScript=sScript+"</script>";
            
            
			// Response.Write puts the script ahead of the rendered page markup, so it runs when
			// the browser loads the postback response.
			Response.Write(sScript);
		}

		private void txtYSRQ1_TextChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Sets every enabled row checkbox on the current grid page to match the select-all box;
		/// disabled boxes keep their state.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
				
			for(int i=0;i<ResultGrid.Items.Count;i++)
			{
				CheckBox cb;
				// FindControl on a cell searches the row's naming container, so Cells[0] here
				// finds the same chkSelect that the audit handlers reach through Cells[1].
				cb= (CheckBox)ResultGrid.Items[i].Cells[0].FindControl("chkSelect");
				if(cb.Enabled)
				(((CheckBox)(ResultGrid.Items[i].Cells[0].FindControl("chkSelect")))).Checked=ckbSelectAll.Checked;
			}

		}



		private void nSYDW_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Turns paging off so that one bind loads every matching row, rewrites cell 1 for the
		/// export, then turns paging back on and rebinds page 0.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			ResultGrid.AllowPaging=false;
		    myDataGridBind(0,0);
			// With no rows nothing is exported, and paging is switched back on before the handler
			// returns.
			if(ResultGrid.Items.Count==0)
			{
				ResultGrid.AllowPaging=true;
				return;
			}
			for (int i=0;i<ResultGrid.Items.Count;i++)
			{
				// Cell 1's text is replaced with a fixed prefix followed by cell 5's text, and
				// this change lasts only until the rebind at the end.
				ResultGrid.Items[i].Cells[1].Text="品名="+ResultGrid.Items[i].Cells[5].Text;
			}
			
			// The export file name is a fixed prefix followed by today's date in the server
			// culture's short date format.
			ExportExcel.exportToExcel(Response, Server, ResultGrid, "MIVOLIX"+DateTime.Today.ToString("d"));
			ResultGrid.AllowPaging=true;
			myDataGridBind(0,0);
		}

	}
}
