/*
 * Builds a "not yet paid" receivables report for one customer, or for all customers when sKHBH is
 * blank, over a date range, and sends the page to the browser as an Excel download. Page_Load
 * reads the query parameters and runs a stored procedure that fills the data behind
 * v_TempRpt_ZENVILOR01. It then binds the detail grid from that view and writes dlYSJE totals for
 * each nSYDW group, and one overall total, into labels. OutPutExcel then renders the whole page to
 * a string and writes it as the response, converting it to Traditional Chinese when nZT is 1.
 */
using System;
using System.Data;
using DataAccess.DB;
using System.Data.SqlClient;

namespace Web2004 
{
	public class rptYSZK_ZENVILOR01 : System.Web.UI.Page
	{
		 
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		 
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblAmount_W;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label lblAmount_M;
		protected System.Web.UI.WebControls.Label lblAmount_F;
		protected System.Web.UI.WebControls.Label lblAmount_S;
		protected System.Web.UI.WebControls.Label lblAmount;
		protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Panel Panel3;

		#region 页面事件处理

		private void Page_Load(object sender, System.EventArgs e)
		{ 
			// The report runs only when sKHBH is present, even if it is empty. dtStartDate and
			// dtEndDate must then be present too, or ToString on a null value throws.
			if(Request.Params["sKHBH"]!=null)
			{

				string sKHBH=Request.Params["sKHBH"].ToString();
				string dtStartDate=	Request.Params["dtStartDate"].ToString();
				string dtEndDate=Request.Params["dtEndDate"].ToString();
				string sql="select sKHJC,sSKBZ from acKHDA where sKHBH = '"+sKHBH.Replace("'","''")+"' ";
				DataTable dt=new  PublicAccess().PublicSearchDataTable(sql);

                // USD is the default currency label and is replaced only when the customer lookup
                // returns a row.
                Label12.Text="币种：USD" ;

                // If the key is not blank but has no match in acKHDA, Label1 keeps its markup
                // text.
                if(sKHBH.Trim().Length==0)
                    Label1.Text="所有EPSON客户：< not yet paid >"+Server.HtmlEncode(dtStartDate)+"~"+Server.HtmlEncode(dtEndDate);
                else if(dt.Rows.Count>0)
                {
                    Label1.Text =
                        Server.HtmlEncode(dt.Rows[0][0].ToString().Trim())+"：< not yet paid >"+ Server.HtmlEncode(dtStartDate) + "~" + Server.HtmlEncode(dtEndDate);	
					Label12.Text="币种："+Server.HtmlEncode(dt.Rows[0][1].ToString().Trim());					
				}
				//生成数据
				
				sql=" exec sp_acWSK_ZENVILOR '"+sKHBH.Replace("'","''")+"','"+dtStartDate.Replace("'","''")+"','"+dtEndDate.Replace("'","''")+"'";

				// The stored procedure fills the data behind v_TempRpt_ZENVILOR01, so it must run
				// before every query on that view below.
				new PublicAccess().SQLExecute(sql);
		     	
   
				// Sorting by nSYDW first keeps each group's rows together in the grid, with rows
				// then ordered by date and order number.
				sql=" SELECT CompanyName, nSHDID, dtSHRQ, sCPBH, sCPJC, sKHDDBH, dlDGDJ, nSHSL,"+
					"       nYSSL, nYS, dlYSJE, sNBDDBH, nSYDW "+
					"  FROM v_TempRpt_ZENVILOR01 order by nSYDW , dtSHRQ, sKHDDBH ";
				
				dt=new  PublicAccess().PublicSearchDataTable(sql);
		     	
		     	
				dgdDetail.DataSource = dt;
				dgdDetail.DataBind();

				
				//大洋西远区合计
				sql=" SELECT sum(dlYSJE) FROM v_TempRpt_ZENVILOR01 where nSYDW=1 ";				
				dt=new  PublicAccess().PublicSearchDataTable(sql);
		     	
				// SUM always returns one row, holding DBNull when no rows match, so the label
				// shows an empty string rather than 0.
				if(dt.Rows.Count>0)
					lblAmount_W.Text=dt.Rows[0][0].ToString();
				//透景片远区合计
				sql=" SELECT sum(dlYSJE) FROM v_TempRpt_ZENVILOR01 where nSYDW=2";				
				dt=new  PublicAccess().PublicSearchDataTable(sql);
		     	
				if(dt.Rows.Count>0)
					lblAmount_S.Text=dt.Rows[0][0].ToString();


				//出口远区合计
				sql=" SELECT sum(dlYSJE) FROM v_TempRpt_ZENVILOR01 where nSYDW=3 ";				
				dt=new  PublicAccess().PublicSearchDataTable(sql);
		     	
				if(dt.Rows.Count>0)
					lblAmount_F.Text=dt.Rows[0][0].ToString();
				//平版远区合计
				sql=" SELECT sum(dlYSJE) FROM v_TempRpt_ZENVILOR01 where nSYDW=4 ";				
				dt=new  PublicAccess().PublicSearchDataTable(sql);
		     	
				if(dt.Rows.Count>0)
					lblAmount_M.Text=dt.Rows[0][0].ToString();
				 
                //合计
				sql=" SELECT sum(dlYSJE) FROM v_TempRpt_ZENVILOR01 ";				
				dt=new  PublicAccess().PublicSearchDataTable(sql);
		     	
				if(dt.Rows.Count>0)
					lblAmount.Text=dt.Rows[0][0].ToString();

				// nZT defaults to 0, which gives plain output. int.Parse throws on a value that is
				// not numeric.
				int nZT=0;
				if(Request.Params["nZT"]!=null)
					nZT= int.Parse(Request.Params["nZT"].ToString());
				OutPutExcel(nZT);

			}
		}
		#endregion
		
		//输出Excel
		public void OutPutExcel(int nZT)
		{
			//根据输出类型生成输出对象

			Response.Clear();
			Response.Buffer = true;
			Response.Charset = "GB2312";
			// The attachment header makes the browser save the rendered HTML as CBFX.xls, which
			// the spreadsheet program then opens.
			Response.AppendHeader("Content-Disposition","attachment;filename=CBFX.xls"); 
			Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			Response.ContentType = "application/ms-excel";
			// With view state off, the hidden view-state field is left out of the rendered markup
			// written to the file.
			this.EnableViewState = false;
			System.IO.StringWriter oStringWriter = new System.IO.StringWriter();	
			System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);
			// This renders the whole page, labels and grid included, into the string writer
			// instead of the response.
			RenderControl(oHtmlTextWriter);
			// The current culture's LCID is passed to StrConv as the locale for the conversion.
			int i= System.Globalization.CultureInfo.CurrentCulture.LCID;
			if(nZT==1)
			Response.Write(Microsoft.VisualBasic.Strings.StrConv(oStringWriter.ToString(),Microsoft.VisualBasic.VbStrConv.TraditionalChinese,i));
			else
			Response.Write(oStringWriter.ToString());
			// End stops further page processing, so the normal page render does not append markup
			// after the Excel content.
			Response.End();

		}


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Load must be wired before base.OnInit runs the rest of initialisation.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
