/*
 * Runs the stored procedure sp_puCGDRKJEBB with a date range, a vendor substring pattern and an
 * nFGSID, binds the result to a grid and totals one grid column. It then sends the rendered page
 * back as an Excel download. Page_Load fills the labels and the total before calling OutPutExcel,
 * because OutPutExcel renders the page as it stands and then ends the response. Nothing runs
 * unless sDateFM is present.
 */
namespace Web2004
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DataAccess.DB;
    using Microsoft.VisualBasic;

    public class rptpuCGDRKJEBB : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label aa;
        protected System.Web.UI.WebControls.Label lblAmount;
        protected System.Web.UI.WebControls.Label lblDate;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Request.Params["sDateFM"] != null)
            {
                string sBeginDate = Request.Params["sDateFM"].ToString();
                string sEndDate = Request.Params["sDateTO"].ToString();
                this.lblDate.Text = "收货日期：  " + HttpUtility.HtmlEncode(sBeginDate) + " 至 " + HttpUtility.HtmlEncode(sEndDate);
                // nFGSID is parsed as an integer, so a missing or non-numeric value throws before
                // the query is built.
                int nFGSID = int.Parse(Request.Params["nFGSID"]);
                string Condition = Request.Params["sVendorCode"].ToString();
                // Wraps the vendor code for a contains match: "AB" becomes "%AB%", and an empty
                // code becomes "%%".
                Condition = "%" + Condition + "%";
                // Text arguments are quoted with their single quotes doubled, and nFGSID is
                // appended unquoted as a number.
                string strSql = " exec  sp_puCGDRKJEBB '" + sBeginDate.Replace("'", "''") + "','" + sEndDate.Replace("'", "''") + "','" + Condition.Replace("'", "''") + "'," + nFGSID.ToString();
                DataTable resTable = new PublicAccess().PublicSearchDataTable(strSql);

                this.dgdDetail.DataSource = resTable;
                try
                {
                    this.dgdDetail.DataBind();
                }
                catch
                {
                }

                // The vendor name is taken from the first returned row only when a vendor code was
                // given and rows came back. Otherwise the label shows the all-vendors text.
                if (resTable.Rows.Count > 0 && Request.Params["sVendorCode"].ToString().Trim().Length > 0)
                    this.Label2.Text = "供应商：" + HttpUtility.HtmlEncode(resTable.Rows[0]["sGYSJC"].ToString().Trim());
                else
                    this.Label2.Text = "所有供应商";

                decimal dSum = 0;
                // Sums the text of cell index 6 of every bound grid item, so the total depends on
                // the grid's column order. Text that decimal.Parse cannot read throws.
                for (int i = 0; i < this.dgdDetail.Items.Count; i++)
                {
                    dSum += decimal.Parse(this.dgdDetail.Items[i].Cells[6].Text);
                }
                // "n2" adds group separators and two decimals, so 1234.5 shows as 1,234.50 under
                // an en-US style culture.
                this.lblAmount.Text = dSum.ToString("n2");

                //导出Excel
                this.OutPutExcel(0);
            }
        }


        /// <summary>
        /// Replaces the normal response with the page's own rendered HTML, sent as attachment
        /// CBFX.xls in GB2312. Clear with buffering discards anything already written, and
        /// Response.End stops the page so that normal rendering adds nothing afterwards. An nZT of
        /// 1 converts the text to Traditional Chinese using the current culture's LCID; any other
        /// value writes it unchanged.
        /// </summary>
        public void OutPutExcel(int nZT)
        {
            Response.Clear();
            Response.Buffer = true;
            Response.Charset = "GB2312";
            Response.AppendHeader("Content-Disposition", "attachment;filename=CBFX.xls");
            // 注意编码
            Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            Response.ContentType = "application/ms-excel";//设置输出文件类型为excel文件。 
            EnableViewState = false;
            StringWriter sw = new StringWriter();
            HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);

            // Renders the whole page, with the grid and the labels already filled, into the string
            // writer instead of the response.
            RenderControl(htmlWriter);
            int intLocale = CultureInfo.CurrentCulture.LCID;
            if (nZT == 1)
            {
                Response.Write(Strings.StrConv(sw.ToString(), VbStrConv.TraditionalChinese, intLocale));
            }
            else
            {
                Response.Write(sw.ToString());
            }
            Response.End();
        }

        /// <summary>
        /// Load and the grid's SelectedIndexChanged are attached before base.OnInit so that
        /// Page_Load runs on load.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// 必需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgdDetail.SelectedIndexChanged += new System.EventHandler(this.dgdDetail_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void dgdDetail_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
    }
}
