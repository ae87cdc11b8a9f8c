/*
 * Renders one page of a printable packing list for the invoice given by sFPBH, using nPageNo,
 * nLines and nTao from the request. Page_Load reads the invoice header from the first row of
 * v_smXSFP01 and fills parallel column labels with the page's lines. A count-and-sum query over
 * the same invoice then sets the page count and, on the last page only, the carton and weight
 * totals. When nTao is 1 it also hides a fixed set of labels and removes the table borders.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
namespace Web2004
{
	/// <summary>
	/// rptPackingListNew 的摘要说明。
	/// </summary>
	public class rptPackingListNew : System.Web.UI.Page
	{
		/// <summary>
		/// Apart from Label35, the numbered labels and Table1 to Table3 are used only by the nTao
		/// branch at the end of Page_Load.
		/// </summary>
		protected System.Web.UI.WebControls.Label Label35;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label27;
		protected System.Web.UI.WebControls.Label Label26;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label Label28;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label Label31;
		protected System.Web.UI.WebControls.Label Label32;
		protected System.Web.UI.WebControls.Label Label33;
		protected System.Web.UI.WebControls.Label Label13;

		/// <summary>
		/// lblPO, lblPart, lblQty and the Ct_ labels are built as parallel text columns, one entry
		/// per line joined with &lt;br&gt; tags.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblPart;
		protected System.Web.UI.WebControls.Label lblQty;
		protected System.Web.UI.WebControls.Label lblInvocieDate;
		protected System.Web.UI.WebControls.Label lblPageNO;
		protected System.Web.UI.WebControls.Label lblInvoiceCode;
		protected System.Web.UI.WebControls.Label lblPO;
		protected System.Web.UI.WebControls.Label lblAttn;
		protected System.Web.UI.WebControls.Label lblCustomerName;
		protected System.Web.UI.HtmlControls.HtmlTable Table1;
		protected System.Web.UI.HtmlControls.HtmlTable Table2;
		protected System.Web.UI.HtmlControls.HtmlTable Table3;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Ct_Num;
		protected System.Web.UI.WebControls.Label Ct_Type;
		protected System.Web.UI.WebControls.Label Ct_Net;
		protected System.Web.UI.WebControls.Label Ct_Wei;
		protected System.Web.UI.WebControls.Label lblCTS;
		protected System.Web.UI.WebControls.Label lblN;
		protected System.Web.UI.WebControls.Label lblG;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblStockAddr;
		protected System.Web.UI.WebControls.Label lblTotalWT;
		protected System.Web.UI.WebControls.Label lblInvoiceNO;
        protected System.Web.UI.WebControls.Label lblLoading;
        protected System.Web.UI.WebControls.Label lblDischarge;
        protected System.Web.UI.WebControls.Label lblVessel;
        protected System.Web.UI.WebControls.Label lblSailing;
        protected System.Web.UI.WebControls.Label lblContinue;

       
    

		private void Page_Load(object sender, System.EventArgs e)
		{		
	     // Without sFPBH nothing is filled. The other three parameters have no fallback: a missing
	     // one makes ToString on null throw, and a non-integer makes int.Parse throw.
	     if(Request.Params["sFPBH"] != null   )
			{
                
				// The starting value 12 is overwritten at once by the nLines parameter, which must
				// be positive because it later divides the line count.
				int nPageNo , nLines =12  ;   
                nPageNo = int.Parse(Request.Params["nPageNo"].ToString());
                nLines = int.Parse(Request.Params["nLines"].ToString());
                int nStartLine = (nPageNo- 1 ) * nLines ;
                int nTao = int.Parse(Request.Params["nTao"].ToString());

                // Quotes are doubled because sFPBH is spliced into a quoted literal in all three
                // queries; e.g. A'7 becomes A''7.
                string sFPBH = Request.Params["sFPBH"].ToString().Replace("'", "''");

                string myCompanyAddr = "" ;

                string sSQL = " select dtFPRQ,sFPBH,sFPBH,sKHMC,sKHFPDZ,  " +
                    " sFPLXR,sBZ,sLoading ,sVessel ,sSailing ,sDischarge,sKHSHDZ from v_smXSFP01 where   sFPBH = '" + sFPBH +"'" ;

                DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL)      ;

              
                
                // With no header row for the invoice, the detail, page-count and nTao steps are
                // all skipped and the markup text remains.
                if(dt.Rows.Count > 0 )
                {
                    string sDate , sInvoiceNo   , sCustomer , sCustomerAddress , sAttn , sLocation ;
                    sDate = System.DateTime.Parse(dt.Rows[0]["dtFPRQ"].ToString().Trim()).ToString("d")     ;
                    sInvoiceNo = Server.HtmlEncode(dt.Rows[0]["sFPBH"].ToString().Trim())     ;
                    sCustomer = Server.HtmlEncode(dt.Rows[0]["sKHMC"].ToString().Trim())     ;
                    // The address, and the customer name below, are HTML-encoded before
                    // ChgEnterToBr, so whatever that call inserts is not itself encoded.
                    sCustomerAddress =  new DataAccess.DB.PublicAccess().ChgEnterToBr(Server.HtmlEncode(dt.Rows[0]["sKHFPDZ"].ToString().Trim()) )   ;
                    sAttn = Server.HtmlEncode(dt.Rows[0]["sFPLXR"].ToString().Trim())     ;
                    sLocation = dt.Rows[0]["sBZ"].ToString().Trim()        ;

                    // sKHSHDZ has no label of its own; it becomes the first entry of the lblPart
                    // column below.
                    myCompanyAddr = Server.HtmlEncode(dt.Rows[0]["sKHSHDZ"].ToString().Trim()) ;

                    // The shipping labels are always filled here; the page-count step later leaves
                    // them visible only on the last page.
                    lblLoading.Text = Server.HtmlEncode(dt.Rows[0]["sLoading"].ToString().Trim())  ;
                    lblDischarge.Text = Server.HtmlEncode(dt.Rows[0]["sDischarge"].ToString().Trim())   ;
                    lblVessel.Text = Server.HtmlEncode(dt.Rows[0]["sVessel"].ToString().Trim())   ;
                    lblSailing.Text = Server.HtmlEncode(dt.Rows[0]["sSailing"].ToString().Trim())   ;
            

                    lblAttn.Text = sAttn;
                    lblCustomerName.Text =new DataAccess.DB.PublicAccess().ChgEnterToBr(sCustomer);
                    lblInvocieDate.Text = sDate;
                    lblInvoiceCode.Text = sInvoiceNo;
                    lblStockAddr.Text = sCustomerAddress;// 详细送货地址 赋给sKHFPDZ

                     // Lines are ordered by nXSFPID, so each page takes a fixed slice of the
                     // invoice's lines.
                     sSQL = " SELECT  nXSFPID,sCPBH  , sCPMC, sKHDH,nSHDSL, sCPDW, nBZXS ,dlBZDXZL,sBZXX,sBZXH, " +
                         " dlBZJZ,dlBZZL  " +
                        "from v_smXSFP01    WHERE    sFPBH = '" + sFPBH +"' order by nXSFPID " ;

                    dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);                   
                   
                    string cpmc="" , sTemp1 ="" , sTemp2 ="" ;
                    if(dt.Rows.Count > 0 )
                    {
                        // Each column starts with one heading row: a blank for lblPO and the
                        // carton columns, (KG) for the weight columns, the unit in parentheses for
                        // lblQty and the sKHSHDZ text for lblPart. The unit comes from row 0 of
                        // the whole invoice, so every page shows the same one.
                        lblPO.Text = "<br>";
                        lblPart.Text = myCompanyAddr + "<br>";
                        Ct_Type.Text = "<br>";
                        Ct_Num.Text = "<br>";
                        Ct_Net.Text = "(KG)<br>";                        
                        Ct_Wei.Text = "(KG)<br>";
                        lblQty.Text = "("+Server.HtmlEncode(dt.Rows[0]["sCPDW"].ToString().Trim())+")<br>";                        
                        // Visits indexes (nPageNo-1)*nLines up to nPageNo*nLines-1; with nPageNo 3
                        // and nLines 12 that is 24..35, and indexes past the last row are skipped.
                        for(int i =(nPageNo-1)*nLines  ; i<nPageNo*nLines     ; i++)
                            if(dt.Rows.Count > i )
                        {
                            lblPO.Text = lblPO.Text + Server.HtmlEncode(dt.Rows[i]["sKHDH"].ToString()) + "<br><br>";

                            cpmc = dt.Rows[i]["sCPMC"].ToString().Trim() ;
                            // A name over 22 characters is cut into the first 22 and the rest,
                            // each followed by one <br>. That fills the same two text rows that
                            // the other columns use with a value plus <br><br>, so the columns
                            // stay aligned; e.g. 30 characters print as 22 then 8. The cut is
                            // taken before encoding, so it counts raw characters.
                            if(cpmc.Length > 22)
                            {
                                sTemp1 = cpmc.Substring(0,22) ;
                                sTemp2 = cpmc.Substring(22 , cpmc.Length - 22) ;
                                lblPart.Text = lblPart.Text +  Server.HtmlEncode(sTemp1) +"<br>" + Server.HtmlEncode(sTemp2) + "<br>"  ;
                           }
                            else
                            lblPart.Text = lblPart.Text +  Server.HtmlEncode(dt.Rows[i]["sCPMC"].ToString()) + "<br><br>" ;
                            
                            // n0 rounds to a whole number with thousands separators and n2 keeps
                            // two decimals, both in the current culture; decimal.Parse throws on a
                            // null value because DBNull converts to an empty string.
                            lblQty.Text = lblQty.Text + decimal.Parse(dt.Rows[i]["nSHDSL"].ToString()).ToString("n0")+ "<br><br>" ; 
                                                   
                            Ct_Type.Text = Ct_Type.Text + Server.HtmlEncode(dt.Rows[i]["sBZXH"].ToString().Trim()) + "<br><br>";
                            Ct_Num.Text = Ct_Num.Text + decimal.Parse(dt.Rows[i]["nBZXS"].ToString()).ToString("n0")+ "<br><br>" ;                            
                            Ct_Net.Text = Ct_Net.Text + decimal.Parse(dt.Rows[i]["dlBZJZ"].ToString()).ToString("n2")+ "<br><br>";                            
                            Ct_Wei.Text = Ct_Wei.Text + decimal.Parse(dt.Rows[i]["dlBZZL"].ToString()).ToString("n2")+ "<br><br>";                            
                        }
             
                    }

                    // One aggregate row: the line count and the carton, net and gross weight sums
                    // for the whole invoice, not just this page.
                    sSQL=" select count(nXSFPID) as myCount , sum(nBZXS) as myCt_Num, sum(dlBZJZ) as myCt_NetWeight,  sum(dlBZZL) as myCt_Weight from v_smXSFP01 where   sFPBH = '"+sFPBH +"' " ; 
                    dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL)     ;
                    int mycount = int.Parse(dt.Rows[0][0].ToString() )    ;                    
                    // Ceiling division: 30 lines at 12 per page gives 2 with remainder 6, so 3
                    // pages.
                    int mycount1 = mycount/nLines ;
                    if(mycount % nLines > 0 ) mycount1 ++ ;
                    lblPageNO.Text = nPageNo.ToString() + "/" + mycount1.ToString() ;

                    // Only the last page shows the invoice-wide totals, repeats the invoice
                    // number, uses the gross weight sum as the total weight and shows the shipping
                    // labels. An nPageNo past the page count takes the else branch, so only the
                    // heading row and lblContinue appear.
                    if(nPageNo == mycount1 )
                    {
                        lblCTS.Text = decimal.Parse(dt.Rows[0]["myCt_Num"].ToString()).ToString("n0");
                        lblN.Text = decimal.Parse(dt.Rows[0]["myCt_NetWeight"].ToString()).ToString("n2");
                        lblG.Text = decimal.Parse(dt.Rows[0]["myCt_Weight"].ToString()).ToString("n2");
                        lblContinue.Visible = false ;

                        lblTotalWT.Visible = true ;
                        lblInvoiceNO.Visible = true ;

                        lblInvoiceNO.Text = lblInvoiceCode.Text ;
                        lblTotalWT.Text = lblG.Text ;

                        lblLoading.Visible = true ;
                        lblDischarge.Visible = true ;
                        lblVessel.Visible = true ;
                        lblSailing.Visible = true ;

                    }
                    else
                    {
                        lblContinue.Visible =  true;

                        lblTotalWT.Visible = false ;
                        lblInvoiceNO.Visible = false ;
                        lblLoading.Visible = false ;
                        lblDischarge.Visible = false ;
                        lblVessel.Visible = false ;
                        lblSailing.Visible = false ; 
                    }

                    // nTao 1 hides the numbered labels listed here and sets the borders of all
                    // three tables to 0, so the filled data labels remain visible.
                    if(nTao == 1 )
                    {
                            Label13.Visible = false ;
                    Label23.Visible = false ;
                    Label28.Visible = false ;
                    Label21.Visible = false ;
                    Label27.Visible = false ;
                    Label26.Visible = false ;
                    Label17.Visible = false ;
                    Label19.Visible = false ;
                    Label20.Visible = false ;
                    Label33.Visible = false ;
                    Label11.Visible = false ;
                    Label32.Visible = false ;
                    Label31.Visible = false ;
                    Label22.Visible = false ;
                            Table1.Border = 0 ;
                            Table2.Border = 0 ;
                            Table3.Border = 0 ;

                             Label1.Visible = false ;
                    Label2.Visible = false ;
                    Label3.Visible = false ;
                    }

                }
        


			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Without InitializeComponent, Page_Load is never attached to Load and nothing is filled.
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
			this.lblSailing.DataBinding += new System.EventHandler(this.lblSailing_DataBinding);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void lblSailing_DataBinding(object sender, System.EventArgs e)
        {
        
        }
	}
}
