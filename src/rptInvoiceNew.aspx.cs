/*
 * Renders one page of a printed invoice for the invoice number passed as sFPBH. Page_Load reads
 * the page number, lines per page, decimal places and a layout flag from the request and fills the
 * header labels from the invoice record. It then loads grouped detail lines and appends the rows
 * of the requested page to parallel column labels as line-break-separated text. A third query sums
 * the invoice amount, which is shown only on the last page; earlier pages show the continuation
 * label instead. With nTao equal to 1, the static captions and the table borders are hidden.
 */
namespace Web2004
{
    using DataAccess.DB;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class rptInvoiceNew : Page
    {
        /// <summary>
        /// ASP.NET fills these protected fields from the server controls with the same ID in the
        /// page markup. lblPO, lblPart, lblQty, lblPrice and lblAmount act as parallel columns.
        /// Each detail row must add the same number of line breaks to all of them, or the columns
        /// drift out of line.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label29;
        protected System.Web.UI.WebControls.Label Label35;
        protected System.Web.UI.WebControls.Label Label17;
        protected System.Web.UI.WebControls.Label Label18;
        protected System.Web.UI.WebControls.Label Label19;
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.Label Label27;
        protected System.Web.UI.WebControls.Label Label26;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.Label Label28;
        protected System.Web.UI.WebControls.Label Label30;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.Label Label31;
        protected System.Web.UI.WebControls.Label Label32;
        protected System.Web.UI.WebControls.Label Label33;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.Label lblPart;
        protected System.Web.UI.WebControls.Label lblQty;
        protected System.Web.UI.WebControls.Label lblPrice;
        protected System.Web.UI.WebControls.Label lblAmount;
        protected System.Web.UI.WebControls.Label lblTotalAmount;
        protected System.Web.UI.WebControls.Label lblCurrency;
        protected System.Web.UI.WebControls.Label lblInvocieDate;
        protected System.Web.UI.WebControls.Label lblPageNO;
        protected System.Web.UI.WebControls.Label lblInvoiceCode;
        protected System.Web.UI.WebControls.Label lblPO;
        protected System.Web.UI.WebControls.Label lblDelivery;
        protected System.Web.UI.WebControls.Label lblAttn;
        protected System.Web.UI.WebControls.Label lblCustomerName;
        protected HtmlTable Table1;
        protected HtmlTable Table2;
        protected HtmlTable Table3;
        protected System.Web.UI.WebControls.Label lblRemark;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblPaymentType;
        protected System.Web.UI.WebControls.Label lblContinue;

        /// <summary>
        /// Attaches Page_Load to the Load event; without this wiring the page renders only its
        /// static markup.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Wires the Load handler during initialization, so Page_Load runs on every request,
        /// including postbacks.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Builds the invoice page and does nothing unless sFPBH is in the query string or form.
        /// After that, nPageNo, nLines and nTao are required integers: a missing or non-numeric
        /// value throws from int.Parse. nLines must also be nonzero, because the row count is
        /// divided by it.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            string strSQL;
            DataTable dtb;
            if (base.Request.Params["sFPBH"] != null)
            {
                int nDot;
                int index;
                int nPageCount;
                int nCurrentPage = int.Parse(base.Request.Params["nPageNo"].ToString());
                int nLines = 12;
                nLines = int.Parse(base.Request.Params["nLines"].ToString());
                int nStartRow = (nCurrentPage - 1) * nLines;
                int nTao = int.Parse(base.Request.Params["nTao"].ToString());
                // Single quotes are doubled because the invoice number is concatenated into SQL
                // string literals in all three queries.
                string sFPBH = base.Request.Params["sFPBH"].ToString().Replace("'", "''");
                string acSelect = "";
                // Header query; only the first returned row is read.
                strSQL = "select dtFPRQ ,sFPBH ,sKHBH ,sKHMC ,sKHFPDZ , sFPLXR ,sBZ ,dtJHRQ ,sKHSHDZ ,sFPBZ from v_smXSFP01 where sFPBH = '" + sFPBH + "'";
                dtb = new PublicAccess().PublicSearchDataTable(strSQL);
                // nDot is the number of decimal places for amounts. It defaults to 2 when the
                // parameter is absent or not an integer. It feeds both the SQL decimal(18,nDot)
                // conversions and the n-format strings, so printed line amounts and the summed
                // total round to the same precision.
                nDot = 2;
                try
                {
                    nDot = int.Parse(base.Request.Params["nDot"].ToString());
                }
                catch
                {
                }
                // When no header row matches, every label keeps its markup value, and neither the
                // detail query nor the total query runs.
                if (dtb.Rows.Count > 0)
                {
                    string invoiceDate = "";
                    string invoiceCode = "";
                    string customerName = "";
                    string invoiceAddress = "";
                    string attention = "";
                    string currency = "";
                    // Label1 shows the customer code in parentheses; a code C001 prints as (C001).
                    this.Label1.Text = "(" + dtb.Rows[0]["sKHBH"].ToString().Trim() + ")";
                    // Dates are printed with the short date pattern of the current culture; a null
                    // or unparsable dtFPRQ or dtJHRQ makes DateTime.Parse throw.
                    invoiceDate = DateTime.Parse(dtb.Rows[0]["dtFPRQ"].ToString().Trim()).ToString("d");
                    invoiceCode = dtb.Rows[0]["sFPBH"].ToString().Trim();
                    customerName = dtb.Rows[0]["sKHMC"].ToString().Trim();
                    invoiceAddress = new PublicAccess().ChgEnterToBr(dtb.Rows[0]["sKHFPDZ"].ToString().Trim());
                    attention = dtb.Rows[0]["sFPLXR"].ToString().Trim();
                    currency = dtb.Rows[0]["sBZ"].ToString().Trim();
                    // acSelect holds sKHSHDZ, which becomes the heading line of the part column
                    // below.
                    acSelect = dtb.Rows[0]["sKHSHDZ"].ToString().Trim();
                    this.lblRemark.Text = new PublicAccess().ChgEnterToBr(dtb.Rows[0]["sFPBZ"].ToString().Trim());
                    this.lblCurrency.Text = currency;
                    this.lblAttn.Text = attention;
                    this.lblCustomerName.Text = new PublicAccess().ChgEnterToBr(customerName);
                    this.lblInvocieDate.Text = invoiceDate;
                    this.lblInvoiceCode.Text = invoiceCode;
                    this.lblDelivery.Text = DateTime.Parse(dtb.Rows[0]["dtJHRQ"].ToString().Trim()).ToString("d");
                    // The payment type is found in two steps. The customer record looked up by
                    // customer code gives the nJSFS id, and that id selects the payment method
                    // whose sJSFSMC name is printed.
                    int nShDaID = new CustomerDataAccess().GetacKHDAInfoBysKHBH(dtb.Rows[0]["sKHBH"].ToString().Trim()).nJSFS;
                    this.lblPaymentType.Text = new acJSFSDB().GetacJSFSInfo(nShDaID).sJSFSMC;
                    string partName = "";
                    string partLine1 = "";
                    string partLine2 = "";
                    // Detail lines are grouped by product, delivery note, description, customer
                    // PO, unit and unit price, with quantities and rounded amounts summed.
                    // Ordering by the smallest nXSFPID keeps the groups in the order their first
                    // line was entered. The row count of this grouped result, not the number of
                    // products, drives paging.
                    strSQL = " SELECT   min(nXSFPID),sCPBH  , sCPJC, sKHDH,sSHDBH ,sum(nSHDSL) as nSHDSL, sCPDW,dlFPDJ,sum(convert(decimal(18," + nDot.ToString() + "),dlFPJE))  as dlFPJE  from    v_smXSFP01 where sFPBH = '" + sFPBH + "' group by sCPBH  ,sSHDBH , sCPJC, sKHDH, sCPDW,dlFPDJ  order by  min(nXSFPID) ";
                    dtb = new PublicAccess().PublicSearchDataTable(strSQL);
                    int count = dtb.Rows.Count;
                    if (dtb.Rows.Count > 0)
                    {
                        // Each column starts with one heading line: blank for PO, acSelect for
                        // part, the first row's unit in parentheses for quantity, and the currency
                        // for price and amount.
                        this.lblPO.Text = "<br>";
                        this.lblPart.Text = acSelect + "<br>";
                        this.lblQty.Text = "(" + dtb.Rows[0]["sCPDW"].ToString().Trim() + ")<br>";
                        this.lblPrice.Text = currency + "  <br>";
                        this.lblAmount.Text = currency + "  <br>";
                        // Only rows of the requested page are appended: page 2 with 12 lines
                        // covers indexes 12 to 23. Indexes past the last row are skipped, so a
                        // short last page simply has fewer lines.
                        for (index = (nCurrentPage - 1) * nLines; index < (nCurrentPage * nLines); index++)
                        {
                            if (dtb.Rows.Count > index)
                            {
                                // Every row adds exactly two line breaks to each column. For
                                // customers whose lowercased name contains the given text, the PO
                                // column shows sKHDH on one line and the delivery note number
                                // sSHDBH on the next. For all other customers, the PO is followed
                                // by an empty line.
                                if (customerName.ToLower().IndexOf("mivolix") >= 0)
                                {
                                    System.Web.UI.WebControls.Label poLabel = this.lblPO;
                                    string[] poParts = new string[5];
                                    poParts[0] = poLabel.Text;
                                    poParts[1] = dtb.Rows[index]["sKHDH"].ToString();
                                    poParts[2] = "<br>";
                                    poParts[3] = dtb.Rows[index]["sSHDBH"].ToString().Trim();
                                    poParts[4] = "<br>";
                                    poLabel.Text = string.Concat(poParts);
                                }
                                else
                                {
                                    System.Web.UI.WebControls.Label poLabel = this.lblPO;
                                    poLabel.Text = poLabel.Text + dtb.Rows[index]["sKHDH"].ToString() + "<br><br>";
                                }
                                partName = dtb.Rows[index]["sCPJC"].ToString().Trim();
                                // Part descriptions longer than 22 characters are split after the
                                // 22nd, so a 30-character name prints as 22 characters, then 8.
                                // Anything beyond that stays on the second line without a further
                                // split.
                                if (partName.Length > 22)
                                {
                                    partLine1 = partName.Substring(0, 22);
                                    partLine2 = partName.Substring(22, partName.Length - 22);
                                    System.Web.UI.WebControls.Label partLabel = this.lblPart;
                                    string[] partParts = new string[5];
                                    partParts[0] = partLabel.Text;
                                    partParts[1] = partLine1;
                                    partParts[2] = "<br>";
                                    partParts[3] = partLine2;
                                    partParts[4] = "<br>";
                                    partLabel.Text = string.Concat(partParts);
                                }
                                else
                                {
                                    System.Web.UI.WebControls.Label partLabel = this.lblPart;
                                    partLabel.Text = partLabel.Text + dtb.Rows[index]["sCPJC"].ToString() + "<br><br>";
                                }
                                System.Web.UI.WebControls.Label qtyLabel = this.lblQty;
                                // Quantities print with no decimals, unit prices with four and
                                // amounts with nDot, each with group separators; an amount of
                                // 1234.5 with nDot 2 gives 1,234.50 under an English culture.
                                qtyLabel.Text = qtyLabel.Text + decimal.Parse(dtb.Rows[index]["nSHDSL"].ToString()).ToString("n0") + "<br><br>";
                                System.Web.UI.WebControls.Label priceLabel = this.lblPrice;
                                priceLabel.Text = priceLabel.Text + decimal.Parse(dtb.Rows[index]["dlFPDJ"].ToString()).ToString("n4") + "<br><br>";
                                System.Web.UI.WebControls.Label amountLabel = this.lblAmount;
                                amountLabel.Text = amountLabel.Text + decimal.Parse(dtb.Rows[index]["dlFPJE"].ToString()).ToString("n" + nDot.ToString()) + "<br><br>";
                            }
                        }
                    }
                    // Total query over all lines of the invoice; only column 1, the summed amount,
                    // is read below.
                    string[] totalSqlParts = new string[] { " select count(distinct sCPBH) as myCount , sum(convert(decimal(18,", nDot.ToString(), "),dlFPJE)) as myAmount from   v_smXSFP01 where sFPBH = '", sFPBH, "'" };
                    strSQL = string.Concat(totalSqlParts);
                    dtb = new PublicAccess().PublicSearchDataTable(strSQL);
                    // The page count is the row count divided by lines per page, rounded up: 25
                    // rows at 12 per page gives 2 full pages plus 1, so 3. With no detail rows the
                    // count is 0, so page 1 shows the continuation label.
                    nPageCount = count / nLines;
                    if ((count % nLines) > 0)
                    {
                        nPageCount++;
                    }
                    this.lblPageNO.Text = nCurrentPage.ToString() + "/" + nPageCount.ToString();
                    // The grand total appears only on the last page; every earlier page shows
                    // lblContinue instead.
                    if (nCurrentPage == nPageCount)
                    {
                        this.lblTotalAmount.Text = decimal.Parse(dtb.Rows[0][1].ToString()).ToString("n" + nDot.ToString());
                        this.lblContinue.Visible = false;
                    }
                    else
                    {
                        this.lblContinue.Visible = true;
                    }
                    // With nTao equal to 1, the seventeen caption labels listed here are hidden
                    // and the three tables lose their borders, leaving the data labels and the
                    // remaining controls visible.
                    if (nTao == 1)
                    {
                        this.Label13.Visible = false;
                        this.Label23.Visible = false;
                        this.Label28.Visible = false;
                        this.Label29.Visible = false;
                        this.Label30.Visible = false;
                        this.Label21.Visible = false;
                        this.Label27.Visible = false;
                        this.Label26.Visible = false;
                        this.Label17.Visible = false;
                        this.Label18.Visible = false;
                        this.Label19.Visible = false;
                        this.Label20.Visible = false;
                        this.Label33.Visible = false;
                        this.Label11.Visible = false;
                        this.Label32.Visible = false;
                        this.Label31.Visible = false;
                        this.Label22.Visible = false;
                        this.Table1.Border = 0;
                        this.Table2.Border = 0;
                        this.Table3.Border = 0;
                    }
                }
            }
        }
    }
}
