/*
 * Lists payable entries by status like the audit page, with a fourth status that reads v_paYFZK02,
 * and opens the payable balance report for one vendor. Loading, searching, paging and status
 * changes all rebind through myDataGridBind. btnPrint_Click checks the page number, the line count
 * and the end date, and requires a vendor code. It then writes a script that opens
 * rptPayableBalance.aspx in a window named report, passing those values in the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004;

public class PayablePrintPage : PageBase
#region "自动生成代码"
{
    protected TextBox TextBox1;
    protected TextBox TextBox2;
    protected TextBox TextBox3;
    protected Label lblDetailCaption;
    protected DataGrid dgd;
    protected Label Label2;
    protected Label Label3;
    protected Label Label4;
    protected Label Label5;
    protected Label Label6;
    protected Button btnSearch;
    protected TextBox txtFPBH;
    protected TextBox txtFKDXBH;
    protected TextBox txtYFRQ;
    protected TextBox txtSHDBH;
    protected RadioButtonList rblStatus;
    protected Button btnPrint;
    protected TextBox txtPageNo;
    protected Label Label14;
    protected Label Label13;
    protected TextBox txtLines;
    protected Label Label1;
    protected TextBox txtSLJZRQ;
    protected Label lblCaption;

    /// <summary>
    ///		页面加载时执行的方法
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            LanguageChange lc = new LanguageChange();
            lc.WriteControlText(this); //页面"保存"
            lc.ReadControlText(this); //页面"读取"

            myDataGridBind(0, 0);
        }
    }

    protected override void OnInit(EventArgs e)
    {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
        InitializeComponent();
        base.OnInit(e);

        CALDETEC_PageInit(this);
    }

    /// <summary>
    ///		设计器支持所需的方法 - 不要使用代码编辑器修改
    ///		此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
        this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
        this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
        this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
        this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
        this.Load += new System.EventHandler(this.Page_Load);

    }

    #endregion



    public void myDataGridBind(int nPageIndex, int nRowIndex)
    {
        string sqlView = "v_paYFZK";
        // Index 0 reads v_paYFZK, 1 and 2 read v_paYFZK01, and 3 reads v_paYFZK02; any other index
        // keeps v_paYFZK.
        switch (this.rblStatus.SelectedIndex)
        {
            case 0:
                sqlView = "v_paYFZK";
                break;
            case 1:
                sqlView = "v_paYFZK01";
                break;
            case 2:
                sqlView = "v_paYFZK01";
                break;
            case 3:
                sqlView = "v_paYFZK02";
                break;
        }
        // Print is enabled only for status index 1. It is set before the query runs, so it is
        // already updated if the query throws.
        this.btnPrint.Enabled = (this.rblStatus.SelectedIndex == 1);
        //查询列表数据
        string sql = "SELECT ZWSM, nYFZKID, sFKDXBH, sFKDXMC, dtYFRQ, dlYFJE, sFKBZ, nSHDID,       sSHDBH, sFPBH, sYFZKBZ, nYFZKZT, dlFKJE, dlYFJY, sYHID, dtXTSJ,       nFKPZID FROM " + sqlView + " where nYFZKZT= " + this.rblStatus.SelectedItem.Value;
        // Each box that is not blank after trimming adds an AND clause, with single quotes
        // doubled; code boxes use substring LIKE matches and the date uses equality.
        if (this.txtSHDBH.Text.Trim().Length > 0)
        {
            sql = sql + " and sSHDBH like '%" + this.txtSHDBH.Text.Replace("'", "''") + "%'";
        }
        if (this.txtFKDXBH.Text.Trim().Length > 0)
        {
            sql = sql + " and sFKDXBH like '%" + this.txtFKDXBH.Text.Replace("'", "''") + "%'";
        }
        if (this.txtFPBH.Text.Trim().Length > 0)
        {
            sql = sql + " and sFPBH like '%" + this.txtFPBH.Text.Replace("'", "''") + "%'";
        }
        if (this.txtYFRQ.Text.Trim().Length > 0)
        {
            sql = sql + " and dtYFRQ = '" + this.txtYFRQ.Text.Replace("'", "''") + "'";
        }
        sql += " order by sFKDXBH, dtYFRQ ";
        System.Data.DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
        dgd.DataSource = dt;
        // A page past the end falls back to 0, and a failed bind is retried once at page 0.
        if (dgd.PageCount > nPageIndex)
        {
            dgd.CurrentPageIndex = nPageIndex;
        }
        else
        {
            dgd.CurrentPageIndex = 0;
        }
        try
        {
            dgd.DataBind();
        }
        catch
        {
            dgd.CurrentPageIndex = 0;
            dgd.DataBind();
        }

        // Keeps the requested row selected when it exists, else selects row 0 on a page with
        // items.
        if (dgd.Items.Count > nRowIndex)
            dgd.SelectedIndex = nRowIndex;
        else if (dgd.Items.Count > 0)
            dgd.SelectedIndex = 0;

    }

    private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
    {
    }

    private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        myDataGridBind(e.NewPageIndex, 0);
    }

    private void btnSearch_Click(object sender, System.EventArgs e)
    {
        myDataGridBind(0, 0);

    }


    private void rblStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        myDataGridBind(0, 0);
    }

    private void btnPrint_Click(object sender, EventArgs e)
    {
        // Checks stop at the first bad field: an alert script is written and the method returns.
        // An empty or non-integer box fails int.Parse.
        try
        {
            int.Parse(this.txtPageNo.Text);
        }
        catch
        {
            string NewAlert = "<script language= javascript>alert('Invalid PageNO：" + HttpUtility.JavaScriptStringEncode(this.txtPageNo.Text) + "');</script>";
            this.Response.Write(NewAlert);

            return;
        }
        try
        {
            int.Parse(this.txtLines.Text);
        }
        catch
        {
            string NewAlert = "<script language= javascript>alert('Invalid Lines：" + HttpUtility.JavaScriptStringEncode(this.txtLines.Text) + "');</script>";
            this.Response.Write(NewAlert);

            return;
        }

        // The report's start date is always this fixed value; only the end date comes from the
        // user.
        string sDateFm = "2000-2-1";
        try
        {
            // The parsed date is used only as a check. The trimmed raw text is what goes into
            // sDateTO, so the report gets the date in the user's own format.
            DateTime.Parse(this.txtSLJZRQ.Text).ToString("d");
        }
        catch
        {
            string NewAlert = "<script language= javascript>alert('请输入有效的应付截止日期!');</script>";
            this.Response.Write(NewAlert);
            return;
        }
        
        // A blank vendor code only shows an alert, and no report window is opened.
        if (this.txtFKDXBH.Text.Trim().Length == 0)
        {
            string NewAlert = "<script language= javascript>alert('请输入供应商编号!');</script>";
            this.Response.Write(NewAlert);
        }
        else
        {
            // Each value is URL-encoded for the query string; page number, lines and vendor code
            // are sent untrimmed.
            string strQuery = "?sDateFM=" + HttpUtility.UrlEncode(sDateFm) + "&sDateTO=" + HttpUtility.UrlEncode(this.txtSLJZRQ.Text.Trim());
            strQuery += "&nPageNo=" + HttpUtility.UrlEncode(txtPageNo.Text) + "&nLineNumber=" + HttpUtility.UrlEncode(txtLines.Text) + "&sVendorCode=" + HttpUtility.UrlEncode(txtFKDXBH.Text);
            string strScript = "<script language='JavaScript'>";
            // The whole URL is JavaScript-string-encoded so that quotes in it cannot end the
            // window.open literal.
            strScript += "	window.open ('" + HttpUtility.JavaScriptStringEncode("rptPayableBalance.aspx" + strQuery) + "', 'report') </script>";
            // The script is written into the response and runs when the browser loads the returned
            // page.
            this.Response.Write(strScript);
        }


    }
}
