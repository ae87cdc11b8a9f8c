/*
 * Lists records from one of two views, filtered by optional voucher-number, date, settlement-code
 * and payee-code criteria, and shows two detail grids for the selected row. The status radio list
 * picks the view. `myDataGridBind` runs the query and selects a row. It writes that row's first
 * cell into `txtMasterCode` and then binds both detail grids with it. `txtMasterCode` carries the
 * selected id across postbacks, so the detail paging handlers can rebind without touching the
 * master grid. Every master rebind cascades into both detail grids, each starting again at page 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.Common;
using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;
using Microsoft.Web.UI.WebControls;

namespace Web2004 {
	public class DebitVoucherPage : PageBase {
		private void Page_Load(object sender, System.EventArgs e) {

			if (!IsPostBack) {
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				// On the first request the date filter is switched on and set to today's date in
				// the server's short date format, so the initial list shows only today's records.
				DateCheck.Checked = true;
				DateText.Text = DateTime.Today.ToString("d");
				myDataGridBind(0, 0);
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.Datagrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.Datagrid1_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		protected System.Web.UI.WebControls.DataGrid MasterGrid;
		protected System.Web.UI.WebControls.CheckBox VoucherNoCheck;
		protected System.Web.UI.WebControls.TextBox VoucherNoText;
		protected System.Web.UI.WebControls.CheckBox DateCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox SettlementCodeCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox DateText;
		protected System.Web.UI.WebControls.CheckBox PayeeCodeCheck;
		protected System.Web.UI.WebControls.TextBox PayeeCodeText;

		/// <summary>
		/// Builds and runs the master query, clamps the page and row to what the result holds,
		/// records the selected id and reloads both detail grids. `nPageIndex` and `nRowIndex` are
		/// zero-based.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex) {
			string TName="v_acDCPZ";

            // Index 0 reads v_acDCPZ. Any other index, including -1 when nothing is chosen, reads
            // v_acDCPZ01.
            if (rblStatus.SelectedIndex==0)
			TName="v_acDCPZ";
			else 
			TName="v_acDCPZ01";

			// The "where 1=1" lets every filter below be appended uniformly as " and ...", whether
			// or not earlier filters were added.
			string sqlSelect="SELECT   ZWSM, YWSM, nDCPZID, sDCPZH, dtDCRQ, sSKDXBH, sFKDXBH, sFKDXMC,       sSKDXMC, sSKBZ, sFKBZ, sDCZY, dlDCJE, sDCBZ, sYHID, dtXTSJ, sDCPZZ, sSHRY,        sSHRQ, sJSR, nDCPZZT, dlCYFJE, dlCYSJE FROM  "+TName +"  where 1=1 ";
			// Each checked box adds one condition. Single quotes in the typed text are doubled so
			// the text stays inside its SQL string literal. The voucher, settlement and payee
			// filters match by prefix (LIKE 'x%'); the date filter needs an exact match.
			if (VoucherNoCheck.Checked)
				sqlSelect += " and sDCPZH  like  '"+VoucherNoText.Text.Replace("'", "''") +"%' ";
			if (DateCheck.Checked)
				sqlSelect += " and dtDCRQ = '"+DateText.Text.Replace("'", "''") +"' ";
			if (SettlementCodeCheck.Checked)
				sqlSelect += " and ( sSKDXBH like  '"+SettlementCodeText.Text.Replace("'", "''") +"%'   ) ";
			if (PayeeCodeCheck.Checked)
				sqlSelect += " and sFKDXBH  like  '"+PayeeCodeText.Text.Replace("'", "''") +"%' ";
			sqlSelect +="  order by sDCPZH ";
			DataTable dt=new PublicAccess().PublicSearchDataTable(sqlSelect);
			MasterGrid.DataSource = dt;

			// A requested page beyond the grid's page count falls back to page 0.
			if (MasterGrid.PageCount>nPageIndex) 
				MasterGrid.CurrentPageIndex = nPageIndex;
			else
				MasterGrid.CurrentPageIndex = 0;
			// If binding still throws (for example, page 2 was shown and the new filter leaves
			// only one page), the grid retries from page 0.
			try {
				MasterGrid.DataBind();
			}
			catch {
				MasterGrid.CurrentPageIndex = 0;
				MasterGrid.DataBind();
			}
			// Keeps the requested row if the page has that many items, otherwise selects the first
			// row. An empty page leaves the selection as it was.
			if (MasterGrid.Items.Count > nRowIndex)
				MasterGrid.SelectedIndex = nRowIndex;
			else if (MasterGrid.Items.Count > 0)
				MasterGrid.SelectedIndex = 0;
			// Reset to "0" so an empty result still binds both detail grids, with id 0. Otherwise
			// the first cell of the selected row must hold integer text, or `int.Parse` below
			// throws.
			txtMasterCode.Text = "0";
			if (MasterGrid.Items.Count > 0)
				if (MasterGrid.SelectedItem == null) 
					txtMasterCode.Text = "0";
				else 
					txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text;
	
			myDataGridBindDetail(0, 0, int.Parse(txtMasterCode.Text));
			myDatagrid1(0, 0, int.Parse(txtMasterCode.Text));
		}

		/// <summary>
		/// Fills `dgdDetail` with the v_acDCPZMX_YFZK rows whose nDCPZID equals the given id, using
		/// the same page clamping and retry as the master grid.
		/// </summary>
		public void myDataGridBindDetail(int nPageIndex, int nRowIndex, int nDCPZID) {
			string strSQL = "SELECT nDCPZMXID, nDCPZID, dlDCJE, sFKDXBH, sFKDXMC, dtYFRQ,     sFKBZ,sFPBH,  dlYFJE FROM v_acDCPZMX_YFZK where nDCPZID ="+nDCPZID.ToString();
			DataTable dt=new PublicAccess().PublicSearchDataTable(strSQL);
			dgdDetail.DataSource = dt;

			if (dgdDetail.PageCount>nPageIndex) 
				dgdDetail.CurrentPageIndex = nPageIndex;
			else
				dgdDetail.CurrentPageIndex = 0;
			try {
				dgdDetail.DataBind();
			}
			catch {
				dgdDetail.CurrentPageIndex = 0;
				dgdDetail.DataBind();
			}
		}

		/// <summary>
		/// Same as `myDataGridBindDetail`, but reads v_acDCPZMX_YSZK into `Datagrid1`.
		/// </summary>
		public void myDatagrid1(int nPageIndex, int nRowIndex, int nDCPZID) {
			string strSQL = "SELECT nDCPZMXID, nDCPZID, dlDCJE, sSKDXBH, sSKDXMC, dtYSRQ,     sSKBZ,sFPBH,  dlYSJE FROM v_acDCPZMX_YSZK where nDCPZID ="+nDCPZID.ToString();
			DataTable dt=new PublicAccess().PublicSearchDataTable(strSQL);
			Datagrid1.DataSource = dt;

			if (Datagrid1.PageCount>nPageIndex) 
				Datagrid1.CurrentPageIndex = nPageIndex;
			else
				Datagrid1.CurrentPageIndex = 0;
			try {
				Datagrid1.DataBind();
			}
			catch {
				Datagrid1.CurrentPageIndex = 0;
				Datagrid1.DataBind();
			}
		}

		/// <summary>
		/// A new master selection reloads both detail grids from page 0 for the id in the selected
		/// row's first cell.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e) {
			txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text;

			myDataGridBindDetail(0, 0, int.Parse(txtMasterCode.Text));
			myDatagrid1(0, 0, int.Parse(txtMasterCode.Text));
		}

		/// <summary>
		/// Master paging reruns the query and selects the first row of the new page, which also
		/// reloads the details.
		/// </summary>
		private void dgd_PageIndexChanged(object source, 
            System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			myDataGridBind(e.NewPageIndex, 0);
		}
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Also handles `btnSearch`, so changing the status and pressing search both requery
			// from page 0, row 0.
			myDataGridBind(0,0);
		}
		private void dgdTLD_PageIndexChanged(object source, 
			System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			// Detail paging reuses the id saved in `txtMasterCode` rather than reading the master
			// grid.
			myDataGridBindDetail(e.NewPageIndex, 0, int.Parse(txtMasterCode.Text));
		}

		private void Datagrid1_PageIndexChanged(object source, 
			System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			myDatagrid1(e.NewPageIndex, 0, int.Parse(txtMasterCode.Text));
		}

		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid Datagrid1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.Label lblCaption;
	    
	    protected System.Web.UI.WebControls.TextBox SettlementCodeText;
	
		
	}
}
