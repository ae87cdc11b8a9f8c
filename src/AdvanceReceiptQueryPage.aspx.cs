/*
 * Runs a read-only search over the v_paYSZK views, chosen by status, with optional receiver,
 * customer, invoice and exact-date filters. The first load, the search button, status changes and
 * paging all call myDataGridBind, which rebuilds the SQL from the current control values each
 * time. Unlike the audit and delete pages, the results are not restricted to rows with an empty
 * sFPBH.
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
	public class AdvanceReceiptQueryPage : PageBase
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
		protected System.Web.UI.WebControls.TextBox InvoiceNumberTextBox;
		protected System.Web.UI.WebControls.TextBox CustomerCodeTextBox;
		protected System.Web.UI.WebControls.TextBox ReceiverCodeTextBox;
		protected System.Web.UI.WebControls.TextBox ReceiptDateTextBox;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Label lblCaption;

		/// <summary>
		/// Only the first request sets the captions and binds page 0; on postbacks the grid comes
		/// back from view state until an event rebinds it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				LanguageChange lg = new LanguageChange();
				lg.WriteControlText(this);
				lg.ReadControlText(this);

				myDataGridBind(0,0);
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
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Builds the query from the status list and the filter boxes, then binds it while trying
		/// to keep the requested page and row.
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
              string sTableName="v_paYSZK";
			// Index 0 reads v_paYSZK, 1 and 2 read v_paYSZK01, and 3 reads v_paYSZK02; any other
			// index keeps v_paYSZK.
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
				case 3:
					sTableName="v_paYSZK02";
					
					
					break;
			}
            // The selected item's Value goes into the SQL as it stands, so a status must be
            // selected; this select list has no sKHDDBH or sCPJC columns.
            string strSQL="SELECT ZWSM, nYSZKID, sSKDXBH, sSKDXMC, dtYSRQ, dlYSJE, sSKBZ, nSHDID,       sSHDBH, sFPBH, sYSZKBZ, nYSZKZT, dlSKJE, dlYSJY, sYHID, dtXTSJ,       nSKPZID,dlYSDJ,dlSL FROM "+sTableName+" where nYSZKZT="+rblStatus.SelectedItem.Value;
			
			if(ReceiverCodeTextBox.Text.Trim().Length>0)
				strSQL=strSQL+" and sSHDBH like '%"+ReceiverCodeTextBox.Text.Replace("'","''")+"%'";
            
			if(CustomerCodeTextBox.Text.Trim().Length>0)
				strSQL=strSQL+" and sSKDXBH like '%"+CustomerCodeTextBox.Text.Replace("'","''")+"%'";

			// The invoice filter is a substring match on sFPBH, so a box left empty returns rows
			// whether or not they have an invoice number.
			if(InvoiceNumberTextBox.Text.Trim().Length>0)
				strSQL=strSQL+" and sFPBH like '%"+InvoiceNumberTextBox.Text.Replace("'","''")+"%'";

		// The date filter is an exact match on dtYSRQ, not a range, and the text is passed to the
		// database unparsed.
		if(ReceiptDateTextBox.Text.Trim().Length>0)
					strSQL=strSQL+ " and dtYSRQ = '"+ReceiptDateTextBox.Text.Replace("'","''")+"'";

			strSQL=strSQL+" order by  sSKDXBH,dtYSRQ ";

             PublicAccess pa=new PublicAccess();
			DataTable dt=pa.PublicSearchDataTable(strSQL);

			ResultGrid.DataSource=dt;
			// Keeps the requested page only while it is below PageCount, and if DataBind still
			// throws, it retries at page 0.
			if(ResultGrid.PageCount>nPageIndex)
				ResultGrid.CurrentPageIndex=nPageIndex;
			else
				ResultGrid.CurrentPageIndex=0;
			try
			{
			    ResultGrid.DataBind();
			}
			catch
			{
				ResultGrid.CurrentPageIndex=0;
				ResultGrid.DataBind();
			};
						
			// An empty result leaves SelectedIndex unchanged; otherwise an out-of-range row index
			// falls back to row 0.
			if(ResultGrid.Items.Count>nRowIndex)
				ResultGrid.SelectedIndex=nRowIndex;
			else if(ResultGrid.Items.Count>0)
				ResultGrid.SelectedIndex=0;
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

		/// <summary>
		/// A status change rebinds to page 0, since the new view or status value can return a
		/// different number of pages.
		/// </summary>
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

	}
}
