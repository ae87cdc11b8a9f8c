/*
 * Lists material records in a paged DataGrid, read from one of three views picked by the status
 * radio list. Rows are limited to departments tied to the session's leader id and narrowed by
 * optional search fields. The first request sets control texts, sets the date box to today, fills
 * the two dropdowns and binds page 0. The search button, a status change and a page change all
 * rebuild the query through myDataGridBind. The select-all box then copies its state to each row's
 * checkbox on the current page.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess;
using DataAccess.DB;
using Microsoft.VisualBasic;

namespace Web2004
{
	public class MaterialDocumentPage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button btnSearch;
        protected TextBox txtCCRQ;
        protected TextBox txtLLDBH;
        protected DropDownList ddlSCBM;
        protected CheckBox ckbSCBM;
        protected DropDownList ddlWLY;
        protected CheckBox ckbWLY;
        protected Label Label5;
        protected TextBox txtYLBH;
        protected CheckBox ckbSelectAll;
        protected RadioButtonList rblStatus;
        protected Label lblCaption;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
                // Uses the current culture's short date format, so the default filter matches
                // records dated today when the database reads that format.
                txtCCRQ.Text = DateTime.Today.ToString("d");
                new DataTools().myBindWLY(ddlWLY);
                new MainProc().DeptBind(ddlSCBM, -1, " and DeptType=1 ");
				// Binds page 0 with row 0 selected on the first request only, since later requests
				// rebind from their event handlers.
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
            this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.btnSearch_Click);
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil. Null becomes the empty string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sql;
            string Criteria;

            string source = "v_stYCLHS";

            // Index 0, 1 or 2 picks the view. Any other index, such as -1 when no item is
            // selected, keeps v_stYCLHS.
            switch (rblStatus.SelectedIndex)
            { 
                case 0:
                    source = "v_stYCLHS";
                    break;
                case 1:
                    source = "v_stYCLHS01";
                    break;
                case 2:
                    source = "v_stYCLHS02";
                    break;
            }

            // Keeps departments whose nFGSID equals the session leader id. When that id is 0, the
            // "0 = 0" term matches every department. Session["nLeaderID"] must be set, or ToString
            // throws.
            Criteria = " where sTLBM in (select Deptcode from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))";

            sql = " SELECT nYCLHSID, sYCLHSDH, sYCLHSRY, dtYCLHSRQ, sSCTLDH, sTLBM, sHCBH,       nTLDID, sYCLBH, dlHSSL, sYHID, dtXTSJ, nYCLHSZT, sHSBZ, sYLJC, sKCDW,sWLYMC,       ZWSM FROM " + source + "  " + Criteria;

            // Prefix match on either the material code or its short name.
            if (txtYLBH.Text.Trim().Length > 0)
                sql += " and  ( sYCLBH like '" + SqlText(txtYLBH.Text) + "%' or  sYLJC like '" + SqlText(txtYLBH.Text) + "%' ) ";
            // The document number may appear anywhere in the field, while the date below must
            // match exactly.
            if (txtLLDBH.Text.Trim().Length > 0)
                sql += " and sYCLHSDH like '%" + SqlText(txtLLDBH.Text) + "%'";
            if (txtCCRQ.Text.Trim().Length > 0)
                sql += " and dtYCLHSRQ = '" + SqlText(txtCCRQ.Text)  + "'";
            if (ckbSCBM.Checked)
                sql += " and sTLBM = '" + SqlText(ddlSCBM.SelectedItem.Value) + "'";
            if (ckbWLY.Checked)
                sql += " and sWLY = '" + SqlText(ddlWLY.SelectedItem.Value) + "'";

            // Orders by document number, then material code, so a page-based page and row index
            // points at the same row across rebinds while the data is unchanged.
            sql += " order by sYCLHSDH, sYCLBH   ";
            PublicAccess pa = new PublicAccess();
			DataTable dt = pa.PublicSearchDataTable(sql);
			dgd.DataSource=dt;
			// Falls back to page 0 when the requested page is not below PageCount. If DataBind
			// still throws, the catch binds again on page 0.
			if (dgd.PageCount > nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex = 0;
			try{dgd.DataBind();}
			catch{dgd.CurrentPageIndex = 0;dgd.DataBind();}
			
			// Selects the requested row, or the first row if the page is shorter. An empty grid
			// leaves the selection unchanged.
			if (dgd.Items.Count > nRowIndex)
				dgd.SelectedIndex = nRowIndex;
			else
				if (dgd.Items.Count > 0)
					dgd.SelectedIndex = 0;


		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

        #region 控件事件方法
		/// <summary>
		/// Changing pages keeps the filters but moves the selection to the first row.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		/// <summary>
		/// Also handles rblStatus changes, so switching status restarts at page 0.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

        private void ckbSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            bool bstate = ckbSelectAll.Checked;
            for (int i = 0; i < dgd.Items.Count; i++)
            {
                // Each grid row must hold a CheckBox with ID chkSelect in its second cell, or the
                // cast or the assignment fails. Only rows on the current page are changed.
                CheckBox chk = (CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
                chk.Checked = bstate;
            }
        }

        #endregion
	
		

	}
}
