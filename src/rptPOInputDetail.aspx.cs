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
            if (Request.Params["sDateFM"] != null)
            {
                string str = Session["nLeaderID"].ToString();
                int num = int.Parse(Request.Params["nPageNo"].ToString());
                int num2 = 32;
                string str2 = Request.Params["sDateFM"].ToString().Replace("'", "''");
                string str3 = Request.Params["sDateTO"].ToString().Replace("'", "''");
                string strCondition = "";
                strCondition = Request.Params["sVendorCode"].ToString().Replace("'", "''");
                string str5 = "";
                str5 = Request.Params["sBuyerCode"].ToString().Replace("'", "''");
                string str6 = "";
                str6 = Request.Params["sMaterialCode"].ToString().Replace("'", "''");
                this.lblDateFmTo.Text = "交货日期:" + HttpUtility.HtmlEncode(Request.Params["sDateFM"].ToString()) + "至" + HttpUtility.HtmlEncode(Request.Params["sDateTO"].ToString());
                num2 = 0x21;
                if (Request.Params["nLineNumber"] != null)
                {
                    num2 = int.Parse(Request.Params["nLineNumber"].ToString());
                }
                int num3 = (num - 1) * num2;
                string strSql = ("SELECT  nYCLSLID TRANFLMID,  RTRIM(sGYSJC)+'('+RTRIM(sGYSBH)+')' " +
                    "AS VENDOR , sCGDH PO_NO,dtSLRQ TRAN_DATE, sYCLBH PART_NO ,sYLJC PARTNAME,nCGSL PU" +
                    "RCHASEQTY,nSLSL TRAN_QTY,sCGDW STOCK_UNIT,sSKBZ  CURRENCY ,  dlCGDJ PURCHASEPRICE" +
                    " , (dlCGDJ*nSLSL) AS AMOUNT ,sCGY BUYER,sHCBH  WH_TO  from v_stCGDSL01  Where dtSLR" +
                    "Q >= '") + str2 + "'" + " and dtSLRQ  <= '" + str3 + "' and nFGSID =" + str.ToString();
                if (strCondition.Trim().Length > 0)
                {
                    strSql = (strSql + " and sGYSBH='") + strCondition + "'";
                }
                if (str5.Trim().Length > 0)
                {
                    strSql = (strSql + " and sCGDH in (select sCGDH from puCGD01 where sCGY='") + str5 + "')";
                }
                if (str6.Trim().Length > 0)
                {
                    strSql = strSql + " and ( sYCLBH like '" + str6 + "%' or sYLJC like '" + str6 + "%' )";
                }
                strSql = strSql + " order by nYCLSLID ";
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
                strSql = "SELECT  count(nYCLSLID) from v_stCGDSL01  Where dtSLRQ >= '" + str2 + "'" + " and dtSLRQ  <= '" + str3 + "' and nFGSID =" + str.ToString();
                if (strCondition.Trim().Length > 0)
                {
                    strSql = (strSql + " and sGYSBH='") + strCondition + "'";
                }
                if (str5.Trim().Length > 0)
                {
                    strSql = (strSql + " and sCGDH in (select sCGDH from puCGD01 where sCGY='") + str5 + "')";
                }
                if (str6.Trim().Length > 0)
                {
                    strSql = strSql + " and ( sYCLBH like '" + str6 + "%' or sYLJC like '" + str6 + "%' )";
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
