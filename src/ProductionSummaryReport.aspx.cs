/*
 * When sDateFM is present, runs the stored procedure sp_prSCBZTJ for the date range and nSYDW and
 * binds its rows to the grid. It then totals the dlBBJE_HJ column into lblAmount and passes the
 * filled page to ExportExcel.OutPutExcel.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// 生产汇总报表的摘要说明。
	/// </summary>
	public class ProductionSummaryReport : System.Web.UI.Page
	{

		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label lblAmount;
		protected System.Web.UI.WebControls.Label Label13;
	
		private void Page_Load(object sender, System.EventArgs e)
		{

			// 在此处放置用户代码以初始化页面

			if ((object)Request.Params["sDateFM"]!=null) 
			{
				string sDateFM = Request.Params["sDateFM"].ToString();
				string sDateTO = Request.Params["sDateTO"].ToString();
				// The range is shown as "from~to" and HTML-encoded because both parts come
				// straight from the request.
				lblDate.Text = HttpUtility.HtmlEncode(sDateFM+"~"+sDateTO);
                // nSYDW is parsed as an int so it can be appended to the SQL unquoted; a
                // non-numeric value throws before any query runs.
                int nSYDW = int.Parse(Request.Params["nSYDW"].ToString());

				string strSQL=" exec sp_prSCBZTJ '"+sDateFM.Replace("'", "''")+"','"+sDateTO.Replace("'", "''")+"',"+nSYDW.ToString()+"";
				DataTable dtSource = new PublicAccess().PublicSearchDataTable(strSQL);
				dgdDetail.DataSource=dtSource;
				dgdDetail.DataBind();

				// Each row's dlBBJE_HJ is parsed from its string form and summed as a decimal,
				// then shown with group separators and two decimals.
				decimal dlAmount=0;
				for(int i=0;i<dtSource.Rows.Count;i++)
					dlAmount = dlAmount + decimal.Parse(dtSource.Rows[i]["dlBBJE_HJ"].ToString());
				this.lblAmount.Text = dlAmount.ToString("n2");

				// The export is called last, after the grid and total are set, so it sees the
				// finished page.
				ExportExcel.OutPutExcel(this.Response,this,0);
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
