/*
 * Maintains the lines of one record in the v_stYCLHS view, picked by the number typed in
 * SearchRecordNoBox, through a grid plus a detail panel. The list (myDataGridBind) and the detail
 * panel (rGetDetail, SetEnabled) are loaded and saved through WebTools objects built from the
 * table name in txtTableName. The hidden text boxes txtPageIndex, txtItemIndex and txtStatus carry
 * the current page, the selected row and the edit mode ("Insert" or "Update") from one postback to
 * the next. Insert and Update only unlock the panel and set txtStatus; Save reads txtStatus to
 * choose InsertRecord or UpdateRecord, then rebinds the grid.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess.DB;
	using Microsoft.Web.UI.WebControls;
	using Microsoft.VisualBasic;

	#region  	领料查询
	/// <summary>
	///	MaterialRecordPage 的摘要说明。
	/// </summary>
	public class MaterialRecordPage : PageBase
	{


        /// <summary>
        /// Its insert, save, delete, cancel and update buttons are wired to this page's handlers in
        /// OnInit.
        /// </summary>
        public UCButtonList myUCButtonList;							//操作方式按钮对象

        protected System.Web.UI.WebControls.DataGrid RecordGrid;			//查询列表
        protected System.Web.UI.WebControls.Label lblCaption;		//标题

        /// <summary>
        /// Holds the table name given to every WebTools instance, so list, detail, delete and log
        /// calls all act on the same table.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTableName;	//表名
        protected System.Web.UI.WebControls.Table tbInVisable;		//隐含域
        /// <summary>
        /// Page and row of the grid kept between postbacks; Page_Load and several handlers parse
        /// them with int.Parse, so they must always hold integer text.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPageIndex;	//当前页
        protected System.Web.UI.WebControls.TextBox txtItemIndex;	//当前行
        protected System.Web.UI.WebControls.Label lblDetail;		//细节
        protected System.Web.UI.WebControls.Label Label2;			//班长

        protected System.Web.UI.WebControls.Label Label4;			//操作人员

        protected System.Web.UI.WebControls.Label Label12;			//备注
        protected System.Web.UI.WebControls.Button btnSearch;		//查询按钮
        /// <summary>
        /// Holds "Insert" or "Update"; ibtSave_Click treats any value other than "Insert" as an
        /// update.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtStatus;		//操作状态

        /// <summary>
        /// When checked, Insert adds a line to the record already shown instead of starting a new
        /// record.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox ckbDetailFlag;		//细节指示器
        protected System.Web.UI.WebControls.TextBox sYHID;
        protected System.Web.UI.WebControls.TextBox dtXTSJ;
        protected System.Web.UI.WebControls.TextBox OrderStateBox;


        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.Label 采购员;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.LinkButton MaterialCodeLink;
        protected System.Web.UI.WebControls.Label LBLYWY;
        public MaterialPickerControl MaterialPicker;
        protected System.Web.UI.WebControls.TextBox nYCLHSID;
        protected System.Web.UI.WebControls.TextBox sYCLHSDH;
        protected System.Web.UI.WebControls.TextBox dtYCLHSRQ;
        protected System.Web.UI.WebControls.TextBox sYCLHSRY;
        protected System.Web.UI.WebControls.TextBox nYCLHSZT;
        protected System.Web.UI.WebControls.TextBox sSCTLDH;
        protected System.Web.UI.WebControls.TextBox nTLDID;
        protected System.Web.UI.WebControls.DropDownList sTLBM;
        protected System.Web.UI.WebControls.TextBox sHSBZ;
        protected System.Web.UI.WebControls.TextBox sYCLBH;
        protected System.Web.UI.WebControls.TextBox dlHSSL;
        protected System.Web.UI.WebControls.DropDownList sHCBH;
        protected System.Web.UI.WebControls.Label Label5;
        /// <summary>
        /// Record number the grid lists; Save copies the detail record number here so the rebind
        /// shows the saved record.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox SearchRecordNoBox;


        #region  	页面加载
        /// <summary>
        /// Runs its setup only on the first request; on postbacks the controls keep their values
        /// through view state.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //初始化多国语言
                LanguageChange lc = new LanguageChange();
                lc.WriteControlText(this);
                lc.ReadControlText(this);

                // Session["nLeaderID"] must be set and numeric, otherwise int.Parse throws here.
                int nID = int.Parse(Session["nLeaderID"].ToString());
                new MainProc().DeptBind(sTLBM, nID, " and DeptType=1 ");

                // With nLeaderID = 5 this gives "nFGSID =5 or 5 = 0", which keeps only that
                // group's rows; with nLeaderID = 0 the second test is true, so every row passes.
                string sCondition2 = " and ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";
                new MainProc().myBindDropDownList(sHCBH, "v_stHCDA", "sHCMC", "sHCBH", " where nHCLB=1 " + sCondition2);


                //初始为不可输入、可以浏览
                SetEnabled(false);
                //填充列表
                myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text), 0);
            }
        }
        #endregion

        #region  Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so its handlers, Page_Load among them, are
        /// attached before the page raises Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

            //操作按钮
            CALDETEC_PageInit(this);

            // Handlers must be attached on every request, not only the first, or ASP.NET will not
            // raise the postback click events.
            this.myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
            this.myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
            this.myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
            this.myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
            this.myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
        }
        #endregion

        #region  页面初始化，定义事件
        private void InitializeComponent()
        {
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.RecordGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.RecordGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.ckbDetailFlag.CheckedChanged += new System.EventHandler(this.ckbDetailFlag_CheckedChanged);
            this.sYCLBH.TextChanged += new System.EventHandler(this.sYLBH_TextChanged);
            this.MaterialCodeLink.Click += new System.EventHandler(this.lbtnYLBH_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region 列表控制
        /// <summary>
        /// Binds the grid to the lines of the record in SearchRecordNoBox, selects row nRowIndex of
        /// page nPageIndex, loads that row's detail and locks the panel. nOrderby 0 sorts by
        /// nYCLHSID ascending; any other value sorts descending.
        /// </summary>
        private void myDataGridBind(int nPageIndex, int nRowIndex, int nOrderby)
        {
            string sql;
            // Single quotes in the search text are doubled so they stay inside the SQL string
            // literal.
            sql = " SELECT nYCLHSID, sYCLHSDH, sYCLHSRY, dtYCLHSRQ, sSCTLDH, sTLBM, sHCBH,       nTLDID, sYCLBH, dlHSSL, sYHID, dtXTSJ, nYCLHSZT, sHSBZ, sYLJC, sKCDW,       ZWSM FROM dbo.v_stYCLHS   where  sYCLHSDH = '" + SearchRecordNoBox.Text.Replace("'", "''") + "' ";

            if (nOrderby == 0) sql += "order by nYCLHSID ";
            else sql += " order by nYCLHSID desc ";


            PublicAccess myData = new PublicAccess();
            DataTable dt = myData.PublicSearchDataTable(sql);

            RecordGrid.DataSource = dt;
            // If the page asked for is not below PageCount, page 0 is used instead; for example
            // page 3 with a PageCount of 2 gives page 0.
            if (RecordGrid.PageCount > nPageIndex)
                RecordGrid.CurrentPageIndex = nPageIndex;
            else
                RecordGrid.CurrentPageIndex = 0;
            try
            {
                RecordGrid.DataBind();
            }
            catch
            {
                RecordGrid.CurrentPageIndex = 0;
                RecordGrid.DataBind();
            }
            int nID = 0;
            // If the page has fewer rows than nRowIndex + 1, nothing is selected and nID stays 0,
            // so rGetDetail(0) loads the detail for an ID of 0. The first cell must hold the
            // integer nYCLHSID.
            if (RecordGrid.Items.Count > nRowIndex)
            {
                RecordGrid.SelectedIndex = nRowIndex;
                nID = Int32.Parse(RecordGrid.SelectedItem.Cells[0].Text);
            }
            else
                RecordGrid.SelectedIndex=-1;

            rGetDetail(nID);
            // The panel is locked after every rebind, so any edit mode ends when the list reloads.
            SetEnabled(false);
        }
        #endregion

        #region 详细界面的输入状态
        /// <summary>
        /// Turns the detail panel's input state on (true) or off (false) through WebTools.
        /// </summary>
        private void SetEnabled(bool b)
        {
            WebTools myWebTools = new WebTools(txtTableName.Text, this);

            myWebTools.SetPanelStatus(b);
        }
        #endregion

        #region  根据ID读取详细数据
        /// <summary>
        /// Loads the detail fields for nID through WebTools; an nID of 0 is passed when no row is
        /// selected or when a new record starts.
        /// </summary>
        private void rGetDetail(int nID)
        {
            //调用WebTools的方法读取详细数据
            WebTools myWebTools = new WebTools(txtTableName.Text, this);
            myWebTools.InvokeDBGetDetail(nID);
        }
        #endregion

        #region  操作数据集的新增、编辑和取消
        /// <summary>
        /// With the detail flag checked, only the line fields are reset and unlocked, so the header
        /// of the record on screen is kept for the new line. Otherwise the whole panel is reloaded
        /// with ID 0, given a new number from CodingRuleDB and unlocked.
        /// </summary>
        private void ibtInsert_Click(object sender, System.EventArgs e)
        {
            if (ckbDetailFlag.Checked)
            {
                nYCLHSID.Text = "0";

                sYCLBH.Text = "";
                dlHSSL.Text = "0";
                // Formats today's date with the current culture's short date pattern ("d").
                dtXTSJ.Text = System.DateTime.Today.ToString("d");
                nYCLHSZT.Text = "0";
                sYCLBH.Enabled = true;
                dlHSSL.Enabled = true;
            }
            else
            {
                rGetDetail(0);
                //取单号
                sYCLHSDH.Text = new CodingRuleDB().sGetSerial(4, "stYCLHS");
                //初始为可输入、不可浏览
                SetEnabled(true);
            }
            // Tells ibtSave_Click to take the insert branch.
            txtStatus.Text = "Insert";
            sYCLHSRY.Text = Session["sUserName"].ToString();


        }

        /// <summary>
        /// Deletes the selected row, writing its values to the log before the delete, then rebinds
        /// at the stored page and row.
        /// </summary>
        private void ibtDelete_Click(object sender, System.EventArgs e)
        {
            // Returns without action when the grid is empty or has no selection.
            if (RecordGrid.Items.Count == 0 || RecordGrid.SelectedItem == null) return;	//如果列表文件为空，则退出

            int nID = Convert.ToInt32(RecordGrid.SelectedItem.Cells[0].Text);

            DataDictionaryDB myDD = new DataDictionaryDB();
            myDD.WriteLog(Session["nUserID"].ToString(), txtTableName.Text, nID.ToString(), "删除前的值");  //写操作日志表

            WebTools myWebTools = new WebTools(txtTableName.Text, this);
            myWebTools.InvokeDBDelete(nID);
            myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text), 0);
        }

        private void ibtUpdate_Click(object sender, System.EventArgs e)
        {
            SetEnabled(true);
            txtStatus.Text = "Update";
        }

        /// <summary>
        /// Saves the panel as an insert or an update according to txtStatus. A result of -1 from
        /// InvokeDBMethod is treated as failure: the button list gets ibtListSaveAndCancel and the
        /// grid is not rebound.
        /// </summary>
        private void ibtSave_Click(object sender, System.EventArgs e)
        {
            int nResult = 0;
            //检查”列表“和”细节“有无对应
            SearchRecordNoBox.Text = sYCLHSDH.Text;
            if (nResult == -1)
            {
                myUCButtonList.ibtListSaveAndCancel();
                return;
            }
            else
                if (txtStatus.Text != "Insert")
            {
                WebTools myWebTools = new WebTools(txtTableName.Text, this);
                nResult = myWebTools.InvokeDBMethod("UpdateRecord");
                if (nResult == -1)
                {
                    myUCButtonList.ibtListSaveAndCancel();
                    return;
                }
                else
                    myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text), 0);
            }
            else
            {
                // If no record number is present, the detail flag is checked before the insert; if
                // the insert fails it is unchecked again.
                if (sYCLHSDH.Text.Trim().Length == 0)
                    ckbDetailFlag.Checked = true;
                // The current user's ID is written to sYHID so InsertRecord can read it from the
                // panel.
                sYHID.Text = Session["nUserID"].ToString();
                WebTools myWebTools = new WebTools(txtTableName.Text, this);
                nResult = myWebTools.InvokeDBMethod("InsertRecord");
                if (nResult == -1)
                {
                    myUCButtonList.ibtListSaveAndCancel();
                    if (sYCLHSDH.Text.Trim().Length == 0)
                        ckbDetailFlag.Checked = false;
                }
                else
                    myDataGridBind(Int32.Parse(txtPageIndex.Text), 0, 1);

            }

        }

        /// <summary>
        /// Discards edits by locking the panel and reloading the stored page and row from the
        /// database.
        /// </summary>
        private void ibtCancel_Click(object sender, System.EventArgs e)
        {
            SetEnabled(false);
            myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text), 0);
        }
        #endregion

        #region  列表操作
        /// <summary>
        /// Shows the clicked row's detail read-only and stores its page and index, so later rebinds
        /// (cancel, delete, update) come back to this row.
        /// </summary>
        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nID = Int32.Parse(RecordGrid.SelectedItem.Cells[0].Text);
            rGetDetail(nID);
            SetEnabled(false);
            txtPageIndex.Text = RecordGrid.CurrentPageIndex.ToString();
            txtItemIndex.Text = RecordGrid.SelectedIndex.ToString();
        }

        /// <summary>
        /// Binds the new page with its first row selected, then stores the page and row actually
        /// shown, which are page 0 after a fallback and -1 when the page is empty.
        /// </summary>
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex, 0, 0);
            txtPageIndex.Text = RecordGrid.CurrentPageIndex.ToString();
            txtItemIndex.Text = RecordGrid.SelectedIndex.ToString();
        }

        #endregion


        #region  查询按钮
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0, 0);
        }
        #endregion

        #region  细节指示器
        /// <summary>
        /// Toggling the flag locks the panel and refreshes the button list, which leaves any insert
        /// or update in progress.
        /// </summary>
        private void ckbDetailFlag_CheckedChanged(object sender, System.EventArgs e)
        {
            SetEnabled(false);
            myUCButtonList.ibtListRefresh();
        }
        #endregion

        #region  //物料编码查找
        /// <summary>
        /// Opens the material picker, listing every material that matches the code currently in
        /// sYCLBH.
        /// </summary>
        private void lbtnYLBH_Click(object sender, System.EventArgs e)
        {
            MaterialPicker.Visible = true;
            MaterialPicker.myDataGridBind(0, 0, sYCLBH.Text, (int)MaterialPickerControl.QueryAction.QureryAll);
        }


        /// <summary>
        /// Looks up sResult in teYLDA by sYLBH or sYLJC and writes the first match's trimmed sYLBH
        /// into sYCLBH, or clears sYCLBH when nothing matches. A null argument is searched as an
        /// empty string.
        /// </summary>
        public void setsYLBH(string sResult)
        {
            string sKey = (sResult == null) ? "" : sResult.Replace("'", "''");
            string strSQL;
            strSQL = " select * from teYLDA where sYLBH ='" + sKey + "' or sYLJC ='" +
                sKey + "'  and sYLLB <> 'RH' ";

            PublicAccess myData = new PublicAccess();
            DataTable dt = myData.PublicSearchDataTable(strSQL);
            if (dt.Rows.Count > 0)
            {
                sYCLBH.Text = dt.Rows[0]["sYLBH"].ToString().Trim();
            }
            else
            {
                sYCLBH.Text = "";
            }
        }

        #region  //物料编码变化
        /// <summary>
        /// Runs the lookup whenever the code text changes, so sYCLBH ends up holding either a found
        /// code or nothing.
        /// </summary>
        private void sYLBH_TextChanged(object sender, System.EventArgs e)
        {
            setsYLBH(sYCLBH.Text);
        }
        #endregion


        #endregion
    }
    #endregion
}
