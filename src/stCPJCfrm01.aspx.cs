/*
 * Lists open rows from v_stCPJC (nCPJCDZT=0) in dgd, filtered by the search boxes. Checked rows
 * can be deleted through stCPJCDB, and btnCPJC opens the batch-select control UCprSCBZforstCPJC1
 * with the entered date, person and note. Every grid path runs through myDataGridBind, which
 * rebuilds the SQL from the current boxes. btnCPJC_Click validates its inputs before the user
 * control receives any data.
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
	public class stCPJCfrm01 : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtSHDBH;
		protected System.Web.UI.WebControls.TextBox txtDDBH;
		protected System.Web.UI.WebControls.TextBox txtJCRQ;
		protected System.Web.UI.WebControls.TextBox txtJCRY;
		protected System.Web.UI.WebControls.Button btnCPJC;
		protected System.Web.UI.WebControls.TextBox txtGZDH;
		protected System.Web.UI.WebControls.TextBox txtJCBZ;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtCPBH;
        /// <summary>
        /// btnCPJC_Click is the only place here that feeds this control data and sets it visible.
        /// </summary>
        public CpjcBatchSelectControl UCprSCBZforstCPJC1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
                // The setting must be present and numeric. A value of 2 gives the English confirm
                // and anything else the Chinese one, and cancelling prevents the delete postback.
                if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                    btnDelete.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                else
                    btnDelete.Attributes["OnClick"] = "javascript:return confirm('确认删除？');";
				
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				
				txtJCRQ.Text = System.DateTime.Today.ToString("d");
				// This throws on first load if the session has no sUserName entry. The value also
				// becomes the default sYHID filter.
				txtJCRY.Text = Session["sUserName"].ToString();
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
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnCPJC.Click += new System.EventHandler(this.btnCPJC_Click);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);	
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

			// Only rows with nCPJCDZT equal to 0 are listed, and each optional filter is appended
			// after this with "and".
			ssql = "SELECT nCPJCID, sJCDH, dtJCRQ, sSCBM, nGZDID, nJCSL, sCPBH, sHCBH, sYHID,       dtXTSJ, nCPJCDZT, sJCBZ, nSCBZID, ZWSM, sGZDBH, sDDBH, sCPJC, sCPMC,       sCPDW FROM v_stCPJC where nCPJCDZT=0 ";
            if (txtDDBH.Text.Trim().Length > 0)
                ssql = ssql + " and sDDBH like '%" + SqlText(txtDDBH.Text) + "%'";
           
            if (txtGZDH.Text.Trim().Length > 0)
                ssql = ssql + " and sGZDBH like '%" + SqlText(txtGZDH.Text) + "%'";
           
            if (txtJCRQ.Text.Trim().Length > 0)
                ssql = ssql + " and dtJCRQ = '" + SqlText(txtJCRQ.Text) + "'";

          
			// One search term matches either sCPBH or sCPJC, so "A1" finds rows where either
			// column contains it.
			if (txtCPBH.Text.Trim().Length > 0)
				ssql = ssql + " and ( sCPBH like '%" + SqlText(txtCPBH.Text) + "%' or sCPJC like '%" + SqlText(txtCPBH.Text) + "%' ) ";
            
			if (txtJCRY.Text.Trim().Length > 0)
				ssql = ssql + " and sYHID = '" + SqlText(txtJCRY.Text) + "'";
			ssql = ssql + " order by dtJCRQ, sCPBH ";

			DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(ssql);
			dgd.DataSource = dt;
									
			// This keeps the requested page only when it exists. For example, page 3 of a 3-page
			// result falls back to page 0.
			if (dgd.PageCount > nPageIndex)				
				dgd.CurrentPageIndex = nPageIndex;
			else 
				dgd.CurrentPageIndex = 0;				
			// A failed bind is retried once at page 0. A failure on the retry propagates to the
			// caller.
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}
			// Selects nRowIndex if present, else the first row. Nothing changes when the grid is
			// empty.
			if (dgd.Items.Count > nRowIndex)
				dgd.SelectedIndex = nRowIndex;
			else if (dgd.Items.Count > 0)
				dgd.SelectedIndex = 0;
		}

		/// <summary>
		/// Doubles single quotes, e.g. it's becomes it''s, and maps null to an empty string.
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

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			int nID = 0;
			CheckBox chkSelect = null;
			for (int i = 0; i < dgd.Items.Count; i++)
			{
				// Any failure on a row is swallowed, including a non-integer in cell 0, so the
				// remaining checked rows are still processed.
				try
				{					
					chkSelect = (CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
					if (chkSelect != null && chkSelect.Checked)
					{
						nID = int.Parse(dgd.Items[i].Cells[0].Text);
						// Delete calls are made one row at a time and are not grouped, so earlier
						// deletes stay even if a later row fails.
						new DataAccess.DB.stCPJCDB().DeleteRecord(nID);
					}
				}
				catch 
				{ 
				}
			}
			// The rebind starts again at page 0, so deleted rows disappear.
			myDataGridBind(0, 0);
		}

		private void btnCPJC_Click(object sender, System.EventArgs e)
		{
			// Length is checked without trimming, so a box holding only spaces passes this test.
			if (txtJCRY.Text.Length == 0 || txtJCRQ.Text.Length == 0)
			{
				// The script is written straight into the response output, so the alert runs when
				// the page loads in the browser.
				string practice2 = "<script language= javascript>alert('请输入有效的进仓人员，进仓日期！');</script>";
				Response.Write(practice2);				
			}
			else
			{
				try
				{
					// This only checks that the text parses as a date on the server. The parsed
					// value is not used; the raw text is what gets passed on.
					System.DateTime.Parse(txtJCRQ.Text);
				}
				catch
				{
					string practice2 = "<script language= javascript>alert('请输入有效的进仓日期！');</script>";
					Response.Write(practice2);										
					// This return keeps the user control hidden and unchanged when the date is
					// invalid.
					return;
				}
				// Data is set first, then the control is shown, then it is bound, so its first
				// bind already uses these values.
				this.UCprSCBZforstCPJC1.SetInitData(txtJCRQ.Text,txtJCRY.Text,txtJCBZ.Text);
				this.UCprSCBZforstCPJC1.Visible = true;
				this.UCprSCBZforstCPJC1.myDataGridBind(0, 0);
			}
		}
		#endregion

	}
}
