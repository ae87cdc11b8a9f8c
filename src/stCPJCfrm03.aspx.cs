/*
 * Read-only search over three views chosen by rblStatus, with filters on order, form, product,
 * date and user. There is no row action. Every event handler funnels into myDataGridBind, which
 * rebuilds the query and binds dgd at the requested page. If that page is out of range or binding
 * fails, it falls back to page 0.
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
    public class stCPJCfrm03 : PageBase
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
		protected System.Web.UI.WebControls.TextBox txtJCRQ;
		protected System.Web.UI.WebControls.TextBox txtJCRY;
		protected System.Web.UI.WebControls.TextBox txtGZDH;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtCPBH;
		protected System.Web.UI.WebControls.Label lblCaption;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				// Today's short date in the server culture becomes the default filter, so the
				// first listing shows only today's rows.
				txtJCRQ.Text = System.DateTime.Today.ToString("d");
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
		/// <summary>
		/// 绑定指定页，选择记录
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{	
			string ssql;
            
            string sTableName = "v_stCPJC";
            // Index 0, 1 or 2 chooses a view. No selection or any other index leaves v_stCPJC.
            switch (rblStatus.SelectedIndex)
            { 
                case 0:
                    sTableName = "v_stCPJC"; break;
                case 1:
                    sTableName = "v_stCPJC01"; break;
                case 2:
                    sTableName = "v_stCPJC02"; break;
            }
            // With 0=0 always true, each non-blank box simply appends "and" plus its condition.
            // All boxes blank lists the whole view.
            ssql = "SELECT nCPJCID, sJCDH, dtJCRQ, sSCBM, nGZDID, nJCSL, sCPBH, sHCBH, sYHID,       dtXTSJ, nCPJCDZT, sJCBZ, nSCBZID, ZWSM, sGZDBH, sDDBH, sCPJC, sCPMC,       sCPDW FROM " + sTableName + " where 0=0 ";



            if (txtDDBH.Text.Trim().Length > 0)
                ssql = ssql + " and sDDBH like '%" + SqlText(txtDDBH.Text) + "%'";
           
            if (txtGZDH.Text.Trim().Length > 0)
                ssql = ssql + " and sGZDBH like '%" + SqlText(txtGZDH.Text) + "%'";
            
			// One term is matched against both sCPBH and sCPJC, and a hit in either column keeps
			// the row.
			if (txtCPBH.Text.Trim().Length > 0)
				ssql = ssql + " and ( sCPBH like '%" + SqlText(txtCPBH.Text) + "%' or sCPJC like '%" + SqlText(txtCPBH.Text) + "%' ) ";
           
            if (txtJCRQ.Text.Trim().Length > 0)
                ssql = ssql + " and dtJCRQ = '" + SqlText(txtJCRQ.Text) + "'";
           
            // This is an exact match on sYHID, unlike the LIKE filters above. Only
            // blank-after-trim text skips it.
            if (txtJCRY.Text.Trim().Length > 0)
                ssql = ssql + " and sYHID = '" + SqlText(txtJCRY.Text) + "'";
            ssql = ssql + " order by dtJCRQ, sCPBH ";
            
			DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(ssql);
			dgd.DataSource = dt;
									
			// For example, a request for page 4 when PageCount is 2 binds page 0 instead.
			if (dgd.PageCount > nPageIndex)				
				dgd.CurrentPageIndex = nPageIndex;
			else 
				dgd.CurrentPageIndex = 0;				
			// A throwing bind, such as when the row count shrank, is retried once at page 0. A
			// second failure is not caught.
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}
			// Keeps the requested row when it exists, else selects the first row. An empty grid is
			// left without a selection change.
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
		//******************************** 消息处理********************************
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
		/// Switching views restarts at page 0, because the previous page index may not exist in the
		/// new view.
		/// </summary>
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0);
		}

        #endregion

    }
}
