/*
 * Shows a master list of distinct document numbers from one of two views, chosen by the status
 * radio list, and a detail grid with every row for the selected number. The selected number is
 * kept in txtMasterCode, and every detail bind reads it, so myDataGridBind sets it before calling
 * myDataGridBindDetail. Searching, changing status or paging rebuilds both grids, while selecting
 * a master row rebinds only the detail. The approve and cancel buttons run a stored procedure on
 * that number and then show it again under its new status. The print button opens a report window
 * for it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
    public class prWFBLDfrm02 : PageBase
    {
        protected System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.CheckBox ckb1;
        protected System.Web.UI.WebControls.TextBox txt1;
        protected System.Web.UI.WebControls.CheckBox ckb2;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.CheckBox ckb3;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.RadioButtonList rblStatus;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Button btnCheck;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.TextBox txtMasterCode;
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.TextBox txt2;
        protected System.Web.UI.WebControls.TextBox txt3;
        protected System.Web.UI.WebControls.Button btnPrintTLD;
        protected System.Web.UI.WebControls.TextBox txtLines;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtPageNo;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.Label lblDetailCaption;

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The base setup runs before CALDETEC_PageInit, so that call sees a page whose controls
            // are already wired.
            base.OnInit(e);
            CALDETEC_PageInit(this);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnPrintTLD.Click += new System.EventHandler(this.btnPrintTLD_Click);
            this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // A setting value of 2 picks the English confirmation prompts, and any other
                // number picks the other set. Returning false from confirm stops the postback, so
                // the Click handlers run only after the user agrees.
                if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                {
                    btnCheck.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                    btnCancel.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                }
                else
                {
                    btnCheck.Attributes["OnClick"] = "javascript:return confirm('确认核准？');";
                    btnCancel.Attributes["OnClick"] = "javascript:return confirm('确认取消核准？');";
                }

                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);

                // On the first load the date filter is on and set to today in the server culture's
                // short date pattern. Only rows whose dtBLRQ equals today appear until the user
                // changes the filter.
                ckb2.Checked = true;
                txt2.Text = System.DateTime.Today.ToString("d");
                myDataGridBind(0, 0);
            }
        }

        // <summary>
        // 数据绑定
        // </summary>
        private void myDataGridBind(int nPageIndex, int nRowIndex)
        {
            // Status index 0 reads v_prWFBLD, and any other index, including no selection, reads
            // v_prWFBLD01. myDataGridBindDetail repeats this mapping, so the two must stay in
            // step.
            string sTable = "v_prWFBLD";
            if (rblStatus.SelectedIndex == 0)
                sTable = "v_prWFBLD";
            else
                sTable = "v_prWFBLD01";

            // The always-true condition lets each optional filter be appended with 'and'. Quotes
            // in user text are doubled so the value stays inside its SQL string literal. The ckb1
            // and ckb3 filters match as prefixes, so '0012' also finds '00123'.
            string cmdText = " SELECT distinct sWFBLDBH,  dtBLRQ, sBLRY, sWFGZDBH FROM  " + sTable + "  where 1=1 ";

            if (ckb1.Checked)
                cmdText = cmdText + " and sWFBLDBH like '" + txt1.Text.Replace("'", "''") + "%' ";
            if (ckb2.Checked)
                cmdText = cmdText + " and dtBLRQ = '" + txt2.Text.Replace("'", "''") + "' ";
            if (ckb3.Checked)
                cmdText = cmdText + " and sWFGZDBH  like  '" + txt3.Text.Replace("'", "''") + "%' ";

            cmdText = cmdText + "  order by sWFBLDBH ";

            DataTable dt = new PublicAccess().PublicSearchDataTable(cmdText);

            dgd.DataSource = dt;
            // A requested page beyond the grid's page count falls back to page 0. If binding still
            // throws, it is retried at page 0.
            if (dgd.PageCount > nPageIndex)
                dgd.CurrentPageIndex = nPageIndex;
            else
                dgd.CurrentPageIndex = 0;
            try
            {
                dgd.DataBind();
            }
            catch
            {
                dgd.CurrentPageIndex = 0;
                dgd.DataBind();
            }

            // When the requested row is not on the bound page, the first row is selected. An empty
            // page leaves SelectedIndex as it was.
            if (dgd.Items.Count > nRowIndex)
                dgd.SelectedIndex = nRowIndex;
            else
                if (dgd.Items.Count > 0)
                dgd.SelectedIndex = 0;

            // With no rows or no selection, the placeholder text becomes the master code, and the
            // detail query then searches for that placeholder value.
            txtMasterCode.Text = "无";
            if (dgd.Items.Count > 0)
                if (dgd.SelectedItem == null)
                    txtMasterCode.Text = "无";
                else
                    txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text;

            myDataGridBindDetail(0, 0);

            // Approve is offered only under index 0 and cancel only under index 1, so each action
            // appears only for the state it changes.
            btnCheck.Enabled = (rblStatus.SelectedIndex == 0);
            btnCancel.Enabled = (rblStatus.SelectedIndex == 1);
        }

        // <summary>
        // 从表 数据绑定
        // </summary>
        private void myDataGridBindDetail(int nPageIndex, int nRowIndex)
        {
            // The value comes from myDataGridBind, dgd_SelectedIndexChanged or the previous
            // request's view state.
            string sBLDBH = txtMasterCode.Text;
            string sTable = "v_prWFBLD";
            if (rblStatus.SelectedIndex == 0)
                sTable = "v_prWFBLD";
            else
                sTable = "v_prWFBLD01";

            // The query returns every row of the one document number from the same view as the
            // master list, ordered by sYLBH.
            string cmdText = " SELECT nWFBLDID, sWFBLDBH,  dtBLRQ, sBLRY, sBLBZ, sYLBH, dlBLSL, " +
                " dlYLSL,  sYHID, dtXTSJ, nWFBLDZT, sWFGZDBH,sKCDW, " +
                "       sYLJC, ZWSM" +
                " FROM  " + sTable + "  where sWFBLDBH='" + sBLDBH.Replace("'", "''") + "' " + " order by sYLBH ";

            DataTable dt = new PublicAccess().PublicSearchDataTable(cmdText);

            dgdDetail.DataSource = dt;
            if (dgdDetail.PageCount > nPageIndex)
                dgdDetail.CurrentPageIndex = nPageIndex;
            else
                dgdDetail.CurrentPageIndex = 0;

            try
            {
                dgdDetail.DataBind();
            }
            catch
            {
                dgdDetail.CurrentPageIndex = 0;
                dgdDetail.DataBind();
            }

            if (dgdDetail.Items.Count > nRowIndex)
                dgdDetail.SelectedIndex = nRowIndex;
            else
                if (dgdDetail.Items.Count > 0)
                dgdDetail.SelectedIndex = 0;

            // Printing is enabled only under index 1.
            btnPrintTLD.Enabled = (rblStatus.SelectedIndex == 1);
        }

        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The selected row's first cell is taken as the document number, and the detail grid
            // restarts at its first page.
            txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text;
            myDataGridBindDetail(0, 0);
        }

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Moving to another master page also selects that page's first row and rebinds the
            // detail for it.
            myDataGridBind(e.NewPageIndex, 0);
        }

        private void prWFBLDAudit(int nBLDZT)
        {
            string cmdText = "";

            // 0 runs the cancel procedure and 1 runs the approve procedure. These values match the
            // rblStatus indexes, which lets the lines below show the number under its new status.
            if (nBLDZT == 0)
                cmdText = " exec sp_prWFBLD_UnAudit '" + txtMasterCode.Text.Replace("'", "''") + "' ";

            if (nBLDZT == 1)
                cmdText = " exec sp_prWFBLD_Audit '" + txtMasterCode.Text.Replace("'", "''") + "' ";

            new PublicAccess().SQLExecute(cmdText);

            // The list switches to the matching view and the number filter is turned on with the
            // processed number, so that document stays in view. The current page index is passed,
            // but it falls back to 0 when the narrower list has fewer pages.
            rblStatus.SelectedIndex = nBLDZT;
            ckb1.Checked = true;
            txt1.Text = txtMasterCode.Text;
            myDataGridBind(dgd.CurrentPageIndex, 0);
        }

        private void btnCheck_Click(object sender, System.EventArgs e)
        {
            prWFBLDAudit(1);
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            prWFBLDAudit(0);
        }

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0);
        }

        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0);
        }

        private void btnPrintTLD_Click(object sender, System.EventArgs e)
        {
            // An empty master code ends without output. The placeholder set for an empty list is
            // not empty, so it passes this check.
            if (txtMasterCode.Text.Trim().Length == 0)
            { return; }

            // Page number and line count must parse as int. Otherwise an alert is written into the
            // response and no report window opens.
            try { int.Parse(txtPageNo.Text); }
            catch
            {
                string showInfo = "<script language= javascript>alert('" +
                    "Invalid PageNO：" + ScriptStringEncode(txtPageNo.Text) + "');</script>";
                Response.Write(showInfo);
                return;
            }

            try { int.Parse(txtLines.Text); }
            catch
            {
                string showInfo = "<script language= javascript>alert('" +
                    "Invalid Lines：" + ScriptStringEncode(txtLines.Text) + "');</script>";

                Response.Write(showInfo);
                return;
            }

            // The script opens IssueNoteReport.aspx in a window named report, passing the number,
            // page number and line count as query parameters. Each value is escaped so it cannot
            // end the script string.
            string sValue = "<script language='JavaScript'>";

            sValue = sValue + "\t" +
                            "window.open ('IssueNoteReport.aspx?sBLDBH=" + ScriptStringEncode(txtMasterCode.Text) + "&nPageNo=" + ScriptStringEncode(txtPageNo.Text)
                + "&nLineNumber=" + ScriptStringEncode(txtLines.Text) + "', 'report','') </script>";

            Response.Write(sValue);
        }

        private static string ScriptStringEncode(string s)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in s)
            {
                if (c < 128 && char.IsLetterOrDigit(c))
                    sb.Append(c);
                else
                    sb.Append("\\u" + ((int)c).ToString("x4"));
            }
            return sb.ToString();
        }

        private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Detail paging keeps the master code and selects the first detail row on the new
            // page.
            myDataGridBindDetail(e.NewPageIndex, 0);
        }

    }
}
