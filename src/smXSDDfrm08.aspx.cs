/*
 * Shows a master grid that groups v_smXSDD01 rows by sNBDDBH and the other header columns, summing
 * dlDDJE per group, and a detail grid of the individual rows that share the selected sNBDDBH. The
 * master query applies the session nLeaderID test and the checkbox filters; both queries apply the
 * optional nddzt status filter from ddlStatus. The selected master's first cell is kept in
 * txtMasterCode, which the detail query and both buttons read. btnZDHX and btnMXHX run
 * sp_smXSDD01_OK, once for the key or once per checked detail row, and then rebuild both grids at
 * the current master page and row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;


namespace Web2004
{
	public class smXSDDfrm08 : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.CheckBox ckb1;
		protected System.Web.UI.WebControls.TextBox txt1;
		protected System.Web.UI.WebControls.CheckBox ckb2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox txt2;
		protected System.Web.UI.WebControls.TextBox txt3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.CheckBox ckb5;
		protected System.Web.UI.WebControls.TextBox txt5;
		/// <summary>
		/// Holds the selected master's first cell between postbacks, or the placeholder set when
		/// the grid is empty; the detail query matches it against sNBDDBH, and both buttons pass it
		/// to sp_smXSDD01_OK.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Button btnZDHX;
		protected System.Web.UI.WebControls.Button btnMXHX;
		/// <summary>
		/// Switches on the nddzt filter from ddlStatus in both grids.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox Checkbox1;
		protected System.Web.UI.WebControls.DropDownList ddlStatus;
		protected System.Web.UI.WebControls.TextBox txt4;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				// LangaueVer must be present and numeric in appSettings, or int.Parse throws; 2
				// selects the English prompts, and any other number selects the alternative ones.
				if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				{
					// The confirm returns false on Cancel, which stops the postback, so the click
					// handlers run only on OK.
					btnZDHX.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";					
					btnMXHX.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";					
				}
				else
				{
					btnZDHX.Attributes["OnClick"] = "javascript:return confirm('确认按整单核消？');";					
					btnMXHX.Attributes["OnClick"] = "javascript:return confirm('确认按明细核消？');";					
				}
				new LanguageChange().WriteControlText(this);  
				new LanguageChange().ReadControlText(this); 
            
				// On first load only, the date filter starts switched on with today's date.
				ckb2.Checked = true;
				txt2.Text = DateTime.Today.ToString("d");
                myDataGridBind(0, 0);
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
            CALDETEC_PageInit(this);
		}

		private void InitializeComponent()
		{    
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnZDHX.Click += new System.EventHandler(this.btnZDHX_Click);
            this.btnMXHX.Click += new System.EventHandler(this.btnMXHX_Click);
            this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
		}
//=====================================================================================================================================
		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string tbl = "v_smXSDD01";
			string strWhere, strSQL;
			DataTable dt;
			// A session nLeaderID of 0 makes the second test true for every row and removes the
			// nSYDW restriction; any other value keeps only rows with that nSYDW.
			strWhere = " where ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";
			// Rows with equal values in all eight grouped columns collapse into one master row,
			// e.g. three rows with dlDDJE 100, 50 and 25 show as 175.
			strSQL = " SELECT sNBDDBH, sKHDDBH, dtDDRQ,sDDLB, sYWYBH, sKHBH, sKHJC,sSKBZ "
				        + " ,sum(dlDDJE) as dlDDJE "
                        + " FROM " + tbl  +  strWhere ;
			
			// Each checked ckbN adds its filter from txtN, with single quotes doubled; like
			// filters match by prefix. Since the WHERE clause runs before GROUP BY, the sCPBH and
			// sCPJC filter picks which underlying rows are summed.
			if (ckb1.Checked) strSQL += " and sNBDDBH  like  '" + txt1.Text.Replace("'", "''") + "%' ";			
			if (ckb2.Checked) strSQL += " and dtDDRQ = '" + txt2.Text.Replace("'", "''") + "' ";
			if (ckb3.Checked) strSQL += " and sKHBH = '" + txt3.Text.Replace("'", "''") + "' ";
			if (ckb4.Checked) strSQL += " and ( sCPBH like  '" + txt4.Text.Replace("'", "''") + "%' or  sCPJC like  '" + txt4.Text.Replace("'", "''") + "%'  ) ";
			if (ckb5.Checked) strSQL += " and sKHDDBH  like  '" + txt5.Text.Replace("'", "''") + "%' ";
			// The status is parsed to an int and written back, so only a number reaches the SQL; a
			// non-numeric value makes int.Parse throw.
			if (Checkbox1.Checked) strSQL += " and  nddzt =" + int.Parse(ddlStatus.SelectedItem.Value).ToString() + " ";
			strSQL += " group by sNBDDBH, sKHDDBH, dtDDRQ,sDDLB, sYWYBH, sKHBH, sKHJC,sSKBZ order by sNBDDBH ";

			PublicAccess sd = new PublicAccess();
			dt = sd.PublicSearchDataTable(strSQL);

			//-----Deal with the Select Row in DataGrid Master First-----
			dgd.DataSource = dt;            
            // A requested page past PageCount falls back to page 0.
            if (dgd.PageCount > nPageIndex) dgd.CurrentPageIndex = nPageIndex; //若非第一次访问数据表
            else dgd.CurrentPageIndex = 0;//若第一次访问数据表
			// Cleared before binding, so an empty result leaves no row selected.
			dgd.SelectedIndex = -1;
            // DataBind throws when CurrentPageIndex lies beyond the pages of the new data; the
            // catch retries from page 0.
            try
            {
                dgd.DataBind();
            }
            catch
            {
                dgd.CurrentPageIndex = 0;
                dgd.DataBind();
            }
			// The requested row is kept when the page has that many rows, else row 0 is selected;
			// e.g. nRowIndex 4 on a page of 3 rows selects row 0.
			if (dgd.Items.Count > nRowIndex) dgd.SelectedIndex = nRowIndex;
			else if (dgd.Items.Count > 0 ) dgd.SelectedIndex = 0;                        
			// This placeholder is the key when the grid is empty, and the detail query then
			// matches sNBDDBH against it.
			txtMasterCode.Text = "无";
			if ( dgd.Items.Count > 0 )
			{
				if (dgd.SelectedItem == null) txtMasterCode.Text = "无";
				else   txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text;
			}		
			// The detail grid restarts at its first page and row after every master rebind.
			myDataGridBindDetail(0, 0);
		}
		public void myDataGridBindDetail(int nPageIndex, int nRowIndex)
		{
			// The key is text, so it is quoted with doubled single quotes rather than parsed as a
			// number.
			string nMasterCode = txtMasterCode.Text;
			string tbl = "v_smXSDD01";
			string strSQL;
			DataTable dt;
			strSQL = " SELECT  nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH,       "
				+ "       nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW, "
				+ "      ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ,nSHSL "
				+ " FROM  " + tbl
				+ " where  sNBDDBH = '" + nMasterCode.Replace("'", "''") + "'" ;
			// Repeats the master's status filter, so the detail shows only rows that pass the same
			// filter.
			if (Checkbox1.Checked) strSQL += " and  nddzt =" + int.Parse(ddlStatus.SelectedItem.Value).ToString() + " ";
			strSQL += " order by nDDHH ";

			PublicAccess sd = new PublicAccess();
			dt = sd.PublicSearchDataTable(strSQL);
			dgdDetail.DataSource = dt;
			// Cleared before binding, so an empty result leaves no detail row selected.
			dgdDetail.SelectedIndex = -1;
			if (dgdDetail.PageCount > nPageIndex) dgdDetail.CurrentPageIndex = nPageIndex; //若非第一次访问数据表
			else dgdDetail.CurrentPageIndex = 0;//若第一次访问数据表
            try
            {
                dgdDetail.DataBind();
            }
            catch
            {
                dgdDetail.CurrentPageIndex = 0;
                dgdDetail.DataBind();
            }
			//-----Deal with the Select Row in DataGrid First-----
			if (dgdDetail.Items.Count > nRowIndex) dgdDetail.SelectedIndex = nRowIndex;
			else if (dgdDetail.Items.Count > 0) dgdDetail.SelectedIndex = 0;
		}
		//---------------------------------------------------------------------
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stores the newly selected master key and reloads the detail from its first page.
			txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text;
			myDataGridBindDetail(0, 0);
		}
		//---------------------------------------------------------------------
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinds the master at the new page with row 0 selected, which also reloads the
			// detail.
			myDataGridBind(e.NewPageIndex, 0);
		}
		//=====================================================================================================================================
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0);
		}
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0);
		}
		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only the detail grid changes; txtMasterCode keeps the current master.
			myDataGridBindDetail(e.NewPageIndex, 0);
		}
		//-----按整单核消
		private void btnZDHX_Click(object sender, System.EventArgs e)
		{
            // Passes 0 where btnMXHX passes a detail row id; the master key is the second argument
            // in both.
            string strSQL = " exec sp_smXSDD01_OK 0, '" + txtMasterCode.Text.Replace("'", "''") + "'";
			PublicAccess sd = new PublicAccess();
			sd.SQLExecute(strSQL);
			// Rebinding at the current page and selected row keeps the user's place; if that row
			// no longer appears, myDataGridBind falls back to row 0.
			myDataGridBind(dgd.CurrentPageIndex, dgd.SelectedIndex);
		}
		//-----按明细核消
		private void btnMXHX_Click(object sender, System.EventArgs e)
		{
			int nSmXSDDID = 0;
			// Without a selected master row there is no key to pass, so nothing runs.
			if (dgd.Items.Count == 0) return;
			if (dgd.SelectedItem == null) return;			           
			CheckBox chkSelect = null;
			string strSQL = "";
			for (int i=0; i<dgdDetail.Items.Count; i++)
			{
				// Any exception for a row, such as a first cell that is not an integer or a
				// failing call, is caught so the remaining rows are still processed.
				try
				{
					// The checkbox is looked up in the second cell of each detail row; a row
					// without it, or with it unchecked, is skipped.
					chkSelect = (CheckBox)dgdDetail.Items[i].Cells[1].FindControl("chkSelect");
					if((chkSelect != null)&&(chkSelect.Checked)) 
					{
						nSmXSDDID = int.Parse(dgdDetail.Items[i].Cells[0].Text);
                        // One procedure call per checked row, each with that row's id from the
                        // first cell and the same master key.
                        strSQL = " exec sp_smXSDD01_OK " + nSmXSDDID.ToString() + ", '" + txtMasterCode.Text.Replace("'", "''") + "'";
						PublicAccess sd = new PublicAccess();
						sd.SQLExecute(strSQL);
					}					
				}
				catch
				{
				}
			}
			// Both grids are rebuilt once, after all checked rows are handled, at the same master
			// page and row.
			myDataGridBind(dgd.CurrentPageIndex, dgd.SelectedIndex);
		}
//========================================================================================================================================
	}
}
