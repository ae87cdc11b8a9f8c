/*
 * Shows rows from one of three views in the grid dgd, filtered by the text boxes and the rblStatus
 * choice, and runs sp_stSHDCC_GZ for each checked row. Every path ends in myDataGridBind: first
 * load, search, status change, paging, and the refresh after the action. That method rebuilds the
 * SQL from the current control values each time. btnCCGZ works only in the first status view, and
 * the browser confirm must be accepted before it posts back. Each grid row is expected to hold a
 * chkSelect box in cell 1 and an integer ID in cell 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using DataAccess.DB;


namespace Web2004
{
    public class stCPCCfrm02 : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtSHDBH;
		protected System.Web.UI.WebControls.TextBox txtDDBH;
		protected System.Web.UI.WebControls.TextBox txtCCRQ;
		protected System.Web.UI.WebControls.TextBox txtCCRY;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnCCGZ;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.Label lblCaption;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
                // The LangaueVer setting must exist and parse as an integer, or the first load
                // throws. The value 2 picks the English prompt and any other value the Chinese
                // one. Cancelling the confirm stops the postback, so btnCCGZ_Click never runs.
                if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                    btnCCGZ.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                else
                    btnCCGZ.Attributes["OnClick"] = "javascript:return confirm('确认？');";
				
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				// This is short-date text in the server culture, and dtCCRQ is filtered on it, so
				// the first view lists only today's rows.
				txtCCRQ.Text = System.DateTime.Today.ToString("d");				
				//初始化datagrid;
				myDataGridBind(0, 0);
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
            this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnCCGZ.Click += new System.EventHandler(this.btnCCGZ_Click);
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		#region  DataGrid绑定
		//DataGrid绑定 ---------------------------
		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{	
			string ssql;

            string sTableName = "v_stSHDCC";
            // Indexes 0 to 2 pick a view. Any other index, such as -1 when nothing is selected,
            // keeps v_stSHDCC.
            switch (rblStatus.SelectedIndex)
            { 
                case 0:
                    sTableName = "v_stSHDCC"; break;
                case 1:
                    sTableName = "v_stSHDCC01"; break;
                case 2:
                    sTableName = "v_stSHDCC02"; break;
            }

			// The constant test nSHDID>0 lets each optional filter below start with "and".
			ssql = " SELECT nSHDCCID, dtCCRQ, nSHDID, nCCSL, sCPBH, sHCBH, sYHID, dtXTSJ, nSHDCCZT,      sSHDBH, sCPJC, sCPMC, sCPDW, sKHBH, sKHJC, sDDBH  ,ZWSM "
                +" FROM " + sTableName + " where nSHDID>0 ";
            // A box holding only spaces adds no filter, but non-blank text goes into the pattern
            // untrimmed.
            if (txtDDBH.Text.Trim().Length > 0)
                ssql = ssql + " and sDDBH like '%" + SqlText(txtDDBH.Text) + "%'";
           
            if (txtSHDBH.Text.Trim().Length > 0)
                ssql = ssql + " and sSHDBH like '%" + SqlText(txtSHDBH.Text) + "%'";
           
            // The date is compared as a quoted string, so the box text must be in a form the
            // database reads as a date.
            if (txtCCRQ.Text.Trim().Length > 0)
                ssql = ssql + " and dtCCRQ = '" + SqlText(txtCCRQ.Text) + "'";
           
            if (txtCCRY.Text.Trim().Length > 0)
                ssql = ssql + " and sYHID = '" + SqlText(txtCCRY.Text) + "'";
            ssql = ssql + " order by dtCCRQ, sCPBH ";
            DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(ssql);
			dgd.DataSource = dt;

			// For example, 25 rows at 10 per page give a PageCount of 3, so a request for page 5
			// falls back to page 0.
			if (dgd.PageCount > nPageIndex)				
				dgd.CurrentPageIndex = nPageIndex;
			else 
				dgd.CurrentPageIndex = 0;
			// If binding fails, for instance because the index no longer fits the new row count,
			// the grid is bound again at page 0. A second failure propagates.
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}
			// The requested row is selected if it exists, otherwise row 0. An empty grid leaves
			// SelectedIndex as it was.
			if (dgd.Items.Count > nRowIndex)
				dgd.SelectedIndex = nRowIndex;
			else if (dgd.Items.Count > 0)
				dgd.SelectedIndex = 0;

            // The action is only available from the first status view.
            btnCCGZ.Enabled = (rblStatus.SelectedIndex == 0);
		}

		/// <summary>
		/// Doubles single quotes so the value stays inside its quoted literal, e.g. O'Neil becomes
		/// O''Neil. Null gives an empty string.
		/// </summary>
		private static string SqlText(string s)
		{
			return s == null ? "" : s.Replace("'", "''");
		}
		#endregion

		#region 消息处理
		//消息处理-------------------------------
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (dgd.Items.Count == 0)
			{
				return;
			}
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex, 0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0);
		}

        private void btnCCGZ_Click(object sender, System.EventArgs e)
        {
            int nID = 0;
            string ssql = "";
            CheckBox chkSelect = null;
            // Only rows on the current grid page are visited, with one procedure call per checked
            // row.
            for (int i = 0; i < dgd.Items.Count; i++)
            {
                // The empty catch skips a row whose cell 0 text is not an integer or whose call
                // fails, and the loop goes on.
                try
                {
                    chkSelect = (CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
                    if (chkSelect != null && chkSelect.Checked)
                    {
                        nID = int.Parse(dgd.Items[i].Cells[0].Text);
                        ssql = " exec sp_stSHDCC_GZ " + nID.ToString();
                        new DataAccess.DB.PublicAccess().SQLExecute(ssql);
                    }
                }
                catch
                { 
                }
            }
            // Rebinding at page 0 shows the data as it stands after the calls.
            myDataGridBind(0, 0);
        }

        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0);
        }

        /// <summary>
        /// Copies the header box state to chkSelect in every row of the current page. Rows on other
        /// pages are not touched.
        /// </summary>
        private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            bool b = ckbSelectAll.Checked;
            for (int i = 0; i < dgd.Items.Count; i++)
            {
                ((CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect")).Checked = b;
            }
        }
        #endregion

    }
}
