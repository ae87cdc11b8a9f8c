/*
 * Lists records from one of two database views, picked by the status radio list, in a paged master
 * grid whose filters are each turned on by a checkbox. The selected row's first cell is the record
 * id: myDataGridBind stores it in txtMasterCode and passes it to myDataGridBindDetail, which fills
 * two detail grids and totals their cost columns. txtMasterCode carries that id across postbacks
 * to the print and Excel buttons, which write script that opens report pages in a new window.
 * Search and status changes rebind from page 0, row 0, and a page change opens the new page at row
 * 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using DataAccess;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// ProductBomPage 的摘要说明。
	/// </summary>
	public class ProductBomPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid MasterGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox BomNoFilterCheck;
		protected System.Web.UI.WebControls.TextBox BomNoFilter;
		protected System.Web.UI.WebControls.CheckBox DateFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ProductFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox DateFilter;
		protected System.Web.UI.WebControls.CheckBox CustomerFilterCheck;
		protected System.Web.UI.WebControls.TextBox CustomerFilter;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.DataGrid ProcessGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtCLF;
		protected System.Web.UI.WebControls.TextBox ProcessCostBox;
		protected System.Web.UI.WebControls.TextBox txtHJ;
		protected System.Web.UI.WebControls.Button btnPrint;
		protected System.Web.UI.WebControls.RadioButtonList ExportStatusList;
		protected System.Web.UI.WebControls.Button btnDCExcel;
		protected System.Web.UI.WebControls.CheckBox Checkbox1;
		protected System.Web.UI.WebControls.TextBox Textbox4;
		protected System.Web.UI.WebControls.TextBox ProductFilter;
	
		/// <summary>
		/// Runs only on the first request; postbacks keep grid and filter state through view state.
		/// The date filter starts switched on with today's date in the current culture's short
		/// format, so the first list shows only today's records.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			if (!this.Page.IsPostBack)
			{
				LanguageChange lc = new LanguageChange();
				lc.WriteControlText(this);
				lc.ReadControlText(this);

				this.DateFilterCheck.Checked = true;
	 
				this.DateFilter.Text = System.DateTime.Today.ToString("d");
	
				myDataGridBind(0, 0);
			}
		}

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.btnDCExcel.Click += new System.EventHandler(this.btnDCExcel_Click);
			this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Doubles single quotes so filter text stays inside its SQL string literal, e.g. O'Neil
		/// becomes O''Neil; null passes through.
		/// </summary>
		private static string SqlEscape(string s)
		{
			if (s == null) return s;
			return s.Replace("'", "''");
		}

		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sql;
			string s;

			// Index 0 picks the first view; any other index, including -1 for no selection, picks
			// the second.
			s = "v_smCPBJ";
			if (rblStatus.SelectedIndex == 0) s = "v_smCPBJ";
			else s = "v_smCPBJ01";

			// "where 1=1" lets every filter below append uniformly with " and ...". nCPBJID must
			// stay the first column because the selected id is read from Cells[0].
			sql = " SELECT nCPBJID, sBJDH, sKHBH, sKHJC, sCPBH, sCPJC, dlBJDJ, sSKBZ, nZDDGL, "
				+ "       sCPDW, sXSY, dtBJRQ, sYHID, dtXTSJ, sJHQZQ,dlYLBL,dlJGBL,dlGLFBL FROM   " + s + " where 1=1 ";
			// The text filters are prefix matches with only a trailing %. The date filter compares
			// for equality with the text exactly as entered.
			if (this.BomNoFilterCheck.Checked) sql = sql + " and sBJDH  like  '" + SqlEscape(this.BomNoFilter.Text) + "%' ";
			if (this.DateFilterCheck.Checked) sql = sql + " and dtBJRQ = '" + SqlEscape(DateFilter.Text) + "' ";
			if (this.ProductFilterCheck.Checked) sql = sql + " and ( sCPBH like  '"+SqlEscape(ProductFilter.Text)+"%' or  sCPJC like  '"+SqlEscape(ProductFilter.Text)+"%'  ) ";
			if (this.CustomerFilterCheck.Checked) sql = sql + " and sKHBH  like  '" + SqlEscape(this.CustomerFilter.Text) + "%' ";
			if (Checkbox1.Checked) sql = sql + " and sXSY  like  '" + SqlEscape(this.Textbox4.Text) + "%' ";

			sql = sql + "  order by nCPBJID ";

			PublicAccess pa = new PublicAccess();
			DataTable dt = pa.PublicSearchDataTable(sql);
			
			MasterGrid.DataSource = dt;
			// DataGrid computes PageCount while binding, so here it comes from the previous bind.
			// If the requested page no longer exists in the new result, the catch below resets to
			// page 0 and binds again.
			if (MasterGrid.PageCount > nPageIndex) MasterGrid.CurrentPageIndex = nPageIndex ;
			else MasterGrid.CurrentPageIndex = 0;
			try
			{
				MasterGrid.DataBind();
			}
			catch
			{
				MasterGrid.CurrentPageIndex=0;
				MasterGrid.DataBind();
			}
			
			// Clamps the row: a missing row falls back to row 0, and an empty grid leaves the
			// selection unchanged.
			if  (MasterGrid.Items.Count > nRowIndex) MasterGrid.SelectedIndex = nRowIndex ;
			else if ( MasterGrid.Items.Count > 0 )  MasterGrid.SelectedIndex = 0;

            // "0" is the no-selection id, so an empty result still runs the detail queries, with
            // nCPBJID = 0.
            this.txtMasterCode.Text = "0";
            if (MasterGrid.Items.Count > 0)
                if (MasterGrid.SelectedItem == null) this.txtMasterCode.Text = "0"; else this.txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text;

			// int.Parse throws if the first cell does not hold integer text.
			myDataGridBindDetail(int.Parse(this.txtMasterCode.Text));

			// Print and export are enabled only when the second view is selected.
			this.btnPrint.Enabled  = (this.rblStatus.SelectedIndex == 1) ;
			this.btnDCExcel.Enabled  = (this.rblStatus.SelectedIndex == 1) ;
		}

		/// <summary>
		/// Binds the material grid and then the process grid for one id, summing cell 6 of each
		/// material item and cell 4 of each process item. Every summed cell must hold text that
		/// decimal.Parse accepts in the current culture.
		/// </summary>
		public void myDataGridBindDetail(int nCPBJID)
		{
			string sql;
			decimal dcylf = 0;
			decimal dcgxf = 0;

			sql = "SELECT nYLQDID, nCPBJID, sYLBH, sYLJC, sYLGG, sYLLB, sZZCS, sKCDW, dlDWYH, "
				+ "       dlKCDJ, dlYLCB FROM v_smCPBJYLQD where nCPBJID =" +nCPBJID.ToString()
				+ " order by sYLBH ";
			PublicAccess pa = new PublicAccess();
			DataTable dt = pa.PublicSearchDataTable(sql);
			
			dgdDetail.DataSource = dt;
			dgdDetail.DataBind();
			for (int i = 0;i<dgdDetail.Items.Count;i++)
			{
				dcylf = dcylf + decimal.Parse(dgdDetail.Items[i].Cells[6].Text);
			}

			sql = " SELECT nGXQDID, nCPBJID, sCPBH, sGXBH, sGXMC, nJGCS, nJGSX, dlDWCB, "
				+ "       dlJGF FROM smCPBJGXQD where nCPBJID = " +nCPBJID.ToString()
				+" order by nJGSX ";
			pa = new PublicAccess();
			dt = pa.PublicSearchDataTable(sql);
			
			ProcessGrid.DataSource = dt;
			ProcessGrid.DataBind();
			for (int i = 0;i<ProcessGrid.Items.Count;i++)
			{
				dcgxf= dcgxf + decimal.Parse(ProcessGrid.Items[i].Cells[4].Text);
			}

			// "n4" gives four decimals with group separators, e.g. 10.5 and 2.25 show as 10.5000
			// and 2.2500, and their total shows as 12.7500.
			txtCLF.Text = dcylf.ToString("n4");
			ProcessCostBox.Text = dcgxf.ToString("n4");
			txtHJ.Text = (dcgxf+dcylf).ToString("n4");
		}
		/// <summary>
		/// Only the detail grids are rebound; the master grid keeps its page and selection.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text;
			myDataGridBindDetail(int.Parse(this.txtMasterCode.Text));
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


		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			// After a bind with no rows txtMasterCode holds "0" rather than empty, so that case
			// still goes on to open the report.
			if (this.txtMasterCode.Text.Trim().Length == 0) return ;
			try
			{
				// Only checks that the text parses and discards the value. On failure it writes a
				// JavaScript-encoded alert and stops.
				int.Parse(this.txtPageNo.Text);
			}
			catch
			{
				string s1;
				s1 = "<script language= javascript>alert('Invalid PageNO："+HttpUtility.JavaScriptStringEncode(this.txtPageNo.Text)+"');</script>";
				Response.Write(s1);
				return;
			}
			try
			{
				int.Parse(this.txtLines.Text);
			}
			catch
			{
				string s1;
				s1 = "<script language= javascript>alert('Invalid Lines："+HttpUtility.JavaScriptStringEncode(this.txtLines.Text)+"');</script>";
				Response.Write(s1);
				return;
			}

    
			string s;
			// Each value is URL-encoded for the query string, then JavaScript-encoded because it
			// sits inside a quoted script string. Response.Write puts the script ahead of the
			// page's normal output.
			s= "<script language='JavaScript'>"
				+"	window.open ('rptCPCBFX.aspx?nCPBJID="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(this.txtMasterCode.Text))
				+"&nPageNo="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(this.txtPageNo.Text))+"&nLineNumber="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(this.txtLines.Text))
				+"', 'report','') </script>";
			Response.Write (s);	

		}

		private void btnDCExcel_Click(object sender, System.EventArgs e)
		{
			if (this.txtMasterCode.Text.Trim().Length == 0) return ;
			string s;
			// The export always asks for page 1 with 1000 lines and passes the export list's
			// selected index as nZT, which is -1 when nothing is selected.
			s= "<script language='JavaScript'>"
				+"	window.open ('rptCPCBFXtoExcel.aspx?nCPBJID="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(this.txtMasterCode.Text))
				+"&nPageNo=1&nLineNumber=1000&nZT="+ExportStatusList.SelectedIndex.ToString()
				+"', 'report','') </script>";
			Response.Write (s);	
		}
	}
}
