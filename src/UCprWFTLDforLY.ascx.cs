/*
 * Lists the material lots of one work order and records an issue row for each lot the user checks.
 * setDataInit fills the header fields and the department list. mybind (run by btnSearch and
 * setDYCL) looks up the work order, rebuilds ProcessDropDown, and fills MaterialLotGrid through
 * myDataGridBind. WorkOrderIdBox and the reservation and link text boxes carry state across
 * postbacks, and every grid handler reads the work order ID back from WorkOrderIdBox. btnOK_Click
 * turns each checked row into a stYCLLYDetail insert and then reloads the grid.
 */
namespace Web2004 {
    using System;
    using System.Configuration;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DataAccess.DB;
    using DataAccess.Stru;

    public abstract class UCprWFTLDforLY : UserControl {
        protected Panel Panel1;
        protected CheckBox ckbSelectAll;
        protected Label Label1;
        protected Button btnClose;
        protected TextBox ShipDateTextBox;
        protected TextBox ShipBatchTextBox;
        protected TextBox txtLYRY;
        protected TextBox txtLLDBH;
        protected DataGrid MaterialLotGrid;
        protected Label Label2;
        protected Label Label3;
        protected Label Label4;
        protected Label Label5;
        protected Label Label6;
        protected Label Label7;
        protected Button btnSearch;
        protected Button BatchDeleteButton;
        protected Label Label8;
        protected DropDownList StoreDropDown;
        protected Button ShowLinkedItemsButton;
        protected TextBox ReservationNoTextBox;
        protected TextBox LinkNoTextBox;
        protected Button btnOK;
        protected Label Label9;
        protected DropDownList ProcessDropDown;
        protected DropDownList DeptDropDown;
        protected TextBox WorkOrderIdBox;
        protected TextBox WorkOrderNoTextBox;
        protected TextBox txtSCBM;
        /// <summary>
        /// Hidden until btnSYDYCL_Click shows it and binds it to the selected row's column-13 code.
        /// </summary>
        public BomProcessGridControl SubItemsControl;

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null yields an empty string.
        /// </summary>
        private static string SqlText(string sValue) {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// The sLLDBH argument is not read. txtLLDBH always gets a fresh serial from CodingRuleDB.
        /// Empty ship date and recipient fall back to today's short date in the current culture and
        /// the session user name.
        /// </summary>
        public void setDataInit(string sCCRQ, string sCCPH, string sLYRY, string sWFGZDH, string sLLDBH
            ) {
            this.ShipDateTextBox.Text = sCCRQ;
            this.ShipBatchTextBox.Text = sCCPH;
            this.txtLYRY.Text = sLYRY;

            if (this.ShipDateTextBox.Text.Length == 0) {
                this.ShipDateTextBox.Text = DateTime.Today.ToString("d");
            }
            if (this.txtLYRY.Text.Length == 0) {
                // Session["sUserName"] must be set, otherwise ToString on null throws.
                this.txtLYRY.Text = this.Session["sUserName"].ToString();
            }

            this.WorkOrderNoTextBox.Text = sWFGZDH;

            this.txtLLDBH.Text = new CodingRuleDB().sGetSerial(2, "stYCLLL");



            // If nLeaderID is 0, the clause "0=0" matches every nFGSID. For 5 it becomes "nFGSID=5
            // or 0=5", which keeps only that value. The session value must parse as an int.
            int nLeaderID = int.Parse(this.Session["nLeaderID"].ToString());
            new MainProc().DeptBind(this.DeptDropDown, -1,
                "  and ( nFGSID=" + nLeaderID.ToString() + " or 0=" + nLeaderID.ToString() + ") and DeptType=1 ");
        }

        /// <summary>
        /// Reloads the work order named in WorkOrderNoTextBox and rebinds the process list and the
        /// lot grid.
        /// </summary>
        private void mybind() {
            prWFGZDDetail workOrderDetail =
                new prWFGZDDB().GetprWFGZDInfoBysWFGZDBH(this.WorkOrderNoTextBox.Text);

            // Keeps the current process value because myddlBind clears the list.
            string sGXBH = "";
            if (this.ProcessDropDown.Items.Count > 0) {
                sGXBH = this.ProcessDropDown.SelectedItem.Value.Trim();
            }
            this.myddlBind(workOrderDetail.nWFGZDID);
            try {
                // If the old value is no longer in the list, FindByValue returns null and the
                // empty catch absorbs the exception, so the first process stays selected.
                this.ProcessDropDown.Items.FindByValue(sGXBH).Selected = true;
            }
            catch {
            }
            // Later handlers read the work order ID from here rather than looking it up again.
            this.WorkOrderIdBox.Text = workOrderDetail.nWFGZDID.ToString();
            this.txtSCBM.Text = workOrderDetail.sWFSCDW;
            // Only status 1 rebinds the grid. Any other status leaves the previous rows in place.
            // Columns 10 and 11 get the production unit text as a prefix.
            if (workOrderDetail.nWFGZDZT == 1) {
                this.MaterialLotGrid.Columns[10].HeaderText =
                    this.txtSCBM.Text + "库存(已扣除预约数)";
                this.MaterialLotGrid.Columns[11].HeaderText =
                    this.txtSCBM.Text + "预约";
                
                this.myDataGridBind(this.MaterialLotGrid.CurrentPageIndex,
                    this.MaterialLotGrid.SelectedIndex,
                    int.Parse(this.WorkOrderIdBox.Text));
                
            }
        }

        private void Page_Load(object sender, EventArgs e) {
            // A LangaueVer of 2 selects the English confirm prompt, and any other value selects
            // the Chinese one. The prompt is reassigned on every request.
            if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==
                2) {
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            }
            else {
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
            }
            // The store list is bound only on the first load so the user's choice survives
            // postbacks. It uses the same nLeaderID rule as the department filter.
            if (!this.Page.IsPostBack) {
                string sWhere = " and ( nFGSID =" + this.Session["nLeaderID"].ToString() + " or " + this.Session["nLeaderID"].ToString() + " = 0 ) ";
                new MainProc().myBindDropDownList(this.StoreDropDown, "v_stHCDA", "sHCMC", "sHCBH", " where nHCLB=1 " + sWhere);
            }
        }

        /// <summary>
        /// Writes the ID to WorkOrderIdBox first, so even an ID of 0 is recorded before the early
        /// return, which leaves the grid unbound. nRowIndex is not used.
        /// </summary>
        public void myDataGridBind(int nPageIndex, int nRowIndex, int nWFGZDID) {
            string sSQL;
            DataTable dtMaterialLot;
            CheckBox chkSelect;
            TextBox txtQty;
            int nRow;
            this.WorkOrderIdBox.Text = nWFGZDID.ToString();
            if (nWFGZDID == 0) {
                return;
            }
            string sGXBH = "";
            if (this.ProcessDropDown.Items.Count > 0) {
                sGXBH = this.ProcessDropDown.SelectedItem.Value.Trim();
            }
            // The reservation and link filters are the comma-terminated lists built by setDYCL. An
            // empty process list passes an empty process code.
            sSQL = " exec sp_prWFTLD_LLXX " + nWFGZDID.ToString() + ",'" + SqlText(this.ReservationNoTextBox.Text) + "','" +
                        SqlText(this.LinkNoTextBox.Text) + "','" + SqlText(sGXBH)+ "'";
            dtMaterialLot =
                new PublicAccess().PublicSearchDataTable(sSQL);
            this.MaterialLotGrid.DataSource = dtMaterialLot;
            // Falls back to page 0 when the requested page is beyond PageCount. If DataBind still
            // throws on the page index, the catch rebinds at page 0.
            if (this.MaterialLotGrid.PageCount > nPageIndex) {
                this.MaterialLotGrid.CurrentPageIndex = nPageIndex;
            }
            else {
                this.MaterialLotGrid.CurrentPageIndex = 0;
            }
            try {
                this.MaterialLotGrid.DataBind();
            }
            catch {
                this.MaterialLotGrid.CurrentPageIndex = 0;
                this.MaterialLotGrid.DataBind();
            }
            chkSelect = null;
            txtQty = null;
            // Cells 5 and 6 are parsed with decimal.Parse, so a non-numeric cell throws here. When
            // cell 6 reaches or exceeds cell 5, the row is locked and coloured teal. Otherwise the
            // quantity box is prefilled with the remainder, for example 10 and 4 give 6.
            for (nRow = 0; nRow < this.MaterialLotGrid.Items.Count; nRow++) {
                chkSelect =
                    ((CheckBox)this.MaterialLotGrid.Items[nRow].Cells[1].FindControl("chkSelect"));
                if (chkSelect != null) {
                    if (decimal.Parse(this.MaterialLotGrid.Items[nRow].Cells[6].Text)
                        >= decimal.Parse(this.MaterialLotGrid.Items[nRow].Cells[5].Text))
                    {
                        chkSelect.Enabled = false;
                        this.MaterialLotGrid.Items[nRow].BackColor =
                            Color.Teal;
                    }
                    else {
                        txtQty =
                            ((TextBox)this.MaterialLotGrid.Items[nRow].Cells[7].FindControl("txtQty"));
                        if (txtQty != null) {
                            txtQty.Text = (decimal.Parse(this.MaterialLotGrid.Items[nRow].Cells[5].Text) - decimal.Parse(this.MaterialLotGrid.Items[nRow].Cells[6].Text)).ToString();
                        }
                    }
                }
                // DataGrid renders an empty value as &nbsp;, so both forms count as blank. This
                // check runs after the quantity check and overrides a teal colour with dark green.
                if ((this.MaterialLotGrid.Items[nRow].Cells[15].Text.Trim().Length == 0)|| (this.MaterialLotGrid.Items[nRow].Cells[15].Text.Trim()=="&nbsp;")) {
                    chkSelect.Enabled = false;
                    this.MaterialLotGrid.Items[nRow].BackColor = Color.DarkGreen;
                }
            }
        }

        /// <summary>
        /// Handlers are attached during Init so that postback events and Load find them wired.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            // CODEGEN: 该调用是 ASP.NET Web Form 设计器所必需的
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
            this.ProcessDropDown.SelectedIndexChanged +=
                new EventHandler(this.ddlGC_SelectedIndexChanged);
            this.LinkNoTextBox.TextChanged +=
                new EventHandler(this.txtDYLBH_TextChanged);
            this.ReservationNoTextBox.TextChanged +=
                new EventHandler(this.txtYYLBH_TextChanged);
            this.ShipDateTextBox.TextChanged +=
                new EventHandler(this.txtCCRQ_TextChanged);
            this.BatchDeleteButton.Click += new EventHandler(this.btnPHSC_Click);
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ckbSelectAll.CheckedChanged +=
                new EventHandler(this.ckbSelectAll_CheckedChanged);
            this.ShowLinkedItemsButton.Click += new EventHandler(this.btnSYDYCL_Click);
            this.StoreDropDown.SelectedIndexChanged +=
                new EventHandler(this.ddlHCBH_SelectedIndexChanged);
            this.MaterialLotGrid.PageIndexChanged +=
                new DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.Load += new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Rebinds the requested page with the ID kept in WorkOrderIdBox.
        /// </summary>
        private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
            this.myDataGridBind(e.NewPageIndex, 0,
                int.Parse(this.WorkOrderIdBox.Text));
        }

        /// <summary>
        /// Checks run in a fixed order: a store must exist, the ship date must parse, and the batch
        /// must be non-empty. The first failure writes an alert script and stops. One stYCLLYDetail
        /// object is reused for every checked row, so each field set below is overwritten per row,
        /// while dtCCRQ is set once for all of them.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            string sToday;
            string sUserName;
            int nTLDID = 0;
            sToday = DateTime.Today.ToString("d");
            sUserName = this.Session["sUserName"].ToString();
            string sUserID = this.Session["nUserID"].ToString();
            CheckBox chkSelect = null;
            TextBox txtQty = null;
            RadioButtonList rbtLLFS = null;
            string sNoStoreScript;
            stYCLLYDetail issueDetail;
            string sBadDateScript;
            string sNoBatchScript;
            int nRow;
            string sNoDeptStoreScript;
            string sErrorScript;
            if (this.StoreDropDown.Items.Count == 0) {
                sNoStoreScript =
                    "<script language= javascript>alert('没有定义主原料仓！');</script>";
                this.Response.Write(sNoStoreScript);
                return;
            }
            issueDetail = new stYCLLYDetail();
            try {
                issueDetail.dtCCRQ = DateTime.Parse(this.ShipDateTextBox.Text);
            }
            catch {
                sBadDateScript =
                    "<script language= javascript>alert('不是有效的日期类型！');</script>";
                this.Response.Write(sBadDateScript);
                return;
            }
            if (this.ShipBatchTextBox.Text.Trim().Length == 0) {
                sNoBatchScript =
                    "<script language= javascript>alert('出仓批号不能为空！');</script>";
                this.Response.Write(sNoBatchScript);
                return;
            }
            // Rows are inserted one at a time. An error in a later row returns early, and inserts
            // already made for earlier rows remain.
            for (nRow = 0; nRow < this.MaterialLotGrid.Items.Count; nRow++) {
                try {
                    // 获取组件
                    chkSelect = ((CheckBox)this.MaterialLotGrid.Items[nRow].Cells[1].FindControl("chkSelect"));
                    if ((chkSelect != null) && chkSelect.Checked) {
                        // Cell 0 supplies the nTLDID, and cell 13 supplies the code stored in
                        // sYCLBH.
                        nTLDID =
                            int.Parse(this.MaterialLotGrid.Items[nRow].Cells[0].Text);
                        issueDetail.dtXTSJ = DateTime.Now;
                        issueDetail.nLYLB = 3;
                        issueDetail.nTLDID = nTLDID;
                        issueDetail.sCCPH = this.ShipBatchTextBox.Text;
                        issueDetail.sGZDBH = this.WorkOrderNoTextBox.Text;
                        issueDetail.sLLDBH = this.txtLLDBH.Text;
                        issueDetail.sLYBM = this.DeptDropDown.SelectedItem.Value;
                        issueDetail.sLYRY = this.txtLYRY.Text;
                        issueDetail.sYCLBH =
                            this.MaterialLotGrid.Items[nRow].Cells[13].Text.Trim();
                        issueDetail.sYHID =
                            this.Session["sUserName"].ToString();
                        rbtLLFS =
                            ((RadioButtonList)this.MaterialLotGrid.Items[nRow].Cells[2].FindControl("rbtLLFS"));
                        // Radio option 0 issues from the chosen main store. Any other option
                        // issues from the store that MainProc.sGetBMCXQC returns for the
                        // production unit. An empty result aborts with an alert after rebinding.
                        if (rbtLLFS != null) {
                            if (rbtLLFS.SelectedIndex == 0) {
                                issueDetail.sHCBH =
                                    this.StoreDropDown.SelectedItem.Value.Trim();
                            }
                            else {
                                issueDetail.sHCBH = new MainProc().sGetBMCXQC(this.txtSCBM.Text);
                                if (issueDetail.sHCBH.Trim().Length == 0)
                                {
                                    this.myDataGridBind(this.MaterialLotGrid.CurrentPageIndex, this.MaterialLotGrid.SelectedIndex, int.Parse(this.WorkOrderIdBox.Text));
                                    sNoDeptStoreScript = "<script language= javascript>alert('没有定义部门的超需求仓！');</script>";
                                    this.Response.Write(sNoDeptStoreScript);
                                    return;
                                }
                            }
                        }
                        txtQty =
                            ((TextBox)this.MaterialLotGrid.Items[nRow].Cells[7].FindControl("txtQty"));
                        if (txtQty != null) {
                            try {
                                // float.Parse uses the current culture. A parse failure reaches
                                // this catch and is reported through the same alert text as a
                                // database error.
                                issueDetail.dlYLSL = float.Parse(txtQty.Text);
                            }
                            catch (Exception ex) {
                                this.myDataGridBind(this.MaterialLotGrid.CurrentPageIndex, this.MaterialLotGrid.SelectedIndex, int.Parse(this.WorkOrderIdBox.Text));
                                sErrorScript = "<script language= javascript>alert('操作数据库错误：" +
                                    ex.Message.ToString() + "');</script>";
                                this.Response.Write(sErrorScript);
                                return;
                            }
                        }
                        new stYCLLYDB().InsertRecord(issueDetail);
                    }
                }
                catch (Exception ex) {
                    // Backslashes, quotes and line breaks in the message are escaped or flattened
                    // so the text stays inside the single-quoted JavaScript alert literal.
                    this.myDataGridBind(this.MaterialLotGrid.CurrentPageIndex, this.MaterialLotGrid.SelectedIndex, int.Parse(this.WorkOrderIdBox.Text));
                    sErrorScript = "<script language= javascript>alert('操作数据库错误：" +
                        ex.Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", " ").Replace("\n", " ") + "');</script>";
                    this.Response.Write(sErrorScript);
                    return;
                }
            }
            // Reloads the grid from sp_prWFTLD_LLXX after the inserts, keeping the current page.
            this.myDataGridBind(this.MaterialLotGrid.CurrentPageIndex, this.MaterialLotGrid.SelectedIndex, int.Parse(this.WorkOrderIdBox.Text));
        }

        /// <summary>
        /// Casts the host page to MaterialIssueHostForm, so this control only works on that page
        /// type. It then refreshes the host grid from page 0.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) {
            this.Visible = false;
            ((MaterialIssueHostForm)this.Page).myDataGridBind(0, 0);
        }

        /// <summary>
        /// Only enabled checkboxes follow the select-all box. Rows locked by myDataGridBind keep
        /// their state.
        /// </summary>
        private void ckbSelectAll_CheckedChanged(object sender, EventArgs e) {
            for (int nRow = 0; nRow < this.MaterialLotGrid.Items.Count; nRow++) {
                if (((CheckBox)this.MaterialLotGrid.Items[nRow].Cells[0].FindControl("chkSelect")).Enabled) {
                    ((CheckBox)this.MaterialLotGrid.Items[nRow].Cells[0].FindControl("chkSelect")).Checked = this.ckbSelectAll.Checked;
                }
            }
        }

        private void txtCCRQ_TextChanged(object sender, EventArgs e) {
        }

        private void btnSearch_Click(object sender, EventArgs e) {
            this.ReservationNoTextBox.Text = "";
            this.LinkNoTextBox.Text = "";
            this.mybind();
        }

        private void btnPHSC_Click(object sender, EventArgs e) {
        }

        private void ddlHCBH_SelectedIndexChanged(object sender, EventArgs e) {
        }

        private void ddlSCBM_SelectedIndexChanged(object sender, EventArgs e) {
            this.mybind();
        }

        /// <summary>
        /// Appends to the filter lists with a trailing comma, so repeated calls accumulate. For
        /// example, "A," becomes "A,B,". btnSearch_Click empties both lists before reloading.
        /// </summary>
        public void setDYCL(string sYYLBH, string sDYLBH) {
            this.ReservationNoTextBox.Text = this.ReservationNoTextBox.Text + sYYLBH + ",";
            this.LinkNoTextBox.Text = this.LinkNoTextBox.Text + sDYLBH + ",";
            this.ProcessDropDown.Visible = true;
            this.mybind();
        }

        private void txtDYLBH_TextChanged(object sender, EventArgs e) {
        }

        private void txtYYLBH_TextChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Needs a selected grid row with a non-blank column-13 code. Otherwise nothing changes. It
        /// swaps the process list for SubItemsControl, bound to page 0 for that code and production
        /// unit.
        /// </summary>
        private void btnSYDYCL_Click(object sender, EventArgs e) {
            string sYCLBH;
            if (this.MaterialLotGrid.SelectedItem == null) {
                return;
            }
            sYCLBH = this.MaterialLotGrid.SelectedItem.Cells[13].Text;
            if (sYCLBH.Trim().Length == 0) {
                return;
            }
            this.ProcessDropDown.Visible = false;
            this.SubItemsControl.Visible = true;
            this.SubItemsControl.myDataGridBind(0, 0,
                int.Parse(this.WorkOrderIdBox.Text), sYCLBH, this.txtSCBM.Text);
        }

        /// <summary>
        /// A process change restarts the grid at page 0.
        /// </summary>
        private void ddlGC_SelectedIndexChanged(object sender, EventArgs e) {
            this.myDataGridBind(0, 0, int.Parse(this.WorkOrderIdBox.Text));
        }

        /// <summary>
        /// Loads the distinct process code and name pairs for the work order from v_prTLD01.
        /// Clearing Items first keeps earlier entries from staying in the list.
        /// </summary>
        private void myddlBind(int nGZDID) {
            string sView = "v_prTLD01";
            string sSQL =
                " select distinct sGXBH , sGXMC  FROM " + sView + " where nGZDID = " + nGZDID.ToString();
            DataTable dtProcess =
                new PublicAccess().PublicSearchDataTable(sSQL);
            this.ProcessDropDown.Items.Clear();
            this.ProcessDropDown.DataSource = dtProcess;
            this.ProcessDropDown.DataTextField = "sGXMC";
            this.ProcessDropDown.DataValueField = "sGXBH";
            this.ProcessDropDown.DataBind();
        }
    }
}
