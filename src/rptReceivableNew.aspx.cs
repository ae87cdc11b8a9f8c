/*
 * Builds one page of a customer statement of open receivables up to an end date. Page_Load reads
 * the customer from acKHDA and fetches open items from v_paYSZK01 in a fixed date-then-invoice
 * order. It writes the requested page's slice into six label columns joined by <br>, ending with a
 * page subtotal. A count query over the same filter gives the number of pages. Only the last page
 * queries and shows the balance due and five aging buckets; other pages hide them and show the
 * continue label. Every query is rebuilt from the request on each load, so nothing carries over
 * between pages.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;                //Database Access


namespace Web2004
{
	public class rptReceivableNew : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label35;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label27;
		protected System.Web.UI.WebControls.Label Label26;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label Label31;
		protected System.Web.UI.WebControls.Label Label32;
		protected System.Web.UI.WebControls.Label Label33;
		protected System.Web.UI.WebControls.Label lblPageNO;
		protected System.Web.UI.HtmlControls.HtmlTable Table1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblcustomerCode;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.WebControls.Label lblAttn;
		protected System.Web.UI.WebControls.Label lblTel;
		protected System.Web.UI.WebControls.Label lblPayment;
		protected System.Web.UI.WebControls.Label lblNO;
		protected System.Web.UI.WebControls.Label lblInvoiceDate;
		protected System.Web.UI.WebControls.Label lblInvoiceCode;
		protected System.Web.UI.WebControls.Label lblDebit;
		protected System.Web.UI.WebControls.Label lblCredit;
		protected System.Web.UI.WebControls.Label lblBalance;
		protected System.Web.UI.WebControls.Label lblSumBalance;
		protected System.Web.UI.WebControls.Label TDebit;
		protected System.Web.UI.WebControls.Label TCredit;
		protected System.Web.UI.WebControls.Label TBalance;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.Label lbl30;
		protected System.Web.UI.WebControls.Label lbl60;
		protected System.Web.UI.WebControls.Label lbl90;
		protected System.Web.UI.WebControls.Label lbl120;
		protected System.Web.UI.WebControls.Label lbl120E;
		protected System.Web.UI.WebControls.Label lblB;
		protected System.Web.UI.WebControls.Label lblB1;
		protected System.Web.UI.WebControls.Label lblB2;
		protected System.Web.UI.WebControls.Label lblB3;
		protected System.Web.UI.WebControls.Label lblContinue;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
	 		
			// Nothing is filled unless sCustomerCode is present. In that case nPageNo, nLines and
			// sEndDate are also required, and a missing or non-numeric one throws.
			if( Request.Params["sCustomerCode"] != null )
			{
				// nDot is the number of decimal places. It sets the scale in the SQL convert calls
				// and the n format below, and stays 2 when absent or not a number.
				int nDot = 2;
				try{
					nDot = int.Parse( Request.Params["nDot"].ToString() );
				}catch{}

				int nPageNo			 = int.Parse(Request.Params["nPageNo"].ToString());
				int nLines				= 12;
				// nLines replaces the default 12 at once; a value of 0 makes the page-count
				// division below throw DivideByZeroException.
				nLines				 = int.Parse(Request.Params["nLines"].ToString());
				int nFM = (nPageNo-1)*nLines;
				int nTO = 0;
				string sCustomerCode	 = Request.Params["sCustomerCode"].ToString();
				string sEndDate			 = Request.Params["sEndDate"].ToString();
				// Single quotes are doubled so each value stays inside its SQL string literal;
				// sEndDate is passed as text and converted by the database.
				string sSqlCustomerCode	 = sCustomerCode.Replace("'", "''");
				string sSqlEndDate		 = sEndDate.Replace("'", "''");
				this.lblEndDate.Text ="AS AT "+HttpUtility.HtmlEncode(sEndDate);

				int nJSFS								= 0;


				string sql ="select sKHBH , sKHMC , sDZDLXR ,sDZDLXDH, sDZDDZ ,nJSFS"
					+ " from acKHDA where sKHBH ='"+sSqlCustomerCode+"'";
				PublicAccess objPublicAccess = new PublicAccess();
				DataTable dtMain = objPublicAccess.PublicSearchDataTable(sql);

				// Sums dlYSJY over the rows shown on this page only, not over the whole statement.
				decimal dRunningBalance=0;


				// If the customer is not in acKHDA, no further query runs and every label keeps
				// its markup text.
				if (dtMain.Rows.Count > 0 )
				{
					lblTel.Text					="TEL: "+dtMain.Rows[0]["sDZDLXDH"].ToString().Trim();				
					lblDate.Text				= System.DateTime.Today.ToString("d");
					lblcustomerCode.Text	= dtMain.Rows[0]["sKHBH"].ToString().Trim();
					lblAttn.Text			="ATTN:"+dtMain.Rows[0]["sDZDLXR"].ToString().Trim();
					lblCustomerName.Text=	dtMain.Rows[0]["sKHMC"].ToString().Trim()
						+"<br>"+ objPublicAccess.ChgEnterToBr(dtMain.Rows[0]["sDZDDZ"].ToString().Trim());
					nJSFS	= int.Parse(dtMain.Rows[0]["nJSFS"].ToString().Trim());
					// An nJSFS other than 0, 1 or 2 leaves lblPayment unchanged.
					switch (nJSFS)
					{
						case 0:
							lblPayment.Text="PAYMENT ITEMS :STATEMENT";
							break;
						case 1:
							lblPayment.Text="PAYMENT ITEMS :30 DAYS AFTER STATEMENT";
							break;
						case 2:
							lblPayment.Text="PAYMENT ITEMS :60 DAYS AFTER STATEMENT";
							break;
					}
					

				// Open items are rows with nYSZKZT = 1 and a nonzero dlYSJY, dated on or before
				// the end date. convert(decimal(18, nDot)) rounds each amount to nDot places.
				// Ordering by dtYSRQ then sFPBH keeps the same rows on the same page across
				// requests.
				sql = " SELECT "				
					+	" dtYSRQ,sFPBH , convert(decimal(18,"+nDot.ToString()+"),dlYSJE) as dlYSJE , "
					+"  convert(decimal(18,"+nDot.ToString()+"),dlSKJE) as dlSKJE , "
					+" convert(decimal(18,"+nDot.ToString()+"),dlYSJY) as dlYSJY "
					+" , sSKBZ "
					+" from v_paYSZK01   WHERE nYSZKZT =1 and dlYSJY <> 0 "
					+" and dtYSRQ <='"+ sSqlEndDate
					+"' and sSKDXBH='"+sSqlCustomerCode+"'"
					+" order by dtYSRQ,sFPBH "
					;
					dtMain = objPublicAccess.PublicSearchDataTable(sql);		

					if (dtMain.Rows.Count > 0 )
					{
						// All three column headings take sSKBZ from the first item only.
						TDebit.Text="DEBIT<BR>"+dtMain.Rows[0]["sSKBZ"].ToString().Trim()+"  ";
						TCredit.Text="CREDIT<BR>"+dtMain.Rows[0]["sSKBZ"].ToString().Trim()+"  ";
						TBalance.Text="BALANCE<BR>"+dtMain.Rows[0]["sSKBZ"].ToString().Trim()+"  ";
						
						// Each column starts with one break and then gets exactly one line per
						// item, so the six labels stay aligned row by row.
						lblNO.Text					= "<br>";	
						lblInvoiceDate.Text		="<br>";
						lblInvoiceCode.Text		= "<br>";						
						lblDebit.Text			= "<br>";
						lblCredit.Text			= "<br>";
						lblBalance.Text			="<br>";
						
						// Row indexes for the requested page: with nPageNo 2 and nLines 12, m runs
						// from 12 to 23 and the printed numbers are 13 to 24. Indexes past the
						// last row are skipped, so the last page can be short.
						for(int m=(nPageNo-1)*nLines;m<nPageNo*nLines;m++)
						{
							if(dtMain.Rows.Count > m)
							{							
								lblNO.Text			+= (m+1).ToString()+"<br>";
								lblInvoiceDate.Text	+= DateTime.Parse(dtMain.Rows[m]["dtYSRQ"].ToString()).ToString( "yyyy-MM-dd")+"<br>";
								lblInvoiceCode.Text	+= dtMain.Rows[m]["sFPBH"].ToString().Trim()+"<br>";
								// The format string is built from nDot, so nDot 3 gives "n3" and
								// amounts show three decimals.
								lblDebit.Text		+= decimal.Parse(dtMain.Rows[m]["dlYSJE"].ToString()).ToString("n"+nDot.ToString() )+"<br>";
								lblCredit.Text		+= decimal.Parse(dtMain.Rows[m]["dlSKJE"].ToString()).ToString("n"+nDot.ToString() )+"<br>";

								dRunningBalance += decimal.Parse(dtMain.Rows[m]["dlYSJY"].ToString());
								lblBalance.Text		+= decimal.Parse(dtMain.Rows[m]["dlYSJY"].ToString()).ToString("n"+nDot.ToString() )	+"<br>";
							}
						}
						// The TOTAL caption sits in the credit column and the subtotal in the
						// balance column, each after a blank line so the two share a row. The
						// subtotal always uses two decimals, whatever nDot is.
						lblCredit.Text		+= "<br>TOTAL:<br>";	
						lblBalance.Text		+= "<br>"+dRunningBalance.ToString("n2")+"<br>";
					}


					// Same filter as the detail query, so the count matches the rows being paged;
					// myBalance is the balance over all pages.
					sql = " select count(sFPBH) as myCount , sum(dlYSJY) as myBalance from v_paYSZK01 where "
						+" nYSZKZT =1 and dlYSJY <> 0"
						+" and  dtYSRQ <='"+ sSqlEndDate
						+ "' and sSKDXBH='"+sSqlCustomerCode+"'";
					dtMain = objPublicAccess.PublicSearchDataTable(sql);

					int nALL	= int.Parse( dtMain.Rows[0][0].ToString() );
					// Rounds up: 25 items at 12 lines give 2 with a remainder of 1, so 3 pages.
					// With no items the count is 0, and page 1 takes the else branch.
					int nPageCounter = nALL/nLines;
					if(nALL%nLines > 0) nPageCounter ++;
					this.lblPageNO.Text	= nPageNo.ToString()+"/"+nPageCounter.ToString();					
					
					// Only the last page shows the balance due and the aging buckets; any other
					// page number, including one past the count, hides them.
					if(nPageNo == nPageCounter)
					{
						// Balance due is the total over every open item, not this page's subtotal.
						lblSumBalance.Text="BALANCE DUE<BR>"+decimal.Parse(dtMain.Rows[0]["myBalance"].ToString()).ToString("n2");
						lblContinue.Visible = false;
						lblSumBalance.Visible= true;
						
						// Buckets go by calendar month, not by day count. This one holds items in
						// the end date's own year and month, up to the end date. isnull(...,0)
						// yields 0 for an empty bucket so decimal.Parse does not fail.
						sql = " select isnull(sum(convert(decimal(18,"+nDot.ToString()+"),dlYSJY)),0) as myBalance from v_paYSZK01 where "
							+" nYSZKZT =1 and dlYSJY <> 0"
							+" and datepart(year,dtYSRQ) =datepart(year,'"+ sSqlEndDate
							+ "') and datepart(month,dtYSRQ) =datepart(month,'"+ sSqlEndDate
							+ "') and dtYSRQ <='"+ sSqlEndDate
							+ "' and sSKDXBH='"+sSqlCustomerCode+"'"
							;
						dtMain = objPublicAccess.PublicSearchDataTable(sql);
						lbl30.Text	="1-30 DAYS<br>"+decimal.Parse(dtMain.Rows[0]["myBalance"].ToString()).ToString("n2");			
						// Items in the calendar month before the end date's month. Comparing the
						// year and month of dateadd(month,-1,...) makes a January end date select
						// December of the prior year.
						sql = " select isnull(sum(convert(decimal(18,"+nDot.ToString()+"),dlYSJY)),0) as myBalance from v_paYSZK01 where "
							+" nYSZKZT =1 and dlYSJY <> 0"
							+" and datepart(year,dtYSRQ) =datepart(year,dateadd(month ,-1 ,'"+ sSqlEndDate
							+ "')) and datepart(month,dtYSRQ) =datepart(month,dateadd(month ,-1 ,'"+ sSqlEndDate
							+ "')) and sSKDXBH='"+sSqlCustomerCode+"'"
							;
						dtMain = objPublicAccess.PublicSearchDataTable(sql);
						lbl60.Text	="31-60 DAYS<br>"+decimal.Parse(dtMain.Rows[0]["myBalance"].ToString()).ToString("n2");			
						sql = " select isnull(sum(convert(decimal(18,"+nDot.ToString()+"),dlYSJY)),0) as myBalance from v_paYSZK01 where "
							+" nYSZKZT =1 and dlYSJY <> 0"
							+" and datepart(year,dtYSRQ) =datepart(year,dateadd(month ,-2 ,'"+ sSqlEndDate
							+ "')) and datepart(month,dtYSRQ) =datepart(month,dateadd(month ,-2 ,'"+ sSqlEndDate
							+ "')) and sSKDXBH='"+sSqlCustomerCode+"'"
							;
						dtMain = objPublicAccess.PublicSearchDataTable(sql);
						lbl90.Text	="61-90 DAYS<br>"+decimal.Parse(dtMain.Rows[0]["myBalance"].ToString()).ToString("n2");			
						sql = " select isnull(sum(convert(decimal(18,"+nDot.ToString()+"),dlYSJY)),0) as myBalance from v_paYSZK01 where "
							+" nYSZKZT =1 and dlYSJY <> 0"
							+" and datepart(year,dtYSRQ) =datepart(year,dateadd(month ,-3 ,'"+ sSqlEndDate
							+ "')) and datepart(month,dtYSRQ) =datepart(month,dateadd(month ,-3 ,'"+ sSqlEndDate
							+ "')) and sSKDXBH='"+sSqlCustomerCode+"'"
							;
						dtMain = objPublicAccess.PublicSearchDataTable(sql);
						lbl120.Text	="91-120 DAYS<br>"+decimal.Parse(dtMain.Rows[0]["myBalance"].ToString()).ToString("n2");			
						// Everything at or before the month four back: either an earlier year, or
						// the same year with a month number no greater than that month's.
						sql = " select isnull(sum(convert(decimal(18,"+nDot.ToString()+"),dlYSJY)),0) as myBalance from v_paYSZK01 where "
							+" nYSZKZT =1 and dlYSJY <> 0"
							+" and  ( datepart(year,dtYSRQ) < datepart(year,dateadd(month ,-4 ,'"+ sSqlEndDate
							+ "')) or ( datepart(year,dtYSRQ) =datepart(year,dateadd(month ,-4 ,'"+ sSqlEndDate
							+ "'))" + " and datepart(month,dtYSRQ) <=datepart(month,dateadd(month ,-4 ,'"+ sSqlEndDate
							+ "')))) and sSKDXBH='"+sSqlCustomerCode+"'";
						dtMain = objPublicAccess.PublicSearchDataTable(sql);
						lbl120E.Text	="OVER 120 DAYS<br>"+decimal.Parse(dtMain.Rows[0]["myBalance"].ToString()).ToString("n2");	

						lblB.Visible							= true;
						lblContinue.Visible					= false;
						lblB1.Visible							= true;
						lblB2.Visible							= true;
						lblB3.Visible							= true;
					}
					else
					{
						// Pages before the last hide the summary, show the continue label and
						// blank the bucket labels with a single space.
						lblB.Visible						= false;
						lblContinue.Visible				= true;
						lblSumBalance.Visible			= false;

						lbl30.Text			=" "	;
						lbl60.Text			=" "	;
						lbl90.Text			=" "	;
						lbl120.Text			=" "	;
						lbl120E.Text			=" "	;
						
						lblB1.Visible							= false;
						lblB2.Visible							= false;
						lblB3.Visible							= false;
					}					
					
				}									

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

		private void lblSailing_DataBinding(object sender, System.EventArgs e)
		{

		}
	}
}
