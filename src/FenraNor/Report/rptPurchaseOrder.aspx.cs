/*
 * Renders one page of a printable purchase order chosen by the sCGDH request parameter, with page
 * number nPageNo and page size nLines. Page_Load runs four queries against v_puCGD01_forReport in
 * turn. A header query fills the vendor and order labels from its first row. A detail query fills
 * parallel column labels with the lines that fall on the requested page. An aggregate query gives
 * the line count and order total for the page count and last-page total, and a last query reloads
 * the remark text.
 */
using System;
using System.ComponentModel;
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
	/// Summary description for rptPurchaseOrder.
	/// </summary>
	public class rptPurchaseOrder : System.Web.UI.Page
	{
		/// <summary>
		/// ASP.NET binds each protected control field to the markup control with the same ID, so
		/// renaming a field or a markup ID without the other leaves the field null and the Text
		/// assignments below throw.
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
		protected System.Web.UI.WebControls.Label Label33;
		protected System.Web.UI.WebControls.Label lblTotalAmount;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label Label1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Without sCGDH the page renders its markup defaults with nothing filled in.
            if(Request.Params["sCGDH"] == null) return ;       
            
            // nPageNo has no fallback: if it is missing, ToString on the null value throws, and a
            // non-integer makes int.Parse throw.
            int nPageNo = int.Parse(Request.Params["nPageNo"].ToString());
            int nLines = 20  ;   
            // nLines falls back to 20 when it is missing or not an integer, because both the null
            // ToString and int.Parse throw into the catch. It must be positive, because it later
            // divides the line count.
            try
            {
                nLines = int.Parse(Request.Params["nLines"].ToString());
            }
            catch
            {
                nLines=20 ;
            }
            // Single quotes are doubled because sCGDH is spliced into a quoted SQL literal in all
            // four queries below; e.g. O'1 becomes O''1.
            string sCGDH = Request.Params["sCGDH"].ToString().Replace("'", "''");
            // distinct collapses the repeated header columns over the order's rows; only row 0 of
            // the result is read, so if header values differ between rows, whichever row comes
            // first is used.
            string strSQL = "select distinct sCGDH PurchaseCode ,sGYSBH VendorCode , sCGDBZ AS   PurchaseDES, " + 
                                            " VendorName=sGYSMC, " +
                                            " VendorFax=sGYSCZ, " +
                                            " AddressEn=sGYSDZ,sSHDZ, " +
                                            " PaymentType=sJSFSMC, " +
                                            " VendorContact= sGYSLXR ," +
                                            "VendorTel= sGYSLXDH ," +
                                            "dtCGDRQ PurchaseDate,    " + 
                                            "sCGY Buyer  ,sSHRY Checker ,sSKBZ Currency  " +
                " from v_puCGD01_forReport  where sCGDH = '"+sCGDH+"'";

            DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);
            // With no matching order the header labels keep their markup text, but the detail and
            // page-count steps still run.
            if(dt.Rows.Count >0 ) 
            {
                // 供应商信息
                lblVendorName.Text = Server.HtmlEncode(dt.Rows[0]["VendorName"].ToString().Trim()) ; 
                lblContactor.Text = Server.HtmlEncode(dt.Rows[0]["VendorContact"].ToString().Trim()) ;      
                lblTel.Text = Server.HtmlEncode(dt.Rows[0]["VendorTel"].ToString().Trim());
                lblFax.Text = Server.HtmlEncode(dt.Rows[0]["VendorFax"].ToString().Trim()) ; 
                // 表头信息
                lblPurchaseCode.Text = Server.HtmlEncode(dt.Rows[0]["PurchaseCode"].ToString().Trim()) ; 
                lblBuyer.Text = Server.HtmlEncode(dt.Rows[0]["Buyer"].ToString().Trim()) ; 
                lblChecker.Text = Server.HtmlEncode(dt.Rows[0]["Checker"].ToString().Trim()) ; 
                lblCurrency.Text = Server.HtmlEncode(dt.Rows[0]["Currency"].ToString().Trim()) ; 
          
                // The order date, not today's date, goes into lblPrintDate in the current
                // culture's short date pattern; DateTime.Parse throws if the column is null, since
                // DBNull converts to an empty string.
                lblPrintDate.Text = DateTime.Parse(dt.Rows[0]["PurchaseDate"].ToString()).ToString("d");

                // This remark text is replaced at the end of Page_Load by the max(sCGDBZ) query,
                // which also passes it through ChgEnterToBr.
                Label23.Text = "备注 1:" + Server.HtmlEncode(dt.Rows[0]["PurchaseDES"].ToString()) ;            
                lblAddr.Text = Server.HtmlEncode(dt.Rows[0]["AddressEn"].ToString().Trim()) ;  
                lblAddress.Text = Server.HtmlEncode(dt.Rows[0]["sSHDZ"].ToString().Trim()) ;  
                // The test is on the encoded, trimmed text, so an address of only spaces also gets
                // the fixed default text.
                if (lblAddress.Text.Trim().Length == 0)
                   lblAddress.Text = "示例市示例镇示例工业区示例电子厂";
                lblPaymentType.Text = Server.HtmlEncode(dt.Rows[0]["PaymentType"].ToString().Trim()) ;        
            }
       
            //明细
            int nStartLine = nLines * (nPageNo - 1);
            // Rows are ordered by nCGDHH, so index i in the loop below is the i-th line of the
            // order and each page takes a fixed slice.
            strSQL = "select sYCLBH MaterialCode,sYLMC MaterialName,dtJHRQ RequestDate ," +
                "nCGSL PurchaseQty ,sCGDW StoreUnit , dlCGDJ PurchasePrice,dlCGJE PurchaseAmount, " +
                "Brand = sZZCS , nCGDHH, nCGDID " +
                "from v_puCGD01_forReport  where "  +
                " sCGDH = '"+sCGDH+"'   order by nCGDHH";
 
            dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);
            // The column labels are cleared first because the loop only appends to them; otherwise
            // their markup text would come before the first line.
            lblNO.Text = "";
            lblPart.Text = "";
            lblBrand.Text = "";
            lblUnit.Text = "";
            lblQty.Text = "";
            lblPrice.Text = "";
            lblAmount.Text = "";
            lblDate.Text = "";

            // Sum of PurchaseAmount over only the lines shown on this page.
            decimal decTotalAmount = 0;

            // sTemp1 and sTemp2 hold the first two 26-character pieces of a long material name and
            // s3 whatever follows; sBrand1 and sBrand2 hold the brand split at 15 characters.
            string sBrand1 ="" ,sBrand2 ="" , sTemp1 ="" , sTemp2 ="" , s=  "", s2= "", s3="" ;

            if(dt.Rows.Count > 0 )
            {
                // Visits indexes nLines*(nPageNo-1) up to but not including nLines*nPageNo; e.g.
                // nPageNo 2 with nLines 20 visits 20..39. The inner check skips indexes past the
                // last row, so a short final page stops early.
                for(int i = nLines * (nPageNo - 1) ; i < nLines * (nPageNo) ; i ++)
                    if(dt.Rows.Count > i)
                    {
                        // decimal.Parse throws on a null amount, because DBNull converts to an
                        // empty string.
                        decTotalAmount += decimal.Parse(dt.Rows[i]["PurchaseAmount"].ToString()) ;

                        s = dt.Rows[i]["Brand"].ToString().Trim();
                         s2 = dt.Rows[i]["MaterialName"].ToString().Trim();
                        // A line wraps when the brand is longer than 15 characters or the name
                        // longer than 26; either one alone sends both fields through the splitting
                        // code.
                        if ( s.Trim().Length >15 || s2.Length > 26 )
                        {
                            // Splitting relies on Substring throwing ArgumentOutOfRangeException.
                            // A 60-character name gives pieces 0-25, 26-51 and 52-59. A
                            // 40-character name fails the second Substring here and falls to the
                            // catch, giving 0-25 and 26-39 with s3 empty. A 20-character name,
                            // wrapped only for its brand, fails again and stays whole in sTemp1.
                            try
                            {
                                sTemp1 = s2.Substring(0,26) ;
                                sTemp2 = s2.Substring(26 , 26) ;
                                s3 = s2.Substring(52 , s2.Length - 52) ;
                            }
                            catch
                            {
                                try
                                {
                                    sTemp1 = s2.Substring(0,26) ;
                                    sTemp2 = s2.Substring(26 , s2.Length - 26) ;
                                    s3 = "" ;
                                }
                                catch
                                {
                                    sTemp1 = s2 ;
                                    sTemp2 = "" ;
                                    s3 = "" ;
                                }
                            }
                            try
                            {
                                // Same pattern for the brand on the trimmed s: 20 characters give
                                // 15 plus 5. Fewer than 15 make Substring(0,15) throw, so the
                                // whole brand lands in sBrand1. Exactly 15 gives an empty second
                                // piece without throwing.
                                sBrand1 = s.Trim().Substring(0,15) ; 
                                sBrand2 = s.Trim().Substring(15 , s.Length - 15) ;
                            }
                            catch
                            {
                                sBrand1 = s ;
                                sBrand2 = "" ;
                            }
                            // Encoding comes after splitting, so the 26- and 15-character cuts
                            // count raw characters and never fall inside an entity such as &amp;.
                            sTemp1 = Server.HtmlEncode(sTemp1) ;
                            sTemp2 = Server.HtmlEncode(sTemp2) ;
                            s3 = Server.HtmlEncode(s3) ;
                            sBrand1 = Server.HtmlEncode(sBrand1) ;
                            sBrand2 = Server.HtmlEncode(sBrand2) ;
                            // A two-piece name spans two text rows plus a blank, so every column
                            // gets three breaks; the else branch uses four for a three-piece name.
                            // Keeping the break count equal across all eight columns keeps a
                            // line's number, name, quantity, price and date on the same printed
                            // row.
                            if (s3.Length == 0)
                            {
                                lblPart.Text = lblPart.Text +  sTemp1 +"<br>" +
                                    sTemp2 + "<br><br>" ;
                                lblNO.Text = lblNO.Text + dt.Rows[i]["nCGDHH"].ToString().Trim()  
                                    +"<br><br><br>";
                                lblBrand.Text = lblBrand.Text + sBrand1 + "<br>" + sBrand2 + "<br><br>" ;
                                lblUnit.Text = lblUnit.Text +"&nbsp;" + Server.HtmlEncode(dt.Rows[i]["StoreUnit"].ToString().Trim())  +"<br><br><br>";
                                // n0 prints thousands separators with no decimals, n4 four
                                // decimals and n2 two, in the current culture; e.g. 1234.5 with n2
                                // gives 1,234.50 under en-US. int.Parse throws on a quantity text
                                // with a decimal part.
                                lblQty.Text = lblQty.Text + int.Parse(dt.Rows[i]["PurchaseQty"].ToString().Trim()).ToString("n0") + "&nbsp;<br><br><br>";
                                lblPrice.Text = lblPrice.Text + decimal.Parse(dt.Rows[i]["PurchasePrice"].ToString()).ToString("n4").Trim()+ "&nbsp;<br><br><br>"   ;
                                lblAmount.Text = lblAmount.Text + decimal.Parse(dt.Rows[i]["PurchaseAmount"].ToString()).ToString("n2").Trim() + "&nbsp;<br><br><br>";
                                lblDate.Text = lblDate.Text + DateTime.Parse(dt.Rows[i]["RequestDate"].ToString()).ToString("d") + "<br><br><br>" ;
                            }
                            else
                            {
                                lblPart.Text = lblPart.Text +  sTemp1 +"<br>" +
                                    sTemp2 + "<br>" + s3 +"<br><br>" ;
                                lblNO.Text = lblNO.Text + dt.Rows[i]["nCGDHH"].ToString().Trim()  
                                    +"<br><br><br><br>";
                                lblBrand.Text = lblBrand.Text + sBrand1 + "<br>" + sBrand2 + "<br><br><br>" ;
                                lblUnit.Text = lblUnit.Text +"&nbsp;" + Server.HtmlEncode(dt.Rows[i]["StoreUnit"].ToString().Trim())  +"<br><br><br><br>";
                                lblQty.Text = lblQty.Text + int.Parse(dt.Rows[i]["PurchaseQty"].ToString().Trim()).ToString("n0") + "&nbsp;<br><br><br><br>";
                                lblPrice.Text = lblPrice.Text + decimal.Parse(dt.Rows[i]["PurchasePrice"].ToString()).ToString("n4").Trim()+ "&nbsp;<br><br><br><br>"   ;
                                lblAmount.Text = lblAmount.Text + decimal.Parse(dt.Rows[i]["PurchaseAmount"].ToString()).ToString("n2").Trim() + "&nbsp;<br><br><br><br>";
                                lblDate.Text = lblDate.Text + DateTime.Parse(dt.Rows[i]["RequestDate"].ToString()).ToString("d") + "<br><br><br><br>" ;
                            }
                        }
                        else
                        {
                            // An unwrapped line takes one text row plus a blank, so every column
                            // gets two breaks.
                            lblPart.Text = lblPart.Text + Server.HtmlEncode(dt.Rows[i]["MaterialName"].ToString().Trim()) +  "<br><br>" ;
                            lblNO.Text = lblNO.Text + dt.Rows[i]["nCGDHH"].ToString().Trim()  +"<br><br>";
                            lblBrand.Text = lblBrand.Text + Server.HtmlEncode(dt.Rows[i]["Brand"].ToString().Trim())  +  "<br><br>" ;
                            lblUnit.Text = lblUnit.Text + "&nbsp;" +  Server.HtmlEncode(dt.Rows[i]["StoreUnit"].ToString().Trim())  +"<br><br>";
                            lblQty.Text = lblQty.Text + int.Parse(dt.Rows[i]["PurchaseQty"].ToString().Trim()).ToString("n0") +"&nbsp;<br><br>";
                            lblPrice.Text = lblPrice.Text + decimal.Parse(dt.Rows[i]["PurchasePrice"].ToString()).ToString("n4").Trim() +"&nbsp;<br><br>"  ;
                            lblAmount.Text = lblAmount.Text + decimal.Parse(dt.Rows[i]["PurchaseAmount"].ToString()).ToString("n2").Trim() + "&nbsp;<br><br>";
                            lblDate.Text = lblDate.Text + DateTime.Parse(dt.Rows[i]["RequestDate"].ToString()).ToString("d")+ "<br><br>" ;
                        }
                    }

                
            }

            // 总金额
            lblTotalAmount.Text = "&nbsp;"+ decTotalAmount.ToString("n2");
 
          
            // 显示页数
            strSQL = " select  count( nCGDID),sum(dlCGJE) as PurchaseAmount from  " +
                " v_puCGD01_forReport where sCGDH = '"+sCGDH+"'";
            // Counts all lines of the order and sums all their amounts. The count sets the page
            // total and the sum is the order-wide total shown on the last page.
            dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);
            int myCount = int.Parse(dt.Rows[0][0].ToString() )    ; 
            // Ceiling division: 45 lines at 20 per page gives 2 with remainder 5, so 3 pages; 40
            // lines give exactly 2. An nLines of zero throws DivideByZeroException here.
            int myCount1 = myCount/nLines ;          
            if((myCount % nLines > 0)) myCount1 ++ ;
            
            lblPages.Text = "Page:  " + nPageNo.ToString() + "/" + myCount1.ToString();
            // 统合金额
           
            if(nPageNo == myCount1 )
            {
                // Only the last page shows the total and its caption Label33. The per-page sum
                // written above is replaced by the sum over every line of the order, and
                // lblContinue is hidden.
                lblTotalAmount.Visible = true ;
                Label33.Visible = true ;
                lblTotalAmount.Text = decimal.Parse(dt.Rows[0][1].ToString()).ToString("n2");
                lblContinue.Visible = false;
            }
            else
            {
                // Any other page, including an nPageNo past the page count, hides the total and
                // shows lblContinue.
                lblTotalAmount.Visible = false ;
                Label33.Visible = false ;
                lblContinue.Visible = true;
            }
            
            // 显示备注      
            strSQL = "select   max(sCGDBZ) as PurchaseDES   from " +
                "v_puCGD01_forReport  where sCGDH = '"+sCGDH+"'";
            // The remark is HTML-encoded before ChgEnterToBr, so whatever that call inserts is not
            // itself encoded.
            dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);
            if(dt.Rows.Count >0 )
                Label23.Text = "备注 1:" +  new DataAccess.DB.PublicAccess().ChgEnterToBr( Server.HtmlEncode(dt.Rows[0]["PurchaseDES"].ToString()));
            
        }

		#region Web Form Designer generated code
		/// <summary>
		/// Without InitializeComponent, Page_Load is never attached to Load and the page renders
		/// only its markup.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
