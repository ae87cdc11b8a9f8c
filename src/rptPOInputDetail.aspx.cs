/*
 * Builds a paged report of rows from v_stCGDSL01 whose dtSLRQ falls between two query-string
 * dates, limited to the session's nLeaderID and optionally narrowed by vendor, buyer and material.
 * Page_Load reads the query string and runs one SELECT for the grid rows. It then runs a COUNT
 * with the same conditions and shows the page number against the total page count. OnInit wires
 * Page_Load through InitializeComponent.
 */
namespace Web2004
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DataAccess.DB;

    public class rptPOInputDetail : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblDateFmTo;
        protected System.Web.UI.WebControls.Label lblPages;
        protected System.Web.UI.WebControls.Panel Panel1;

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Acts only when sDateFM is given. Inside this block nPageNo, sDateTO, sVendorCode,
            // sBuyerCode and sMaterialCode must also be present, because ToString or int.Parse on
            // a missing value throws.
            if (Request.Params["sDateFM"] != null)
            {
                // A missing nLeaderID in session throws here. Its value is appended unquoted to
                // both queries as the nFGSID condition.
                string sLeaderID = Session["nLeaderID"].ToString();
                int nPageNo = int.Parse(Request.Params["nPageNo"].ToString());
                int nLineNumber = 32;
                // Single quotes are doubled, the SQL escape for a quote inside a quoted literal,
                // because each value is concatenated into the query text.
                string sDateFM = Request.Params["sDateFM"].ToString().Replace("'", "''");
                string sDateTO = Request.Params["sDateTO"].ToString().Replace("'", "''");
                string sVendorCode = Request.Params["sVendorCode"].ToString().Replace("'", "''");
                string sBuyerCode = Request.Params["sBuyerCode"].ToString().Replace("'", "''");
                string sMaterialCode = Request.Params["sMaterialCode"].ToString().Replace("'", "''");
                // The label shows the raw request values, HTML-encoded, not the quote-doubled
                // copies.
                this.lblDateFmTo.Text = "交货日期:" + HttpUtility.HtmlEncode(Request.Params["sDateFM"].ToString()) + "至" + HttpUtility.HtmlEncode(Request.Params["sDateTO"].ToString());
                // Rows per page default to 33 unless nLineNumber is passed.
                nLineNumber = 33;
                if (Request.Params["nLineNumber"] != null)
                {
                    nLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());
                }
                int nStartRow = (nPageNo - 1) * nLineNumber;
                // Both date bounds are inclusive. AMOUNT is computed per row as dlCGDJ times
                // nSLSL, so 2.5 and 40 give 100.
                string strSql = ("SELECT  nYCLSLID TRANFLMID,  RTRIM(sGYSJC)+'('+RTRIM(sGYSBH)+')' " +
                    "AS VENDOR , sCGDH PO_NO,dtSLRQ TRAN_DATE, sYCLBH PART_NO ,sYLJC PARTNAME,nCGSL PU" +
                    "RCHASEQTY,nSLSL TRAN_QTY,sCGDW STOCK_UNIT,sSKBZ  CURRENCY ,  dlCGDJ PURCHASEPRICE" +
                    " , (dlCGDJ*nSLSL) AS AMOUNT ,sCGY BUYER,sHCBH  WH_TO  from v_stCGDSL01  Where dtSLR" +
                    "Q >= '") + sDateFM + "'" + " and dtSLRQ  <= '" + sDateTO + "' and nFGSID =" + sLeaderID;
                if (sVendorCode.Trim().Length > 0)
                {
                    strSql = (strSql + " and sGYSBH='") + sVendorCode + "'";
                }
                if (sBuyerCode.Trim().Length > 0)
                {
                    // A row passes the buyer filter when its sCGDH belongs to a puCGD01 order
                    // whose sCGY equals the buyer code.
                    strSql = (strSql + " and sCGDH in (select sCGDH from puCGD01 where sCGY='") + sBuyerCode + "')";
                }
                if (sMaterialCode.Trim().Length > 0)
                {
                    // Prefix match: sMaterialCode "AB" keeps rows whose sYCLBH or sYLJC starts
                    // with AB.
                    strSql = strSql + " and ( sYCLBH like '" + sMaterialCode + "%' or sYLJC like '" + sMaterialCode + "%' )";
                }
                strSql = strSql + " order by nYCLSLID ";
                // The whole result is bound. PageSize and the zero-based CurrentPageIndex select
                // the page, so nPageNo 1 maps to index 0.
                this.dgdDetail.DataSource = new PublicAccess().PublicSearchDataTable(strSql);
                this.dgdDetail.PageSize = nLineNumber;
                this.dgdDetail.CurrentPageIndex = nPageNo - 1;
                try
                {
                    this.dgdDetail.DataBind();
                }
                catch
                {
                }
                // The count repeats every filter of the row query so that the page total matches
                // the grid. Change both together.
                strSql = "SELECT  count(nYCLSLID) from v_stCGDSL01  Where dtSLRQ >= '" + sDateFM + "'" + " and dtSLRQ  <= '" + sDateTO + "' and nFGSID =" + sLeaderID;
                if (sVendorCode.Trim().Length > 0)
                {
                    strSql = (strSql + " and sGYSBH='") + sVendorCode + "'";
                }
                if (sBuyerCode.Trim().Length > 0)
                {
                    strSql = (strSql + " and sCGDH in (select sCGDH from puCGD01 where sCGY='") + sBuyerCode + "')";
                }
                if (sMaterialCode.Trim().Length > 0)
                {
                    strSql = strSql + " and ( sYCLBH like '" + sMaterialCode + "%' or sYLJC like '" + sMaterialCode + "%' )";
                }
                DataTable dtCount = new PublicAccess().PublicSearchDataTable(strSql);
                int nTotalCount = int.Parse(dtCount.Rows[0][0].ToString());
                // Ceiling division: 70 rows at 33 per page gives 70/33 = 2 with remainder 4, so 3
                // pages, shown as "1/3" on the first page.
                int nTotalPage = nTotalCount / nLineNumber;
                if ((nTotalCount % nLineNumber) > 0)
                {
                    nTotalPage++;
                }
                this.lblPages.Text = "页码： " + nPageNo.ToString() + "/" + nTotalPage.ToString();
            }
        }

        /// <summary>
        /// Load is attached before base.OnInit so that Page_Load runs when the page loads.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
            base.OnInit(e);
        }
    }
}
