/*
 * Reports payment voucher line items from v_acFKPZMX_report in a paged grid ordered by date and
 * invoice number. Results can be filtered by optional voucher number, payment date range, cheque
 * number and payee code. btnDC exports the same filtered rows through the grid, and btnDCHZ
 * exports per-payee, per-currency totals for the date range. Each action rebuilds its query from
 * the form fields, so the grid keeps no state beyond its page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DataAccess.DB;
using DataAccess.Stru;




namespace Web2004
{
	public class PaymentVoucherReportPage : PageBase
	{
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.TextBox txtVoucherCode;
        protected System.Web.UI.WebControls.CheckBox chkVoucherCode;
        protected System.Web.UI.WebControls.TextBox txtDateTO;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtSupplierCode;
        protected System.Web.UI.WebControls.CheckBox chkSupplierCode;
        protected System.Web.UI.WebControls.TextBox txtCheckNo;
        protected System.Web.UI.WebControls.CheckBox chkCheckNo;
        protected System.Web.UI.WebControls.TextBox txtDateFM;
        protected System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.Button btnDC;
        protected System.Web.UI.WebControls.Button btnDCHZ;
        protected System.Web.UI.WebControls.CheckBox chkDate;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
			
                new LanguageChange().WriteControlText(this);                                         // 写多语言属性（后从表中动态选出填充控件的Text)
                new LanguageChange().ReadControlText(this);                                          // 写资料属性（后从资料表中动态选出填充控件的Attributes)  

            // Both range ends default to today in the server's short date format.
            chkDate.Checked =true ; 
            txtDateFM .Text  = System.DateTime.Today.ToString("d") ;
            txtDateTO.Text = System.DateTime.Today.ToString("d");       
                
             
            myDataGridBind( 0, 0 );
			}
		}

		protected override void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
            CALDETEC_PageInit(this);            //做权限校验，和设置页面浏览时选样式 
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDCHZ.Click += new System.EventHandler(this.btnDCHZ_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

        private static string SqlText(string strValue)
        {
            if (strValue == null) return "";
            return strValue.Replace("'", "''");
        }

        private void myDataGridBind(int nPageIndex, int nRowIndex)
        {
            string strSelect = "SELECT sFKPZH, dtFKRQ, sFKDXBH, sFKDXMC, sFKBZ, dlFKJE, dlYFJE, sFPBH,      dtYFRQ FROM dbo.v_acFKPZMX_report where 1=1 ";
            
            if (chkVoucherCode.Checked) strSelect = strSelect + " and sFKPZH  like  '" + SqlText(txtVoucherCode.Text) + "%' ";
            // Both bounds are inclusive, and the range applies only while chkDate is ticked.
            if (chkDate.Checked) strSelect = strSelect + " and dtFKRQ >= '" + SqlText(txtDateFM.Text) + "' "+" and dtFKRQ <= '" + SqlText(txtDateTO .Text) + "'  ";
            if (chkCheckNo.Checked) strSelect = strSelect + " and ( sZPHM like  '" + SqlText(txtCheckNo.Text) + "%'   ) ";
            if (chkSupplierCode.Checked) strSelect = strSelect + " and sFKDXBH  like  '" + SqlText(txtSupplierCode.Text) + "%' ";
            strSelect = strSelect + "  order by dtFKRQ,sFPBH ";
            PublicAccess pa = new PublicAccess();
            DataTable dt = pa.PublicSearchDataTable(strSelect) ;

            dgd.DataSource = dt;
            // PageCount still reflects the previous binding, so when the new result is shorter,
            // DataBind throws and the catch retries at page 0.
            if (dgd.PageCount > nPageIndex)
                dgd.CurrentPageIndex = nPageIndex;
            else
                dgd.CurrentPageIndex = 0;
            try
            {
                dgd.DataBind();
            }
            catch
            {
                dgd.CurrentPageIndex = 0;
                dgd.DataBind();
            }

            // The selection falls back to row 0 when the requested row is not on the page.
            if (dgd.Items.Count > nRowIndex)
                dgd.SelectedIndex = nRowIndex;
            else
                if (dgd.Items.Count > 0)
                    dgd.SelectedIndex = 0;


        }
 
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind( e.NewPageIndex, 0);
        }


  
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind( 0, 0 );
        }

        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            myDataGridBind( 0, 0 );        
        }

        private void btnDC_Click(object sender, System.EventArgs e)
        {
            // With paging off, the bind puts every matching row into the grid, which is then
            // exported as rendered. Afterwards paging is switched back on and the grid is rebound
            // at page 0. The file name ends with today's date in the server's short date format.
            dgd.AllowPaging = false;
            this.myDataGridBind(0,0) ; 
            if( dgd.Items.Count == 0 ) return ;
            ExportExcel.exportToExcel(Response, this.Server,dgd,"FKMX" + System.DateTime.Today.ToString("d") );
            dgd.AllowPaging =true;
            this.myDataGridBind(0,0) ; 
        }

        private void btnDCHZ_Click(object sender, System.EventArgs e)
        {                        
            // Rows are grouped by payee code, name and currency, and each result is converted to
            // two decimals. The amount column is the group's dlFKJE sum. The next amount column
            // multiplies that sum by dbo.funGetDBHL of the group's currency, and the last divides
            // that product by dbo.funGetDBHL('JP￥'). For example, a sum of 100 with factors 7.8
            // and 0.06 gives 780.00 and 13000.00.
            string strSelect = " select sFKDXBH as '供应商编号', sFKDXMC  as '供应商名称', convert(decimal(18,2),sum(dlFKJE)) as '收款金额', sFKBZ  as '收款币种', convert(decimal(18,2),sum(dlFKJE)*dbo.funGetDBHL(sFKBZ)) as  '港币金额', convert(decimal(18,2),sum(dlFKJE)*dbo.funGetDBHL(sFKBZ)/dbo.funGetDBHL('JP￥'))   as '日元金额'  from  v_acFKPZMX_report  ";
            // The date range is applied whether or not chkDate is ticked, and none of the other
            // filters are used.
            strSelect = strSelect + " where dtFKRQ >= '" + SqlText(txtDateFM.Text) + "' " + " and dtFKRQ <= '" + SqlText(txtDateTO.Text) + "'  ";         
            strSelect = strSelect + " group by sFKDXBH , sFKDXMC ,  sFKBZ  order by sFKDXBH ";
        
            PublicAccess pa = new PublicAccess();
            DataTable dt = pa.PublicSearchDataTable(strSelect) ;

            // An empty result exports nothing.
            if( dt.Rows.Count > 0 ) 
                ExportExcel.exportToExcel(Response, this.Server,dt,"FKMX 日期：" + txtDateFM.Text + "--" + txtDateTO.Text );

        }
    }
}
