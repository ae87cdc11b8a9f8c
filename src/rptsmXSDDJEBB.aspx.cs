/*
 * Exports a sales-order amount report as an Excel download. Page_Load takes a date range and
 * customer and order filters from the request, plus nLeaderID from session state, and runs
 * sp_smXSDDJEBB. It binds the result to dgdDetail and hands off to OutPutExcel, which renders the
 * page as a GB2312 attachment. When sDateFM is absent, nothing is exported.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;
using DataAccess;

namespace Web2004
{
	/// <summary>
	/// SalesOrderBalanceExport 的摘要说明。
	/// </summary>
	public class SalesOrderBalanceExport : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1; 
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblDate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Params["sDateFM"] != null)
			{
				System.String sDateFM = Request.Params["sDateFM"].ToString();
				System.String sDateTO = Request.Params["sDateTO"].ToString();
				lblDate.Text = "订单日期：  " + HttpUtility.HtmlEncode(sDateFM) + " 至 " + HttpUtility.HtmlEncode(sDateTO);

				// Session state must hold nLeaderID as an integer, or this line throws before any
				// query runs.
				int nLeaderID = int.Parse(Session["nLeaderID"].ToString());
		
				String sCustomerCode = Request.Params["sCustomerCode"].ToString();
				String sSaleOrderCode = Request.Params["sSaleOrderCode"].ToString();
				// The filters are wrapped in % for contains matching, and all four text values
				// have their quotes doubled before going into the procedure call.
				sCustomerCode = "%"+sCustomerCode+"%";
				sSaleOrderCode = "%"+sSaleOrderCode+"%";

				/*查询条件*/
				String strsql;
				strsql = " exec  sp_smXSDDJEBB '"+
					sDateFM.Replace("'", "''")+"','"+sDateTO.Replace("'", "''")+"','"+sCustomerCode.Replace("'", "''")+"','"+sSaleOrderCode.Replace("'", "''")+
					"',"+nLeaderID.ToString()+"";
                
				DataAccess.DB.PublicAccess oPublicAccess = new DataAccess.DB.PublicAccess();

				System.Data.DataTable orddc = new System.Data.DataTable();
				orddc = oPublicAccess.PublicSearchDataTable(strsql);

				dgdDetail.DataSource = orddc;
				// Binding errors are swallowed, so the export goes ahead with whatever the grid
				// holds.
				try
				{
					dgdDetail.DataBind();
				}
				catch
				{
				}

				int nZT = 0;
				OutPutExcel(nZT);
			}

		}

		/// <summary>
		/// Renders the whole page into a string, writes it as the CBFX.xls attachment and ends the
		/// response, so no page output follows.
		/// </summary>
		public void OutPutExcel(int nZT)  
		{  
			Response.Clear();
			Response.Buffer = true;
			Response.Charset = "GB2312";
			Response.AppendHeader("Content-Disposition","attachment;filename=CBFX.xls");
			Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			Response.ContentType = "application/ms-excel";

			this.EnableViewState = false;
			System.IO.StringWriter oStringWriter = new System.IO.StringWriter();   
			HtmlTextWriter oHtmlTextWriter = new HtmlTextWriter(oStringWriter);  
        
			//打印页面的控件   
			this.RenderControl(oHtmlTextWriter);  

            int KE = System.Globalization.CultureInfo.CurrentCulture.LCID;
			if(nZT == 1)
				Response.Write(Strings.StrConv(oStringWriter.ToString(), VbStrConv.TraditionalChinese, KE));
			else
				Response.Write(oStringWriter.ToString());   

			Response.End();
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
			this.dgdDetail.SelectedIndexChanged += new System.EventHandler(this.dgdDetail_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// This handler is wired up in InitializeComponent but has no body.
		/// </summary>
		private void dgdDetail_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
		}	
	}
}
