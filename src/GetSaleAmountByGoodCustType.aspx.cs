/*
 * Produces an order sales-amount report for one customer and date range by building an HTML table
 * string from the rows of a stored procedure. nTypeID chooses between two report titles and date
 * captions and is also passed to the procedure. Each row adds an order line with HK and JP
 * amounts, followed by a totals row and a signature block. The finished markup goes into lblBody,
 * and when nDC is present OutPutExcel sends the rendered page back as an Excel attachment.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;

namespace Web2004
{
	public class rptGetSaleAmountByGoodCustType : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label lblBody;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label Label13;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.Params["sDateFM"]!=null)
			{
				string sCustomerCode = Request.Params["sCustomerCode"].ToString();
				string sDateFM = Request.Params["sDateFM"].ToString();
				string sDateTO = Request.Params["sDateTO"].ToString();
				string sd="";
				DataTable dtm = null ;
				int nTypeID=0;
				// A missing or non-numeric nTypeID throws here, the exception is swallowed, and
				// nTypeID stays 0.
				try{
					nTypeID = int.Parse(Request.Params["nTypeID"].ToString());
				}
				catch
				{}

				string sql = " " ;
				// The two branches differ only in the title text. Both build the same procedure
				// call, with nTypeID passed as its last argument.
				if (nTypeID == 0)
				{
				  sd="<TABLE id=\"Table3\" style=\"FONT-SIZE: 9pt; Z-INDEX: 105; WIDTH: 350px; HEIGHT: 206px\" borderColor=\"#000000\" cellSpacing=\"0\" cellPadding=\"0\" width=\"600\" border=\"1\" bordercolorlight=\"#000000\" bordercolordark=\"#ffffff\"><TR>" +

					"\t\t\t\t\t<TD style=\"HEIGHT: 51px\" colSpan=\"4\" align=\"middle\"><FONT style=\"FONT-WEIGHT: bold; FONT-SIZE: 12pt\" face=\"宋体\">订单预计销售金额报表</FONT></TD>" +
					"\t\t\t\t</TR>" +
					"\t\t\t\t<TR>" +
					"\t\t\t\t\t<TD style=\"HEIGHT: 26px\" align=\"middle\"><FONT face=\"宋体\">项&nbsp;&nbsp;&nbsp; 目</FONT></TD>" +
					"\t\t\t\t\t<TD style=\"HEIGHT: 26px\" align=\"middle\"><FONT face=\"宋体\">累计金额(HK$)</FONT></TD>" +
					"\t\t\t\t\t<TD   width=\"10\">&nbsp;</TD>" +
					"\t\t\t\t\t<TD style=\"HEIGHT: 26px\" align=\"middle\"><FONT face=\"宋体\">累计金额(JP￥)</FONT></TD>" +
					"\t\t\t\t</TR>" ;

					// Each text argument has its single quotes doubled, so a value such as O'Neil
					// stays inside its SQL string literal.
					sql = " exec sp_DDXSJEBforFGS   '" + sCustomerCode.Replace("'", "''") + "','" + sDateFM.Replace("'", "''") + "','" + sDateTO.Replace("'", "''") + "', " + nTypeID ;


				}
				// For any nTypeID other than 0 or 1, sql remains a single space and sd starts
				// empty, so no table header is built.
				if (nTypeID == 1)
				{
				  sd="<TABLE id=\"Table3\" style=\"FONT-SIZE: 9pt; Z-INDEX: 105; WIDTH: 350px; HEIGHT: 206px\" borderColor=\"#000000\" cellSpacing=\"0\" cellPadding=\"0\" width=\"600\" border=\"1\" bordercolorlight=\"#000000\" bordercolordark=\"#ffffff\"><TR>" +
					"\t\t\t\t\t<TD style=\"HEIGHT: 51px\" colSpan=\"4\" align=\"middle\"><FONT style=\"FONT-WEIGHT: bold; FONT-SIZE: 12pt\" face=\"宋体\">订单销售金额报表</FONT></TD>" +
					"\t\t\t\t</TR>" +
					"\t\t\t\t<TR>" +
					"\t\t\t\t\t<TD style=\"HEIGHT: 26px\" align=\"middle\"><FONT face=\"宋体\">项&nbsp;&nbsp;&nbsp; 目</FONT></TD>" +
					"\t\t\t\t\t<TD style=\"HEIGHT: 26px\" align=\"middle\"><FONT face=\"宋体\">累计金额(HK$)</FONT></TD>" +
					"\t\t\t\t\t<TD   width=\"10\">&nbsp;</TD>" +
					"\t\t\t\t\t<TD style=\"HEIGHT: 26px\" align=\"middle\"><FONT face=\"宋体\">累计金额(JP￥)</FONT></TD>" +
					"\t\t\t\t</TR>" ;

					sql = " exec sp_DDXSJEBforFGS   '" + sCustomerCode.Replace("'", "''") + "','" + sDateFM.Replace("'", "''") + "','" + sDateTO.Replace("'", "''") + "', " + nTypeID ;


				}

				dtm = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
				string so="";
				string hkText="";
				string jpText="";
				decimal hk =0M;
				decimal jp=0M;
				for (int i=0;i<dtm.Rows.Count;i++)
				{
					// The caption is rewritten on every row, so it shows the customer from the
					// last row. With no rows, it keeps its markup default.
					if(nTypeID == 0)
					{
						lblCustomerName.Text ="(预计销售金额表)客户名称： " + Server.HtmlEncode(dtm.Rows[i]["sKHJC"].ToString().Trim())+
							"<br>纳期:从" + Server.HtmlEncode(sDateFM) + "  至:" + Server.HtmlEncode(sDateTO) ;
					}
					if(nTypeID == 1)
					{
						lblCustomerName.Text ="(销售金额表)客户名称： " + Server.HtmlEncode(dtm.Rows[i]["sKHJC"].ToString().Trim())+
							"<br>送货日期:从" + Server.HtmlEncode(sDateFM) + "  至:" + Server.HtmlEncode(sDateTO) ;
					}
					so = dtm.Rows[i]["sNBDDBH"].ToString().Trim();
					// Each amount is rounded to two decimals as text and then re-parsed before it
					// is added. The totals are therefore sums of the displayed values; for
					// example, 1.006 + 1.006 totals 2.02 rather than 2.01.
					hkText = decimal.Parse(dtm.Rows[i]["AmountHK"].ToString().Trim()).ToString("n2");
					jpText = decimal.Parse(dtm.Rows[i]["AmountJP"].ToString().Trim()).ToString("n2");

					hk += decimal.Parse(hkText);
					jp += decimal.Parse(jpText);
					
					// Only the order number needs HtmlEncode, because the amounts are strings
					// produced by number formatting.
					sd = sd +
						"\t\t\t\t<TR>" +
						"\t\t\t\t\t<TD align=\"middle\">" + Server.HtmlEncode(so) + "</TD>" +
						"\t\t\t\t\t<TD align=\"middle\">$" + hkText +"</TD>" +
						"\t\t\t\t\t<TD   width=\"10\">&nbsp;</TD>" +
						"\t\t\t\t\t<TD align=\"middle\">￥" + jpText +"</TD>" +
						"\t\t\t\t</TR>" ;
					
				}

				// The totals row uses the same four-column layout as the detail rows, including
				// the narrow spacer column.
				sd = sd +
					"\t\t\t\t<TR>" +
					"\t\t\t\t\t<TD align=\"middle\">合  计</TD>" +
					"\t\t\t\t\t<TD align=\"middle\">$" + hk.ToString("n2") +"</TD>" +
					"\t\t\t\t\t<TD   width=\"10\">&nbsp;</TD>" +
					"\t\t\t\t\t<TD align=\"middle\">￥" + jp.ToString("n2") +"</TD>" +
					"\t\t\t\t</TR>";
			 // Appends a nested three-column signature table and closes the outer table that was
			 // opened in the header string.
			 sd = sd +"\t\t\t\t<TR>" +
					"\t\t\t\t\t<TD colSpan=\"1\" height=\"100\"><FONT face=\"宋体\">&nbsp;</FONT></TD>" +
					"\t\t\t\t\t<TD colspan=\"3\" height=\"100\">" +
					"\t\t\t\t\t\t<TABLE id=\"Table4\" borderColor=\"#000000\" height=\"100%\" cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" border=\"1\" bordercolorlight=\"#000000\" bordercolordark=\"#ffffff\">" +
					"\t\t\t\t\t\t\t<TR>" +
					"\t\t\t\t\t\t\t\t<TD align=\"middle\" height=\"35%\">承认者</TD>" +
					"\t\t\t\t\t\t\t\t<TD align=\"middle\" height=\"35%\">确认者</TD>" +
					"\t\t\t\t\t\t\t\t<TD align=\"middle\" height=\"35%\">集计者</TD>" +
					"\t\t\t\t\t\t\t</TR>" +
					"\t\t\t\t\t\t\t<TR>" +
					"\t\t\t\t\t\t\t\t<TD>&nbsp;</TD>" +
					"\t\t\t\t\t\t\t\t<TD>&nbsp;</TD>" +
					"\t\t\t\t\t\t\t\t<TD>&nbsp;</TD>" +
					"\t\t\t\t\t\t\t</TR>" +
					"\t\t\t\t\t\t</TABLE>" +
					"\t\t\t\t\t</TD>" +
					"\t\t\t\t</TR>" +
					"\t\t\t</TABLE>";
				// A Label writes its Text without encoding, so the assembled string is emitted as
				// live table markup.
				lblBody.Text = sd;
				// The export runs only when nDC is supplied, and it always passes 0, so no
				// Traditional Chinese conversion happens here.
				if (Request.Params["nDC"]!=null)
					OutPutExcel(0) ;
			}
	
		}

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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		/// <summary>
		/// Clear and Buffer keep the attachment limited to the rendered markup, and End stops the
		/// normal render. nZT 1 converts the output with StrConv using the current culture's LCID.
		/// </summary>
		public void OutPutExcel(int nZT)
		{
			this.Response.Clear();
			this.Response.Buffer = true;
			this.Response.Charset = "GB2312";
			this.Response.AppendHeader("Content-Disposition", "attachment;filename=CBFX.xls");  
			//设置输出流为简体中文
			this.Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			this.Response.ContentType = "application/ms-excel";    //设置输出文件类型为excel文件。 
			this.EnableViewState = false;
			System.IO.StringWriter tw = new System.IO.StringWriter() ;
			System.Web.UI.HtmlTextWriter hw = new HtmlTextWriter(tw) ;
			RenderControl(hw);

			//转换成繁体
			System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture; //获取当前语言代码
			int localeID = ci.LCID;
			if (nZT ==1)
				this.Response.Write(Microsoft.VisualBasic.Strings.StrConv(tw.ToString() , Microsoft.VisualBasic.VbStrConv.TraditionalChinese, localeID)); 
			else
				this.Response.Write(tw.ToString()); 
			this.Response.End();
		}
	}
}
