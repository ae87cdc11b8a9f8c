/*
 * Serves a page of sales-order report launchers. Each wired button handler reads its own group of
 * text boxes and lists and checks that its two dates parse; some also check that the page number
 * and line count are integers. It then either writes a script that opens a report page in a window
 * named report, with the inputs in the query string, or runs a query through PublicAccess and
 * hands any rows to ExportExcel. A failed check writes an alert script and returns before anything
 * else runs. txtPageNo and txtLines are shared by several handlers, and some date boxes feed both
 * a report link and an Excel export.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// The class is not partial, so CALDETEC_PageInit and myBindFGS, called unqualified below, come
	/// through PageBase. Every handler writes its output straight into Response rather than
	/// changing control state.
	/// </summary>
	public class xSOReport : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.ImageButton ImageButton3;
		protected System.Web.UI.WebControls.TextBox TextBox5;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox TextBox6;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.ImageButton ImageButton4;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		/// <summary>
		/// txtPageNo and txtLines are read by ImageButton5, ImageButton2, ImageButton3,
		/// ImageButton4 and btnSearch. All but btnSearch reject the click unless both parse as int.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.TextBox TextBox9;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.TextBox TextBox10;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.TextBox TextBox11;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.TextBox TextBox12;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.ImageButton ImageButton6;
		protected System.Web.UI.WebControls.ImageButton ImageButton8;
		protected System.Web.UI.WebControls.ImageButton ImageButton9;
		protected System.Web.UI.WebControls.Label Label25;
		protected System.Web.UI.WebControls.TextBox TextBox13;
		protected System.Web.UI.WebControls.Label Label36;
		protected System.Web.UI.WebControls.TextBox Textbox16;
		protected System.Web.UI.WebControls.TextBox txtDeliveryFM;
		protected System.Web.UI.WebControls.Label Label37;
		protected System.Web.UI.WebControls.TextBox txtDeliveryTO;
		protected System.Web.UI.WebControls.TextBox txtCustomercode1;
		protected System.Web.UI.WebControls.Label Label38;
		protected System.Web.UI.WebControls.TextBox txtCustomerPO;
		protected System.Web.UI.WebControls.Label Label39;
		protected System.Web.UI.WebControls.TextBox txtPartNO1;
		protected System.Web.UI.WebControls.Label Label40;
		/// <summary>
		/// ImageButton3 always sends the selected value as sClass. ImageButton9 adds its sDDLB
		/// filter only when an item past index 0 is selected.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlClass;
		protected System.Web.UI.WebControls.ImageButton ImageButton15;
		protected System.Web.UI.WebControls.TextBox TextBox8;
		protected System.Web.UI.WebControls.Label Label42;
		protected System.Web.UI.WebControls.TextBox TextBox17;
		protected System.Web.UI.WebControls.Label Label43;
		protected System.Web.UI.WebControls.Label Label44;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label41;
		protected System.Web.UI.WebControls.TextBox txtSHRQFM1;
		protected System.Web.UI.WebControls.TextBox txtSHRQTO1;
		protected System.Web.UI.WebControls.TextBox txtHKBH1;
		protected System.Web.UI.WebControls.ImageButton btnXSJEBB;
		protected System.Web.UI.WebControls.ImageButton Imagebutton13;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.Label Label30;
		protected System.Web.UI.WebControls.TextBox Textbox7;
		protected System.Web.UI.WebControls.Label Label32;
		protected System.Web.UI.WebControls.Label Label33;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.Label Label31;
		protected System.Web.UI.WebControls.ImageButton Imagebutton7;
		protected System.Web.UI.WebControls.ImageButton Imagebutton11;
		protected System.Web.UI.WebControls.TextBox Textbox14;
		protected System.Web.UI.WebControls.Label Label26;
		protected System.Web.UI.WebControls.TextBox Textbox15;
		protected System.Web.UI.WebControls.Label Label27;
		protected System.Web.UI.WebControls.TextBox Textbox18;
		protected System.Web.UI.WebControls.Label Label28;
		protected System.Web.UI.WebControls.Label Label29;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.TextBox txtDateFM;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.TextBox txtDateTO;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.TextBox txtCustomerCode;
		protected System.Web.UI.WebControls.Label Label34;
		protected System.Web.UI.WebControls.TextBox Textbox19;
		protected System.Web.UI.WebControls.Label Label35;
		protected System.Web.UI.WebControls.TextBox Textbox20;
		protected System.Web.UI.WebControls.ImageButton ImageButton12;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.ImageButton ImageButton5;
		protected System.Web.UI.WebControls.Label Label24;
		/// <summary>
		/// The selected value is sent trimmed as sFGSID by Imagebutton13_Click. The list is filled
		/// in Page_Load on the first request only.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList SalesUnitDropDown;
		protected System.Web.UI.WebControls.Label Label45;
		/// <summary>
		/// The selected value goes into the shipment report link as nFGSID without URL encoding.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList DropDownList1;
		/// <summary>
		/// The SelectedIndex, not the value, becomes nTypeID, so it is -1 when nothing is selected.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rbtnlstType;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Setup runs only on the first request. Load runs before the click events, so
			// rebinding the lists on a postback would replace the user's selections before the
			// handlers read them.
			if(!Page.IsPostBack)
			{
				//语言变更
				LanguageChange change = new LanguageChange();
				change.WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				//绑定FGS
				myBindFGS(this.SalesUnitDropDown);
				myBindFGS(this.DropDownList1);
				myBindDdlCurrency();
			}
			
		}
		private void myBindDdlCurrency()
		{
		}
		private static string JsText(string s)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			foreach(char c in s)
			{
				if(char.IsLetterOrDigit(c))
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}
		/// <summary>
		/// Encodes a value for the report query strings; UrlEncode turns a space into +, so A B
		/// becomes A+B. The Replace forces any apostrophe left by the encoder to %27, so the value
		/// cannot close the single-quoted URL passed to window.open.
		/// </summary>
		private static string UrlPara(string s)
		{
			return HttpUtility.UrlEncode(s).Replace("'","%27");
		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the click and load handlers before base.OnInit runs.
		/// CALDETEC_PageInit receives the page after base initialization.
		/// </summary>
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
			this.btnXSJEBB.Click += new System.Web.UI.ImageClickEventHandler(this.btnXSJEBB_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Imagebutton13.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton13_Click);
			this.Imagebutton7.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton13_Click);
			this.ImageButton3.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton3_Click);
			this.ImageButton9.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton9_Click);
			this.ImageButton4.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton4_Click);
			this.ImageButton6.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton6_Click);
			this.ImageButton5.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton5_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.ImageButton15.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton15_Click);
			this.Imagebutton11.Click += new System.Web.UI.ImageClickEventHandler(this.Imagebutton11_Click);
			this.ImageButton12.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton12_Click);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.ImageButton8.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton8_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Opens rptSOShipList after checking the page number, then the line count, then the two
		/// order dates; it stops at the first failure with an alert. Dates go into the URL as
		/// typed, with only TextBox9 trimmed, while the customer and order codes go through
		/// UrlPara.
		/// </summary>
		private void ImageButton5_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{  
			//验证输入参数为整数
			try
			{
				// int.Parse throws on empty text, non-digits or values beyond int range, and the
				// bare catch turns any of these into the alert. The parsed number is discarded
				// because the raw text is what gets sent.
				int.Parse(txtPageNo.Text);
			}
			catch
			{
				// JsText escapes the typed value so it can be echoed inside the alert's
				// single-quoted string.
				string errorMsg="<script language= javascript>alert('Invalid PageNO："  + JsText(txtPageNo.Text)  + "');</script>"; 
				Response.Write(errorMsg);
				return;
			}
			//验证输入参数为整数
			try
			{
				int.Parse(txtLines.Text);				
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('Invalid Lines："  + JsText(txtLines.Text)   + "');</script>";
				Response.Write(errorMsg);
				return;
			}

			//验证日期参数
			try
			{
				// Parsing only validates the boxes; the formatted strings are thrown away, and an
				// empty box fails here as well.
				DateTime.Parse(TextBox10.Text).ToString("d");
				DateTime.Parse(TextBox9.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的落单日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}

			//弹出报表
			string sMyPara="?sDateFM="  + TextBox10.Text + "&sDateTO=" + TextBox9.Text.Trim() + "&sCustomerCode=" + UrlPara(TextBox11.Text) + "&sSaleOrderCode=" + UrlPara(TextBox12.Text)
				+ "&nPageNo=" + txtPageNo.Text+ "&nLineNumber=" + txtLines.Text ;
			string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('rptSOShipList.aspx" + sMyPara
				+ "', 'report') </script>";
			// Response.Write during the click event puts the script ahead of the page's rendered
			// markup, so the window opens when the postback response loads. The fixed target name
			// report makes later clicks reuse the same window.
			Response.Write(script);
		}

		/// <summary>
		/// Opens the cancel report for the TextBox4 to TextBox3 range; ImageButton8 exports to
		/// Excel from the same two boxes. Only the dates and paging values go into the URL.
		/// </summary>
		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)//取消
		{
			//验证输入参数为整数
			try
			{
				int.Parse(txtPageNo.Text);
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('Invalid PageNO："  + JsText(txtPageNo.Text)  + "');</script>"; 
				Response.Write(errorMsg);
				return;
			}
			//验证输入参数为整数
			try
			{
				int.Parse(txtLines.Text);				
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('Invalid Lines："  + JsText(txtLines.Text)   + "');</script>";
				Response.Write(errorMsg);
				return;
			}

			//验证日期参数
			try
			{
				DateTime.Parse(TextBox4.Text).ToString("d");
				DateTime.Parse(TextBox3.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的落单日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}

			//生成查询参数
			string sqlMyQuery="?sDateFM=" + TextBox4.Text + "&sDateTO=" + TextBox3.Text.Trim() ;

			//弹出报表
			string sMyPara=sqlMyQuery + "&nPageNo=" + txtPageNo.Text+ "&nLineNumber=" + txtLines.Text ;
			// This is the only report target reached through ../Report/; every other handler opens
			// a page relative to this page's folder.
			string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('../Report/rptCancelSO.aspx" + sMyPara
				+ "', 'report') </script>";
			Response.Write(script);
		}

		/// <summary>
		/// Opens rptDelaySO for the TextBox6 to TextBox5 range with product and customer filters;
		/// ImageButton9 exports from the same boxes. sClass is sent from ddlClass even when its
		/// first item is selected.
		/// </summary>
		private void ImageButton3_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
	   		//验证输入参数为整数
			try
			{
				int.Parse(txtPageNo.Text);
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('Invalid PageNO："  + JsText(txtPageNo.Text)  + "');</script>"; 
				Response.Write(errorMsg);
				return;
			}
			//验证输入参数为整数
			try
			{
				int.Parse(txtLines.Text);				
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('Invalid Lines："  + JsText(txtLines.Text)   + "');</script>";
				Response.Write(errorMsg);
				return;
			}

			//验证日期参数
			try
			{
				DateTime.Parse(TextBox6.Text).ToString("d");
				DateTime.Parse(TextBox5.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的纳期日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}

			//弹出报表
			string sMyPara="?sDateFM="  + TextBox6.Text + "&sDateTO=" + TextBox5.Text.Trim() + "&sProductCode=" + UrlPara(Textbox16.Text)
				+ "&nPageNo=" + txtPageNo.Text+ "&nLineNumber=" + txtLines.Text  + "&sCustomerCode=" + UrlPara(TextBox13.Text.Trim())
				+ "&sClass=" + ddlClass.SelectedItem.Value ;
			string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('rptDelaySO.aspx" + sMyPara
				+ "', 'report') </script>";
			Response.Write(script);
		}

		/// <summary>
		/// Opens rptShipmentDetail for the delivery range; the same delivery boxes drive
		/// ImageButton6's export. Dates and nFGSID are sent unencoded, and the three text filters
		/// go through UrlPara.
		/// </summary>
		private void ImageButton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//验证输入参数为整数
			try
			{
				int.Parse(txtPageNo.Text); 
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('Invalid PageNO："  + JsText(txtPageNo.Text)  + "');</script>"; 
				Response.Write(errorMsg);
				return;
			}
			//验证输入参数为整数
			try
			{
				int.Parse(txtLines.Text);				
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('Invalid Lines："  + JsText(txtLines.Text)   + "');</script>";
				Response.Write(errorMsg);
				return;
			}

			//验证日期参数
			try
			{
				DateTime.Parse(txtDeliveryFM.Text).ToString("d");
				DateTime.Parse(txtDeliveryTO.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的出货日期!');</script>"; 
				Response.Write(errorMsg);
				return;
			}
			string sDeliveryFM=txtDeliveryFM.Text ;
			string sDeliveryTO=txtDeliveryTO.Text;
			string sPartNO=txtPartNO1.Text;
			string sCustomerCode=txtCustomercode1.Text;
			string sCustomerPO= txtCustomerPO.Text;
			// SelectedItem is null on an empty list, in which case reading Value throws.
			string nFGSID=DropDownList1.SelectedItem.Value;

			//弹出报表
			string sMyPara="?sDeliveryFM="+sDeliveryFM+"&sDeliveryTO="+sDeliveryTO+"&sPartNO="+UrlPara(sPartNO)
				+"&sCustomerCode="+UrlPara(sCustomerCode)+"&sCustomerPO="+UrlPara(sCustomerPO)+"&nFGSID="+nFGSID
				+ "&nPageNo=" + txtPageNo.Text + "&nLineNumber=" + txtLines.Text ;
			string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('rptShipmentDetail.aspx" + sMyPara
				+ "', 'report') </script>";
			Response.Write(script);

		}
		/// <summary>
		/// Exports shipment rows to Excel without the page and line checks. Dates are reparsed and
		/// formatted with the current culture's short-date pattern ("d"). That text is compared
		/// with dtSHRQ as a SQL string literal, so the database must read that pattern as a date.
		/// </summary>
		private void ImageButton6_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//验证日期参数
			try
			{
				DateTime.Parse(txtDeliveryFM.Text).ToString("d");
				DateTime.Parse(txtDeliveryTO.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的出货日期!');</script>"; 
				Response.Write(errorMsg);
				return;
			}
			string sDeliveryFM=DateTime.Parse(txtDeliveryFM.Text).ToString("d");
			string sDeliveryTO=DateTime.Parse(txtDeliveryTO.Text).ToString("d");
			// Doubling each single quote keeps the typed text inside the quoted SQL literals.
			// Every filter is a prefix match, so an empty box becomes LIKE '%' and matches any
			// non-null value.
			string sPartNO=txtPartNO1.Text.Replace("'","''");
			string sCustomerCode=txtCustomercode1.Text.Replace("'","''");
			string sCustomerPO= txtCustomerPO.Text.Replace("'","''");
			//生成查询参数
			string sqlMyQuery="";

			sqlMyQuery="  select dtSHRQ,sSHDBH ,  sNBDDBH , sCPBH,sCPJC , nSHSL, sCPDW " 
				+ " ,dlSHDJE,sYSFS  "   
				+" from v_smSHD01 "  
				+ " where sKHBH like '" + sCustomerCode   +  "%' and dtSHRQ >='" +  sDeliveryFM   +  "'  and dtSHRQ <='" +  sDeliveryTO  + "' "
				+ " and (sCPBH like '" + sPartNO + "%' or sCPJC like '" + sPartNO + "%') "
				+ " and sKHDDBH like '" + sCustomerPO + "%' " ;

			// The same filters are applied to v_smSHD02 and combined with UNION, which also drops
			// duplicate rows within and across the two views. The ORDER BY that follows sorts the
			// combined result.
			sqlMyQuery = sqlMyQuery 
				+ " union select  dtSHRQ,sSHDBH ,  sNBDDBH , sCPBH,sCPJC , nSHSL, sCPDW "	   
				+ "  ,dlSHDJE,sYSFS "
				+ " from v_smSHD02 "  
				+ " where sKHBH like '" + sCustomerCode   +  "%' and dtSHRQ >='" +  sDeliveryFM   +  "'  and dtSHRQ <='" +  sDeliveryTO  + "' "
				+ " and (sCPBH like '" + sPartNO + "%' or sCPJC like '" + sPartNO + "%') "
				+ " and sKHDDBH like '" + sCustomerPO + "%' ";
				sqlMyQuery = sqlMyQuery + " order by sSHDBH,sCPBH ";

			// Only a non-empty result is exported; with zero rows nothing is written and the page
			// just returns. The file name appends the year, month and day digits without padding.
			DataTable dt=new PublicAccess().PublicSearchDataTable(sqlMyQuery);
			if(dt.Rows.Count>0)
				ExportExcel.exportToExcel(Response,Server,dt,"Shipment"+DateTime.Today.Year.ToString()+DateTime.Today.Month.ToString()+DateTime.Today.Day.ToString());
	
		}

		/// <summary>
		/// Exports rows with CANCELFLAG = 1 whose saledate falls in the TextBox4 to TextBox3 range,
		/// the same inputs ImageButton2 sends to its report. The dates are normalized to the
		/// culture's short-date text before being placed in the query.
		/// </summary>
		private void ImageButton8_Click(object sender, System.Web.UI.ImageClickEventArgs e)//取消
		{
			//验证日期参数
			try
			{
				DateTime.Parse(TextBox4.Text).ToString("d");
				DateTime.Parse(TextBox3.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的落单日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}
	

			//弹Excel


			string sqlMyQuery="";

			// Part_NO joins the trimmed ProductionName and ProductCode as name(code). notshipqty
			// is qty minus shipqty, so qty 10 and shipqty 4 give 6.
			sqlMyQuery=" select     CustomerPO , SaleOrderCode,rtrim(ProductionName)+'('+rtrim(ProductCode)+')' as Part_NO  ,SaleOrderDetailID,  RequestDate,Qty , "      
				+"  ShipDate ,ShipQty , SO_LINE ,SaleOrderStatus,qty-shipqty as notshipqty from vb_saleorder "  
				+" where CANCELFLAG = 1 ";
			sqlMyQuery = sqlMyQuery + " and saledate >='" + DateTime.Parse(TextBox4.Text).ToString("d") + "' and saledate<='" +   DateTime.Parse(TextBox3.Text).ToString("d") + "' " 
				+ " order by CustomerPO" ;
			DataTable dt=new PublicAccess().PublicSearchDataTable(sqlMyQuery);
			if(dt.Rows.Count>0)
				ExportExcel.exportToExcel(Response,Server,dt,"CancelSO"+DateTime.Today.Year.ToString()+DateTime.Today.Month.ToString()+DateTime.Today.Day.ToString());
		}

		/// <summary>
		/// Exports rows for the TextBox6 to TextBox5 range where nDDZT is 1 or 25 and nDGSL exceeds
		/// nSHSL. It applies customer and product prefix filters, an optional class filter and a
		/// session-based nSYDW filter.
		/// </summary>
		private void ImageButton9_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//验证日期参数
			try
			{
				DateTime.Parse(TextBox6.Text).ToString("d");
				DateTime.Parse(TextBox5.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的纳期日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}


			// The OR lets a session nLeaderID of 0 lift the nSYDW restriction. With 0 the clause
			// reads 0 = 0; with 5, only rows where nSYDW = 5 remain. The entry must exist in
			// session, since calling ToString on a missing entry throws.
			string FGSFilter = " and ( nSYDW =" + Session["nLeaderID"].ToString() + " or "
				+ Session["nLeaderID"].ToString()  + " = 0 ) " ;
			// nZCSL and dlZCJE come from the remaining quantity: nDGSL 100, nSHSL 40 and dlDGDJ
			// 2.5 give 60 and 150. sKHDDBH and sCPJC are returned with fixed text prefixes added.
			string sqlQuery = " select  'PO='+sKHDDBH as sKHDDBH , sNBDDBH,sCPBH ,sCPJC='品名='+sCPJC,  dtJHRQ,nDGSL , nSHSL ,nDGSL-nSHSL as nZCSL ,dtDDRQ,dlDGDJ, "
				+ " (nDGSL-nSHSL)*dlDGDJ as dlZCJE ,sDDBZ,dbo.funGetGZDBHLIST(nXSDDID) as sGZDBHLIST " 
				+ " from v_smXSDD01 "  
				+ " where  dtJHRQ >='" +  DateTime.Parse(TextBox6.Text).ToString("d")  + "' and dtJHRQ<='" +  DateTime.Parse(TextBox5.Text).ToString("d")  + "' " 								
				+ " and (nDDZT=1 or nDDZT=25 )  and nDGSL > nSHSL "
				+ " and sKHBH like '" + TextBox13.Text.Replace("'","''")  + "%' and (sCPBH like '" + Textbox16.Text.Replace("'","''") + "%' or sCPJC like '" + Textbox16.Text.Replace("'","''")  + "%') "
				;
			// Index 0 is treated as no class filter, so only later items add the sDDLB condition.
			if(ddlClass.SelectedIndex>0)
				sqlQuery=sqlQuery+" and sDDLB ='"+ddlClass.SelectedItem.Value.Replace("'","''")+"' ";
			// The session filter goes after the optional class clause and before ORDER BY, which
			// has to stay last in the statement.
			sqlQuery=sqlQuery + FGSFilter+" order by sKHDDBH";
			DataTable dt=new PublicAccess().PublicSearchDataTable(sqlQuery);
			if(dt.Rows.Count>0)
				ExportExcel.exportToExcel(Response,Server,dt,"DelaySO"+DateTime.Today.Year.ToString()+DateTime.Today.Month.ToString()+DateTime.Today.Day.ToString());

		}

		private void ImageButton10_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		/// <summary>
		/// Dates are normalized with the current culture's short-date pattern and passed as quoted
		/// arguments to spTR_SOSendStatistics. Any rows it returns are exported.
		/// </summary>
		private void ImageButton15_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
			string dtFM="";
			string dtTO="";
		    //验证日期参数
			try
			{
				dtFM=DateTime.Parse(TextBox8.Text).ToString("d");
				dtTO=DateTime.Parse(TextBox17.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的纳期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}
			//生成查询参数
			string sqlMyQuery="exec spTR_SOSendStatistics  '" + dtFM + "','" + dtTO + "' ";
			DataTable dt=new PublicAccess().PublicSearchDataTable(sqlMyQuery);
			if(dt.Rows.Count>0)
				ExportExcel.exportToExcel(Response,Server,dt,"SOSendStatistics"+DateTime.Today.Year.ToString()+DateTime.Today.Month.ToString()+DateTime.Today.Day.ToString());

		}

		private void ImageButton16_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
	
		}

		/// <summary>
		/// Opens rptGetSaleAmountByGoodCustType with the normalized dates, the customer code and
		/// the type list's index. ImageButton1 opens the same page from the same inputs and adds
		/// nDC=1.
		/// </summary>
		private void btnXSJEBB_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
    
			//验证日期参数
			string dt1="";
			string dt2="";
			try
			{
				dt1=DateTime.Parse(txtSHRQFM1.Text).ToString("d");
				dt2=DateTime.Parse(txtSHRQTO1.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}
	
			//生成查询参数
			string htbh=txtHKBH1.Text;

			//弹出报表
            string sMyPara="?sDateFM="  + dt1  + "&sDateTO=" + dt2 
							+ "&sCustomerCode=" + UrlPara(htbh) +"&nTypeID=" +rbtnlstType.SelectedIndex.ToString()
						;
			string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('rptGetSaleAmountByGoodCustType.aspx" + sMyPara
				+ "', 'report') </script>";
			Response.Write(script);

		}

		/// <summary>
		/// Handles both Imagebutton13 and Imagebutton7, since InitializeComponent wires both clicks
		/// here. The customer code is encoded before the dates are checked, and the report gets
		/// dtSHRQ, dtSHRQ1, sKHBH and sFGSID.
		/// </summary>
		private void Imagebutton13_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
            //Para
            string sKHBH=UrlPara(this.Textbox1.Text);
            string sFGSID=this.SalesUnitDropDown.SelectedItem.Value.Trim();
            string dt1="";
            string dt2="";
			//验证日期参数
			try
			{
                dt1=DateTime.Parse(Textbox7.Text).ToString("d");
                dt2=DateTime.Parse(Textbox2.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的出货日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}
			
			//弹出报表
            string sMyPara="?dtSHRQ="  + dt1 + "&dtSHRQ1=" + dt2  
							+ "&sKHBH=" + sKHBH +  "&sFGSID=" + sFGSID
				        ;
            string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('rptsmSHZLFXtoExcel.aspx" + sMyPara
				+ "', 'report') </script>";
			Response.Write(script);

		}

		/// <summary>
		/// Uses the same inputs and checks as btnXSJEBB_Click; the only difference in the URL is
		/// the extra nDC=1.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//验证日期参数
			string dt1="";
			string dt2="";
			try
			{
				dt1=DateTime.Parse(txtSHRQFM1.Text).ToString("d");
				dt2=DateTime.Parse(txtSHRQTO1.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}
	
			//生成查询参数
			string htbh=txtHKBH1.Text;

			//弹出报表
            string sMyPara="?sDateFM="  + dt1  + "&sDateTO=" + dt2 
							+ "&sCustomerCode=" + UrlPara(htbh) +"&nTypeID=" +rbtnlstType.SelectedIndex.ToString()
							+"&nDC=1"
						;
			string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('rptGetSaleAmountByGoodCustType.aspx" + sMyPara
				+ "', 'report') </script>";
			Response.Write(script);
		}

		/// <summary>
		/// Opens rptsmCPLRFXtoExcel with Textbox18 and Textbox15 as the normalized dtSHRQ and
		/// dtSHRQ1 and Textbox14 as sKHBH. Unlike Imagebutton13 it sends no sFGSID.
		/// </summary>
		private void Imagebutton11_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//Para
			string sKHBH=UrlPara(this.Textbox14.Text);
			string dt1="";
			string dt2="";
			//验证日期参数
			try
			{
				dt1=DateTime.Parse(Textbox18.Text).ToString("d");
				dt2=DateTime.Parse(Textbox15.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的订单日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}
			
			//弹出报表
            string sMyPara="?dtSHRQ="  + dt1 + "&dtSHRQ1=" + dt2  
							+ "&sKHBH=" + sKHBH 
				        ;
            string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('rptsmCPLRFXtoExcel.aspx" + sMyPara
				+ "', 'report') </script>";
			Response.Write(script);
		}

		/// <summary>
		/// Opens rptForecastSOInfo. The dates are validated but sent as typed, and nZT is
		/// RadioButtonList1's index, which is -1 when nothing is chosen.
		/// </summary>
		private void ImageButton12_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//验证日期参数
			try
			{
				DateTime.Parse(txtDateFM.Text).ToString("d");
				DateTime.Parse(txtDateTO.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的落单日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}
		
			//生成查询参数
			string sqlMyQuery="?sDateFM=" + txtDateFM.Text + "&sDateTO=" + txtDateTO.Text.Trim() 
				+ "&sFCPO=" + UrlPara(Textbox19.Text);
			sqlMyQuery =sqlMyQuery 
				+ "&sCustomerCode=" + UrlPara(txtCustomerCode.Text.Trim()) 
				+ "&sPartNo=" + UrlPara(Textbox20.Text.Trim())
				+ "&nZT="+RadioButtonList1.SelectedIndex.ToString();
			string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('rptForecastSOInfo.aspx" + sqlMyQuery
				+ "', 'report') </script>";
			Response.Write(script);
		}

		/// <summary>
		/// Uses the same inputs as ImageButton5 but opens rptsmXSDDJEBB and skips the integer
		/// checks. The page number and line count are URL-encoded instead, so the report receives
		/// whatever text was typed.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
	       	//验证日期参数
			try
			{
				DateTime.Parse(TextBox10.Text).ToString("d");
				DateTime.Parse(TextBox9.Text).ToString("d");
			}
			catch
			{
				string errorMsg="<script language= javascript>alert('请输入有效的落单日期段!');</script>"; 
				Response.Write(errorMsg);
				return;
			}


			//弹出报表
			string sMyPara="?sDateFM="  + TextBox10.Text + "&sDateTO=" + TextBox9.Text.Trim() + "&sCustomerCode=" + UrlPara(TextBox11.Text) + "&sSaleOrderCode=" + UrlPara(TextBox12.Text)
				+ "&nPageNo=" + UrlPara(txtPageNo.Text)+ "&nLineNumber=" + UrlPara(txtLines.Text) ;
			string script="<script language='JavaScript'>";
			script=script + "\twindow.open ('rptsmXSDDJEBB.aspx" + sMyPara
				+ "', 'report') </script>";
			Response.Write(script);
		}
	}
}
