/*
 * Lists advance orders placed in a date range, with each order's allocated and remaining
 * quantities. The results can be narrowed by customer, customer order number and part text, and
 * nZT 1 keeps only orders that are not fully allocated. Page_Load builds and runs the query when
 * sDateFM is present, binds the grid, and finally hands the page to ExportExcel.OutPutExcel on
 * every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web2004
{
	public class rptForecastSOInfo : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblDate;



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
			this.dgdDetail.SelectedIndexChanged += new System.EventHandler(this.dgdDetail_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.Params["sDateFM"]!=null)
			{
				string sDateFM = Request.Params["sDateFM"].ToString();
				string sDateTO = Request.Params["sDateTO"].ToString();
				string sFCPO = Request.Params["sFCPO"].ToString();
				string sPartNo = Request.Params["sPartNo"].ToString();
                string sCustomerCode = Request.Params["sCustomerCode"].ToString().Trim();
				// nZT is required here, because int.Parse throws when it is missing.
				int nZT = int.Parse(Request.Params["nZT"].ToString());
				
				// nFPSL sums the allocations from smXXDDFPB for each order, with isnull turning no
				// allocations into 0. nZCSL is the ordered quantity minus that sum; for example,
				// 100 ordered with 30 allocated gives 70.
				string sql="select nXSDDID , sNBDDBH , sKHDDBH , dtDDRQ , sKHBH , sKHJC , sCPBH, sCPJC='品名='+rtrim(sCPJC) ,nDGSL , " +
	                    "nFPSL = isnull((select sum(nFPSL) from smXXDDFPB where nXXDDID = nXSDDID ),0) ," + 
	                    "nZCSL = nDGSL - isnull((select sum(nFPSL) from smXXDDFPB where nXXDDID = nXSDDID ),0) " +
	                    "    from v_smXSDD01 where dtDDRQ >='" + sDateFM.Replace("'", "''") + "'   and dtDDRQ <='" + sDateTO.Replace("'", "''") + "' " +
					    "and sDDLB ='先行订单' and nDDZT =1   " ;

				if(sCustomerCode.Trim().Length > 0)
					sql = sql + " and sKHBH='" + sCustomerCode.Replace("'", "''") + "' " ;

               if(sFCPO.Trim().Length>0)
					sql = sql + " and sKHDDBH='" + sFCPO.Replace("'", "''") + "' " ; 
				// The part text matches anywhere in the code or the name, while the customer and
				// order number filters need exact matches.
				if(sPartNo.Trim().Length >0)
					sql = sql + " and ( sCPBH like '%" + sPartNo.Replace("'", "''") + "%' or sCPJC like '%" + sPartNo.Replace("'", "''") + "%' ) " ; 

				// With nZT 1, only orders whose ordered quantity exceeds their allocated total are
				// kept.
				if(nZT ==1)
					sql = sql + " and nDGSL > isnull((select sum(nFPSL) from smXXDDFPB where nXXDDID = nXSDDID ),0) " ;
                sql = sql + " order by sCPBH " ;

				DataTable dsForefastSOInfo=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);

				dgdDetail.DataSource = dsForefastSOInfo;
				// Binding errors are swallowed, and the grid is left without rows.
				try{
				dgdDetail.DataBind();
				}
				catch
				{}
				lblDate.Text = "落单日期 " + Server.HtmlEncode(sDateFM) + " 至 " + Server.HtmlEncode(sDateTO);
				this.Label2.Visible = false ;
			}
			// This call sits outside the if block, so it runs even when no filters were supplied
			// and the grid is unbound.
			ExportExcel.OutPutExcel( Response , this, 0) ;
		}

		private void dgdDetail_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
