/*
 * Builds a paged report of v_puCGD01 rows that have nCGDZT 1 or 18, nCGSL greater than nSHSL and
 * dtJHRQ inside a query-string date range. Vendor, buyer, order number and material can narrow the
 * rows further. Page_Load reads and quote-escapes the parameters and binds the row query to the
 * grid. It then runs a COUNT with the same conditions to show the current page over the total
 * pages. No session value enters either query. OnInit wires Page_Load through InitializeComponent.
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

    public class rptPONotInputDetail : System.Web.UI.Page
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
            // Runs only when sDateFM is present. nPageNo, sDateTO, sVendorCode, sBuyerCode,
            // sMaterialCode and sPoNO must then also be present, or ToString or int.Parse throws.
            if (Request.Params["sDateFM"] != null)
            {
                int nPageNo = int.Parse(Request.Params["nPageNo"].ToString());
                int nLineNumber = 0;
                // Single quotes are doubled because each value is spliced into a quoted SQL
                // literal.
                string sDateFM = Request.Params["sDateFM"].ToString().Replace("'", "''");
                string sDateTO = Request.Params["sDateTO"].ToString().Replace("'", "''");
                this.lblDateFmTo.Text = "日期:" + HttpUtility.HtmlEncode(Request.Params["sDateFM"].ToString()) + "至" + HttpUtility.HtmlEncode(Request.Params["sDateTO"].ToString());
                string sVendorCode = Request.Params["sVendorCode"].ToString().Replace("'", "''");
                string sBuyerCode = Request.Params["sBuyerCode"].ToString().Replace("'", "''");
                string sMaterialCode = Request.Params["sMaterialCode"].ToString().Replace("'", "''");
                string sPoNO = Request.Params["sPoNO"].ToString().Replace("'", "''");
                // Rows per page default to 33 unless nLineNumber is passed.
                nLineNumber = 33;
                if (Request.Params["nLineNumber"] != null)
                {
                    nLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());
                }
                // A zero or negative nLineNumber falls back to 33. This also keeps the later
                // page-count division and remainder from dividing by zero.
                if (nLineNumber < 1)
                {
                    nLineNumber = 33;
                }
                int nStartRow = (nPageNo - 1) * nLineNumber;
                // NOTRECEIVEQTY is nCGSL minus nSHSL, and AMOUNT multiplies it by dlCGDJ. For
                // example, nCGSL 100, nSHSL 40 and dlCGDJ 2.5 give 60 and 150. The nCGSL > nSHSL
                // condition keeps that quantity positive. Both date bounds are inclusive.
                string strSql = ("SELECT nCGDID PurchaseDetailID,sCGDH PurchaseCode,RTRIM(sGYSJC)+'('+RTRIM(sGYSBH)" +
                    "+')' AS VENDOR ,dtJHRQ RequestDate ,sYCLBH MaterialCode  ,  sYLJC MaterialName,nCG" +
                    "SL PurchaseQty,(nCGSL- nSHSL) AS NOTRECEIVEQTY ,sCGDW STOREUNIT ,sSKBZ CURRENCY ,d" +
                    "lCGDJ PURCHASEPRICE,   (nCGSL- nSHSL)*dlCGDJ AS AMOUNT ,sCGY BUYER,sCGDBZ Remark " +
                    " FROM v_puCGD01   WHERE (  nCGDZT =1 or nCGDZT = 18 )  AND nCGSL > nSHSL    ") + " and dtJHRQ >= '" + sDateFM + "'";
                strSql = strSql + " and dtJHRQ <= '" + sDateTO + "'";
                if (sVendorCode.Trim().Length > 0)
                {
                    strSql = strSql + " and sGYSBH='" + sVendorCode + "'";
                }
                if (sBuyerCode.Trim().Length > 0)
                {
                    // The buyer is matched directly on the view's sCGY column.
                    strSql = strSql + " and sCGY='" + sBuyerCode + "'";
                }
                if (sPoNO.Trim().Length > 0)
                {
                    // sPoNO must match sCGDH exactly, unlike the prefix match used for material.
                    strSql = strSql + " and sCGDH='" + sPoNO + "'";
                }
                if (sMaterialCode.Trim().Length > 0)
                {
                    // Prefix match: "AB" keeps rows whose sYCLBH or sYLJC starts with AB.
                    strSql = strSql + " and ( sYCLBH like '" + sMaterialCode + "%' or  sYLJC like '" + sMaterialCode + "%' ) ";
                }
                strSql = strSql + " order by nCGDID ";
                this.dgdDetail.DataSource = new PublicAccess().PublicSearchDataTable(strSql);
                this.dgdDetail.PageSize = nLineNumber;
                // CurrentPageIndex is zero-based, so nPageNo 1 selects index 0 of the bound
                // result.
                this.dgdDetail.CurrentPageIndex = nPageNo - 1;
                try
                {
                    this.dgdDetail.DataBind();
                }
                catch
                {
                }
                // The count repeats the status, quantity, date and optional filters of the row
                // query so the page total agrees with the grid. Any change to one query must be
                // made in the other.
                strSql = " select count(nCGDID) from v_puCGD01 where  (  nCGDZT =1 or nCGDZT = 18 )  AND nCGSL > nSHSL   ";
                strSql = strSql + " and dtJHRQ >= '" + sDateFM + "'";
                strSql = strSql + " and dtJHRQ <= '" + sDateTO + "'";
                if (sVendorCode.Trim().Length > 0)
                {
                    strSql = strSql + " and sGYSBH='" + sVendorCode + "'";
                }
                if (sBuyerCode.Trim().Length > 0)
                {
                    strSql = strSql + " and sCGY='" + sBuyerCode + "'";
                }
                if (sPoNO.Trim().Length > 0)
                {
                    strSql = strSql + " and sCGDH='" + sPoNO + "'";
                }
                if (sMaterialCode.Trim().Length > 0)
                {
                    strSql = strSql + " and ( sYCLBH like '" + sMaterialCode + "%' or  sYLJC like '" + sMaterialCode + "%' ) ";
                }
                DataTable dtCount = new PublicAccess().PublicSearchDataTable(strSql);
                int nTotalCount = int.Parse(dtCount.Rows[0][0].ToString());
                // Ceiling division: 66 rows at 33 per page gives exactly 2 pages, while 67 rows
                // leaves remainder 1 and gives 3.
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
