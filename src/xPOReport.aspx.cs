/*
 * Runs a purchase-order report page: each button handler reads the shared filter controls, checks
 * them, and then either opens a report page in a new browser window or runs a SQL query and sends
 * the rows to ExportExcel. Most filters apply only when their check box is ticked; an unticked
 * filter goes out as an empty URL value or adds nothing to the WHERE clause. Handlers that open
 * windows write a script block into the response, with each value URL-encoded by UrlText and the
 * whole URL escaped by JsText. Export handlers build SQL text with quote-doubled literals through
 * SqlText, run it through PublicAccess, and export only when rows come back. Page_Load sets
 * defaults and binds the lists only on the first request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using Web2004;
using Microsoft.VisualBasic;

namespace Web2004
{
	public class xPOReport : PageBase
	{
		/// <summary>
		/// Designer-declared controls bound by ID to the markup, several of them shared between
		/// reports: TextBox1/TextBox2 are the date range for ImageButton1 and ImageButton9,
		/// TextBox4/TextBox3 for ImageButton2 and ImageButton8, and TextBox11/TextBox9 for
		/// ImageButton6 and ImageButton7.
		/// </summary>
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox TextBox4;

		protected System.Web.UI.WebControls.Label Label5;

		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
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
		/// <summary>
		/// txtPageNo and txtLines are checked by several handlers, and each check only tests that
		/// the text parses as an int.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.ImageButton ImageButton6;
		protected System.Web.UI.WebControls.ImageButton ImageButton7;
		protected System.Web.UI.WebControls.ImageButton ImageButton8;
		protected System.Web.UI.WebControls.ImageButton ImageButton9;
		protected System.Web.UI.WebControls.ImageButton ImageButton10;
		protected System.Web.UI.WebControls.ImageButton ImageButton12;
		protected System.Web.UI.WebControls.Label Label20;
		/// <summary>
		/// Each of these check boxes decides whether the matching text box or dropdown value is
		/// used; when it is unchecked, the handlers substitute an empty string.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckbVendorCode;
		protected System.Web.UI.WebControls.CheckBox ckbBuyer;
		protected System.Web.UI.WebControls.CheckBox ckbMaterialCode;
		protected System.Web.UI.WebControls.TextBox txtVendorCode;
		protected System.Web.UI.WebControls.TextBox txtMaterialCode;
		protected System.Web.UI.WebControls.DropDownList ddlBuyerCode;
		protected System.Web.UI.WebControls.TextBox txtPoNO;
		protected System.Web.UI.WebControls.CheckBox chkPoNO;
		protected System.Web.UI.WebControls.TextBox txtSCSL;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox txtCPBH;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Button btnCX;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox TextBox8;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.Label Label24;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.TextBox TextBox7;
		protected System.Web.UI.WebControls.ImageButton ImageButton13;
		protected System.Web.UI.WebControls.TextBox TextBox13;
		protected System.Web.UI.WebControls.Label Label25;
		protected System.Web.UI.WebControls.TextBox TextBox14;
		protected System.Web.UI.WebControls.Label Label26;
		protected System.Web.UI.WebControls.Label Label27;
		protected System.Web.UI.WebControls.Label Label28;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.WebControls.Label Label29;
		protected System.Web.UI.WebControls.TextBox TextBox15;
		/// <summary>
		/// The dropdown's Value, not its Text, is parsed as an int in ImageButton6_Click when
		/// ckbFGS is checked.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList nFGSID;
		protected System.Web.UI.WebControls.CheckBox ckbFGS;
    protected System.Web.UI.WebControls.Label Label7;
    protected System.Web.UI.WebControls.TextBox TextBox5;
    protected System.Web.UI.WebControls.Label Label8;
    protected System.Web.UI.WebControls.TextBox TextBox6;
    protected System.Web.UI.WebControls.TextBox TextBox2;
		/// <summary>
		/// The first-request branch is the only place defaults are set, so the year and month a
		/// user types are not overwritten on later postbacks.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				LanguageChange myLC = new LanguageChange();

				// The two LanguageChange calls run in this order on the page itself before any
				// defaults are set.
				myLC.WriteControlText(this);
				myLC.ReadControlText(this);

				// Month is written without padding, so March shows as 3; ImageButton12_Click later
				// requires the year to be 1980–2200 and the month 1–12.
				this.TextBox10.Text = System.DateTime.Today.Year.ToString();
				this.TextBox12.Text = System.DateTime.Today.Month.ToString();

				// Both lists are bound only on the first request; the handlers read their selected
				// items on postbacks.
				myBindFGS(this.nFGSID);
                
				myBindDdlBuyers();
			}
		}

		/// <summary>
		/// 绑定采购员列表
		/// </summary>
		private void myBindDdlBuyers() 
		{
			// The handlers read ddlBuyerCode.SelectedItem.Text and compare it with the sCGY
			// column, so the item text is what filters, not the item value.
			MainProc myProc = new MainProc();
			myProc.myBindDropDownList(this.ddlBuyerCode, "puCGD", "sCGY");
		}

		/// <summary>
		/// SQL 字符串中的单引号转义
		/// </summary>
		private static string SqlText(string sValue)
		{
			// Doubles every single quote so the value can sit inside a '...' SQL literal, for
			// example a'b becomes a''b; null becomes an empty string.
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		/// <summary>
		/// 脚本字符串中的特殊字符转义
		/// </summary>
		private static string JsText(string sValue)
		{
			// Null gives an empty string, so callers can concatenate the result without a check.
			if(sValue == null)
			{
				return "";
			}
			// Backslash is replaced first; if it came later, the backslashes added for quotes and
			// newlines would be doubled again. Example: It's <b> becomes It\'s \x3Cb\x3E, which
			// stays inside a quoted script string and cannot close the script tag.
			return sValue.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("<", "\\x3C").Replace(">", "\\x3E").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		/// <summary>
		/// URL 参数值编码
		/// </summary>
		private string UrlText(string sValue)
		{
			// Encodes one query-string value with Server.UrlEncode, so A&B becomes A%26B and
			// cannot start a new parameter; null gives an empty string.
			return sValue == null ? "" : this.Server.UrlEncode(sValue);
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs first so the Load handler and the button handlers are attached
		/// before base initialisation and the later page events; CALDETEC_PageInit then runs after
		/// the base Init.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			//
			// Begin Render Report Setting
			//
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ImageButton6.Click += new ImageClickEventHandler(ImageButton6_Click);
			this.ImageButton7.Click += new ImageClickEventHandler(ImageButton7_Click);
			this.ImageButton2.Click += new ImageClickEventHandler(ImageButton2_Click);
			this.ImageButton8.Click += new ImageClickEventHandler(ImageButton8_Click);
			this.ImageButton1.Click += new ImageClickEventHandler(ImageButton1_Click);
			this.ImageButton9.Click += new ImageClickEventHandler(ImageButton9_Click);
			this.ImageButton10.Click += new ImageClickEventHandler(ImageButton10_Click);
			this.ImageButton12.Click += new ImageClickEventHandler(ImageButton12_Click);
			this.btnCX.Click += new System.EventHandler(this.btnCX_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.TextBox15.TextChanged += new System.EventHandler(this.TextBox15_TextChanged);
			this.ImageButton13.Click += new ImageClickEventHandler(this.ImageButton13_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Opens rptPODelayDetail.aspx in the window named report, after checking page number, line
		/// count and the TextBox1/TextBox2 date range, in that order. The first failure writes an
		/// alert and stops.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sVendorCode="";
			if(this.ckbVendorCode.Checked)
			{
				sVendorCode = this.txtVendorCode.Text;
			}

			string sBuyerCode="";
			if(this.ckbBuyer.Checked)
			{
				// Uses the visible item text; with ckbBuyer checked, SelectedItem must be
				// non-null, which needs at least one bound item.
				sBuyerCode = this.ddlBuyerCode.SelectedItem.Text;
			}

			string sMaterialCode="";
			if(this.ckbMaterialCode.Checked)
			{
				sMaterialCode = this.txtMaterialCode.Text;
			}

			string sFilter;
			// Each filter is always present in the URL, empty when unticked, so the report page
			// receives every parameter name.
			sFilter = "&sVendorCode=" + UrlText(sVendorCode) + "&sBuyerCode=" + UrlText(sBuyerCode) + "&sMaterialCode=" + UrlText(sMaterialCode);

			// The parsed value is discarded; the raw text is what goes into the URL, so 007 is
			// sent as 007.
			try
			{
				int.Parse(this.txtPageNo.Text);
			}
			catch
			{
				string sPageNO;
				sPageNO = "<script language= javascript>alert('Invalid PageNO：" + JsText(this.txtPageNo.Text) + "');</script>";
				this.Response.Write(sPageNO);			
				
				return;
			}

			try
			{
				int.Parse(this.txtLines.Text);
			}
			catch
			{
				string sLines;
				sLines = "<script language= javascript>alert('Invalid Lines：" + JsText(this.txtLines.Text) + "');</script>";
				this.Response.Write(sLines);			

				return;
			}

			// ToString("d") is evaluated only to force both parses; any unparseable date falls
			// into the catch.
			try
			{
				System.DateTime.Parse(this.TextBox1.Text).ToString("d");
				System.DateTime.Parse(this.TextBox2.Text).ToString("d");					
			}
			catch
			{
				string sLines;
				sLines = "<script language= javascript>alert('请输入有效的交货日期段!');</script>";
				this.Response.Write(sLines);			

				return;
			}
			
			string sURL;
			// Only the end date is trimmed; the start date is sent exactly as typed.
			sURL = "?sDateFM=" + UrlText(this.TextBox1.Text) + "&sDateTO=" + UrlText(this.TextBox2.Text.Trim()) ;
			
			sURL = sURL + "&nPageNo=" + UrlText(this.txtPageNo.Text) + "&nLineNumber=" + UrlText(this.txtLines.Text);
			sURL = sURL + sFilter;

			string sScript;
			sScript = "<script language='JavaScript'>";
			// JsText is applied to the already URL-encoded query so it can be embedded in the
			// single-quoted window.open argument; reusing the name report makes the browser load
			// into the same window on repeat clicks.
			sScript = sScript + "	window.open ('rptPODelayDetail.aspx" + 
				JsText(sURL) + "', 'report') </script>";

			this.Response.Write(sScript);
		}

		/// <summary>
		/// 未采购的采购订单明细表
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sVendorCode="";
			if(this.ckbVendorCode.Checked)
			{
				sVendorCode = this.txtVendorCode.Text;
			}

			string sBuyerCode="";
			if(this.ckbBuyer.Checked)
			{
				sBuyerCode = this.ddlBuyerCode.SelectedItem.Text;
			}

			string sMaterialCode="";
			if(this.ckbMaterialCode.Checked)
			{
				sMaterialCode = this.txtMaterialCode.Text;
			}

			string sFilter;
			sFilter = "&sVendorCode=" + UrlText(sVendorCode) + "&sBuyerCode=" + UrlText(sBuyerCode) + "&sMaterialCode=" + UrlText(sMaterialCode);

			try
			{
				int.Parse(this.txtPageNo.Text);
			}
			catch
			{
				string sPageNO;
				sPageNO = "<script language= javascript>alert('Invalid PageNO：" + JsText(this.txtPageNo.Text) + "');</script>";
				this.Response.Write(sPageNO);			
				
				return;
			}

			try
			{
				int.Parse(this.txtLines.Text);
			}
			catch
			{
				string sLines;
				sLines = "<script language= javascript>alert('Invalid Lines：" + JsText(this.txtLines.Text) + "');</script>";
				this.Response.Write(sLines);			

				return;
			}

			// The TextBox4/TextBox3 range is checked here, but the URL is built from the raw text,
			// not from the parsed dates.
			try
			{
				System.DateTime.Parse(this.TextBox4.Text).ToString("d");
				System.DateTime.Parse(this.TextBox3.Text).ToString("d");					
			}
			catch
			{
				string sLines;
				sLines = "<script language= javascript>alert('请输入有效的采购日期段!');</script>";
				this.Response.Write(sLines);			

				return;
			}
			
			// The PO number filter is read only here and in ImageButton8_Click, and only when
			// chkPoNO is ticked.
			string sPoNO="";
			if(this.chkPoNO.Checked)
			{
				sPoNO = this.txtPoNO.Text;
			}

			string sURL;
			sURL = "?sDateFM=" + UrlText(this.TextBox4.Text) + "&sDateTO=" + UrlText(this.TextBox3.Text.Trim()) ;
			
			sURL = sURL + "&nPageNo=" + UrlText(this.txtPageNo.Text) + "&nLineNumber=" + UrlText(this.txtLines.Text);
			// sPoNO is appended after the shared filters, so this report gets one more parameter
			// than ImageButton1's.
			sURL = sURL + sFilter + "&sPoNO=" + UrlText(sPoNO);

			string sScript;
			sScript = "<script language='JavaScript'>";
			sScript = sScript + "	window.open ('rptPONotInputDetail.aspx" + JsText(sURL) + "', 'report') </script>";

			this.Response.Write(sScript);
		}

		/// <summary>
		/// Opens rptpuCGDRKJEBB.aspx for the TextBox11/TextBox9 date range, with only the vendor
		/// filter and the nFGSID value in the URL.
		/// </summary>
		private void ImageButton6_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sVendorCode="";
			if(this.ckbVendorCode.Checked)
			{
				sVendorCode = this.txtVendorCode.Text;
			}

			string sFilter;
			sFilter = "&sVendorCode=" + UrlText(sVendorCode);

			try
			{
				int.Parse(this.txtPageNo.Text);
			}
			catch
			{
				string sPageNO;
				sPageNO = "<script language= javascript>alert('Invalid PageNO：" + JsText(this.txtPageNo.Text) + "');</script>";
				this.Response.Write(sPageNO);			
				
				return;
			}

			try
			{
				int.Parse(this.txtLines.Text);
			}
			catch
			{
				string sLines;
				sLines = "<script language= javascript>alert('Invalid Lines：" + JsText(this.txtLines.Text) + "');</script>";
				this.Response.Write(sLines);			

				return;
			}

			try
			{
				System.DateTime.Parse(this.TextBox11.Text).ToString("d");
				System.DateTime.Parse(this.TextBox9.Text).ToString("d");					
			}
			catch
			{
				string sLines;
				sLines = "<script language= javascript>alert('请输入有效的交货日期段!');</script>";
				this.Response.Write(sLines);			

				return;
			}

			// The local int has the same name as the nFGSID dropdown field, so the control is
			// reached through this.nFGSID; it stays 0 when ckbFGS is unchecked.
			int nFGSID=0;
			if(this.ckbFGS.Checked)
			{
				// int.Parse throws here if the selected Value is not numeric; this call is outside
				// the try blocks above.
				nFGSID=int.Parse(this.nFGSID.SelectedItem.Value);
			}
	
			string sURL;
			sURL = "?sDateFM=" + UrlText(this.TextBox11.Text) + "&sDateTO=" + UrlText(this.TextBox9.Text.Trim()) ;
			// nFGSID is an int, so it is appended without UrlText; example: an item with Value 3
			// gives &nFGSID=3.
			sURL = sURL + "&nFGSID=" + nFGSID.ToString();
			sURL = sURL+ sFilter;

			string sScript;
			sScript = "<script language='JavaScript'>";
			sScript = sScript + "	window.open ('rptpuCGDRKJEBB.aspx" + JsText(sURL) + "', 'report') </script>";

			this.Response.Write(sScript);
		}


		/// <summary>
		/// 导出PO明细列表
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageButton7_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Requires Session["nLeaderID"] to be set, because ToString on a missing entry throws
			// before any filter is read.
			string sLeaderID = Session["nLeaderID"].ToString();

			string sVendorCode="";
			if(this.ckbVendorCode.Checked)
			{
				sVendorCode = this.txtVendorCode.Text;
			}

			string sBuyerCode="";
			if(this.ckbBuyer.Checked)
			{
				sBuyerCode = this.ddlBuyerCode.SelectedItem.Text;
			}

			string sMaterialCode="";
			if(this.ckbMaterialCode.Checked)
			{
				sMaterialCode = this.txtMaterialCode.Text;
			}

			// Checks only that the TextBox11/TextBox9 range parses; the raw text is then placed in
			// the SQL.
			try
			{
				System.DateTime.Parse(this.TextBox11.Text).ToString("d");
				System.DateTime.Parse(this.TextBox9.Text).ToString("d");					
			}
			catch
			{
				string sLines;
				sLines = "<script language= javascript>alert('请输入有效的交货日期段!');</script>";
				this.Response.Write(sLines);			

				return;
			}

			string sCode;
			// Selects receipt rows with dtSLRQ between the two dates, both ends inclusive, and
			// AMOUNT computed as dlCGDJ*nSLSL; for example, price 2.5 with quantity 40 gives 100.
			sCode = " SELECT nYCLSLID TRANFLMID,  RTRIM(sGYSJC)+'('+RTRIM(sGYSBH)+')' AS VENDOR , sCGDH PO_NO,dtSLRQ TRAN_DATE,sYCLBH PART_NO ,dtJHRQ requestdate,sYLJC PARTNAME,nCGSL PURCHASEQTY,nSLSL TRAN_QTY,sCGDW STOCK_UNIT, sSKBZ CURRENCY ,dlCGDJ  PURCHASEPRICE , (dlCGDJ*nSLSL) AS AMOUNT ,sCGY BUYER,sHCBH  WH_TO  from v_stCGDSL01  WHERE   dtSLRQ >= '" + SqlText(this.TextBox11.Text) + "'";
			sCode = sCode + " and dtSLRQ  <= '" + SqlText(this.TextBox9.Text) + "'  and nFGSID =" + sLeaderID.ToString();

			if(sVendorCode.Trim().Length >0 )
			{
				sCode = sCode + " and sGYSBH='" + SqlText(sVendorCode) + "'";
			}

			if(sBuyerCode.Trim().Length >0 )
			{
				// The buyer is matched through a subquery on puCGD01, because the rows here are
				// filtered by sCGDH rather than by a buyer column.
				sCode = sCode + " and sCGDH in (select sCGDH from puCGD01 where sCGY='" + SqlText(sBuyerCode) + "')";
			}

			if(sMaterialCode.Trim().Length >0 )
			{
				// Prefix match against two columns; for example, AB matches any sYCLBH or sYLJC
				// that starts with AB.
				sCode = sCode + " and ( sYCLBH like '" + SqlText(sMaterialCode) + "%' or sYLJC like '" + SqlText(sMaterialCode) + "%' )";
			}

			sCode = sCode + " order by nYCLSLID ";

			PublicAccess drMode = new PublicAccess();
			System.Data.DataTable dt = drMode.PublicSearchDataTable(sCode);
			// With no rows, nothing is exported and the postback renders the page as usual, with
			// no message.
			if(dt.Rows.Count > 0)
			{	
				// The file name is a prefix plus year, month and day with no padding, so a
				// single-digit month or day shortens the name.
				ExportExcel.exportToExcel(this.Response,Server ,dt ,"PO" + System.DateTime.Today.Year.ToString()+ System.DateTime.Today.Month.ToString() + System.DateTime.Today.Day.ToString() );
			}
		}

		/// <summary>
		/// po采购未交表
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageButton8_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sVendorCode="";
			if(this.ckbVendorCode.Checked)
			{
				sVendorCode = this.txtVendorCode.Text;
			}

			string sBuyerCode="";
			if(this.ckbBuyer.Checked)
			{
				sBuyerCode = this.ddlBuyerCode.SelectedItem.Text;
			}

			string sMaterialCode="";
			if(this.ckbMaterialCode.Checked)
			{
				sMaterialCode = this.txtMaterialCode.Text;
			}

			try
			{
				System.DateTime.Parse(this.TextBox4.Text).ToString("d");
				System.DateTime.Parse(this.TextBox3.Text).ToString("d");					
			}
			catch
			{
				string sLines;
				sLines = "<script language= javascript>alert('请输入有效的采购日期段!');</script>";
				this.Response.Write(sLines);			

				return;
			}

			string sCode;
			// Keeps only rows whose nCGDZT is 1 or 18 and whose nCGSL exceeds nSHSL. NOTRECEIVEQTY
			// is the difference, and AMOUNT is that difference times dlCGDJ: 100 ordered and 40
			// received at 2.5 gives 60 and 150.
			sCode = "SELECT nCGDID PurchaseDetailID,sCGDH PurchaseCode,RTRIM(sGYSJC)+'('+RTRIM(sGYSBH)+')' AS VENDOR ,dtJHRQ RequestDate ,sYCLBH MaterialCode  ,  sYLJC MaterialName,nCGSL PurchaseQty,(nCGSL- nSHSL) AS NOTRECEIVEQTY ,sCGDW STOREUNIT ,sSKBZ CURRENCY ,dlCGDJ PURCHASEPRICE,   (nCGSL- nSHSL)*dlCGDJ AS AMOUNT ,sCGY BUYER,sCGDBZ Remark  FROM v_puCGD01   WHERE (  nCGDZT =1 or nCGDZT = 18 )  AND nCGSL > nSHSL    ";

			sCode = sCode + " and dtJHRQ >= '" + SqlText(this.TextBox4.Text) + "'";
			sCode = sCode + " and dtJHRQ <= '" + SqlText(this.TextBox3.Text) + "'";

			if(sVendorCode.Trim().Length >0 )
			{
				sCode = sCode + " and sGYSBH='" + SqlText(sVendorCode) + "'";
			}

			if(sBuyerCode.Trim().Length >0 )
			{
				sCode = sCode + " and sCGY='" + SqlText(sBuyerCode) + "'";
			}

			// Unlike the vendor and buyer filters, this one also skips a ticked but blank PO
			// number, and it matches sCGDH exactly.
			if(this.chkPoNO.Checked && this.txtPoNO.Text.Trim().Length > 0)
			{
				sCode = sCode + " and sCGDH='" + SqlText(this.txtPoNO.Text) + "'";
			}
			
			if(sMaterialCode.Trim().Length >0 )
			{
				sCode = sCode + " and ( sYCLBH like '" + SqlText(sMaterialCode) + "%' or  sYLJC like '" + SqlText(sMaterialCode) + "%' ) ";
			}

			sCode = sCode + " order by nCGDID ";

			PublicAccess drMode = new PublicAccess();
			System.Data.DataTable dt = drMode.PublicSearchDataTable(sCode);
			if(dt.Rows.Count > 0)
			{	
				ExportExcel.exportToExcel(this.Response,Server ,dt ,"POOWE" + System.DateTime.Today.Year.ToString()+ System.DateTime.Today.Month.ToString() + System.DateTime.Today.Day.ToString() );
			}
		}

		/// <summary>
		/// 导出PO明细列表（延迟入库）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ImageButton9_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Same query as ImageButton7_Click, over the TextBox1/TextBox2 range, with
			// Session["nLeaderID"] required in the same way.
			string sLeaderID = Session["nLeaderID"].ToString();

			string sVendorCode="";
			if(this.ckbVendorCode.Checked)
			{
				sVendorCode = this.txtVendorCode.Text;
			}

			string sBuyerCode="";
			if(this.ckbBuyer.Checked)
			{
				sBuyerCode = this.ddlBuyerCode.SelectedItem.Text;
			}

			string sMaterialCode="";
			if(this.ckbMaterialCode.Checked)
			{
				sMaterialCode = this.txtMaterialCode.Text;
			}

			string sFilter;
			sFilter = "&sVendorCode=" + sVendorCode + "&sBuyerCode=" + sBuyerCode + "&sMaterialCode=" + sMaterialCode;

			try
			{
				System.DateTime.Parse(this.TextBox1.Text).ToString("d");
				System.DateTime.Parse(this.TextBox2.Text).ToString("d");					
			}
			catch
			{
				string sLines;
				sLines = "<script language= javascript>alert('请输入有效的交货日期段!');</script>";
				this.Response.Write(sLines);			

				return;
			}


			string sCode;
			sCode = " SELECT nYCLSLID TRANFLMID,  RTRIM(sGYSJC)+'('+RTRIM(sGYSBH)+')' AS VENDOR , sCGDH PO_NO,dtSLRQ TRAN_DATE,sYCLBH PART_NO ,dtJHRQ requestdate,sYLJC PARTNAME,nCGSL PURCHASEQTY,nSLSL TRAN_QTY,sCGDW STOCK_UNIT, sSKBZ CURRENCY ,dlCGDJ  PURCHASEPRICE , (dlCGDJ*nSLSL) AS AMOUNT ,sCGY BUYER,sHCBH  WH_TO  from v_stCGDSL01  WHERE   dtSLRQ >= '" + SqlText(this.TextBox1.Text) + "'";
			// The extra dtSLRQ > dtJHRQ condition keeps only receipts dated after the dtJHRQ date
			// on the same row.
			sCode = sCode + " and dtSLRQ  <= '" + SqlText(this.TextBox2.Text) + "' and dtSLRQ > dtJHRQ  and nFGSID =" + sLeaderID.ToString();

			if(sVendorCode.Trim().Length >0 )
			{
				sCode = sCode + " and sGYSBH='" + SqlText(sVendorCode) + "'";
			}

			if(sBuyerCode.Trim().Length >0 )
			{
				sCode = sCode + " and sCGDH in (select sCGDH from puCGD01 where sCGY='" + SqlText(sBuyerCode) + "')";
			}

			if(sMaterialCode.Trim().Length >0 )
			{
				sCode = sCode + " and ( sYCLBH like '" + SqlText(sMaterialCode) + "%' or sYLJC like '" + SqlText(sMaterialCode) + "%' )";
			}

			sCode = sCode + " order by nYCLSLID ";

			PublicAccess drMode = new PublicAccess();
			System.Data.DataTable dt = drMode.PublicSearchDataTable(sCode);
			if(dt.Rows.Count > 0)
			{	
				ExportExcel.exportToExcel(this.Response,Server ,dt ,"PODelay" + System.DateTime.Today.Year.ToString()+ System.DateTime.Today.Month.ToString() + System.DateTime.Today.Day.ToString() );
			}
		}

		
		private void ImageButton12_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The year must parse and fall within 1980–2200, and the month within 1–12; each
			// failure writes its own alert and returns before the query runs.
			try
			{
				Int32.Parse(this.TextBox10.Text);
				// A value that parses but is out of range takes this branch, while a non-numeric
				// value takes the catch; both show the same alert.
				if(Int32.Parse(this.TextBox10.Text) < 1980 || Int32.Parse(this.TextBox10.Text) > 2200)
				{
					string sScript;				
					sScript = "<script language= javascript>alert('请输入有效的统计年份!');</script>";
					this.Response.Write(sScript);

					return;
				}
			}
			catch
			{
				string sScript;				
				sScript = "<script language= javascript>alert('请输入有效的统计年份!');</script>";
				this.Response.Write(sScript);

				return;
			}

			try
			{
				Int32.Parse(this.TextBox12.Text);
				if(Int32.Parse(this.TextBox12.Text) < 1 || Int32.Parse(this.TextBox12.Text) > 12)
				{
					string sScript;				
					sScript = "<script language= javascript>alert('请输入有效的统计月份!');</script>";
					this.Response.Write(sScript);

					return;
				}
			}
			catch
			{
				string sScript;				
				sScript = "<script language= javascript>alert('请输入有效的统计月份!');</script>";
				this.Response.Write(sScript);

				return;
			}

			string sCode;
			// The raw text of both boxes is passed as quoted arguments to the stored procedure; it
			// has already passed the range checks above.
			sCode = "EXEC SPTR_POINPUTMONTHAMOUNT '" + this.TextBox10.Text + "'" + ",'" + this.TextBox12.Text + "'";

			PublicAccess drMode = new PublicAccess();
			System.Data.DataTable dt = drMode.PublicSearchDataTable(sCode);
			if(dt.Rows.Count > 0)
			{	
				ExportExcel.exportToExcel(this.Response,Server ,dt ,"POMONTHAMOUNT" + System.DateTime.Today.Year.ToString()+ System.DateTime.Today.Month.ToString() + System.DateTime.Today.Day.ToString() );
			}
		}

		private void ImageButton4_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sVendorCode="";
			sVendorCode = this.txtVendorCode.Text;

			string sMaterialCode="";
			sMaterialCode = this.txtMaterialCode.Text;

			string sFilter;
			sFilter = "?sVendorCode=" + UrlText(sVendorCode) + "&sMaterialCode=" + UrlText(sMaterialCode);

			string sURL;
			sURL = sFilter ;
			sURL = sURL + "&nPageNo=" + UrlText(this.txtPageNo.Text) + "&nLineNumber=" + UrlText(this.txtLines.Text);

			string sScript;
			sScript = "<script language='JavaScript'>";
			sScript = sScript + "	window.open ('../Report/rptMaterialPriceAdj.aspx" + 
				JsText(sURL) + "', 'report') </script>";

			this.Response.Write(sScript);
		}

		/// <summary>
		/// Exports one quote row per material: the inner query keeps the highest nylbjid for each
		/// syclbh among rows whose vendor and material contain the typed text. Blank boxes give
		/// like '%%', which matches every non-null value.
		/// </summary>
		private void ImageButton10_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sVendor="";
			sVendor = this.TextBox6.Text;

			string sMaterial="";
			sMaterial = this.TextBox5.Text;

			string sCode;
			sCode = " " ;
			// The Chinese aliases become the column headers that ExportExcel receives.
			sCode = " select sGYSBH as 供应商编号 , sGYSJC 供应商简称, sYCLBH 材料编号, sYLJC 材料简称, dlBJDJ 单价, sSKBZ 币种,  nZDCGL 最低订量,sCGDW 采购单位, dtBJRQ 报价日期,sSFHB 最否环保,sZZCS 厂商 from v_puYLBJ  where nylbjid in ( select max(nylbjid) from puylbj   where sgysbh like '%"+ SqlText(sVendor) +"%' and syclbh like '%"+SqlText(sMaterial)+"%'  group by syclbh  )"; 

			PublicAccess drMode = new PublicAccess();
			System.Data.DataTable dt = drMode.PublicSearchDataTable(sCode);
			if(dt.Rows.Count > 0)
			{	
				ExportExcel.exportToExcel(this.Response,Server ,dt ,"MaterialPrice" + System.DateTime.Today.Year.ToString()+ System.DateTime.Today.Month.ToString() + System.DateTime.Today.Day.ToString() );
			}
		}

		/// <summary>
		/// Only checks that the quantity parses as an int, so zero and negative values pass; the
		/// product text is passed on unchecked.
		/// </summary>
		private void btnCX_Click(object sender, System.EventArgs e)
		{
			int nSCSL = 0;
			try
			{
				nSCSL = int.Parse(this.txtSCSL.Text);
			}
			catch
			{
				string sQty;
				sQty = "<script language= javascript>alert('Invalid Qty：" + JsText(this.txtSCSL.Text) + "');</script>";
				this.Response.Write(sQty);

				return;
			}

			MainProc myProc = new MainProc();
			// Hands the page, the raw txtCPBH text and the parsed quantity to MainProc; what it
			// writes to the page is decided there.
			myProc.OpenCPYLXXData(this, this.txtCPBH.Text, nSCSL);
		}

		/// <summary>
		/// Passes TextBox8 and TextBox7 to MainProc as typed, with no checks on this side.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			MainProc myProc = new MainProc();
			myProc.OpenWLXQZBData(this, this.TextBox8.Text, this.TextBox7.Text);
		}

		/// <summary>
		/// Opens rptPurchaseOrderRevised.aspx after checking page number, line count and page
		/// number ≥ 1, then a non-empty vendor code, and then the date range only when TextBox15 is
		/// blank.
		/// </summary>
		private void ImageButton13_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			int nPageNo=0;
			try
			{
				 nPageNo=int.Parse(this.txtPageNo.Text);
			}
			catch
			{
				string sPageNO;
				sPageNO = "<script language= javascript>alert('Invalid PageNO：" + JsText(this.txtPageNo.Text) + "');</script>";
				this.Response.Write(sPageNO);			
				
				return;
			}

			int sLines = 0;
			try
			{
				 sLines=int.Parse(this.txtLines.Text);
			}
			catch
			{
				string sPageNO;
				sPageNO = "<script language= javascript>alert('Invalid Lines：" + JsText(this.txtLines.Text) + "');</script>";
				this.Response.Write(sPageNO);			
				
				return;
			}

			// Parsing alone accepts 0 and negative numbers, so this separate check rejects any
			// page number below 1.
			if(nPageNo < 1)
			{
				string sPageNO;
				sPageNO = "<script language= javascript>alert('Invalid PageNO：" + JsText(this.txtPageNo.Text) + "');</script>";
				this.Response.Write(sPageNO);
			
				return;
			}

			string sVendorCode=this.txtVendorCode.Text;
			// Only an empty string is rejected; spaces count as text here because the value is not
			// trimmed.
			if(this.txtVendorCode.Text.Length == 0)
			{
				string sScript333;
				sScript333 = "<script language= javascript>";
				sScript333 = sScript333 + "alert('请输入供应商编号');";
				sScript333 = sScript333 + "</script>";

				this.Response.Write(sScript333);			

				return;
			}

			//检查录单日期
			string sFM="";
			string sTM="";
			// When TextBox15 has text, the date range is skipped, and sFM and sTM go out as empty
			// sDateFM and sDateTO values.
			if(this.TextBox15.Text.Trim().Length==0)
			{
				try
				{
					// Unlike the other handlers, these keep the parsed dates, re-formatted as
					// short dates in the server's current culture, and send them instead of the
					// raw text.
					sFM = System.DateTime.Parse(this.TextBox14.Text).ToString("d");
					sTM = System.DateTime.Parse(this.TextBox13.Text).ToString("d");					
				}
				catch
				{
					string sLines333;
					sLines333 = "<script language= javascript>alert('请输入有效的落单日期段!');</script>";
					this.Response.Write(sLines333);	
			
					return;
				}
			}

			// SelectedIndex is -1 when no option is selected, so nType can be -1.
			int sType = this.RadioButtonList1.SelectedIndex;

			string sScript;
			sScript = "<script language='JavaScript'>";
			// nLeaderID comes straight from the session, so Session["nLeaderID"] must be set; the
			// whole query is URL-encoded per value and then escaped once for the script string.
			sScript = sScript + "	window.open ('../Report/rptPurchaseOrderRevised.aspx" +
				JsText("?sGFWLBH=" + UrlText(this.TextBox15.Text) + 
				"&sGYSBH=" + UrlText(sVendorCode) + 
				"&sDateFM=" + UrlText(sFM) + "&sDateTO=" + UrlText(sTM) + 
				"&nType=" + sType.ToString() +
				"&nPageNo=" + UrlText(this.txtPageNo.Text) + 
				"&nLines=" + UrlText(this.txtLines.Text) + 
				"&nLeaderID=" + UrlText(Session["nLeaderID"].ToString())) + "', 'report','') </script>";

			this.Response.Write(sScript);
		}

		private void TextBox15_TextChanged(object sender, System.EventArgs e)
		{
		
		}


	}
}
