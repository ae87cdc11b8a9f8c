/*
 * Lists receivables from v_paYSZK that have an invoice number and nYSZKZT equal to 0, narrowed by
 * optional shipment, customer, invoice and date boxes, and lets the user delete the checked rows
 * in bulk. First load, search, paging and deletion all end in myDataGridBind, which rebuilds the
 * query from the filter boxes each time. Two buttons open selector user controls, passing each the
 * CurrencyBox text before binding it.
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
	public class ReceivableSelectPage : PageBase
	{
		#region WebControl 

		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		
		protected System.Web.UI.WebControls.Button btnSL;
		protected System.Web.UI.WebControls.Button btnDelete;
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
		protected System.Web.UI.WebControls.TextBox CurrencyBox;

		protected System.Web.UI.WebControls.Label lblCaption;
        public InvoiceReceivableSelector InvoiceSelectorControl;
        protected System.Web.UI.WebControls.Button ShipmentButton;
        protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
        public UCsmSHDforYSZK UCsmSHDforYSZK1;

		#endregion 

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
                 // A LangaueVer setting of 2 gives the English prompt and any other integer the
                 // Chinese one; a false return from confirm cancels the delete postback.
                 if(int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
                    btnDelete.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                 else
                     btnDelete.Attributes["OnClick"] = "javascript:return confirm('确认删除？');";
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				myDataGridBind(0,0);
			}
		}

        override protected void OnInit(EventArgs e)
		    {
			    InitializeComponent();
			    base.OnInit(e);

                this.CALDETEC_PageInit(this);
		    }
		#region 初始化
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnSL.Click += new System.EventHandler(this.btnSL_Click);
            this.ShipmentButton.Click += new System.EventHandler(this.btnSHDYSZK_Click);
			this.btnDelete.Click+= new System.EventHandler(this.btnDelete_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);

			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region DataGrid1事件处理

        /// <summary>
        /// Unlike the audit page, the status is fixed at 0 here, so the radio list and table switch
        /// do not apply.
        /// </summary>
        public void myDataGridBind(int nPageIndex, int nRowIndex)
		{			
			
            string sSQLStr = @"SELECT ZWSM, nYSZKID, sSKDXBH, sSKDXMC, dtYSRQ, dlYSJE, sSKBZ, nSHDID,       sSHDBH, sFPBH, sYSZKBZ, nYSZKZT, dlSKJE, dlYSJY, sYHID, dtXTSJ,       nSKPZID,dlYSDJ,dlSL FROM dbo.v_paYSZK where  sFPBH<>'' and nYSZKZT=0 ";
            // A box adds a condition only when it is non-blank after trimming. Text matches as a
            // substring, the date must match exactly, and single quotes are doubled inside each
            // literal.
            if (ShipmentNoBox.Text.Trim().Length > 0)
                sSQLStr = sSQLStr + " and sSHDBH like '%" + ShipmentNoBox.Text.Replace("'", "''") + "%'";
            if (CustomerCodeBox.Text.Trim().Length > 0)
                sSQLStr = sSQLStr + " and sSKDXBH like '%" + CustomerCodeBox.Text.Replace("'", "''") + "%'";
            if (InvoiceNoBox.Text.Trim().Length > 0)
                sSQLStr = sSQLStr + " and sFPBH like '%" + InvoiceNoBox.Text.Replace("'", "''") + "%'";
            if (ReceivableDateBox.Text.Trim().Length > 0)
                sSQLStr = sSQLStr + " and dtYSRQ = '" + ReceivableDateBox.Text.Replace("'", "''")+"'";
            sSQLStr=sSQLStr+ " order by  sSKDXBH,dtYSRQ ";
			
            DataTable dt = new PublicAccess().PublicSearchDataTable(sSQLStr);
            ResultGrid.DataSource = dt;
            // An out-of-range page falls back to page 0, and a bind that still throws is retried
            // once on page 0 without a guard.
            if (ResultGrid.PageCount > nPageIndex)
                ResultGrid.CurrentPageIndex = nPageIndex;
            else
                ResultGrid.CurrentPageIndex = 0;
            try
            {
                ResultGrid.DataBind();
            }
            catch
            {
                ResultGrid.CurrentPageIndex = 0;
                ResultGrid.DataBind();
            }

            // Selects the requested row, or the first row when the page is shorter; an empty grid
            // keeps its selection.
            if (ResultGrid.Items.Count > nRowIndex)
                ResultGrid.SelectedIndex = nRowIndex;
            else
                if (ResultGrid.Items.Count > 0) ResultGrid.SelectedIndex = 0;

		}  
		#endregion

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0);
        }

        /// <summary>
        /// The control gets the CurrencyBox text through setInitData before it is shown and bound,
        /// so its first bind already uses that value.
        /// </summary>
        private void btnSL_Click(object sender, System.EventArgs e)
        {
            InvoiceSelectorControl.setInitData(CurrencyBox.Text);
            InvoiceSelectorControl.Visible = true;                
            InvoiceSelectorControl.myDataGridBind(0,0);
        }

        /// <summary>
        /// Deletes each checked row by the id in cell 0. A failing row is skipped silently, with no
        /// message, and the loop goes on to the next row. The grid is then rebound from page 0.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            int nID = 0;
            CheckBox chk = null;
            for (int i = 0; i < ResultGrid.Items.Count; i++)
            {
                try
                {
                    chk = (CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
                    if ((chk != null) && (chk.Checked))
                    {
                        nID = int.Parse(ResultGrid.Items[i].Cells[0].Text);
                        new ReceivableDatabase().DeleteRecord(nID);
                    }
                }
                catch
                {
                }
            }
            myDataGridBind(0, 0);
        }
        /// <summary>
        /// Follows the same order as btnSL_Click: set the data, show the control, then bind from
        /// page 0.
        /// </summary>
        private void btnSHDYSZK_Click(object sender, System.EventArgs e)
        {
            UCsmSHDforYSZK1.setInitData(CurrencyBox.Text);
            UCsmSHDforYSZK1.Visible = true;
            UCsmSHDforYSZK1.myDataGridBind(0, 0);
        }
        /// <summary>
        /// Copies the select-all state to every enabled row checkbox on the current page; disabled
        /// ones keep their value.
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
