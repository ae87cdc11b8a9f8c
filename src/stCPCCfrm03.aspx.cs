/*
 * Read-only listing of the same three views as the status-driven grid page, with no action button
 * or row selection. Every event path calls myDataGridBind. That method picks the view from
 * rblStatus and appends a filter for each non-blank text box. It then binds dgd at the requested
 * page, falling back to page 0 when that page cannot be shown.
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
    public class stCPCCfrm03 : PageBase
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
		protected System.Web.UI.WebControls.Label lblCaption;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{				
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				// This uses the server's short-date format. Because dtCCRQ is filtered on this
				// box, the first view shows only today's rows.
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
            this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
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
            // Index 0, 1 or 2 chooses the view. No selection (-1) or any other index keeps
            // v_stSHDCC.
            switch (rblStatus.SelectedIndex)
            { 
                case 0:
                    sTableName = "v_stSHDCC"; break;
                case 1:
                    sTableName = "v_stSHDCC01"; break;
                case 2:
                    sTableName = "v_stSHDCC02"; break;
            }

			// The condition nSHDID>0 is always part of the query, so every appended filter can
			// begin with "and".
			ssql = " SELECT nSHDCCID, dtCCRQ, nSHDID, nCCSL, sCPBH, sHCBH, sYHID, dtXTSJ, nSHDCCZT,      sSHDBH, sCPJC, sCPMC, sCPDW, sKHBH, sKHJC, sDDBH ,ZWSM  "
                +" FROM " + sTableName + " where nSHDID>0 ";
            // A blank-after-trim box adds nothing. Otherwise the raw text, untrimmed, is placed in
            // a LIKE pattern with wildcards on both ends.
            if (txtDDBH.Text.Trim().Length > 0)
                ssql = ssql + " and sDDBH like '%" + SqlText(txtDDBH.Text) + "%'";
           
            if (txtSHDBH.Text.Trim().Length > 0)
                ssql = ssql + " and sSHDBH like '%" + SqlText(txtSHDBH.Text) + "%'";
           
            if (txtCCRQ.Text.Trim().Length > 0)
                ssql = ssql + " and dtCCRQ = '" + SqlText(txtCCRQ.Text) + "'";
           
            if (txtCCRY.Text.Trim().Length > 0)
                ssql = ssql + " and sYHID = '" + SqlText(txtCCRY.Text) + "'";
            ssql = ssql + " order by dtCCRQ, sCPBH ";
			DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(ssql);
			dgd.DataSource = dt;

			// For example, a request for page 4 when PageCount is 2 binds page 0 instead.
			if (dgd.PageCount > nPageIndex)				
				dgd.CurrentPageIndex = nPageIndex;
			else 
				dgd.CurrentPageIndex = 0;
			// A bind that throws, such as after the row count shrinks, is retried once at page 0.
			// A second failure is not caught.
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}
			// Falls back to the first row when nRowIndex is past the end. An empty grid gets no
			// selection change.
			if (dgd.Items.Count > nRowIndex)
				dgd.SelectedIndex = nRowIndex;
			else if (dgd.Items.Count > 0)
				dgd.SelectedIndex = 0;
		}

		/// <summary>
		/// Doubles each single quote, so a'b becomes a''b. Null returns an empty string.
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

		/// <summary>
		/// Switching views restarts at page 0, because the old page index may not exist in the new
		/// view.
		/// </summary>
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0);
		}
        #endregion

    }
}
