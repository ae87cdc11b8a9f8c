/*
 * Produces a printable batch of cards, one for each active production job whose code lies between
 * sJobCodeFM and sJobCodeTO. Page_Load runs one query that returns each job with its order
 * quantity, the quantity already placed on all jobs of the same order, and an end date. It then
 * builds one fixed-layout HTML block per row and concatenates the blocks into a single string.
 * Each block is sized in millimetres from sWidth and sHeight and forces a page break after it. The
 * result goes into lblBody, whose text is emitted as markup.
 */
namespace Web2004
{
    using DataAccess.DB;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class rptMadeOrderCard : Page
    {
        /// <summary>
        /// Protected fields map to the controls with the same ID in the page markup; only lblBody
        /// is set by this code.
        /// </summary>
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.Label lblBody;
        protected System.Web.UI.WebControls.Label Label13;

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Card values are declared outside the loop and are not cleared per row, so a value
            // whose parse fails keeps what the previous card had.
            string html;
            string sJobCodeFM;
            string sJobCodeTO;
            string sWidth;
            string strSQL;
            DataTable dtb;
            string jobCode;
            string saleOrderCode;
            string productCode;
            string productName;
            string productQty;
            string customerName;
            string beginDate;
            string endDate;
            string customerPO;
            string stockCode;
            string lotQty;
            int jobedQty;
            int remainQty;
            string sSFHB;
            int rowIndex;
            // Nothing is generated unless sJobCodeFM is given; sJobCodeTO, sWidth and sHeight are
            // then required, and a missing one throws.
            if (base.Request.Params["sJobCodeFM"] != null)
            {
                html = "";
                // Quotes are doubled in the range bounds because the bounds are spliced into SQL
                // string literals.
                sJobCodeFM = base.Request.Params["sJobCodeFM"].ToString().Replace("'", "''");
                sJobCodeTO = base.Request.Params["sJobCodeTO"].ToString().Replace("'", "''");
                sWidth = base.Request.Params["sWidth"].ToString();
                string sHeight = base.Request.Params["sHeight"].ToString();
                // Selects active jobs (nGZDZT 1) with codes between the bounds inclusive, compared
                // as strings, in code order. Qty is the largest nDGSL of the job's order, or 0.
                // JobedQty sums nSCSL over every job of that order. EndDate falls back to dtSCRQ
                // when no linked prMPS01 row exists.
                strSQL = "\tselect nGZDID JobID , sGZDBH JobCode ,sDDBH SaleOrderCode ,sCPBH ProductCode ,sCPJC ProductName , nSCSL ProductQty ,dtSCRQ BeginDate , Dept= sSCBM, Planer =sZDRY, StockCode ='' ,   CustomerName= sKHJC,  CustomerPO= sKHDH,RequestDate =isnull((select max(dtJHRQ) from smXSDD01 where  nXSDDID = nDDID ),dtSCRQ),Qty =isnull((select max(nDGSL) from smXSDD01 where  nXSDDID = nDDID ),0),EndDate= isnull(( select dtJHCHRQ from prMPS01 where prMPS01.nMPSID = v_prGZD01.nMPSID ) ,dtSCRQ) ,   JobedQty = (select isnull(sum(nSCSL),0) from prGZD01 where  prGZD01.nDDID= v_prGZD01.nDDID ) ,sSFHB from v_prGZD01  where nGZDZT = 1 and  sGZDBH >='" + sJobCodeFM + "' and sGZDBH <='" + sJobCodeTO + "' order by sGZDBH ";
                dtb = new PublicAccess().PublicSearchDataTable(strSQL);
                jobCode = "";
                saleOrderCode = "";
                productCode = "";
                productName = "";
                productQty = "";
                customerName = "";
                beginDate = "";
                endDate = "";
                customerPO = "";
                stockCode = "";
                lotQty = "";
                jobedQty = 0;
                remainQty = 0;
                sSFHB = "";
                for (rowIndex = 0; rowIndex < dtb.Rows.Count; rowIndex++)
                {
                    jobCode = dtb.Rows[rowIndex]["JobCode"].ToString().Trim();
                    saleOrderCode = dtb.Rows[rowIndex]["SaleOrderCode"].ToString().Trim();
                    productCode = dtb.Rows[rowIndex]["ProductCode"].ToString().Trim();
                    productName = dtb.Rows[rowIndex]["ProductName"].ToString().Trim();
                    // Quantities are parsed as decimals and then truncated to int, so 1200.00
                    // prints as 1200 and 10.9 as 10.
                    productQty = ((int) decimal.Parse(dtb.Rows[rowIndex]["ProductQty"].ToString())).ToString();
                    customerName = dtb.Rows[rowIndex]["CustomerName"].ToString().Trim();
                    beginDate = DateTime.Parse(dtb.Rows[rowIndex]["BeginDate"].ToString().Trim()).ToString("d");
                    // If EndDate cannot be parsed, the card shows the previous card's end date, or
                    // an empty string on the first card.
                    try
                    {
                        endDate = DateTime.Parse(dtb.Rows[rowIndex]["EndDate"].ToString().Trim()).ToString("d");
                    }
                    catch
                    {
                    }
                    try
                    {
                        stockCode = "";
                    }
                    catch
                    {
                    }
                    // An unparsable Qty leaves lotQty at the previous card's value. On the first
                    // card it stays empty, and the decimal.Parse below would then throw.
                    try
                    {
                        lotQty = ((int) decimal.Parse(dtb.Rows[rowIndex]["Qty"].ToString())).ToString();
                    }
                    catch
                    {
                    }
                    customerPO = dtb.Rows[rowIndex]["CustomerPO"].ToString().Trim();
                    sSFHB = dtb.Rows[rowIndex]["sSFHB"].ToString().Trim();
                    // The remaining quantity is the order quantity minus everything placed on its
                    // jobs: an order of 1000 with jobs totalling 600 leaves 400. It goes negative
                    // when the jobs exceed the order.
                    jobedQty = (int) decimal.Parse(dtb.Rows[rowIndex]["JobedQty"].ToString());
                    remainQty = (int) (decimal.Parse(lotQty) - jobedQty);
                    // When the job's quantity differs from the order quantity, both are shown, as
                    // in 600/1000; equal values print once.
                    if (int.Parse(productQty) != int.Parse(lotQty))
                    {
                        productQty = productQty + "/" + lotQty;
                    }
                    // Each card is wrapped in a block sized from sWidth and sHeight in millimetres
                    // that forces a page break after it. Both values are attribute-encoded because
                    // they are copied from the request into the style attribute.
                    string[] divParts = new string[] { html, "<div  style=\"height:", HttpUtility.HtmlAttributeEncode(sHeight), "mm;width:", HttpUtility.HtmlAttributeEncode(sWidth), "mm;PAGE-BREAK-AFTER: always\">" };
                    html = string.Concat(divParts);
                    // Text fields from the database are HTML-encoded before insertion, while dates
                    // and integer quantities formatted by this code are inserted as they are. The
                    // array begins with the accumulated html, so each card is appended after the
                    // earlier ones.
                    string[] tableParts = new string[24];
                    tableParts[0] = html;
                    tableParts[1] = "\t\t\t<TABLE id=\"Table1\" cellSpacing=\"0\" borderColorDark=\"#ffffff\" cellPadding=\"0\"  height=\"180\" width=\"350\" borderColorLight=\"whitesmoke\" border=\"1\" style=\"FONT-SIZE: 10pt\">\t\t\t\t<TR>\t\t\t\t\t<TD style=\"FONT-SIZE: 20pt\" align=\"middle\" colSpan=\"4\">LOT确认票</TD>\t\t\t\t<TR>\t\t\t\t\t<TD>&nbsp;工单编号</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[2] = HttpUtility.HtmlEncode(jobCode);
                    tableParts[3] = "</TD>\t\t\t\t\t<TD>&nbsp;客户\t\t\t\t\t</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[4] = HttpUtility.HtmlEncode(customerName);
                    tableParts[5] = "</TD> \t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD>&nbsp;生产日期</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[6] = beginDate;
                    tableParts[7] = "</TD>\t\t\t\t\t<TD>&nbsp;结束日期</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[8] = endDate;
                    tableParts[9] = "</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD>&nbsp;品名</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[10] = HttpUtility.HtmlEncode(productName);
                    tableParts[11] = "</TD>\t\t\t\t\t<TD>&nbsp;生产数</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[12] = productQty;
                    tableParts[13] = "</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD>&nbsp;内部单号</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[14] = HttpUtility.HtmlEncode(saleOrderCode);
                    tableParts[15] = "</TD>\t\t\t\t\t<TD>&nbsp;P/O NO</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[16] = HttpUtility.HtmlEncode(customerPO);
                    tableParts[17] = "</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD>&nbsp;LOT 数</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[18] = lotQty;
                    tableParts[19] = "</TD>\t\t\t\t\t<TD>&nbsp;是否环保</TD>\t\t\t\t\t<TD>&nbsp;";
                    tableParts[20] = HttpUtility.HtmlEncode(sSFHB);
                    tableParts[21] = "</TD>\t\t\t\t</TR>\t\t\t</TABLE>\t\t\t<TABLE id=\"Table2\" cellSpacing=\"0\" borderColorDark=\"#ffffff\" cellPadding=\"0\" height=\"300\"  width=\"350\" borderColorLight=\"whitesmoke\" border=\"1\" style=\"FONT-SIZE: 10pt\">\t\t\t\t<TR>\t\t\t\t\t<TD width=\"150\" colSpan=\"2\">&nbsp;注残：";
                    // The second table carries the remaining quantity; the rest of it is fixed
                    // headings and empty cells.
                    tableParts[22] = remainQty.ToString();
                    tableParts[23] = "</TD>\t\t\t\t\t<TD width=\"50\">&nbsp;作业日</TD>\t\t\t\t\t<TD width=\"50\">&nbsp;作业者</TD>\t\t\t\t\t<TD width=\"50\">&nbsp;生产数</TD>\t\t\t\t\t<TD width=\"50\">&nbsp;确认者</TD>\t\t\t\t\t<TD width=\"50\">&nbsp;发行者</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD width=\"10%\" rowSpan=\"5\">&nbsp;工<br>&nbsp;程<br>&nbsp;名</TD>\t\t\t\t\t<TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD>&nbsp;</TD>\t<TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD colSpan=\"10\">&nbsp;联络事项：</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD width=\"10%\" rowSpan=\"7\">&nbsp;品<br>&nbsp;管<BR>&nbsp;课<br>&nbsp;记<br>&nbsp;录<br>&nbsp;栏</TD>\t\t\t\t\t<TD width=\"50\" colSpan=\"2\">&nbsp;工程名</TD>\t\t\t\t\t<TD width=\"50\">&nbsp;检查日</TD>\t\t\t\t\t<TD width=\"50\">&nbsp;检查数</TD>\t\t\t\t\t<TD width=\"50\">&nbsp;检查者</TD>\t\t\t\t\t<TD width=\"50\">&nbsp;确认者</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD colSpan=\"2\">&nbsp;切断检查</TD>\t\t\t\t\t<TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD colSpan=\"2\">&nbsp;压着检查</TD>\t\t\t\t\t<TD>&nbsp;</TD>\t\t\t\t\t<TD>&nbsp;&nbsp;</TD>\t\t\t\t\t<TD>&nbsp;</TD>\t\t\t\t\t<TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD colSpan=\"2\">&nbsp;上锡检查</TD>\t\t\t\t\t<TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD><TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD colSpan=\"2\">&nbsp;插入检查</TD>\t\t\t\t\t<TD>&nbsp;</TD>\t<TD>&nbsp;</TD>\t<TD>&nbsp;</TD>\t<TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD colSpan=\"2\">&nbsp;导通检查</TD>\t\t\t\t\t<TD>&nbsp;</TD>\t<TD>&nbsp;</TD>\t<TD>&nbsp;</TD>\t<TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t<TR>\t\t\t\t\t<TD colSpan=\"2\">&nbsp;外观检查</TD>\t\t\t\t\t<TD>&nbsp;</TD>\t\t\t<TD>&nbsp;</TD>\t<TD>&nbsp;</TD>\t<TD>&nbsp;</TD>\t\t\t\t</TR>\t\t\t\t</TABLE>";
                    html = string.Concat(tableParts);
                    html = html + "</div>";
                }
                // A Label renders its Text without encoding, so the built markup appears as HTML;
                // when no jobs match, the label becomes empty.
                this.lblBody.Text = html;
            }
        }
    }
}
