/*
 * Reports receipt detail lines from v_acSKPZMX_report in a paged grid, filtered by an inclusive
 * date range and optional prefix or exact criteria. One export sends every matching row to Excel
 * by rebinding with paging off. The other export groups the same date range by customer and
 * currency and sends the totals to Excel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
	public class ReceiptVoucherReportPage : PageBase
	{
		#region controll
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox PayerCodeText;
		protected System.Web.UI.WebControls.CheckBox PayerCodeCheck;
		protected System.Web.UI.WebControls.TextBox CheckNoText;
		protected System.Web.UI.WebControls.CheckBox CheckNoCheck;
		protected System.Web.UI.WebControls.CheckBox DateCheck;
		protected System.Web.UI.WebControls.TextBox VoucherNoText;
		protected System.Web.UI.WebControls.DataGrid VoucherGrid;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtDateFM;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.Button ExportSummaryButton;
		protected System.Web.UI.WebControls.TextBox txtDateTO;
		protected System.Web.UI.WebControls.CheckBox VoucherNoCheck;
		protected System.Web.UI.WebControls.CheckBox Checkbox1;
		protected System.Web.UI.WebControls.TextBox Textbox4;
		#endregion 

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				#region 多语言支持
				//多语言处理////////////////////////////////////////////////////////////////////////////
				LanguageChange myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
				#endregion

				#region 默认搜索条件设置
				// The range defaults to today through today, both in the server's short date
				// format.
				DateCheck.Checked=true;		
				txtDateFM.Text = System.DateTime.Today.ToString("d");
				txtDateTO.Text = System.DateTime.Today.ToString("d");
                #endregion 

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
			this.ExportSummaryButton.Click += new System.EventHandler(this.btnDCHZ_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.VoucherGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Date bounds are inclusive on both ends. The invoice filter applies directly to the
		/// report lines and adds no wildcard. Rows are ordered by date and then by invoice.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			#region 主表查询
			string strSQL="SELECT sSKPZH, dtSKRQ, sSKDXBH, sSKDXMC, sSKBZ, dlSKJE, dlYSJE, sFPBH, "+    
				" dtYSRQ FROM dbo.v_acSKPZMX_report where 1=1 ";		
			if(VoucherNoCheck.Checked)	strSQL+=" and sSKPZH  like  '"+VoucherNoText.Text.Replace("'","''")+"%' ";	
			if(DateCheck.Checked)	strSQL+=" and dtSKRQ >= '"+txtDateFM.Text.Replace("'","''")+"' and dtSKRQ <= '"+txtDateTO.Text.Replace("'","''")+"'  ";	
			if(CheckNoCheck.Checked)  strSQL+=" and ( sZPHM like  '"+CheckNoText.Text.Replace("'","''")+"%'   ) ";
            if (PayerCodeCheck.Checked) strSQL += " and sSKDXBH  like  '" + PayerCodeText.Text.Replace("'", "''") + "%' ";	
			if(Checkbox1.Checked)	strSQL+=" and sFPBH like '"+Textbox4.Text.Replace("'","''")+"'  ";	


			strSQL+="  order by dtSKRQ,sFPBH ";

			PublicAccess paOpenClass=new PublicAccess();

			//查询并获得一个DataTable
			DataTable dt=paOpenClass.PublicSearchDataTable(strSQL);

			VoucherGrid.DataSource=dt;			
			// A requested page that is not below the previous PageCount falls back to page 0, and
			// a failed bind is retried at page 0.
			if (VoucherGrid.PageCount>nPageIndex)	VoucherGrid.CurrentPageIndex=nPageIndex;
			else VoucherGrid.CurrentPageIndex=0;
			try
			{
				VoucherGrid.DataBind();
			}
			catch
			{
				VoucherGrid.CurrentPageIndex=0;
				VoucherGrid.DataBind();
			}	
			if (VoucherGrid.Items.Count>nRowIndex)	VoucherGrid.SelectedIndex=nRowIndex;
			else if (VoucherGrid.Items.Count>0)	VoucherGrid.SelectedIndex=0;

			#endregion 
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);			
		}

		/// <summary>
		/// Turns off paging so the grid holds every matching row, then exports it. Paging is turned
		/// back on and the grid is rebound only after an export that had rows.
		/// </summary>
		private void btnDC_Click(object sender, System.EventArgs e)
		{
			VoucherGrid.AllowPaging=false;
			myDataGridBind(0,0);
			if(VoucherGrid.Items.Count==0) return;
			// The file name ends with today's date in the server's short date format.
			ExportExcel.exportToExcel(Response,Server,VoucherGrid,"SKMX"+System.DateTime.Today.ToString("d"));
			VoucherGrid.AllowPaging=true;
			myDataGridBind(0,0);

		}

		/// <summary>
		/// Builds totals per customer code, name and currency using only the date range; the other
		/// filters are ignored. Each sum is rounded to 2 decimals. The next column multiplies it by
		/// funGetDBHL for that currency, and the last divides that product by funGetDBHL for the
		/// fixed code. For example, a sum of 1000 with values 0.5 and 0.05 gives 1000.00, 500.00
		/// and 10000.00. The column aliases become the exported headers.
		/// </summary>
		private void btnDCHZ_Click(object sender, System.EventArgs e)
		{
			string strSQL=" select sSKDXBH as '客户编号', sSKDXMC  as '客户名称', convert(decimal(18,2),sum(dlSKJE)) as '收款金额', sSKBZ  as '收款币种',"+
				" convert(decimal(18,2),sum(dlSKJE)*dbo.funGetDBHL(sSKBZ)) as  '港币金额', convert(decimal(18,2),sum(dlSKJE)*dbo.funGetDBHL(sSKBZ)/dbo.funGetDBHL('JP￥'))   as '日元金额'  from  v_acSKPZMX_report "; 
			strSQL+=" where dtSKRQ >= '"+txtDateFM.Text.Replace("'","''")+"' and dtSKRQ <= '"+txtDateTO.Text.Replace("'","''")+"'  ";	

			strSQL+=" group by sSKDXBH , sSKDXMC ,  sSKBZ  order by sSKDXBH ";


			PublicAccess paOpenClass=new PublicAccess();

			DataTable dt=paOpenClass.PublicSearchDataTable(strSQL);
			// An empty result produces no file.
			if(dt.Rows.Count>0)
				ExportExcel.exportToExcel(Response,Server,dt,"SKMX 日期："+txtDateFM.Text+"--"+txtDateTO.Text);

		}

	}
}
