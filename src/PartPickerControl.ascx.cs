/*
 * Lists v_smKHBJ rows whose sKHBH and sCPBH start with the given filters in a paged DataGrid,
 * newest dtBJRQ first. The filters and a mode number live in text boxes, so myDataGridBind must
 * run before the paging and OK handlers, which read them back to rebind. Choosing a row hides the
 * control and, in mode 1, hands that row's first cell to the host page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	///		PartPickerControl 的摘要说明。
	/// </summary>
	public abstract class PartPickerControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox txtKHBH;
		protected System.Web.UI.WebControls.TextBox txtCPBH;
		protected System.Web.UI.WebControls.TextBox txtResult;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Doubles each single quote so the value stays inside the quoted SQL literal it is spliced
		/// into; null becomes an empty string.
		/// </summary>
		private static string SqlQuote(string s)
		{
			return s == null ? "" : s.Replace("'", "''");
		}
		public  void myDataGridBind(int nPageIndex,int nRowIndex
			,string sKHBH,string sCPBH,int nResult)
		{
            // Filters and mode are kept in text boxes so later postbacks can rebind with the same
            // criteria; sKHBH must not be null, since ToString is called on it.
            txtResult.Text=nResult.ToString();
            txtKHBH.Text=sKHBH.ToString();
            txtCPBH.Text=sCPBH;
            string sql;
            string[] astrSql = new string[5];
            // Both filters are prefix matches: sKHBH "A01" yields sKHBH like 'A01%', and an empty
            // filter matches every row.
            astrSql[0] = " SELECT  nCPBJID, sBJDH, sKHBH, sCPBH, dlBJDJ, nZDDGL, dtBJRQ, sYHID,       dtXTSJ, sJHQZQ, sCPJC, sCPDW, sKHJC,       sSKBZ,sSHDD FROM v_smKHBJ where sKHBH like '";
            astrSql[1] = SqlQuote(sKHBH);
            astrSql[2] = "%' and sCPBH like '";
            astrSql[3] = SqlQuote(sCPBH);
            astrSql[4] = "%' order by dtBJRQ desc ";
            sql = String.Concat(astrSql);
            PublicAccess da = new PublicAccess();
            System.Data.DataTable dt=da.PublicSearchDataTable(sql);
            dgd.DataSource=dt;
            // PageCount still reflects the previous binding here, so when the new result has fewer
            // pages DataBind can throw for the stale index, and the catch rebinds from the first
            // page.
            if(dgd.PageCount>nPageIndex) dgd.CurrentPageIndex=nPageIndex;
            else dgd.CurrentPageIndex=0;
            try
            {
                dgd.DataBind();
            }
            catch
            {
                dgd.CurrentPageIndex=0;
                dgd.DataBind();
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
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0,(txtKHBH.Text),(txtCPBH.Text)
				,int.Parse(txtResult.Text));
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0,(txtKHBH.Text),(txtCPBH.Text)
				,int.Parse(txtResult.Text));
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dgd.SelectedItem==null) return;
			string sCPBJID=((TableRow)dgd.SelectedItem).Cells[0].Text.Trim();
			this.Visible = false;
			// Mode 1 requires the host page to be smXSDDfrm01 and passes it the first cell's
			// trimmed text; mode 2 or any other value only hides the control.
			switch  (int.Parse(txtResult.Text))  
			{
				case 1:
					((smXSDDfrm01)this.Page).setDGDJ(sCPBJID);
					break;
				case 2:
					break;
			}
		}

	}
}
