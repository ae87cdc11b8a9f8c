/*
 * Lists payable entries for the status picked in rblStatus, filtered by the search boxes, and lets
 * the user audit or reverse the audit of the checked rows. Every path that changes the grid goes
 * through myDataGridBind: first load, search, status change, paging, and the end of an audit or
 * unaudit. That method rebuilds the query from the current control values and rebinds dgd. The
 * audit buttons run a stored procedure for each checked row, using the row's ID from its first
 * cell and the session user name, and rebind to page 0 afterwards.
 */
using System;
using System.Configuration;
using System.Web.UI.WebControls;

namespace Web2004;

public class PayableAuditPage : PageBase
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
    protected Button btnUnAudit;
    protected RadioButtonList rblStatus;
    protected Button btnAudit;
    protected CheckBox ckbSelectAll;
    protected Label lblCaption;

    /// <summary>
    ///		页面加载时执行的方法
    /// </summary>
    private void Page_Load(object sender, EventArgs e)
    {
        //添加审核/反审核确认 客户端
        if (!this.Page.IsPostBack)
        {
            // The LangaueVer app setting picks the confirm text; int.Parse throws if the setting
            // is absent or not a number, so the first load fails in that case.
            int langID = int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString());
            if (langID == 2)
            {
                // Returning the confirm result from the client onclick cancels the postback when
                // the user declines, so the server click handler runs only after confirmation.
                btnAudit.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                btnUnAudit.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            }
            else
            {
                btnAudit.Attributes["OnClick"] = "javascript:return confirm('确认？');";
                btnUnAudit.Attributes["OnClick"] = "javascript:return confirm('确认？');";

            }
        }

        //语言包自动"填充"
        if (!Page.IsPostBack)
        {
            // The language package is written and then read back onto the controls, only on the
            // first request.
            LanguageChange lc = new LanguageChange();
            lc.WriteControlText(this); //页面"保存"
            lc.ReadControlText(this); //页面"读取"

            // The first bind shows page 0 with row 0 selected, using the status list's initial
            // selection.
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

        // CALDETEC_PageInit runs after the event handlers are wired and after the base OnInit.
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
        this.btnAudit.Click += new System.EventHandler(this.btnAudit_Click);
        this.btnUnAudit.Click += new System.EventHandler(this.btnUnAudit_Click);
        this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
        this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
        this.Load += new System.EventHandler(this.Page_Load);

    }

    #endregion



    public void myDataGridBind(int nPageIndex, int nRowIndex)
    {
        string sqlView = "v_paYFZK";
        // Status index picks the view: 0 uses v_paYFZK, 1 and 2 both use v_paYFZK01, and any other
        // index keeps the default v_paYFZK. The selected item's Value goes straight into the
        // nYFZKZT condition, so it must be a value that column accepts.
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
        }
        //查询列表数据
        string sql = "SELECT ZWSM, nYFZKID, sFKDXBH, sFKDXMC, dtYFRQ, dlYFJE, sFKBZ, nSHDID,       sSHDBH, sFPBH, sYFZKBZ, nYFZKZT, dlFKJE, dlYFJY, sYHID, dtXTSJ,       nFKPZID FROM " + sqlView + " where nYFZKZT= " + this.rblStatus.SelectedItem.Value;
        // Each box that is not blank after trimming adds an AND clause. The three code boxes match
        // by substring with LIKE '%text%', and single quotes are doubled so the text stays inside
        // its literal.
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
            // The date is compared by equality as a string literal, so the database has to convert
            // it; text it cannot convert makes the query throw.
            sql = sql + " and dtYFRQ = '" + this.txtYFRQ.Text.Replace("'", "''") + "'";
        }
        sql += " order by sFKDXBH, dtYFRQ ";
        System.Data.DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
        dgd.DataSource = dt;
        // Clamps the requested page: with 3 pages, a request for page 5 falls back to page 0.
        if (dgd.PageCount > nPageIndex)
        {
            dgd.CurrentPageIndex = nPageIndex;
        }
        else
        {
            dgd.CurrentPageIndex = 0;
        }
        // If binding still throws at the chosen page, it is retried once at page 0.
        try
        {
            dgd.DataBind();
        }
        catch
        {
            dgd.CurrentPageIndex = 0;
            dgd.DataBind();
        }

        // Selects the requested row if the page has that many items, else row 0; an empty page
        // leaves SelectedIndex unchanged.
        if (dgd.Items.Count > nRowIndex)
            dgd.SelectedIndex = nRowIndex;
        else if (dgd.Items.Count > 0)
            dgd.SelectedIndex = 0;

        // Audit is possible only for status index 0 and unaudit only for index 1; index 2 disables
        // both.
        this.btnAudit.Enabled = (this.rblStatus.SelectedIndex == 0);
        this.btnUnAudit.Enabled = (this.rblStatus.SelectedIndex == 1);

    }

    private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
    {
    }

    private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
        // Status and filters carry over because myDataGridBind reads them from the controls again;
        // row 0 of the new page is selected.
        myDataGridBind(e.NewPageIndex, 0);
    }

    private void btnSearch_Click(object sender, System.EventArgs e)
    {
        myDataGridBind(0, 0);
    }

    private void btnUnAudit_Click(object sender, EventArgs e)
    {
        int nYFZKID = 0;
        bool bFailed = false;
        string sqlUnAudit = "";
        System.Web.UI.WebControls.CheckBox chkSelect = null;
        // A row counts as chosen when the chkSelect box found in cell 1 is checked; cell 0 must
        // hold the integer ID.
        for (int i = 0; i < dgd.Items.Count; i++)
        {
            try
            {
                chkSelect = (CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
                if (chkSelect != null && chkSelect.Checked == true)
                {
                    nYFZKID = int.Parse(dgd.Items[i].Cells[0].Text);
                    // One sp_paYFZK_UnAudit call per row, with the ID and the session user name
                    // with quotes doubled; rows handled before a failure keep their result.
                    sqlUnAudit = " exec sp_paYFZK_UnAudit " + nYFZKID.ToString() + ",'" + Session["sUserName"].ToString().Replace("'", "''") + "' ";
                    new DataAccess.DB.PublicAccess().SQLExecute(sqlUnAudit);
                }
            }
            catch
            {
                // An exception for a row (ID parsing, a missing session value or the procedure
                // call) sets the flag, and the loop goes on to the next row.
                bFailed = true;
            }
        }
        // The rebind comes after all rows are processed, because it rebuilds dgd and its
        // checkboxes.
        this.myDataGridBind(0, 0);
        // A single alert reports that at least one row failed, in the language chosen by
        // LangaueVer.
        if (bFailed)
            this.RegisterStartupScript("UnAuditFailed", "<script>alert('" + (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2 ? "Operation failed." : "操作失败。") + "');</script>");
    }
    private void rblStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        myDataGridBind(0, 0);
    }
    private void btnAudit_Click(object sender, EventArgs e)
    {
        // Same loop as btnUnAudit_Click, but each checked row goes through sp_paYFZK_Audit.
        int nYFZKID = 0;
        bool bFailed = false;
        string sqlAudit = "";
        System.Web.UI.WebControls.CheckBox chkSelect = null;
        for (int i = 0; i < dgd.Items.Count; i++)
        {
            try
            {
                chkSelect = (CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
                if (chkSelect != null && chkSelect.Checked == true)
                {
                    nYFZKID = int.Parse(dgd.Items[i].Cells[0].Text);
                    sqlAudit = " exec sp_paYFZK_Audit " + nYFZKID.ToString() + ",'" + Session["sUserName"].ToString().Replace("'", "''") + "' "; 
                    new DataAccess.DB.PublicAccess().SQLExecute(sqlAudit);
                }
            }
            catch
            {
                bFailed = true;
            }
        }
        this.myDataGridBind(0, 0);
        if (bFailed)
            this.RegisterStartupScript("AuditFailed", "<script>alert('" + (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2 ? "Operation failed." : "操作失败。") + "');</script>");
    }
    private void ckbSelectAll_CheckedChanged(object sender, EventArgs e)
    {
        // Sets each enabled chkSelect on the current page to the header box's state; disabled
        // boxes keep their own value.
        for (int i = 0; i < this.dgd.Items.Count; i++)
        {
            if (((CheckBox)this.dgd.Items[i].Cells[0].FindControl("chkSelect")).Enabled == true)
            {
                ((CheckBox)this.dgd.Items[i].Cells[0].FindControl("chkSelect")).Checked = this.ckbSelectAll.Checked;
            }
        }
    }
}
