/*
 * Sales report page that turns a date range into either an Excel download or a report window. On
 * first load it runs the language routines on the controls and fills the currency list. Button1
 * and Button2 run the same stored procedure over the TextBox8 to TextBox17 range, differing only
 * in a final flag of 0 or 1. ImageButton13 exports sales amounts for a customer and an optional
 * currency over the requested-date range. ImageButton14 opens a report page with that customer and
 * range in its query string. An unparsable date stops each action with an alert before any query
 * runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using Microsoft.VisualBasic;

namespace Web2004
{
    #region 销售报表


    public class xSOReport1 : PageBase
    {
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.TextBox txtLines;
        protected System.Web.UI.WebControls.TextBox TextBox17;
        protected System.Web.UI.WebControls.Label Label42;
        protected System.Web.UI.WebControls.TextBox TextBox8;
        protected System.Web.UI.WebControls.Label Label43;
        protected System.Web.UI.WebControls.Label Label44;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.ImageButton ImageButton13;
        protected System.Web.UI.WebControls.ImageButton ImageButton14;
        protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
        protected System.Web.UI.WebControls.DropDownList ddlCurrency;
        protected System.Web.UI.WebControls.TextBox txtCust;
        protected System.Web.UI.WebControls.Label Label30;
        protected System.Web.UI.WebControls.TextBox txtRequestDateTO;
        protected System.Web.UI.WebControls.Label Label31;
        protected System.Web.UI.WebControls.TextBox txtRequestDateFM;
        protected System.Web.UI.WebControls.Label Label32;
        protected System.Web.UI.WebControls.Label Label33;
        protected System.Web.UI.WebControls.TextBox txtPageNo;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            if (!this.Page.IsPostBack)
            {
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);
                myBindDdlCurrency();

            }

        }
        private void myBindDdlCurrency()
        {
            // Codes and names are trimmed so the list values carry no padding into the stored
            // procedure.
            string sql = "   select rtrim(currencycode) as currencycode,rtrim(currency) as currency "
            + " from  TB_Currency order by currencycode";
            DataTable dt = new PublicAccess().PublicSearchDataTable(sql);
            ddlCurrency.Items.Clear();
            ddlCurrency.DataSource = dt;
            ddlCurrency.DataValueField = "currencycode";
            ddlCurrency.DataTextField = "currency";
            ddlCurrency.DataBind();
            // Inserted after DataBind at position 0, so the empty-value entry is selected by
            // default and sends '' as the currency argument.
            ddlCurrency.Items.Insert(0, new System.Web.UI.WebControls.ListItem("不进行币种换算", ""));
        }

        /// <summary>
        /// Same quoting rule as on the stocktake page: apostrophes doubled, null turned into an
        /// empty string.
        /// </summary>
        private static string SqlQuote(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.ImageButton13.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton13_Click);
            this.ImageButton14.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton14_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void Button1_Click(object sender, System.EventArgs e)
        {

            string sStart = "";
            string sEnd = "";
            try
            {
                // Both dates must parse. They are then rewritten in the server culture's short
                // date format, which is the text the stored procedure receives.
                sStart = DateTime.Parse(this.TextBox8.Text).ToString("d");
                sEnd = DateTime.Parse(this.TextBox17.Text).ToString("d");
            }
            catch
            {
                string sScript = "<script language= javascript>alert('请输入有效的纳期段!');</script>";
                this.Response.Write(sScript);
                return;
            }
            // Button2 sends the same call with a final 1 instead of 0.
            string sql = "exec spTB_GetSaleAmountByGoodCustTypeForAllCustomer  '" + sStart + "','" + sEnd + "' , 0 ";
            DataTable dt = new PublicAccess().PublicSearchDataTable(sql);
            // With no rows nothing is downloaded and no message is shown. Month and day in the
            // file name are not zero-padded, so month 3 and day 7 give the suffix ending "37".
            if (dt.Rows.Count > 0) ExportExcel.exportToExcel(Response, Server, dt, "GetSaleAmountByGoodCustTypeForAllCustomer" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString());

        }

        private void Button2_Click(object sender, System.EventArgs e)
        {
            string sStart = "";
            string sEnd = "";
            try
            {
                sStart = DateTime.Parse(this.TextBox8.Text).ToString("d");
                sEnd = DateTime.Parse(this.TextBox17.Text).ToString("d");
            }
            catch
            {
                string sScript = "<script language= javascript>alert('请输入有效的纳期段!');</script>";
                this.Response.Write(sScript);
                return;
            }
            // Same range check and export as Button1, with the final flag set to 1.
            string sql = "exec spTB_GetSaleAmountByGoodCustTypeForAllCustomer  '" + sStart + "','" + sEnd + "' , 1 ";
            DataTable dt = new PublicAccess().PublicSearchDataTable(sql);
            if (dt.Rows.Count > 0) ExportExcel.exportToExcel(Response, Server, dt, "GetSaleAmountByGoodCustTypeForAllCustomer" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString());

        }

        private void ImageButton14_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {

            string sCustomerCode = this.txtCust.Text;
            string sStart = "";
            string sEnd = "";
            try
            {
                sStart = DateTime.Parse(this.txtRequestDateFM.Text).ToString("d");
                sEnd = DateTime.Parse(this.txtRequestDateTO.Text).ToString("d");
            }
            catch
            {
                string sScript = "<script language= javascript>alert('请输入有效的日期段!');</script>";
                this.Response.Write(sScript);
                return;
            }

            // The customer code is URL-encoded and its apostrophes become %27, so it cannot close
            // the single-quoted JavaScript string below. The dates are inserted unencoded, and
            // nTypeID is always 1.
            string sParam = "?sDateFM=" + sStart + "&sDateTO=" + sEnd + "&sCustomerCode=" + Server.UrlEncode(sCustomerCode).Replace("'", "%27") + "&nTypeID=1";

            string strScript = "<script language='JavaScript'>";
            // Opening into the named window 'report' makes later clicks reuse the same browser
            // window.
            strScript = strScript + "\twindow.open ('../Report/rptGetSaleAmountByGoodCustType.aspx" + sParam + "', 'report') </script>";
            this.Response.Write(strScript);

        }

        private void ImageButton13_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sCustomerCode = this.txtCust.Text;
            // Empty when the first, no-conversion entry is selected.
            string sCurrency = this.ddlCurrency.SelectedItem.Value;
            string sStart = "";
            string sEnd = "";
            try
            {
                sStart = DateTime.Parse(this.txtRequestDateFM.Text).ToString("d");
                sEnd = DateTime.Parse(this.txtRequestDateTO.Text).ToString("d");
            }
            catch
            {
                string sScript = "<script language= javascript>alert('请输入有效的日期段!');</script>";
                this.Response.Write(sScript);
                return;
            }
            // Customer and currency go through SqlQuote, while the dates come from
            // DateTime.ToString.
            string sql = "exec spTR_GetSaleAmount  '" + SqlQuote(sCustomerCode) + "','" + sStart + "','" + sEnd + "','" + SqlQuote(sCurrency) + "' ";
            DataTable dt = new PublicAccess().PublicSearchDataTable(sql);
            if (dt.Rows.Count > 0) ExportExcel.exportToExcel(Response, Server, dt, "SaleAmount" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString());
        }
    }

    #endregion
}
