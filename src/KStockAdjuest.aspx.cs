/*
 * Handles quick stocktake entry for one warehouse: the user types a part code, then a counted
 * quantity, and each posted quantity becomes one stocktake record. The nID query parameter, kept
 * in txtID, picks raw-material mode (1) or finished-product mode (any other number). The mode
 * decides the labels, the master table that validates the code, the stock table that supplies the
 * book quantity, and whether a unit price is saved. After the first save, the date, operator and
 * warehouse are locked so later entries share them, and lbtn unlocks the date and warehouse again.
 * A picker control can fill the code box, and SetTableIndex moves the cursor after each postback.
 */
using System;
using System.ComponentModel;
using System.Data;
using DataAccess.Stru;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using Licence;

namespace Web2004
{
    public partial class KStockAdjuest : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.TextBox txtLast;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtMasterID;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.DropDownList ddlWarehouse;
        protected System.Web.UI.WebControls.TextBox txtAdjuestDate;
        protected System.Web.UI.WebControls.TextBox txtAdjuestMan;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox Textbox2;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.TextBox Textbox3;
        protected System.Web.UI.WebControls.TextBox Textbox4;
        protected System.Web.UI.WebControls.TextBox Textbox5;
        protected System.Web.UI.WebControls.Label lblPartName;
        protected System.Web.UI.WebControls.LinkButton lbtn;

        /// <summary>
        /// Picker controls shown by LinkButton1_Click: the first serves raw-material mode and the
        /// second product mode.
        /// </summary>
        public MaterialPickerControl UCteYCLDA1;
        public ProductSearchControl UCteCPDA1;
        /// <summary>
        /// Holds the mode taken from nID. Every handler re-reads it with int.Parse, so it must hold
        /// a number across postbacks or the handlers throw.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtID;

        /// <summary>
        /// 快速物流 0，原料盘点1，成品盘点2
        /// </summary>
        private short nIndex = 1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Put user code to initialize the page here
            nIndex = 2;
            // Runs on first load only, so postbacks keep the header values and mode the user
            // already has.
            if (!IsPostBack)
            {
                if (Request.Params["nMasterID"] != null)
                    txtMasterID.Text = Request.Params["nMasterID"].ToString();
                else
                    txtMasterID.Text = "0";
                // With no nID the page opens in raw-material mode.
                if (Request.Params["nID"] != null)
                    txtID.Text = Request.Params["nID"].ToString();
                else
                    txtID.Text = "1";
                string sWhere;
                // Lists warehouses of categories 1 and 2 whose department belongs to the session's
                // nLeaderID. For example, nLeaderID 5 keeps departments with nFGSID 5, while
                // nLeaderID 0 makes "0 = 0" true and lists warehouses of every department.
                sWhere = "  where ( nHCLB=1 or nHCLB=2 ) and sSSBMBH in (select deptcode  from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))";
                if (int.Parse(txtID.Text) == 2)
                {
                    // Only nID exactly 2 switches to categories 3 and 4, while the labels below
                    // treat any value other than 1 as product mode.
                    sWhere = " where ( nHCLB=3 or nHCLB=4 ) and sSSBMBH in (select deptcode  from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))";
                }
                new MainProc().myBindDropDownList(ddlWarehouse, "stHCDA", "sHCMC", "sHCBH", sWhere);
                txtLast.Text = "";
                // On first load the cursor starts in the warehouse list.
                SetTableIndex(this, "ddlWarehouse");
                // Today's date is written in the server culture's short format, and
                // txtLast_TextChanged later reads it back with DateTime.Parse in the same culture.
                txtAdjuestDate.Text = DateTime.Today.ToString("d");
                // The operator defaults to the logged-in user; a missing sUserName session value
                // makes ToString throw.
                txtAdjuestMan.Text = Session["sUserName"].ToString();
                if (int.Parse(txtID.Text) == 1)
                {
                    Label2.Text = "原料盘点快速输入";
                    Label9.Text = "物料编号";
                    Label7.Text = "（前次录入）物料编号";
                    // Raw-material mode shows Textbox2, whose positive value is saved as the
                    // material's dlKCDJ, and Textbox4, which echoes it after each save.
                    Label6.Visible = true;
                    Label10.Visible = true;
                    Textbox2.Visible = true;
                    Textbox4.Visible = true;
                }
                else
                {
                    Label2.Text = "成品盘点快速输入";
                    Label9.Text = "成品编号";
                    Label7.Text = "（前次录入）成品编号";
                    Label6.Visible = false;
                    Label10.Visible = false;
                    Textbox2.Visible = false;
                    Textbox4.Visible = false;
                }
            }

        }

        /// <summary>
        /// Doubles each apostrophe so the value stays inside a single-quoted SQL literal, for
        /// example O'Neil becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlQuote(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtID.TextChanged += new System.EventHandler(this.txtID_TextChanged);
            this.lbtn.Click += new System.EventHandler(this.lbtn_Click);
            this.TextBox1.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.txtLast.TextChanged += new System.EventHandler(this.txtLast_TextChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Saves one count when the quantity box changes. It checks the code, parses quantity and
        /// date, refuses a duplicate, reads the book stock, inserts the record, then moves the
        /// entry to the previous-entry boxes and clears the inputs for the next part.
        /// </summary>
        private void txtLast_TextChanged(object sender, System.EventArgs e)
        {
            if (int.Parse(txtID.Text) == 1)
            {
                teYLDADetail YLDA = new teYLDADB().GetteYLDAInfoByYLBH(TextBox1.Text);
                // The lookup is expected to return an object with an empty code when the part is
                // unknown; the quantity is then discarded and nothing is saved.
                if (YLDA.sYLBH.Trim().Length == 0)
                {
                    txtLast.Text = "";
                    SetTableIndex(this, "TextBox1");
                    string sScript = "<script language= javascript>alert('物料编号不存在！');</script>";
                    Response.Write(sScript);
                    return;
                }
                lblPartName.Text = YLDA.sYLJC;
            }
            else
            {
                teCPDADetail CPDA = new ProductDatabase().GetteCPDAInfoBysCPBH(TextBox1.Text);
                if (CPDA.sCPBH.Trim().Length == 0)
                {
                    txtLast.Text = "";
                    SetTableIndex(this, "TextBox1");
                    string sScript = "<script language= javascript>alert('成品编号不存在！');</script>";
                    Response.Write(sScript);
                    return;
                }
                lblPartName.Text = CPDA.sCPJC;
            }

            int nResult = -1;
            stWLPDBDetail WLPDB = new stWLPDBDetail();
            WLPDB.sSHRY = "";
            WLPDB.sSHRQ = "";
            // The operator is stored in upper case.
            WLPDB.sWLY = txtAdjuestMan.Text.ToUpper();
            WLPDB.sHCBH = ddlWarehouse.SelectedItem.Value;
            WLPDB.sWLBH = TextBox1.Text;
            try
            {
                // Parsed in the current culture. Empty or non-numeric text shows the entered text,
                // escaped for JavaScript, and returns with the box unchanged.
                WLPDB.dlPDSL = float.Parse(txtLast.Text);
            }
            catch
            {
                string sScript = "<script language= javascript>alert('请输入有效的盘点数量：" + HttpUtility.JavaScriptStringEncode(txtLast.Text) + "');</script>";
                Response.Write(sScript);
                return;
            }
            // The quantity box is cleared only once the quantity has parsed, so a bad date below
            // still loses the typed quantity.
            txtLast.Text = "";
            try
            {
                WLPDB.dtPDRQ = DateTime.Parse(txtAdjuestDate.Text);
            }
            catch
            {
                string sScript = "<script language= javascript>alert('Invalid DateTime Type：" + HttpUtility.JavaScriptStringEncode(txtAdjuestDate.Text) + "');</script>";
                Response.Write(sScript);
                return;
            }

            string sql;
            DataTable dt;
            // Any existing row for the same warehouse, part, operator and date blocks the save.
            // The date is compared as the text in the box, not the parsed value.
            sql = " select * from v_stWLPDB  where sHCBH='" + SqlQuote(ddlWarehouse.SelectedItem.Value) + "' and sWLBH='" + SqlQuote(TextBox1.Text) + "'  and sWLY='" + SqlQuote(txtAdjuestMan.Text) + "'  and dtPDRQ='" + SqlQuote(txtAdjuestDate.Text) + "'";
            dt = new PublicAccess().PublicSearchDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                string sScript = "<script language= javascript>alert('盘点物料出现重复！');</script>";
                Response.Write(sScript);
            }
            else
            {

                if (int.Parse(txtID.Text) == 1)
                {
                    // isnull turns a null stock into 0. When the part has no stock row in this
                    // warehouse, dlKCSL keeps whatever the new stWLPDBDetail started with.
                    sql = " select isnull(dlKCSL,0) from stYCLKC where sYCLBH ='" + SqlQuote(TextBox1.Text) + "' and sHCBH ='" + SqlQuote(ddlWarehouse.SelectedItem.Value) + "' ";
                    dt = new PublicAccess().PublicSearchDataTable(sql);
                    if (dt.Rows.Count > 0)
                        WLPDB.dlKCSL = float.Parse(dt.Rows[0][0].ToString());
                }
                else
                {
                    sql = " select isnull(nKCSL,0) from stCPKC where sCPBH ='" + SqlQuote(TextBox1.Text) + "' and sHCBH ='" + SqlQuote(ddlWarehouse.SelectedItem.Value) + "' ";
                    dt = new PublicAccess().PublicSearchDataTable(sql);
                    if (dt.Rows.Count > 0)
                        WLPDB.dlKCSL = float.Parse(dt.Rows[0][0].ToString());
                }
                // A counted quantity of -1 is stored as 0.
                if (WLPDB.dlPDSL == -1)
                    WLPDB.dlPDSL = 0;
                // The record keeps the mode, 1 or 2, as its category.
                WLPDB.nWLLB = int.Parse(txtID.Text);
                WLPDB.sYHID = Session["sUserName"].ToString();
                WLPDB.dtXTSJ = DateTime.Now;
                nResult = new DataAccess.DB.stWLPDBDB().InsertRecord(WLPDB);
                if (int.Parse(txtID.Text) == 1)
                {
                    decimal dlKCDJ;
                    // The price changes only when Textbox2 parses to a decimal above 0, so the
                    // default "0" or blank leaves it alone. InvariantCulture writes the decimal
                    // point as "." whatever the server culture.
                    if (decimal.TryParse(Textbox2.Text, out dlKCDJ) && dlKCDJ > 0)
                    {
                        sql = " update stYLDA set dlKCDJ =" + dlKCDJ.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where sYLBH ='" + SqlQuote(TextBox1.Text) + "' ";
                        new PublicAccess().SQLExecute(sql);
                    }
                }
                // Copies the just-saved code, price and quantity into the previous-entry boxes
                // before the inputs are reset.
                Textbox3.Text = TextBox1.Text;
                Textbox4.Text = Textbox2.Text;
                Textbox5.Text = WLPDB.dlPDSL.ToString();
                txtAdjuestMan.Text = WLPDB.sWLY;
                txtLast.Text = "";
                TextBox1.Text = "";
                // The price box is reset to "0" so the next part keeps its stored price unless a
                // new one is typed.
                Textbox2.Text = "0";
                // Locks the header so following entries use the same date, operator and warehouse;
                // lbtn_Click reopens only the date and warehouse.
                txtAdjuestDate.Enabled = false;
                txtAdjuestMan.Enabled = false;
                ddlWarehouse.Enabled = false;
                SetTableIndex(this, "TextBox1");
            }
        }

        /// <summary>
        /// Checks the code as soon as it is typed and locks the date and warehouse, but not the
        /// operator. It fills no part name; only a save sets lblPartName.
        /// </summary>
        private void TextBox1_TextChanged(object sender, System.EventArgs e)
        {
            txtAdjuestDate.Enabled = false;
            ddlWarehouse.Enabled = false;
            SetTableIndex(this, "TextBox1");
            if (int.Parse(txtID.Text) == 1)
            {
                teYLDADetail YLDA = new teYLDADB().GetteYLDAInfoByYLBH(TextBox1.Text);
                if (YLDA.sYLBH.Trim().Length == 0)
                {
                    txtLast.Text = "";
                    SetTableIndex(this, "TextBox1");
                    string sScript = "<script language= javascript>alert('物料编号不存在！');</script>";
                    Response.Write(sScript);
                    return;
                }
            }
            else
            {
                teCPDADetail CPDA = new ProductDatabase().GetteCPDAInfoBysCPBH(TextBox1.Text);
                if (CPDA.sCPBH.Trim().Length == 0)
                {
                    txtLast.Text = "";
                    SetTableIndex(this, "TextBox1");
                    string sScript = "<script language= javascript>alert('成品编号不存在！');</script>";
                    Response.Write(sScript);
                    return;
                }
            }
        }

        /// <summary>
        /// Reopens the date and warehouse for a new header, while the operator box stays locked
        /// once a record has been saved.
        /// </summary>
        private void lbtn_Click(object sender, System.EventArgs e)
        {
            txtAdjuestDate.Enabled = true;
            ddlWarehouse.Enabled = true;
        }

        /// <summary>
        /// Shows the picker for the current mode, seeded with the text already in the code box. The
        /// warehouse list stays hidden until setsYCLBH shows it again.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            if (int.Parse(txtID.Text) == 1)
            {
                UCteYCLDA1.Visible = true;
                UCteYCLDA1.myDataGridBind(0, 0, TextBox1.Text, 7);
            }
            else
            {
                UCteCPDA1.Visible = true;
                UCteCPDA1.myDataGridBind(0, 0, TextBox1.Text, 6);
            }
            ddlWarehouse.Visible = false;
        }
        /// <summary>
        /// Takes a picked value and matches it against either the part code or the short name; when
        /// several rows match, the first row's code wins. With no match TextBox1 keeps its text,
        /// but the header is still locked and the warehouse list is shown again.
        /// </summary>
        public void setsYCLBH(string sResult)
        {
            txtAdjuestDate.Enabled = false;
            ddlWarehouse.Enabled = false;
            SetTableIndex(this, "TextBox1");
            string sqlMaster;
            DataTable dtMaster;
            string sqlMaster1;
            DataTable dtMaster1;
            if (int.Parse(txtID.Text) == 1)
            {
                sqlMaster = " select * from teYLDA where sYLBH ='" + SqlQuote(sResult) + "' or sYLJC ='" + SqlQuote(sResult) + "' ";
                dtMaster = new PublicAccess().PublicSearchDataTable(sqlMaster);
                if (dtMaster.Rows.Count > 0)
                    TextBox1.Text = dtMaster.Rows[0]["sYLBH"].ToString().Trim();
            }
            else
            {
                sqlMaster1 = " select * from teCPDA where sCPBH ='" + SqlQuote(sResult) + "' or sCPJC ='" + SqlQuote(sResult) + "' ";
                dtMaster1 = new PublicAccess().PublicSearchDataTable(sqlMaster1);
                if (dtMaster1.Rows.Count > 0)
                    TextBox1.Text = dtMaster1.Rows[0]["sCPBH"].ToString().Trim();
            }
            ddlWarehouse.Visible = true;
        }

        private void txtID_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>Puts the cursor in a control of the page once it has loaded: the next box of the quick entry.</summary>
        public static void SetTableIndex(Page page, string sControlID)
        {
            // The script is registered under one fixed key, and Page.RegisterStartupScript ignores
            // a key already registered. So within one request only the first SetTableIndex call
            // decides where the cursor goes.
            page.RegisterStartupScript("SetTableIndex", "<script>document.getElementById('" + sControlID + "').focus();</script>");
        }
    }
}
