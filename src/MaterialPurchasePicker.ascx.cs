/*
 * Shows a supplier's price quotes for one raw material in a paged grid and hands the chosen quote
 * back to the host page. myDataGridBind runs the query and also saves its supplier, material and
 * mode arguments in text boxes. The paging and OK handlers read those saved values back to rebind,
 * so myDataGridBind must run once before either handler fires.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess.DB;
using Licence;

namespace Web2004
{
    /// <summary>
    ///		Lets the user pick a supplier's price quote for a raw material.
    /// </summary>
    public abstract class MaterialPurchasePicker : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Panel Panel1;
        public System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Button btnClose;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.TextBox txtGYSBH;
        protected System.Web.UI.WebControls.TextBox txtYCLBH;
        protected System.Web.UI.WebControls.TextBox txtResult;
				
		private void Page_Load(object sender, System.EventArgs e)
        {
          
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside a quoted SQL literal, so O'Neil
		/// becomes O''Neil; null is returned unchanged.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		public void myDataGridBind(int nPageIndex, int nRowIndex, string sGYSBH, string sYCLBH, int nResult)
		{
			// The mode is saved as text here, and later handlers parse it back with int.Parse.
			txtResult.Text = nResult.ToString();
            txtGYSBH.Text = sGYSBH.ToString();
            txtYCLBH.Text = sYCLBH;
			string strCom; //命令字符
            // The supplier code must match exactly, while the material code is matched as a prefix
            // through LIKE; results come newest quote date first.
            strCom = " SELECT  nYLBJID, sBJDH, sGYSBH, sYCLBH, dlBJDJ, nZDCGL, sCGY, dtBJRQ, sYHID, " +
                    "       dtXTSJ, sCGDD, nJHQZQ, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, sCGDW, sGYSJC, " +
                    "       sGYSMC, sSKBZ FROM v_puYLBJ where sGYSBH = '" + EscapeSqlLiteral(sGYSBH) + "' and sYCLBH like '" + EscapeSqlLiteral(sYCLBH) + "%' order by dtBJRQ desc ";

			DataTable dt;
			PublicAccess pa = new PublicAccess();
			dt = pa.PublicSearchDataTable(strCom);

			dgd.DataSource= dt;
			// If the requested page is out of range it falls back to page 0, so asking for page 5
			// of 3 pages shows page 0.
			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex = 0;
			// If binding throws, it resets to page 0 and binds again.
			try{dgd.DataBind();}catch{dgd.CurrentPageIndex = 0;dgd.DataBind();}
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

        /// <summary>
        /// Rebinds with the filter saved in the text boxes and the page the grid asked for.
        /// </summary>
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex, 0, txtGYSBH.Text, txtYCLBH.Text, int.Parse(txtResult.Text));
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0, txtGYSBH.Text, txtYCLBH.Text, int.Parse(txtResult.Text));
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Visible = false;		
        }

        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (dgd.SelectedItem == null) 
                return;
            string nYLBJID;
            // Takes the trimmed text of the fifth cell of the chosen row.
            nYLBJID = dgd.SelectedItem.Cells[4].Text.Trim();
            this.Visible = false;
            // Only mode 1 acts: it casts the host page to PurchaseOrderPage and passes it that
            // cell's text.
            switch(int.Parse(txtResult.Text))
            {
                case 1:
                    ((PurchaseOrderPage)this.Page).SetUnitPriceFromResult(nYLBJID);
                    break;
                case 2:
                    break;
                default:
                    break;
            }
        }
	}
}
