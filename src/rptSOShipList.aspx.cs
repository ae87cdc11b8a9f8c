/*
 * Builds a sales-order shipment report and sends it to the browser as an Excel download. Page_Load
 * reads the date range, customer filter and order filter from the request and queries v_smXSDD01
 * through PublicAccess. For each order row it appends a caption row, a value row, and one row per
 * shipment read from smSHD01 to a single HTML table string. That string is put into lblBody.
 * OutPutExcel then renders the whole page into a buffer, writes it out as a GB2312 attachment and
 * ends the response.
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
	/// rptSOShipList 的摘要说明。
	/// </summary>
	public class rptSOShipList : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label lblPrintDate;
		/// <summary>
		/// Holds the raw table markup built in Page_Load, so when the page renders, the Label's
		/// Text appears as an HTML table.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblBody;
		protected System.Web.UI.WebControls.Label Label13;
	
		/// <summary>
		/// OutPutExcel is called even when sDateFM is absent, so the download still happens, with
		/// lblBody left at its design-time content.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Params["sDateFM"] != null)
			{
				String strTable;				

				// The table is opened here and closed after the loop, and every row is appended to
				// this same string in between.
				strTable = "<TABLE id=\"Table1\" cellSpacing=\"0\" cellPadding=\"0\" width=\"888\" "+
					"border=\"1\" borderColor=\"#000000\""+
					"style=\"FONT-SIZE: 10pt; Z-INDEX: 103; LEFT: 24px; WIDTH: 888px; HEIGHT: 96px\">";

				System.Data.DataTable dtDDSource = null;
				System.Data.DataTable dtJHSource = null;

				// Once sDateFM is present, sDateTO, nPageNo, sCustomerCode and sSaleOrderCode must
				// also be present, because calling ToString on a missing parameter throws.
				System.String sDateFM = Request.Params["sDateFM"].ToString();
				System.String sDateTO = Request.Params["sDateTO"].ToString();
				lblPrintDate.Text = "落单日期：  " + HttpUtility.HtmlEncode(sDateFM) + " 至 " + HttpUtility.HtmlEncode(sDateTO);
			
				int nPageNo = int.Parse(Request.Params["nPageNo"].ToString());
				int nLineNumber = 0;
				if(Request.Params["nLineNumber"]!=null)
					nLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());

				// Any nLineNumber taken from the request is replaced by 1000000, so page 1 covers
				// row indexes 0 to 999999.
				nLineNumber = 1000000;
		
				String sCustomerCode = Request.Params["sCustomerCode"].ToString();
				String sSaleOrderCode = Request.Params["sSaleOrderCode"].ToString();
				// Wrapping the value in % turns the LIKE below into a contains match, and an empty
				// filter becomes '%%', which matches any non-null value.
				sCustomerCode = "%"+sCustomerCode+"%";
				sSaleOrderCode = "%"+sSaleOrderCode+"%";


				/*查询条件*/
				String strsql;
				
				// Single quotes in each filter are doubled so the value stays inside its SQL
				// string literal. dlSHJE is the shipped quantity times the unit price, and
				// NotShipQty is the ordered quantity minus the shipped quantity. Rows are sorted
				// by customer, then order number, then product.
				strsql = " select " +
					" nXSDDID,  "+
					" sKHJC," +
					"dtDDRQ ," +
					"dlDGDJ," +
					"dlDDJE," +
					"nSHSL*dlDGDJ as dlSHJE " +
					",sCPBH,  "+
					" rtrim(sCPJC)+'('+rtrim(sCPBH)+')' as Part"+
					",sNBDDBH,dtJHRQ,nDGSL,nSHSL,nDGSL-nSHSL as NotShipQty "+
					" from v_smXSDD01 where  sNBDDBH like '"+sSaleOrderCode.Replace("'", "''")+"' "+
					" and sKHBH like '"+sCustomerCode.Replace("'", "''")+"' "+
					" and dtDDRQ>='"+sDateFM.Replace("'", "''")+"' and dtDDRQ <='"+sDateTO.Replace("'", "''")+"' " +
					" order by sKHJC ,sNBDDBH, sCPBH  ";
							
				DataAccess.DB.PublicAccess oPublicAccess = new DataAccess.DB.PublicAccess();
			

				dtDDSource = oPublicAccess.PublicSearchDataTable(strsql);             
				       
				
				String sKHJC =	"";
				String sDDRQ = "";
				String sDGDJ = "";
				String sDDJE = "";
				String sSHJE = "";
				String sCPBH = "";
                String sBJY  = "";
				String sJHRQ = "";
				String sDGSL = "";
				String sSHSL = "";
				String sNotShipQty = "";


				int sXSDDID = 0;
				String sShipQTY = "";
				String sShip =  "";
                
				// Walks the index window for the requested page. With nPageNo 2 and 1000000 rows
				// per page, i runs from 1000000 to 1999999, and the Count check skips indexes past
				// the end of the result.
				for(int i = (nPageNo-1)*nLineNumber;i<nPageNo*nLineNumber;i++)
				{
					if(dtDDSource.Rows.Count>i)
					{
						sKHJC = dtDDSource.Rows[i]["sKHJC"].ToString().Trim();
						sDDRQ = dtDDSource.Rows[i]["dtDDRQ"].ToString().Trim();
						// Amounts are parsed again as decimal and formatted with three decimals
						// and group separators, so 1234.5 becomes 1,234.500 under an English
						// culture. A null column gives an empty string, which decimal.Parse
						// rejects.
						sDGDJ = decimal.Parse(dtDDSource.Rows[i]["dlDGDJ"].ToString().Trim()).ToString("n3");
						sDDJE = decimal.Parse(dtDDSource.Rows[i]["dlDDJE"].ToString().Trim()).ToString("n3");
						sSHJE = decimal.Parse(dtDDSource.Rows[i]["dlSHJE"].ToString().Trim()).ToString("n3");
						sCPBH = dtDDSource.Rows[i]["Part"].ToString();
						sBJY  = dtDDSource.Rows[i]["sNBDDBH"].ToString().Trim();
						sJHRQ = DateTime.Parse(dtDDSource.Rows[i]["dtJHRQ"].ToString().Trim()).ToString("d");
						sDGSL = dtDDSource.Rows[i]["nDGSL"].ToString().Trim();
						sSHSL = dtDDSource.Rows[i]["nSHSL"].ToString().Trim();
						sNotShipQty = dtDDSource.Rows[i]["NotShipQty"].ToString().Trim();
						
						
						sXSDDID =int.Parse(dtDDSource.Rows[i]["nXSDDID"].ToString().Trim());;
						
						// Each order gets its own caption row followed by its value row. Text
						// columns are HTML-encoded, while numbers and dates are inserted as
						// formatted.
						strTable=strTable+
							"		<TR>"+
							"					<TD>客户</TD>"+
							"					<TD>受注日</TD>"+
							"					<TD>单价</TD>"+
							"					<TD>受注金额</TD>"+
							"					<TD>销售金额</TD>"+
							"					<TD>品名</TD>"+
							"					<TD>P/O</TD>"+
							"					<TD>纳期</TD>"+
							"					<TD>LOT数</TD>"+
							"					<TD>交货总数</TD>"+
							"					<TD>注残</TD>"+
							"				</TR>"+
							"				<TR>"+
							"					<TD width=\"80\">"+HttpUtility.HtmlEncode(sKHJC)+"</TD>"+
							"					<TD width=\"60\">"+sDDRQ+"</TD>"+
							"					<TD width=\"40\">"+sDGDJ+"</TD>"+
							"					<TD width=\"60\">"+sDDJE+"</TD>"+
							"					<TD width=\"60\">"+sSHJE+"</TD>"+
							"					<TD width=\"160\">"+HttpUtility.HtmlEncode(sCPBH)+"</TD>"+
							"					<TD width=\"140\">"+HttpUtility.HtmlEncode(sBJY)+"</TD>"+
							"					<TD width=\"60\">"+sJHRQ+"</TD>"+
							"					<TD width=\"60\">"+sDGSL+"</TD>"+
							"					<TD width=\"60\">"+sSHSL+"</TD>"+
							"					<TD width=\"60\">"+sNotShipQty+"</TD>"+
							"				</TR>";
					
						// Runs one extra query per order row to list that order's shipments by
						// date. The id is an int, so it goes into the query without quotes.
						strsql = " select dtSHRQ,nSHSL from smSHD01  where nXSDDID =" +
							sXSDDID.ToString()+" order by dtSHRQ  ";
						                
				
						dtJHSource = oPublicAccess.PublicSearchDataTable(strsql); 
				
						if(dtJHSource.Rows.Count>0)
						{
							for( int j=0;j<dtJHSource.Rows.Count;j++)
							{
								sShipQTY =  dtJHSource.Rows[j]["nSHSL"].ToString().Trim();
								sShip = DateTime.Parse(dtJHSource.Rows[j]["dtSHRQ"].ToString().Trim()).ToString("d");

								strTable = strTable+
									"				<TR>"+
									"					<TD colspan=\"4\">交货数量："+sShipQTY+"</TD>"+
									"					<TD colspan=\"7\">交货日期："+sShip+"</TD>"+
									"				</TR>";
							}
							// The blank spacer row is added only when the order had at least one
							// shipment.
							strTable = strTable + "<TR><TD HEIGHT=\"20\" colspan=11>&nbsp</TD></TR>";
						}
					}
				}
				strTable = strTable + "</TABLE>";
				lblBody.Text = strTable;
			}
			// Passing 0 makes OutPutExcel write the rendered markup without any conversion.
			int nZT = 0;
			OutPutExcel(nZT);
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

		/// <summary>
		/// Replaces normal page output with the page's own rendered HTML, served as the CBFX.xls
		/// attachment. Call it only after the controls hold their final text, because it renders
		/// them at that moment. Response.End stops the request, so nothing after the call runs.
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

			// Rendering into an in-memory writer rather than straight to the response lets the
			// text be converted before it is written.
			System.IO.StringWriter oStringWriter = new System.IO.StringWriter();   
			HtmlTextWriter oHtmlTextWriter = new HtmlTextWriter(oStringWriter);  
        
			//打印页面的控件   
			this.RenderControl(oHtmlTextWriter);

            // The culture id is used only by the Traditional Chinese conversion, which runs when
            // nZT is 1.
            int KE = System.Globalization.CultureInfo.CurrentCulture.LCID;
			if(nZT == 1)
				Response.Write(Strings.StrConv(oStringWriter.ToString(), VbStrConv.TraditionalChinese, KE));
			else
			Response.Write(oStringWriter.ToString());   
			Response.End();
		}
	}
}
