/*
 * Lists receivables that have an invoice number, filtered by audit status and optional search
 * boxes, and lets the user audit or un-audit the checked rows in bulk. Every path that changes
 * what is shown (first load, search, status change, paging and both audit buttons) ends in
 * myDataGridBind, which rebuilds the SQL from the current control values and rebinds the grid. The
 * audit handlers read each row's id from the grid's first cell and run one stored procedure call
 * per checked row with the session user name. They then rebind from page zero and show a single
 * alert if any row failed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using System.Data.SqlClient;

using DataAccess;
using DataAccess.Stru;
using DataAccess.DB;

namespace Web2004
{
	public class ReceivableAuditPage : PageBase
	{
		#region WebControl 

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
		protected System.Web.UI.WebControls.TextBox InvoiceNoBox;
		protected System.Web.UI.WebControls.TextBox CustomerCodeBox;
		protected System.Web.UI.WebControls.TextBox ShipmentNoBox;
		protected System.Web.UI.WebControls.TextBox ReceivableDateBox;

        protected System.Web.UI.WebControls.RadioButtonList rblStatus;
        protected System.Web.UI.WebControls.Button btnAudit;
        protected System.Web.UI.WebControls.Button btnUnAudit;


        protected System.Web.UI.WebControls.CheckBox ckbSelectAll;



		protected System.Web.UI.WebControls.Label lblCaption;

		#endregion 

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
                // A LangaueVer setting of 2 selects the English prompts and any other integer the
                // Chinese ones; an exception is thrown if the key is missing or not an integer.
                if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                {
                    // When the onclick script returns false the postback is cancelled, so the
                    // server Click handler runs only after the user confirms.
                    btnAudit.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                    btnUnAudit.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                }
                else
                {
                    btnAudit.Attributes["OnClick"] = "javascript:return confirm('确认？');";
                    btnUnAudit.Attributes["OnClick"] = "javascript:return confirm('确认？');";
                }
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				// The first load binds page 0, row 0, using whatever status the radio list starts
				// with.
				myDataGridBind(0,0);
				
			}
		}

        /// <summary>
        /// Handlers are attached during Init, so they are in place before Load and before the
        /// postback events are raised.
        /// </summary>
        override protected void OnInit(EventArgs e)
		    {
			    InitializeComponent();
			    base.OnInit(e);

                this.CALDETEC_PageInit(this);
		    }
		#region 初始化
		private void InitializeComponent()
		{
            this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);

			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnAudit.Click += new System.EventHandler(this.btnAudit_Click);
            this.btnUnAudit.Click += new System.EventHandler(this.btnUnAudit_Click);
            this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);

			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region DataGrid1事件处理

        /// <summary>
        /// Rebuilds the query from the status list and the filter boxes, binds it, then tries to
        /// show page nPageIndex and select row nRowIndex, falling back to 0 for either when it is
        /// out of range.
        /// </summary>
        public void myDataGridBind(int nPageIndex, int nRowIndex)
		{	
            string sTableName = "v_paYSZK";
            // Index 0 reads v_paYSZK, and indexes 1 and 2 both read v_paYSZK01; any other index
            // keeps the v_paYSZK default.
            switch (rblStatus.SelectedIndex)
            {
                case 0:
                    sTableName = "v_paYSZK";
                    break;
                case 1:
                    sTableName = "v_paYSZK01";
                    break;
                case 2:
                    sTableName = "v_paYSZK01";
                    break;
            }
            // The status filter uses the selected item's Value, not its index, so every item value
            // must be an integer; for example, a value of "1" gives nYSZKZT=1.
            int nStatus = int.Parse(rblStatus.SelectedItem.Value);
            string sSQLStr = @"SELECT ZWSM, nYSZKID, sSKDXBH, sSKDXMC, dtYSRQ, dlYSJE, sSKBZ, nSHDID,       sSHDBH, sFPBH, sYSZKBZ, nYSZKZT, dlSKJE, dlYSJY, sYHID, dtXTSJ,       nSKPZID,dlYSDJ,dlSL FROM " + sTableName + " where sFPBH<>'' and  nYSZKZT=" + nStatus.ToString();
            // A box adds a condition only when it is non-blank after trimming. Text boxes match as
            // substrings with LIKE, and the date must match exactly. Single quotes are doubled so
            // the value stays inside its SQL literal, so O'Neil becomes 'O''Neil'.
            if (ShipmentNoBox.Text.Trim().Length > 0)
                sSQLStr = sSQLStr + " and sSHDBH like '%" + ShipmentNoBox.Text.Replace("'", "''") + "%'";
            if (CustomerCodeBox.Text.Trim().Length > 0)
                sSQLStr = sSQLStr + " and sSKDXBH like '%" + CustomerCodeBox.Text.Replace("'", "''") + "%'";
            if (InvoiceNoBox.Text.Trim().Length > 0)
                sSQLStr = sSQLStr + " and sFPBH like '%" + InvoiceNoBox.Text.Replace("'", "''") + "%'";
            if (ReceivableDateBox.Text.Trim().Length > 0)
                sSQLStr = sSQLStr + " and dtYSRQ = '" + ReceivableDateBox.Text.Replace("'", "''")+"'";
            sSQLStr=sSQLStr+ " order by  sSKDXBH,dtYSRQ ";
			
			DataTable dt=new PublicAccess().PublicSearchDataTable(sSQLStr); 
			ResultGrid.DataSource=dt;
			// PageCount reflects the new data source, so a page index beyond the new result (for
			// example, after the filters narrow it) falls back to page 0.
			if(ResultGrid.PageCount > nPageIndex)
				ResultGrid.CurrentPageIndex=nPageIndex;
			else
				ResultGrid.CurrentPageIndex =0;
			// If binding still throws, the grid is bound again on page 0; that second bind is not
			// guarded, so a further failure propagates.
			try
			{
				ResultGrid.DataBind();
			}
			catch
			{
				ResultGrid.CurrentPageIndex =0;
				ResultGrid.DataBind();
			}

            // The requested row is selected if the bound page has it, otherwise the first row; an
            // empty page leaves the selection unchanged.
            if (ResultGrid.Items.Count > nRowIndex)
                ResultGrid.SelectedIndex = nRowIndex;
            else
                if (ResultGrid.Items.Count > 0) ResultGrid.SelectedIndex = 0;

            // Audit is enabled only at status index 0 and un-audit only at index 1, so both are
            // disabled at index 2.
            btnAudit.Enabled = rblStatus.SelectedIndex == 0;
            btnUnAudit.Enabled = rblStatus.SelectedIndex == 1;

		}  
		#endregion

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Paging keeps the current filters because myDataGridBind rereads the controls on each
		/// call.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0);
        }

        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0);
        }


        /// <summary>
        /// For each checked row (checkbox in cell 1, id in cell 0), calls sp_paYSZK_Audit with the
        /// id and the session user name, quotes doubled. An exception on one row, such as a
        /// non-numeric id, a missing session name or a failed call, sets bFailed but the loop
        /// continues. Rows already processed stay processed.
        /// </summary>
        private void btnAudit_Click(object sender, System.EventArgs e)
        {
            int nID = 0;
            bool bFailed = false;
            string sql="";
            CheckBox chk = null;
            for (int i = 0; i < ResultGrid.Items.Count; i++)
            {
                try
                {
                    chk = (CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
                    if ((chk != null) && (chk.Checked))
                    {
                        nID = int.Parse(ResultGrid.Items[i].Cells[0].Text);
                        sql = " exec sp_paYSZK_Audit " + nID.ToString() + ",'" + Session["sUserName"].ToString().Replace("'", "''") + "' ";
                        new PublicAccess().SQLExecute(sql);

                    }
                }
                catch
                {
                    bFailed = true;
                }
            }
            // The grid is rebound from page 0 so it shows the new statuses; the alert is
            // registered as a startup script and runs when the page loads in the browser.
            myDataGridBind(0, 0);
            if (bFailed)
                this.RegisterStartupScript("AuditFailed", "<script>alert('" + (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2 ? "Operation failed." : "操作失败。") + "');</script>");
        }
        /// <summary>
        /// Works like btnAudit_Click but calls sp_paYSZK_UnAudit and uses its own startup script
        /// key, so the two alerts never replace each other.
        /// </summary>
        private void btnUnAudit_Click(object sender, System.EventArgs e)
        {
            int nID = 0;
            bool bFailed = false;
            string sql = "";
            CheckBox chk = null;
            for (int i = 0; i < ResultGrid.Items.Count; i++)
            {
                try
                {
                    chk = (CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
                    if ((chk != null) && (chk.Checked))
                    {
                        nID = int.Parse(ResultGrid.Items[i].Cells[0].Text);
                        sql = " exec sp_paYSZK_UnAudit " + nID.ToString() + ",'" + Session["sUserName"].ToString().Replace("'", "''") + "' ";
                        new PublicAccess().SQLExecute(sql);

                    }
                }
                catch
                {
                    bFailed = true;
                }
            }
            myDataGridBind(0, 0);
            if (bFailed)
                this.RegisterStartupScript("UnAuditFailed", "<script>alert('" + (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2 ? "Operation failed." : "操作失败。") + "');</script>");
        }
        /// <summary>
        /// Sets every enabled row checkbox to the select-all state and leaves disabled ones as they
        /// are; this runs only when a postback carries the change.
        /// </summary>
        private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e) 
		{
            for (int i=0; i <ResultGrid.Items.Count; i++)
                {
                if (((CheckBox)ResultGrid.Items[i].Cells[0].FindControl("chkSelect")).Enabled)
                    ((CheckBox)ResultGrid.Items[i].Cells[0].FindControl("chkSelect")).Checked=ckbSelectAll.Checked;
                }
		}

	}
}
