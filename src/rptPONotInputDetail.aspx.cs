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
            if (Request.Params["sDateFM"] != null)
            {
                int num = int.Parse(Request.Params["nPageNo"].ToString());
                int num2 = 0;
                string str = Request.Params["sDateFM"].ToString().Replace("'", "''");
                string str2 = Request.Params["sDateTO"].ToString().Replace("'", "''");
                this.lblDateFmTo.Text = "日期:" + HttpUtility.HtmlEncode(Request.Params["sDateFM"].ToString()) + "至" + HttpUtility.HtmlEncode(Request.Params["sDateTO"].ToString());
                string strCondition = "";
                strCondition = Request.Params["sVendorCode"].ToString().Replace("'", "''");
                string str4 = "";
                str4 = Request.Params["sBuyerCode"].ToString().Replace("'", "''");
                string str5 = "";
                str5 = Request.Params["sMaterialCode"].ToString().Replace("'", "''");
                string str6 = "";
                str6 = Request.Params["sPoNO"].ToString().Replace("'", "''");
                num2 = 0x21;
                if (Request.Params["nLineNumber"] != null)
                {
                    num2 = int.Parse(Request.Params["nLineNumber"].ToString());
                }
                if (num2 < 1)
                {
                    num2 = 0x21;
                }
                int num3 = (num - 1) * num2;
                string strSql = ("SELECT nCGDID PurchaseDetailID,sCGDH PurchaseCode,RTRIM(sGYSJC)+'('+RTRIM(sGYSBH)" +
                    "+')' AS VENDOR ,dtJHRQ RequestDate ,sYCLBH MaterialCode  ,  sYLJC MaterialName,nCG" +
                    "SL PurchaseQty,(nCGSL- nSHSL) AS NOTRECEIVEQTY ,sCGDW STOREUNIT ,sSKBZ CURRENCY ,d" +
                    "lCGDJ PURCHASEPRICE,   (nCGSL- nSHSL)*dlCGDJ AS AMOUNT ,sCGY BUYER,sCGDBZ Remark " +
                    " FROM v_puCGD01   WHERE (  nCGDZT =1 or nCGDZT = 18 )  AND nCGSL > nSHSL    ") + " and dtJHRQ >= '" + str + "'";
                strSql = strSql + " and dtJHRQ <= '" + str2 + "'";
                if (strCondition.Trim().Length > 0)
                {
                    strSql = strSql + " and sGYSBH='" + strCondition + "'";
                }
                if (str4.Trim().Length > 0)
                {
                    strSql = strSql + " and sCGY='" + str4 + "'";
                }
                if (str6.Trim().Length > 0)
                {
                    strSql = strSql + " and sCGDH='" + str6 + "'";
                }
                if (str5.Trim().Length > 0)
                {
                    strSql = strSql + " and ( sYCLBH like '" + str5 + "%' or  sYLJC like '" + str5 + "%' ) ";
                }
                strSql = strSql + " order by nCGDID ";
                this.dgdDetail.DataSource = new PublicAccess().PublicSearchDataTable(strSql);
                this.dgdDetail.PageSize = num2;
                this.dgdDetail.CurrentPageIndex = num - 1;
                try
                {
                    this.dgdDetail.DataBind();
                }
                catch
                {
                }
                strSql = " select count(nCGDID) from v_puCGD01 where  (  nCGDZT =1 or nCGDZT = 18 )  AND nCGSL > nSHSL   ";
                strSql = strSql + " and dtJHRQ >= '" + str + "'";
                strSql = strSql + " and dtJHRQ <= '" + str2 + "'";
                if (strCondition.Trim().Length > 0)
                {
                    strSql = strSql + " and sGYSBH='" + strCondition + "'";
                }
                if (str4.Trim().Length > 0)
                {
                    strSql = strSql + " and sCGY='" + str4 + "'";
                }
                if (str6.Trim().Length > 0)
                {
                    strSql = strSql + " and sCGDH='" + str6 + "'";
                }
                if (str5.Trim().Length > 0)
                {
                    strSql = strSql + " and ( sYCLBH like '" + str5 + "%' or  sYLJC like '" + str5 + "%' ) ";
                }
                DataTable table = new PublicAccess().PublicSearchDataTable(strSql);
                int num5 = int.Parse(table.Rows[0][0].ToString());
                int num6 = num5 / num2;
                if ((num5 % num2) > 0)
                {
                    num6++;
                }
                this.lblPages.Text = "页码： " + num.ToString() + "/" + num6.ToString();
            }
        }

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
