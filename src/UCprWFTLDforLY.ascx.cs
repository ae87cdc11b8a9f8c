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
        public BomProcessGridControl SubItemsControl;

        private static string SqlText(string sValue) {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public void setDataInit(string sCCRQ, string sCCPH, string sLYRY, string sWFGZDH, string sLLDBH
            ) {
            this.ShipDateTextBox.Text = sCCRQ;
            this.ShipBatchTextBox.Text = sCCPH;
            this.txtLYRY.Text = sLYRY;

            if (this.ShipDateTextBox.Text.Length == 0) {
                this.ShipDateTextBox.Text = DateTime.Today.ToString("d");
            }
            if (this.txtLYRY.Text.Length == 0) {
                this.txtLYRY.Text = this.Session["sUserName"].ToString();
            }

            this.WorkOrderNoTextBox.Text = sWFGZDH;

            this.txtLLDBH.Text = new CodingRuleDB().sGetSerial(2, "stYCLLL");



            int num1 = int.Parse(this.Session["nLeaderID"].ToString());
            new MainProc().DeptBind(this.DeptDropDown, -1,
                "  and ( nFGSID=" + num1.ToString() + " or 0=" + num1.ToString() + ") and DeptType=1 ");
        }

        private void mybind() {
            prWFGZDDetail detail1 =
                new prWFGZDDB().GetprWFGZDInfoBysWFGZDBH(this.WorkOrderNoTextBox.Text);

            string text1 = "";
            if (this.ProcessDropDown.Items.Count > 0) {
                text1 = this.ProcessDropDown.SelectedItem.Value.Trim();
            }
            this.myddlBind(detail1.nWFGZDID);
            try {
                this.ProcessDropDown.Items.FindByValue(text1).Selected = true;
            }
            catch {
            }
            this.WorkOrderIdBox.Text = detail1.nWFGZDID.ToString();
            this.txtSCBM.Text = detail1.sWFSCDW;
            if (detail1.nWFGZDZT == 1) {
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
            if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==
                2) {
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            }
            else {
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
            }
            if (!this.Page.IsPostBack) {
                string text1;
                text1 = " and ( nFGSID =" + this.Session["nLeaderID"].ToString() + " or " + this.Session["nLeaderID"].ToString() + " = 0 ) ";
                new MainProc().myBindDropDownList(this.StoreDropDown, "v_stHCDA", "sHCMC", "sHCBH", " where nHCLB=1 " + text1);
            }
        }

        public void myDataGridBind(int nPageIndex, int nRowIndex, int nWFGZDID) {
            string str2;
            DataTable table1;
            CheckBox box1;
            TextBox box2;
            int num2;
            this.WorkOrderIdBox.Text = nWFGZDID.ToString();
            if (nWFGZDID == 0) {
                return;
            }
            string text1 = "";
            if (this.ProcessDropDown.Items.Count > 0) {
                text1 = this.ProcessDropDown.SelectedItem.Value.Trim();
            }
            str2 = " exec sp_prWFTLD_LLXX " + nWFGZDID.ToString() + ",'" + SqlText(this.ReservationNoTextBox.Text) + "','" +
                        SqlText(this.LinkNoTextBox.Text) + "','" + SqlText(text1)+ "'";
            table1 =
                new PublicAccess().PublicSearchDataTable(str2);
            this.MaterialLotGrid.DataSource = table1;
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
            box1 = null;
            box2 = null;
            for (num2 = 0; num2 < this.MaterialLotGrid.Items.Count; num2++) {
                box1 =
                    ((CheckBox)this.MaterialLotGrid.Items[num2].Cells[1].FindControl("chkSelect"));
                if (box1 != null) {
                    if (decimal.Parse(this.MaterialLotGrid.Items[num2].Cells[6].Text)
                        >= decimal.Parse(this.MaterialLotGrid.Items[num2].Cells[5].Text))
                    {
                        box1.Enabled = false;
                        this.MaterialLotGrid.Items[num2].BackColor =
                            Color.Teal;
                    }
                    else {
                        box2 =
                            ((TextBox)this.MaterialLotGrid.Items[num2].Cells[7].FindControl("txtQty"));
                        if (box2 != null) {
                            box2.Text = (decimal.Parse(this.MaterialLotGrid.Items[num2].Cells[5].Text) - decimal.Parse(this.MaterialLotGrid.Items[num2].Cells[6].Text)).ToString();
                        }
                    }
                }
                if ((this.MaterialLotGrid.Items[num2].Cells[15].Text.Trim().Length == 0)|| (this.MaterialLotGrid.Items[num2].Cells[15].Text.Trim()=="&nbsp;")) {
                    box1.Enabled = false;
                    this.MaterialLotGrid.Items[num2].BackColor = Color.DarkGreen;
                }
            }
        }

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

        private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
            this.myDataGridBind(e.NewPageIndex, 0,
                int.Parse(this.WorkOrderIdBox.Text));
        }

        private void btnOK_Click(object sender, EventArgs e) {
            string text1;
            string text2;
            int num2 = 0;
            text1 = DateTime.Today.ToString("d");
            text2 = this.Session["sUserName"].ToString();
            string text5 = this.Session["nUserID"].ToString();
            CheckBox box1 = null;
            TextBox box2 = null;
            RadioButtonList list1 = null;
            string script1;
            stYCLLYDetail detail1;
            string script2;
            string script3;
            int num3;
            string text3;
            string script5;
            if (this.StoreDropDown.Items.Count == 0) {
                script1 =
                    "<script language= javascript>alert('没有定义主原料仓！');</script>";
                this.Response.Write(script1);
                return;
            }
            detail1 = new stYCLLYDetail();
            try {
                detail1.dtCCRQ = DateTime.Parse(this.ShipDateTextBox.Text);
            }
            catch {
                script2 =
                    "<script language= javascript>alert('不是有效的日期类型！');</script>";
                this.Response.Write(script2);
                return;
            }
            if (this.ShipBatchTextBox.Text.Trim().Length == 0) {
                script3 =
                    "<script language= javascript>alert('出仓批号不能为空！');</script>";
                this.Response.Write(script3);
                return;
            }
            for (num3 = 0; num3 < this.MaterialLotGrid.Items.Count; num3++) {
                try {
                    // 获取组件
                    box1 = ((CheckBox)this.MaterialLotGrid.Items[num3].Cells[1].FindControl("chkSelect"));
                    if ((box1 != null) && box1.Checked) {
                        num2 =
                            int.Parse(this.MaterialLotGrid.Items[num3].Cells[0].Text);
                        detail1.dtXTSJ = DateTime.Now;
                        detail1.nLYLB = 3;
                        detail1.nTLDID = num2;
                        detail1.sCCPH = this.ShipBatchTextBox.Text;
                        detail1.sGZDBH = this.WorkOrderNoTextBox.Text;
                        detail1.sLLDBH = this.txtLLDBH.Text;
                        detail1.sLYBM = this.DeptDropDown.SelectedItem.Value;
                        detail1.sLYRY = this.txtLYRY.Text;
                        detail1.sYCLBH =
                            this.MaterialLotGrid.Items[num3].Cells[13].Text.Trim();
                        detail1.sYHID =
                            this.Session["sUserName"].ToString();
                        list1 =
                            ((RadioButtonList)this.MaterialLotGrid.Items[num3].Cells[2].FindControl("rbtLLFS"));
                        if (list1 != null) {
                            if (list1.SelectedIndex == 0) {
                                detail1.sHCBH =
                                    this.StoreDropDown.SelectedItem.Value.Trim();
                            }
                            else {
                                detail1.sHCBH = new MainProc().sGetBMCXQC(this.txtSCBM.Text);
                                if (detail1.sHCBH.Trim().Length == 0)
                                {
                                    this.myDataGridBind(this.MaterialLotGrid.CurrentPageIndex, this.MaterialLotGrid.SelectedIndex, int.Parse(this.WorkOrderIdBox.Text));
                                    text3 = "<script language= javascript>alert('没有定义部门的超需求仓！');</script>";
                                    this.Response.Write(text3);
                                    return;
                                }
                            }
                        }
                        box2 =
                            ((TextBox)this.MaterialLotGrid.Items[num3].Cells[7].FindControl("txtQty"));
                        if (box2 != null) {
                            try {
                                detail1.dlYLSL = float.Parse(box2.Text);
                            }
                            catch (Exception exception1) {
                                this.myDataGridBind(this.MaterialLotGrid.CurrentPageIndex, this.MaterialLotGrid.SelectedIndex, int.Parse(this.WorkOrderIdBox.Text));
                                script5 = "<script language= javascript>alert('操作数据库错误：" +
                                    exception1.Message.ToString() + "');</script>";
                                this.Response.Write(script5);
                                return;
                            }
                        }
                        new stYCLLYDB().InsertRecord(detail1);
                    }
                }
                catch (Exception exception2) {
                    this.myDataGridBind(this.MaterialLotGrid.CurrentPageIndex, this.MaterialLotGrid.SelectedIndex, int.Parse(this.WorkOrderIdBox.Text));
                    script5 = "<script language= javascript>alert('操作数据库错误：" +
                        exception2.Message.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", " ").Replace("\n", " ") + "');</script>";
                    this.Response.Write(script5);
                    return;
                }
            }
            this.myDataGridBind(this.MaterialLotGrid.CurrentPageIndex, this.MaterialLotGrid.SelectedIndex, int.Parse(this.WorkOrderIdBox.Text));
        }

        private void btnClose_Click(object sender, EventArgs e) {
            this.Visible = false;
            ((MaterialIssueHostForm)this.Page).myDataGridBind(0, 0);
        }

        private void ckbSelectAll_CheckedChanged(object sender, EventArgs e) {
            for (int num1 = 0; num1 < this.MaterialLotGrid.Items.Count; num1++) {
                if (((CheckBox)this.MaterialLotGrid.Items[num1].Cells[0].FindControl("chkSelect")).Enabled) {
                    ((CheckBox)this.MaterialLotGrid.Items[num1].Cells[0].FindControl("chkSelect")).Checked = this.ckbSelectAll.Checked;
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

        private void btnSYDYCL_Click(object sender, EventArgs e) {
            string text1;
            if (this.MaterialLotGrid.SelectedItem == null) {
                return;
            }
            text1 = this.MaterialLotGrid.SelectedItem.Cells[13].Text;
            if (text1.Trim().Length == 0) {
                return;
            }
            this.ProcessDropDown.Visible = false;
            this.SubItemsControl.Visible = true;
            this.SubItemsControl.myDataGridBind(0, 0,
                int.Parse(this.WorkOrderIdBox.Text), text1, this.txtSCBM.Text);
        }

        private void ddlGC_SelectedIndexChanged(object sender, EventArgs e) {
            this.myDataGridBind(0, 0, int.Parse(this.WorkOrderIdBox.Text));
        }

        private void myddlBind(int nGZDID) {
            string text2 = "v_prTLD01";
            string text1 =
                " select distinct sGXBH , sGXMC  FROM " + text2 + " where nGZDID = " + nGZDID.ToString();
            DataTable table1 =
                new PublicAccess().PublicSearchDataTable(text1);
            this.ProcessDropDown.Items.Clear();
            this.ProcessDropDown.DataSource = table1;
            this.ProcessDropDown.DataTextField = "sGXMC";
            this.ProcessDropDown.DataValueField = "sGXBH";
            this.ProcessDropDown.DataBind();
        }
    }
}
