/*
 * Builds one page of a printable purchase-order report for one vendor from request parameters.
 * Page_Load reads the page number, lines per page, date range, vendor code, an optional material
 * code and a date-filter type. It then runs three queries against v_puCGD03_forReport: a header
 * query whose first row fills the vendor and buyer labels, a detail query whose rows for the
 * requested page are appended as HTML to shared column labels, and a count query that gives the
 * page total. When a material code is given, each query is rebuilt to filter by vendor and
 * material alone, with no date range. For each detail row, v_puCGD01_forReport is also looked up
 * by nCGDID to add a second line of quantity, price and date.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace FenraNor.Report
{
	/// <summary>
	/// rptPurchaseOrderRevised 的摘要说明。
	/// </summary>
	public class rptPurchaseOrderRevised : System.Web.UI.Page
	{
		/// <summary>
		/// Each field is bound to the server control with the same ID in the page markup; the
		/// fields Page_Load writes to all carry the lbl prefix.
		/// </summary>
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.Label Label24;
		protected System.Web.UI.WebControls.Label lblPurchaseCode;
		protected System.Web.UI.WebControls.Label lblPrintDate;
		protected System.Web.UI.WebControls.Label lblArea;
		protected System.Web.UI.WebControls.Label lblDelivery;
		protected System.Web.UI.WebControls.Label lblBuyer;
		protected System.Web.UI.WebControls.Label lblChecker;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label Label25;
		protected System.Web.UI.WebControls.Label Label26;
		protected System.Web.UI.WebControls.Label Label27;
		protected System.Web.UI.WebControls.Label Label28;
		protected System.Web.UI.WebControls.Label Label30;
		protected System.Web.UI.WebControls.Label lblPart;
		protected System.Web.UI.WebControls.Label lblBrand;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label Label34;
		protected System.Web.UI.WebControls.Label lblPages;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label lblContactor;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblFax;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label lblTel;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label lblAddr;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblVendorName;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblPaymentType;
		protected System.Web.UI.WebControls.Label lblNO;
		protected System.Web.UI.WebControls.Label lblUnit;
		protected System.Web.UI.WebControls.Label lblQty;
		protected System.Web.UI.WebControls.Label lblPrice;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblContinue;
		protected System.Web.UI.WebControls.Label Label29;
		protected System.Web.UI.WebControls.Label lblAmount;
		protected System.Web.UI.WebControls.Label Label1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Without sGYSBH the page renders only its markup. nPageNo, sDateFM, sDateTO, sGFWLBH
			// and nType must also be present, because only nLines has a fallback.
			if(Request.Params["sGYSBH"]==null)
				return;
			
			#region 提取参数
			// nPageNo is 1-based, so page 1 starts at detail row 0.
			int nPageNo				= int.Parse(Request.Params["nPageNo"].ToString());			// 记录起始页码(%1)
			int nLinesPerPage				= 20;			// 记录每页行数(%0)
			// A missing nLines throws on ToString and a non-numeric one throws in int.Parse; both
			// cases land in the catch and use 20.
			try
			{
				nLinesPerPage = int.Parse(Request.Params["nLines"].ToString());	
			}
			catch
			{
				nLinesPerPage	=20;
			}
			// Single quotes are doubled because these values are spliced into SQL string literals
			// below.
			string sDateFM			= Request.Params["sDateFM"].ToString().Replace("'","''");						// sDateFM: 起始日期
			string sDateTO			= Request.Params["sDateTO"].ToString().Replace("'","''");						// sDateTO: 截止日期
			string	sVendorCode		= Request.Params["sGYSBH"].ToString().Replace("'","''");
			string	sMaterialCode	= Request.Params["sGFWLBH"].ToString();
			// The material code is shown HTML-encoded before its quotes are doubled, so the label
			// shows the value exactly as it was sent.
			lblPurchaseCode.Text=HttpUtility.HtmlEncode(sMaterialCode);
			sMaterialCode	= sMaterialCode.Replace("'","''");
			// Only 0, 1 and 2 add a date filter in the switches below; any other value leaves the
			// date range out.
			int nType				= int.Parse(Request.Params["nType"].ToString());			// 查询类型：0 营销日期，1 采购日期(采购单头表)，2 交货日期(采购单详细表)
			#endregion

			#region 供应商信息
			// The header query lists one row per order line, and only the first row's vendor,
			// buyer, checker and currency fields are read.
			string sql				= "select distinct sCGDH PurchaseCode ,sGYSBH VendorCode , sCGDBZ AS   PurchaseDES,  "
				+"VendorName=sGYSMC,  VendorFax=sGYSCZ,  AddressEn=sGYSDZ,sSHDZ,  PaymentType=sJSFSMC,  "
				+"VendorContact= sGYSLXR ,VendorTel= sGYSLXDH ,dtCGDRQ PurchaseDate,    "
				+ " sCGY Buyer  ,sSHRY Checker ,sSKBZ Currency,nCGDHH "
				+ " from v_puCGD03_forReport "
				+ " where sGYSBH = '"+sVendorCode+"'";
			
			// nType picks the date column: 0 uses dtXTSJ, 1 uses dtCGDRQ and 2 uses dtJHRQ. Both
			// bounds are inclusive.
			switch (nType)
			{
				case 0:						// 营销下单日期
					sql += " and dtXTSJ >='"+sDateFM+"' ";
					sql += " and dtXTSJ <='"+sDateTO+"' ";
					break;
				case 1:
					sql += " and dtCGDRQ >='"+sDateFM+"' ";
					sql += " and dtCGDRQ <='"+sDateTO+"' ";
					break;
				case 2:
					sql += " and dtJHRQ >='"+sDateFM+"' ";
					sql += " and dtJHRQ <='"+sDateTO+"' ";
					break;
			}
			sql+=" order by sCGDH , nCGDHH ";

	
			// A non-blank material code replaces the whole query, dropping both the date filter
			// and the ordering.
			if(sMaterialCode.Trim().Length>0)
				sql	= "select distinct sCGDH PurchaseCode ,sGYSBH VendorCode , sCGDBZ AS   PurchaseDES,  "
					+"VendorName=sGYSMC,  VendorFax=sGYSCZ,  AddressEn=sGYSDZ,sSHDZ,  PaymentType=sJSFSMC,  "
					+"VendorContact= sGYSLXR ,VendorTel= sGYSLXDH ,dtCGDRQ PurchaseDate,    "
					+ " sCGY Buyer  ,sSHRY Checker ,sSKBZ Currency,nCGDHH "
					+ " from v_puCGD03_forReport "
					+ " where sGYSBH = '"+sVendorCode +"' and sGFWLBH ='"+sMaterialCode+"' ";
			

			DataAccess.DB.PublicAccess public_access	= new DataAccess.DB.PublicAccess();
			DataTable dtHeader		= public_access.PublicSearchDataTable(sql);
			
			DataTable dtBody;
			int nFnNm;			// 记录起始行号
			int nTotal=0;
			String cBrand="";
			String cBrand1="";
			String cBrand2="";
			String cMaterialName="";
			String cMaterialName1="";
			String cMaterialName2="";
			String cMaterialName3="";
			String cBrand3="";
			String cDateRQ="";
			String cDateRQ1="";
			int nCGDID=0;
			int nPages=0;
			DataTable dtSub=null;
			// With no header rows, the vendor labels keep whatever the markup gives them.
			if(dtHeader.Rows.Count>0)
			{
				lblVendorName.Text=dtHeader.Rows[0]["VendorName"].ToString().Trim();
				lblContactor.Text=dtHeader.Rows[0]["VendorContact"].ToString().Trim();
				lblTel.Text=dtHeader.Rows[0]["VendorTel"].ToString().Trim();
				lblFax.Text=dtHeader.Rows[0]["VendorFax"].ToString().Trim();
				lblBuyer.Text=dtHeader.Rows[0]["Buyer"].ToString().Trim();
				lblChecker.Text=dtHeader.Rows[0]["Checker"].ToString().Trim();
				lblCurrency.Text=dtHeader.Rows[0]["Currency"].ToString().Trim();
				lblPrintDate.Text=DateTime.Today.ToString("d");
				lblAddr.Text=dtHeader.Rows[0]["AddressEn"].ToString().Trim();
				lblAddress.Text=dtHeader.Rows[0]["sSHDZ"].ToString().Trim();
				// An empty delivery address falls back to a fixed text.
				if(lblAddress.Text.Trim().Length==0)
					lblAddress.Text="示例市示例路1号示例公司";
				lblPaymentType.Text=dtHeader.Rows[0]["PaymentType"].ToString().Trim();
			}

			// This is the index of the page's first row; for example, 20 lines on page 3 gives 40.
			nFnNm			= nLinesPerPage * (nPageNo-1);
			#endregion
			#region 采购单公共信息
			// The detail query uses the same filters as the header query. Ordering by order code
			// and then line number keeps the page slices stable between requests.
			sql				= "select sYCLBH MaterialCode,sYLMC MaterialName,dtJHRQ RequestDate ,nCGSL PurchaseQty ,sCGDW StoreUnit , "
				+ "dlCGDJ PurchasePrice,dlCGJE PurchaseAmount, Brand = sZZCS , nCGDHH, "
				+" nCGDID,sBGSM,sCGDH from v_puCGD03_forReport "
				+ " where sGYSBH = '"+sVendorCode+"'";
			
			switch (nType)
			{
				case 0:						// 营销下单日期
					sql += " and dtXTSJ >='"+sDateFM+"' ";
					sql += " and dtXTSJ <='"+sDateTO+"' ";
					break;
				case 1:
					sql += " and dtCGDRQ >='"+sDateFM+"' ";
					sql += " and dtCGDRQ <='"+sDateTO+"' ";
					break;
				case 2:
					sql += " and dtJHRQ >='"+sDateFM+"' ";
					sql += " and dtJHRQ <='"+sDateTO+"' ";
					break;
			}
			sql+=" order by sCGDH , nCGDHH ";

			
			if(sMaterialCode.Trim().Length>0)
			{
				sql			= "select sYCLBH MaterialCode,sYLMC MaterialName,dtJHRQ RequestDate ,nCGSL PurchaseQty ,sCGDW StoreUnit , "
					+ "dlCGDJ PurchasePrice,dlCGJE PurchaseAmount, Brand = sZZCS , nCGDHH, "
					+" nCGDID,sBGSM,sCGDH from v_puCGD03_forReport "
					+ " where sGYSBH = '"+sVendorCode+"'"
					+ " and sGFWLBH ='"+sMaterialCode+"' ";			
				sql+= " order by sCGDH , nCGDHH ";
					
			}			
			dtBody			= public_access.PublicSearchDataTable(sql);

			// Every column label is built by appending, so they all start empty.
			lblNO.Text="";
			lblPart.Text="";
			lblBrand.Text="";
			lblUnit.Text="";
			lblQty.Text="";
			lblPrice.Text="";
			lblAmount.Text="";
			lblDate.Text="";
			cBrand="";
			cBrand1="";
			cBrand2="";
			cMaterialName="";
			cMaterialName1="";
			cMaterialName2="";
			cMaterialName3="";
			cBrand3="";
			cDateRQ="";
			cDateRQ1="";
			nCGDID=0;
			sql="";
			if(dtBody.Rows.Count>0)
			{
				// The loop covers the requested page's row indices; for example, page 2 at 20
				// lines covers 20 to 39. Indices past the last row are skipped by the check below.
				for(int i=(nPageNo-1)*nLinesPerPage;i<nPageNo*nLinesPerPage;i++)
				{
					if(dtBody.Rows.Count>i)
					{
						cDateRQ="";
						cDateRQ1="";
						cBrand3="";
						nCGDID=0;
						nCGDID=int.Parse(dtBody.Rows[i]["nCGDID"].ToString());
						// Looks up the revised record for the same nCGDID with status 1 or 18. Its
						// first row's quantity, price and delivery date go into cDateRQ, cDateRQ1
						// and cBrand3, which stay empty when no row matches.
						sql="select dtJHRQ ,nCGSL, dlCGDJ , nCGDID from v_puCGD01_forReport "
							+" where  nCGDID = "+nCGDID.ToString()+" and ( nCGDZT = 1 or nCGDZT=18 ) ";
						dtSub=public_access.PublicSearchDataTable(sql);
						if(dtSub.Rows.Count>0)
						{
							cDateRQ=int.Parse(dtSub.Rows[0]["nCGSL"].ToString()).ToString("n0");
							cDateRQ1=decimal.Parse(dtSub.Rows[0]["dlCGDJ"].ToString()).ToString("n4");
							cBrand3=DateTime.Parse(dtSub.Rows[0]["dtJHRQ"].ToString()).ToString("d");
						}
						cBrand=dtBody.Rows[i]["Brand"].ToString().Trim();
						cMaterialName=dtBody.Rows[i]["MaterialName"].ToString().Trim();
						// A brand longer than 15 characters or a name longer than 26 is split
						// across lines, so the row takes three or four print lines instead of the
						// usual three-line block.
						if(cBrand.Trim().Length>15||cMaterialName.Length>26)
						{						
							// Substring throws when the requested range passes the end of the
							// string, and the catches fall back to shorter splits. A 60-character
							// name becomes 26, 26 and 8 characters. A 40-character name fails the
							// first try and becomes 26 and 14. A 20-character name with a long
							// brand fails both tries and stays on one line.
							try
							{
								cMaterialName1=cMaterialName.Substring(0,26);
								cMaterialName2=cMaterialName.Substring(26,26);
								cMaterialName3=cMaterialName.Substring(52,cMaterialName.Length-52);
							}
							catch
							{
								try
								{
									cMaterialName1=cMaterialName.Substring(0,26);
									cMaterialName2=cMaterialName.Substring(26,cMaterialName.Length-26);
									cMaterialName3="";
								}
								catch
								{
									cMaterialName1=cMaterialName;
									cMaterialName2="";
									cMaterialName3="";
								}
							}
							// A trimmed brand of 15 characters or fewer throws here, so the catch
							// keeps the whole brand on the first line.
							try
							{
								cBrand1=cBrand.Trim().Substring(0,15);
								cBrand2=cBrand.Trim().Substring(15,cBrand.Length-15);
							}
							catch
							{
								cBrand1=cBrand;
								cBrand2="";
							}

							// Each column gets the same number of line breaks per row, so the
							// separate labels stay aligned side by side. This branch uses three
							// lines per row, and the else branch uses four for a three-part name.
							if(cMaterialName3.Length==0)
							{
								lblAmount.Text+="&nbsp;"+dtBody.Rows[i]["sCGDH"].ToString().Trim()+"<br><br><br>";
								lblPart.Text+=cMaterialName1+"<br>"+cMaterialName2+"<br><br>";
								lblNO.Text+=dtBody.Rows[i]["nCGDHH"].ToString().Trim()+"<br><br><br>";
								lblBrand.Text+=cBrand1+"<br>"+cBrand2+"<br><br>";
								// When a revised line exists, the sBGSM text is pushed down one
								// line so it sits beside the second line of quantity and price.
								if(cDateRQ.Trim().Length==0)
								{
									lblUnit.Text+="&nbsp;"+dtBody.Rows[i]["sBGSM"].ToString().Trim()+"<br><br><br>";
								}
								else
								{
									lblUnit.Text+="<br>&nbsp;"+dtBody.Rows[i]["sBGSM"].ToString().Trim()+"<br><br>";
								}
								// Quantity is formatted as n0, price as n4 and dates as short
								// date, all using the server's current culture.
								lblQty.Text+=int.Parse(dtBody.Rows[i]["PurchaseQty"].ToString().Trim()).ToString("n0")+"&nbsp;<br>"+cDateRQ+"<br>&nbsp;<br>";
								lblPrice.Text+=decimal.Parse(dtBody.Rows[i]["PurchasePrice"].ToString()).ToString("n4").Trim()
									+"&nbsp;<br>"+cDateRQ1+"&nbsp;<br><br>";
								
								lblDate.Text+=DateTime.Parse(dtBody.Rows[i]["RequestDate"].ToString()).ToString("d")+"<br>"+cBrand3+"<br><br>";
							}
							else
							{
                                lblAmount.Text += "&nbsp;" + dtBody.Rows[i]["sCGDH"].ToString().Trim() + "<br><br><br><br>";
                                lblPart.Text += cMaterialName1 + "<br>" + cMaterialName2 + "<br>" + cMaterialName3 + "<br><br>";
                                lblNO.Text += dtBody.Rows[i]["nCGDHH"].ToString().Trim() + "<br><br><br><br>";
                                lblBrand.Text += cBrand1 + "<br>" + cBrand2 + "<br><br><br>";
								if(cDateRQ.Trim().Length==0)
								{
									lblUnit.Text+="&nbsp;"+dtBody.Rows[i]["sBGSM"].ToString().Trim()+"<br><br><br><br>";
								}
								else
								{
									lblUnit.Text+="<br>&nbsp;"+dtBody.Rows[i]["sBGSM"].ToString().Trim()+"<br><br><br>";
								}
								lblQty.Text+=int.Parse(dtBody.Rows[i]["PurchaseQty"].ToString().Trim()).ToString("n0")+"&nbsp;<br>"
									+cDateRQ+"&nbsp;<br><br><br>";
								lblPrice.Text+=decimal.Parse(dtBody.Rows[i]["PurchasePrice"].ToString()).ToString("n4").Trim()
									+"&nbsp;<br>"+cDateRQ1+"&nbsp;<br><br><br>";
                                lblDate.Text += DateTime.Parse(dtBody.Rows[i]["RequestDate"].ToString()).ToString("d") + "<br>" + cBrand3 + "<br><br><br>";
 							}
						}
						else
						{

							// A row that needs no wrapping uses three lines per column, with the
							// name and brand shown whole.
							lblAmount.Text+="&nbsp;"+dtBody.Rows[i]["sCGDH"].ToString().Trim()+"<br><br><br>";
							lblPart.Text+=dtBody.Rows[i]["MaterialName"].ToString().Trim()+"<br><br><br>";
							lblNO.Text+=dtBody.Rows[i]["nCGDHH"].ToString().Trim()+"<br><br><br>";
							lblBrand.Text+=cBrand+"<br><br><br>";
							if(cDateRQ.Trim().Length==0)
							{
								lblUnit.Text+="&nbsp;"+dtBody.Rows[i]["sBGSM"].ToString().Trim()+"<br><br><br>";
							}
							else
							{
								lblUnit.Text+="<br>&nbsp;"+dtBody.Rows[i]["sBGSM"].ToString().Trim()+"<br><br>";
							}
							lblQty.Text+=int.Parse(dtBody.Rows[i]["PurchaseQty"].ToString().Trim()).ToString("n0")+"&nbsp;<br>"+cDateRQ+"&nbsp;<br><br>";
							lblPrice.Text+=decimal.Parse(dtBody.Rows[i]["PurchasePrice"].ToString()).ToString("n4").Trim()
								+"&nbsp;<br>"+cDateRQ1+"&nbsp;<br><br>";
							
							lblDate.Text+=DateTime.Parse(dtBody.Rows[i]["RequestDate"].ToString()).ToString("d")+"<br>"+cBrand3+"<br><br>";
						}
					
					}
				}
			}
			// Only the count in column 0 is read; the summed amount is not used.
			sql=" select  count( nCGDID),sum(dlCGJE) as PurchaseAmount from  v_puCGD03_forReport "
				+ " where sGYSBH = '"+sVendorCode+"'";
			
			switch (nType)
			{
				case 0:						// 营销下单日期
					sql += " and dtXTSJ >='"+sDateFM+"' ";
					sql += " and dtXTSJ <='"+sDateTO+"' ";
					break;
				case 1:
					sql += " and dtCGDRQ >='"+sDateFM+"' ";
					sql += " and dtCGDRQ <='"+sDateTO+"' ";
					break;
				case 2:
					sql += " and dtJHRQ >='"+sDateFM+"' ";
					sql += " and dtJHRQ <='"+sDateTO+"' ";
					break;
			}
			
			if(sMaterialCode.Trim().Length>0)
				sql			= " select  count( nCGDID),sum(dlCGJE) as PurchaseAmount from  v_puCGD03_forReport "
					+ " where sGYSBH = '"+sVendorCode +"' and sGFWLBH ='" +sMaterialCode +"' ";
			
			
			dtBody			= public_access.PublicSearchDataTable(sql);
			// The page count is the total divided by lines per page, rounded up; for example, 45
			// rows at 20 per page gives 2 with remainder 5, so 3 pages. With 0 rows it stays 0 and
			// the label shows 1/0.
			nTotal			= int.Parse(dtBody.Rows[0][0].ToString());
			nPages			= (nTotal)/nLinesPerPage;
			if(nTotal%nLinesPerPage>0)
				nPages++;
			lblPages.Text = "Page:  " + nPageNo.ToString() + "/" +  nPages.ToString() ;
			// The continuation marker is shown on every page except the one whose number equals
			// the page count.
			if(nPageNo==nPages)
				lblContinue.Visible=false;
			else
				lblContinue.Visible=true;

			#endregion
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Load is hooked up before base.OnInit runs, so Page_Load is in place before the Load
		/// event fires.
		/// </summary>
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
			this.Load+=new EventHandler (Page_Load);
		}
		#endregion
	}
}
