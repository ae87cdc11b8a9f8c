/*
 * Renders one page of cancelled order lines as an HTML table in lblBody. Page_Load does nothing
 * unless sDateFM is sent. When it is, the page reads the date range and paging numbers from the
 * request and fetches every matching row from v_smXSDD01. It then writes a header row plus only
 * the rows of page nPageNo, nLineNumber rows per page, into one string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;

namespace Web2004
{
	/// <summary>
	/// 取消订单一览表: the order lines cancelled (nDDZT 3) of an order-date range, one page of them.
	/// </summary>
	public class rptCancelSO : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblPrintDate;
		protected System.Web.UI.WebControls.Label lblBody;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Params["sDateFM"] != null)
			{
				String strTable;				

				strTable = "<TABLE id=\"Table1\" cellSpacing=\"0\" cellPadding=\"0\" width=\"888\" "+
					"border=\"1\" borderColor=\"#000000\""+
					"style=\"FONT-SIZE: 10pt; WIDTH: 888px\">";

				System.Data.DataTable dtDDSource = null;

				System.String sDateFM = Request.Params["sDateFM"].ToString();
				System.String sDateTO = Request.Params["sDateTO"].ToString();
				// The header shows the range as sent, HTML-encoded.
				lblPrintDate.Text = "落单日期：  " + Server.HtmlEncode(sDateFM) + " 至 " + Server.HtmlEncode(sDateTO);
			
				// nPageNo must come with sDateFM or the parse fails; a missing nLineNumber stays
				// 0, which leaves the loop below empty, so only the header shows.
				int nPageNo = int.Parse(Request.Params["nPageNo"].ToString());
				int nLineNumber = 0;
				if(Request.Params["nLineNumber"]!=null)
					nLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());

				/*查询条件*/
				String strsql;
				
				// Both dates are inclusive and their quotes doubled; Part joins the trimmed short
				// name and code, e.g. 'ABC ' and 'X1' give ABC(X1).
				strsql = " select " +
					" sKHJC," +
					"dtDDRQ ," +
					" rtrim(sCPJC)+'('+rtrim(sCPBH)+')' as Part"+
					",sNBDDBH,sKHDDBH,dtJHRQ,nDGSL,nSHSL,sDDBZ "+
					" from v_smXSDD01 where nDDZT = 3 "+
					" and dtDDRQ>='"+sDateFM.Replace("'", "''")+"' and dtDDRQ <='"+sDateTO.Replace("'", "''")+"' " +
					" order by sKHJC ,sNBDDBH, sCPBH  ";
							
				DataAccess.DB.PublicAccess oPublicAccess = new DataAccess.DB.PublicAccess();

				dtDDSource = oPublicAccess.PublicSearchDataTable(strsql);             

				strTable=strTable+
					"		<TR>"+
					"					<TD>客户</TD>"+
					"					<TD>受注日</TD>"+
					"					<TD>订单编号</TD>"+
					"					<TD>P/O</TD>"+
					"					<TD>品名</TD>"+
					"					<TD>纳期</TD>"+
					"					<TD>LOT数</TD>"+
					"					<TD>交货总数</TD>"+
					"					<TD>备注</TD>"+
					"				</TR>";

				// Page 2 at 20 lines covers rows 20 to 39; with 25 rows fetched, the check below
				// stops output after row 24.
				for(int i = (nPageNo-1)*nLineNumber;i<nPageNo*nLineNumber;i++)
				{
					if(dtDDSource.Rows.Count>i)
					{
						// Text cells are HTML-encoded because the label writes its markup as is;
						// both dates must be non-null, as their text is reparsed and shown in the
						// current culture's short date form.
						strTable=strTable+
							"				<TR>"+
							"					<TD width=\"80\">"+Server.HtmlEncode(dtDDSource.Rows[i]["sKHJC"].ToString().Trim())+"</TD>"+
							"					<TD width=\"60\">"+DateTime.Parse(dtDDSource.Rows[i]["dtDDRQ"].ToString().Trim()).ToString("d")+"</TD>"+
							"					<TD width=\"100\">"+Server.HtmlEncode(dtDDSource.Rows[i]["sNBDDBH"].ToString().Trim())+"</TD>"+
							"					<TD width=\"100\">"+Server.HtmlEncode(dtDDSource.Rows[i]["sKHDDBH"].ToString().Trim())+"</TD>"+
							"					<TD width=\"160\">"+Server.HtmlEncode(dtDDSource.Rows[i]["Part"].ToString())+"</TD>"+
							"					<TD width=\"60\">"+DateTime.Parse(dtDDSource.Rows[i]["dtJHRQ"].ToString().Trim()).ToString("d")+"</TD>"+
							"					<TD width=\"60\">"+dtDDSource.Rows[i]["nDGSL"].ToString().Trim()+"</TD>"+
							"					<TD width=\"60\">"+dtDDSource.Rows[i]["nSHSL"].ToString().Trim()+"</TD>"+
							"					<TD>"+Server.HtmlEncode(dtDDSource.Rows[i]["sDDBZ"].ToString().Trim())+"</TD>"+
							"				</TR>";
					}
				}
				strTable = strTable + "</TABLE>";
				lblBody.Text = strTable;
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
