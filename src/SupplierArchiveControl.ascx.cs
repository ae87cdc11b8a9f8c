/*
 * Offers a supplier search whose chosen supplier code is handed back to the hosting page. The host
 * calls myDataGridBind with a starting code and a result code. The result code is kept in
 * txtResult so that later search, paging and selection postbacks can reuse it. Picking a row hides
 * the control, casts the page to the type matching that code and calls its setsGYSBH.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
namespace Web2004
{
	public abstract class SupplierArchiveControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox SupplierCodeBox;
		protected System.Web.UI.WebControls.TextBox SupplierShortNameBox;
		

		protected System.Web.UI.WebControls.TextBox txtResult;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}


        /// <summary>
        /// sGYSBH must not be null. Both boxes are matched with LIKE '%...%' after single quotes
        /// are doubled, so an empty box matches any non-null value in its column. No row is
        /// selected here.
        /// </summary>
        public void myDataGridBind(int nPageIndex, int nRowIndex, String sGYSBH, int nResult)
        {
            this.txtResult.Text = nResult.ToString();
            this.SupplierCodeBox.Text = sGYSBH.ToString();

            String sSQL = " SELECT nGYSDAID, sGYSBH, sGYSJC, sGYSMC, sGYSDZ, sGYSLXR, sGYSLXDH,   sGYSCZ, sSZGJ, sSKBZ, nJSFS, sYJDZ, sGSWZ, sDABZ, sFPLXR, sFPLXDH, sFPDZ,   sDZDLXR, sDZDLXDH, sDZDDZ, sYHID, dtXTSJ FROM acGYSDA " +
                " where sGYSBH like '%" + SupplierCodeBox.Text.Replace("'", "''") + "%' and " +
                " sGYSJC like '%" + SupplierShortNameBox.Text.Replace("'", "''") + "%' order by sGYSBH ";
            System.Data.DataTable myDataTable = new PublicAccess().PublicSearchDataTable(sSQL);
            ResultGrid.DataSource = myDataTable;
            if (ResultGrid.PageCount > nPageIndex)
                ResultGrid.CurrentPageIndex = nPageIndex;
            else
                ResultGrid.CurrentPageIndex = 0;
            // A failed bind, for example on a page past the new result, is retried from page 0; a
            // second failure propagates.
            try
            {
                ResultGrid.DataBind();
            }
            catch
            {
                ResultGrid.CurrentPageIndex = 0;
                ResultGrid.DataBind();
            }
        }
	
		#region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // txtResult must already hold an integer from an earlier myDataGridBind call or
            // Int32.Parse throws. The same holds for btnOK and row selection.
            myDataGridBind(e.NewPageIndex, 0, SupplierCodeBox.Text, Int32.Parse(txtResult.Text));
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0, SupplierCodeBox.Text, Int32.Parse(txtResult.Text));

        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.Visible = false;

        }

        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.ResultGrid.SelectedItem == null) return;
            // The first cell's trimmed text is taken as the supplier code. Codes 1 to 6 pick the
            // host page type, and the cast throws if the page is of another type. Any other code
            // only hides the control.
            String sGYSBH = ResultGrid.SelectedItem.Cells[0].Text.Trim();
            this.Visible = false;
            switch (Int32.Parse(txtResult.Text))
            {   
                case 1:
                    ((PurchaseOrderPage)(this.Page)).setsGYSBH(sGYSBH); 
                    break;
                case 2:
                    ((puYLBJfrm01)(this.Page)).setsGYSBH(sGYSBH);
                    break;
                case 3:
                    ((PayableDetailPage)(this.Page)).setsGYSBH(sGYSBH);
                    break;
                case 4:
                    ((PaymentVoucherPage)(this.Page)).setsGYSBH(sGYSBH);
                    break;
                case 5:
                    ((PurchaseOrderFromDemandPage)(this.Page)).setsGYSBH(sGYSBH);
                    break;
                case 6:
                    ((acDCPZfrm01)(this.Page)).setsGYSBH(sGYSBH);
                    break;

            }


        }
	}
}
