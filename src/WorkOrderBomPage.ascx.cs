/*
 * Shows the active BOMs of a product and the material rows of one work order, and lets the user
 * write, adjust or clear those rows. myDataGridBindBOMZD is the entry point. It stores the product
 * code, work order ID, quantity and result flag in text boxes that later handlers parse back. It
 * then binds the BOM list, the BOM parts and the material rows in that order. BomSubGrid previews
 * sp_prWFGZD_BL with a last argument of 0, and btnOK_Click runs the same procedure with the work
 * order ID. txtSubList collects the part codes clicked in BomSubGrid and is passed to that
 * procedure.
 */
namespace Web2004 {
    using System;
    using System.Configuration;
    using System.Data;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DataAccess.DB;
    using DataAccess.Stru;

    public abstract class WorkOrderBomPage : UserControl {
        protected Panel Panel1;
        protected TextBox txtSubList;
        protected TextBox txtSCSL;
        protected TextBox ProductCodeTextBox;
        protected DataGrid BomMainGrid;
        protected DataGrid BomSubGrid;
        protected DataGrid MaterialGrid;
        protected TextBox txtnResult;
        protected Button btnClose;
        protected Button Button2;
        protected Button Button1;
        protected Button btnDelete;
        protected Button btnOK;
        protected TextBox WorkOrderIdTextBox;

        /// <summary>
        /// A LangaueVer of 2 selects English prompts for all four buttons. Any other value selects
        /// per-button Chinese prompts. The prompts are reassigned on every request, including
        /// postbacks.
        /// </summary>
        private void Page_Load(object sender, EventArgs e) {
            if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==
                2) {
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            }
            else {
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
            }
            if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==
                2) {
                this.btnDelete.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            }
            else {
                this.btnDelete.Attributes["OnClick"] = "javascript:return confirm('确认清除？');";
            }
            if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==
                2) {
                this.Button1.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            }
            else {
                this.Button1.Attributes["OnClick"] = "javascript:return confirm('确认删除？');";
            }
            if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==
                2) {
                this.Button2.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            }
            else {
                this.Button2.Attributes["OnClick"] = "javascript:return confirm('确认更改？');";
            }
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal. null becomes an
        /// empty string.
        /// </summary>
        private static string SqlText(string sValue) {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public void myDataGridBindBOMZD(int nPageIndex, int nRowIndex, string sCPBH,
            int nWFGZDID, int nSCSL, int nResult) {
            this.txtnResult.Text = nResult.ToString();
            this.ProductCodeTextBox.Text = sCPBH;
            this.WorkOrderIdTextBox.Text = nWFGZDID.ToString();
            this.txtSCSL.Text = nSCSL.ToString();
            // Lists only BOMs with nBOMZT = 1 for the product, ordered by nBOMZDID, so row 0 is
            // the lowest ID.
            string sSQL = " SELECT nBOMZDID,sKHJC, sSHRQ, sBBH  FROM teBOMZB where nBOMZT =1  and sCPBH = '" +
                SqlText(sCPBH) + "' order by nBOMZDID";
            DataTable dtBomMain =
                new PublicAccess().PublicSearchDataTable(sSQL);
            this.BomMainGrid.DataSource = dtBomMain;
            if (this.BomMainGrid.PageCount > nPageIndex) {
                this.BomMainGrid.CurrentPageIndex = nPageIndex;
            }
            else {
                this.BomMainGrid.CurrentPageIndex = 0;
            }
            try {
                this.BomMainGrid.DataBind();
            }
            catch {
                this.BomMainGrid.CurrentPageIndex = 0;
                this.BomMainGrid.DataBind();
            }
            // With no BOM rows, the ID stays 0 and txtSubList is not cleared, so any earlier part
            // list is still passed to the parts query.
            int nBOMZDID = 0;
            if (this.BomMainGrid.Items.Count > 0) {
                this.txtSubList.Text = "";
                nBOMZDID =
                    int.Parse(this.BomMainGrid.Items[0].Cells[0].Text);
            }
            // txtSCSL and WorkOrderIdTextBox are parsed back from the text just written. They feed
            // the parts preview and then the material grid.
            this.myDataGridBindBOMLJ(0, 0, nBOMZDID,
                int.Parse(this.txtSCSL.Text), this.txtSubList.Text);
            this.myDataGridBindTLD(0, 0,
                int.Parse(this.WorkOrderIdTextBox.Text));
        }

        /// <summary>
        /// Passes 0 as the last argument for a preview, where btnOK_Click passes the work order ID.
        /// btnOK is enabled only when the preview returns rows. nRowIndex is not used.
        /// </summary>
        private void myDataGridBindBOMLJ(int nPageIndex, int nRowIndex, int nBOMZDID,
            int nSCSL, string sSubList) {
            string sSQL =
                " sp_prWFGZD_BL " + nBOMZDID.ToString() + ",'" + SqlText(sSubList) + "'," + nSCSL.ToString() + ",0";
            DataTable dtBomSub =
                new PublicAccess().PublicSearchDataTable(sSQL);
            this.BomSubGrid.DataSource = dtBomSub;
            // Out-of-range pages fall back to 0. The catch rebinds at page 0 if DataBind rejects
            // the page index.
            if (this.BomSubGrid.PageCount > nPageIndex) {
                this.BomSubGrid.CurrentPageIndex = nPageIndex;
            }
            else {
                this.BomSubGrid.CurrentPageIndex = 0;
            }
            try {
                this.BomSubGrid.DataBind();
            }
            catch {
                this.BomSubGrid.CurrentPageIndex = 0;
                this.BomSubGrid.DataBind();
            }
            if (this.BomSubGrid.Items.Count > 0) {
                this.btnOK.Enabled = true;
            }
            else {
                this.btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// Lists the work order's material rows by sYLBH. The delete, remove and change buttons are
        /// enabled only when at least one row exists.
        /// </summary>
        public void myDataGridBindTLD(int nPageIndex, int nRowIndex, int nWFGZDID) {
            string sSQL =
                " SELECT nWFTLDID, nWFGZDID, sYLBH,sYLJC, dlBLSL, dlYLSL, sDW, sYLSM,sGCMC,dlBZYL  FROM v_prWFTLD where nWFGZDID = " +
                nWFGZDID.ToString() + " order by sYLBH ";
            DataTable dtMaterial =
                new PublicAccess().PublicSearchDataTable(sSQL);
            this.MaterialGrid.DataSource = dtMaterial;
            if (this.MaterialGrid.PageCount > nPageIndex) {
                this.MaterialGrid.CurrentPageIndex = nPageIndex;
            }
            else {
                this.MaterialGrid.CurrentPageIndex = 0;
            }
            try {
                this.MaterialGrid.DataBind();
            }
            catch {
                this.MaterialGrid.CurrentPageIndex = 0;
                this.MaterialGrid.DataBind();
            }
            if (this.MaterialGrid.Items.Count > 0) {
                this.btnDelete.Enabled = true;
                this.Button1.Enabled = true;
                this.Button2.Enabled = true;
            }
            else {
                this.btnDelete.Enabled = false;
                this.Button1.Enabled = false;
                this.Button2.Enabled = false;
            }
            CheckBox chkSelect = null;
            TextBox txtQty = null;
            // Prefills each row's quantity box from cell 4, so Button2_Click starts from the
            // stored value.
            for (int nRow = 0; nRow < this.MaterialGrid.Items.Count; nRow++) {
                chkSelect =
                    ((CheckBox)this.MaterialGrid.Items[nRow].Cells[1].FindControl("chkSelect"));
                if (chkSelect != null) {
                    txtQty =
                        ((TextBox)this.MaterialGrid.Items[nRow].Cells[5].FindControl("txtQty"));
                    if (txtQty != null) {
                        txtQty.Text = this.MaterialGrid.Items[nRow].Cells[4].Text;
                    }
                }
            }
        }

        /// <summary>
        /// Handlers are attached during Init so that they are in place for Load and postback
        /// events.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            // CODEGEN: 该调用是 ASP.NET Web Form 设计器所必需的
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
            this.txtnResult.TextChanged +=
                new EventHandler(this.txtnResult_TextChanged);
            this.BomMainGrid.SelectedIndexChanged +=
                new EventHandler(this.dgdBOMZD_SelectedIndexChanged);
            this.BomSubGrid.PageIndexChanged +=
                new DataGridPageChangedEventHandler(this.dgdBOMLJ_PageIndexChanged);
            this.BomSubGrid.SelectedIndexChanged +=
                new EventHandler(this.dgdBOMLJ_SelectedIndexChanged);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.Button1.Click += new EventHandler(this.Button1_Click);
            this.Button2.Click += new EventHandler(this.Button2_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.MaterialGrid.PageIndexChanged +=
                new DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
            this.Load +=
                new EventHandler(this.Page_Load);
        }

        /// <summary>
        /// A stored result flag of 1 makes the host WorkOrderHostForm visible again. The cast
        /// requires that page type.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) {
            this.Visible = false;
            int nResult = int.Parse(this.txtnResult.Text);
            if (nResult == 1) {
                ((WorkOrderHostForm)this.Page).setVisible(true);
            }
        }

        /// <summary>
        /// Choosing another BOM starts a fresh part list and reloads the parts from page 0.
        /// </summary>
        private void dgdBOMZD_SelectedIndexChanged(object sender, EventArgs e) {
            this.txtSubList.Text = "";
            int nBOMZDID =
                int.Parse(this.BomMainGrid.SelectedItem.Cells[0].Text);
            this.myDataGridBindBOMLJ(0, 0, nBOMZDID,
                int.Parse(this.txtSCSL.Text), this.txtSubList.Text);
        }

        /// <summary>
        /// Appends the clicked part code from cell 1. Repeated clicks add duplicates, for example
        /// "X," then "X,Y," then "X,Y,X,". The BOM ID defaults to row 0, and the selected row
        /// overrides it. With no selection, SelectedItem is null and the empty catch keeps the
        /// row-0 ID.
        /// </summary>
        private void dgdBOMLJ_SelectedIndexChanged(object sender, EventArgs e) {
            string sYLBH = this.BomSubGrid.SelectedItem.Cells[1].Text;
            this.txtSubList.Text = this.txtSubList.Text + sYLBH + ",";
            int nBOMZDID = 0;
            if (this.BomMainGrid.Items.Count > 0) {
                nBOMZDID =
                    int.Parse(this.BomMainGrid.Items[0].Cells[0].Text);
            }
            try {
                nBOMZDID =
                    int.Parse(this.BomMainGrid.SelectedItem.Cells[0].Text);
            }
            catch {
            }
            this.myDataGridBindBOMLJ(0, 0, nBOMZDID,
                int.Parse(this.txtSCSL.Text), this.txtSubList.Text);
        }

        /// <summary>
        /// BOM precedence is the selected row, then row 0. With no BOM rows, nothing is written.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            int nBOMZDID = 0;
            if (this.BomMainGrid.SelectedItem != null) {
                nBOMZDID =
                    int.Parse(this.BomMainGrid.SelectedItem.Cells[0].Text);
            }
            else {
                if (this.BomMainGrid.Items.Count > 0) {
                    nBOMZDID =
                        int.Parse(this.BomMainGrid.Items[0].Cells[0].Text);
                }
                else {
                    return;
                }
            }
            // The same procedure as the preview, but the last argument is the work order ID. The
            // material grid is then reloaded to show the result.
            string sSQL = " sp_prWFGZD_BL " + nBOMZDID.ToString() + ",'" + SqlText(this.txtSubList.Text) + "'," + int.Parse(this.txtSCSL.Text).ToString() + ", " + int.Parse(this.WorkOrderIdTextBox.Text).ToString();
            new PublicAccess().SQLExecute(sSQL);
            this.myDataGridBindTLD(0, 0,
                int.Parse(this.WorkOrderIdTextBox.Text));
        }

        private void btnDelete_Click(object sender, EventArgs e) {
            // Runs sp_prWFGZD_BL_QC for the whole work order, with no row selection involved, then
            // reloads the grid.
            string sSQL =
                " sp_prWFGZD_BL_QC " + int.Parse(this.WorkOrderIdTextBox.Text).ToString();
            new PublicAccess().SQLExecute(sSQL);
            this.myDataGridBindTLD(0, 0,
                int.Parse(this.WorkOrderIdTextBox.Text));
        }

        private void txtnResult_TextChanged(object sender, EventArgs e) {
        }

        private void dgdTLD_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
            this.myDataGridBindTLD(e.NewPageIndex, 0,
                int.Parse(this.WorkOrderIdTextBox.Text));
        }

        /// <summary>
        /// Uses the same BOM precedence as btnOK_Click, but with no BOM rows it still rebinds using
        /// ID 0.
        /// </summary>
        private void dgdBOMLJ_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
            int nBOMZDID = 0;
            if (this.BomMainGrid.Items.Count > 0) {
                nBOMZDID =
                    int.Parse(this.BomMainGrid.Items[0].Cells[0].Text);
            }
            if (this.BomMainGrid.SelectedItem != null) {
                nBOMZDID = int.Parse(this.BomMainGrid.SelectedItem.Cells[0].Text);
            }
            this.myDataGridBindBOMLJ(e.NewPageIndex, 0, nBOMZDID,
                int.Parse(this.txtSCSL.Text), this.txtSubList.Text);
        }

        /// <summary>
        /// Issues one delete per checked row, using the row ID from cell 0. Unchecked rows are
        /// untouched.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e) {
            CheckBox chkSelect;
            int nWFTLDID = 0;
            string sSQL = "";
            for (int nRow = 0; nRow < this.MaterialGrid.Items.Count; nRow++) {
                chkSelect = ((CheckBox)this.MaterialGrid.Items[nRow].Cells[1].FindControl("chkSelect"));
                if ((chkSelect != null) && chkSelect.Checked) {
                    nWFTLDID = int.Parse(this.MaterialGrid.Items[nRow].Cells[0].Text);
                    sSQL = " delete from prWFTLD where nWFTLDID=" + nWFTLDID.ToString();
                    new PublicAccess().SQLExecute(sSQL);
                }
            }
            this.myDataGridBindTLD(0, 0,int.Parse(this.WorkOrderIdTextBox.Text));
        }

        /// <summary>
        /// Parses with the current culture and formats with the invariant culture, so the SQL
        /// literal always uses a dot. For example, "1,5" under a comma-decimal culture is written
        /// as 1.5. Rows whose text does not parse are skipped without notice.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e) {
            CheckBox chkSelect = null;
            TextBox txtQty = null;
            int nWFTLDID = 0;
            string sSQL = "";
            double dlQty;
            for (int nRow = 0; nRow < this.MaterialGrid.Items.Count; nRow++) {
                chkSelect = ((CheckBox)this.MaterialGrid.Items[nRow].Cells[1].FindControl("chkSelect"));
                if ((chkSelect != null) && chkSelect.Checked) {
                    txtQty =
                        ((TextBox)this.MaterialGrid.Items[nRow].Cells[5].FindControl("txtQty"));
                    nWFTLDID =
                        int.Parse(this.MaterialGrid.Items[nRow].Cells[0].Text);
                    if (double.TryParse(txtQty.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out dlQty)) {
                        sSQL = " update prWFTLD set dlBLSL=" + dlQty.ToString(CultureInfo.InvariantCulture) + " where nWFTLDID=" + nWFTLDID.ToString();
                        new PublicAccess().SQLExecute(sSQL);
                    }
                }
            }
            // Reloads from page 0, which also refills the quantity boxes from the stored values.
            this.myDataGridBindTLD(0, 0,
                int.Parse(this.WorkOrderIdTextBox.Text));
        }
    }
}
