/*
 * Runs a list-and-detail editing page whose grid always reads table teGCZL, while txtTableName
 * still drives the captions, the detail panel, the search form and the WebTools record calls.
 * myDataGridBind is the single refresh path. It runs the filtered query, shows the total row
 * count, restores the page and row kept in txtPageIndex and txtItemIndex, loads that row into the
 * panel and locks it. ibtSave_Click checks three required fields before the update or insert
 * chosen by txtStatus. btnDC_Click exports all matching rows by binding once without paging.
 */
namespace Web2004
{
    using DataAccess.Stru;
    using DataAccess.DB;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class teGCZLfrm01 : PageBase
    {
        public UCButtonList myUCButtonList;
        protected System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.Table tbDetail;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.TextBox txtTableName;
        protected System.Web.UI.WebControls.Table tbInVisable;
        protected System.Web.UI.WebControls.TextBox txtPageIndex;
        protected System.Web.UI.WebControls.TextBox txtItemIndex;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Table tbSearch;
        protected System.Web.UI.WebControls.Button btnDC;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.Label txtStatus;

        private void Page_Load(object sender, EventArgs e)
        {
            string objName = this.txtTableName.Text;

            DataDictionaryDB ddb = new DataDictionaryDB();
            DataDictionaryDetail dataStructInfo = ddb.GetTableInfo(objName);
            // When the dictionary has no entry for the table name, the load ends here, before the
            // captions, panel and search setup.
            if (dataStructInfo==null) return;

            this.lblCaption.Text = dataStructInfo.sObjectCaptionCn + "--列表";
            // This caption is replaced by the record-count text whenever myDataGridBind runs, the
            // first bind below included.
            this.lblDetailCaption.Text = dataStructInfo.sObjectCaptionCn + "--明细";

            WebTools myWebTools = new WebTools(this.txtTableName.Text, this);
            myWebTools.InitPanel(this.tbDetail);
            myWebTools.InitSearchTable(this.tbSearch);
            // Texts and the first bind happen only on the initial request; postbacks are bound by
            // the event handlers.
            if (!this.Page.IsPostBack)
            {
                LanguageChange change = new LanguageChange();
                change.WriteControlText(this);
                change.ReadControlText(this);
                // Both indexes are parsed from the text boxes, so those boxes must hold integers
                // or int.Parse throws.
                this.myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));
                this.SetEnabled(false);
            }
        }

        /// <summary>
        /// Designer events, including the export button, are wired before base init. The five
        /// button-list handlers are attached after the page-base setup, so myUCButtonList must
        /// exist by then.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
            base.CALDETEC_PageInit(this);
            this.myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
            this.myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
            this.myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
            this.myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);

            this.myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
        }
        private void InitializeComponent()
        {
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
            this.dgd.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        private void myDataGridBind(int nPageIndex, int nRowIndex)
        {
            WebTools myWebTools = new WebTools(this.txtTableName.Text, this);
            string sSearchString = myWebTools.sGetSearchSQL(this.tbSearch);
            sSearchString = sSearchString + " order by sGCBH ";
            // The query is built directly against teGCZL with the search filter and an sGCBH sort
            // appended, instead of going through GetSelectSQL.
            string sSQL = "select * from teGCZL " + sSearchString;
            DataTable myDataTable = new PublicAccess().PublicSearchDataTable(sSQL);
            // The total counts every matching row, not just the visible page; for example, 45 rows
            // shown 20 per page still report 45.
            this.lblDetailCaption.Text = "记录合计：" + myDataTable.Rows.Count.ToString() ;
            this.dgd.DataSource = myDataTable;
            // PageCount is read before this request's DataBind. A stored page that is out of range
            // falls back to page 0; for example, index 4 with 3 pages becomes 0.
            if (this.dgd.PageCount > nPageIndex)
            {
                this.dgd.CurrentPageIndex = nPageIndex;
            }
            else
            {
                this.dgd.CurrentPageIndex = 0;
            }
            // If binding still fails, for example when the data now has fewer pages than the
            // stored index, the bind is retried from page 0.
            try
            {
                this.dgd.DataBind();
            }
            catch
            {
                this.dgd.CurrentPageIndex = 0;
                this.dgd.DataBind();
            }
            // nID stays 0 and nothing is selected when the stored row is past the end of the page,
            // for example row 5 on a page of 2 items. The detail is then loaded for 0.
            int nID = 0;
            if (this.dgd.Items.Count > nRowIndex)
            {
                this.dgd.SelectedIndex = nRowIndex;
                // The first cell must hold the integer record id; cell text 17 yields 17.
                nID = int.Parse(((TableRow)this.dgd.SelectedItem).Cells[0].Text);
            }
            else
                this.dgd.SelectedIndex=-1;
            this.rGetDetail(nID);
            // Every bind ends with the panel locked, so callers that want it editable must unlock
            // it afterwards.
            this.SetEnabled(false);
        }
        private void SetEnabled(bool b)
        {
            new WebTools(this.txtTableName.Text, this).SetPanelStatus(b);
        }
        /// <summary>
        /// Fills the detail panel for the given id through WebTools. Id 0 is used when nothing is
        /// selected and when inserting.
        /// </summary>
        private void rGetDetail(int nID)
        {
            WebTools myWebTools = new WebTools(this.txtTableName.Text, this);
            myWebTools.InvokeDBGetDetail(nID);
        }

        

        /// <summary>
        /// No rebind happens here: the panel is loaded for id 0, unlocked, and marked Insert for
        /// the save handler.
        /// </summary>
        private void ibtInsert_Click(object sender, EventArgs e)
        {

            this.rGetDetail(0);
            this.SetEnabled(true);
            this.txtStatus.Text = "Insert";
        }
        private void ibtDelete_Click(object sender, EventArgs e)
        {
            // Nothing is deleted when the grid is empty or no row is selected.
            if (this.dgd.Items.Count == 0 || this.dgd.SelectedItem == null)
            {
                return;
            }
            int nID = int.Parse(((TableRow)this.dgd.SelectedItem).Cells[0].Text);
            DataDictionaryDB ddb = new DataDictionaryDB();
            // The log entry is written before the delete, using the session user id, table name,
            // row id and a fixed note. A missing nUserID entry makes ToString throw before the
            // delete.
            ddb.WriteLog(Session["nUserID"].ToString(), this.txtTableName.Text, nID.ToString(), "删除前的值");

            WebTools myWebTools = new WebTools(this.txtTableName.Text, this);
            myWebTools.InvokeDBDelete(nID);
            // The rebind at the stored row index selects whatever row now has that position, or
            // none if the page became shorter.
            this.myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));
            
        }
        /// <summary>
        /// Unlocks the panel over the detail it currently shows and marks the mode as Update,
        /// without rebinding first.
        /// </summary>
        private void ibtUpdate_Click(object sender, EventArgs e)
        {
            this.SetEnabled(true);
            this.txtStatus.Text = "Update";
        }
        private void ibtSave_Click(object sender, EventArgs e)
        {
            int nReturn = 0;
            if (nReturn == -1)
            {
                this.myUCButtonList.ibtListSaveAndCancel();
            }
            // The user id goes into a sYHID text box before either save, for updates as well as
            // inserts. A failed session read is swallowed.
            Control cControl = base.MyFindControl(this, "sYHID");
            if (cControl != null)
            {
                if (cControl.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
                {
                    try
                    {
                        ((TextBox)cControl).Text = base.Session["nUserID"].ToString();
                    }
                    catch
                    {
                    }
                }
            }
            // Each of the three checks applies only when the control exists and is exactly a
            // TextBox, not a subclass. Whitespace-only text counts as empty because of Trim.
            cControl = base.MyFindControl(this, "sCPBH");
            if (cControl != null)
            {
                if (cControl.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
                {
                    if (((TextBox)cControl).Text.Trim().Length == 0)
                    {
                        // A failed check calls ibtListSaveAndCancel, writes an alert script
                        // directly into the response and returns before any database call.
                        this.myUCButtonList.ibtListSaveAndCancel();
                        string sScript = "<script language= javascript>alert('成品编号不可为空!');</script>";
                        Response.Write(sScript);
                        return ;
                    }
                  
                }
            }
            cControl = base.MyFindControl(this, "sCPJC");
            if (cControl != null)
            {
                if (cControl.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
                {
                    if (((TextBox)cControl).Text.Trim().Length == 0)
                    {
                        this.myUCButtonList.ibtListSaveAndCancel();
                        string sScript = "<script language= javascript>alert('成品简称不可为空!');</script>";
                        Response.Write(sScript);
                        return;
                    }
                }
            }
            cControl = base.MyFindControl(this, "sCPMC");
            if (cControl != null)
            {
                if (cControl.GetType().ToString() == "System.Web.UI.WebControls.TextBox")
                {
                    if (((TextBox)cControl).Text.Trim().Length == 0)
                    {
                        this.myUCButtonList.ibtListSaveAndCancel();
                        string sScript = "<script language= javascript>alert('成品名称不可为空!');</script>";
                        Response.Write(sScript);
                        return;
                    }
                }
            }

            // Any status other than Insert, an empty one included, saves through UpdateRecord.
            if (this.txtStatus.Text != "Insert")
            {
                WebTools myWebTools = new WebTools(this.txtTableName.Text, this);
                nReturn = myWebTools.InvokeDBMethod("UpdateRecord");
                if (nReturn == -1)
                {
                    this.myUCButtonList.ibtListSaveAndCancel();
                }
            }
            else
            {
                WebTools myWebTools = new WebTools(this.txtTableName.Text, this);
                nReturn = myWebTools.InvokeDBMethod("InsertRecord");
                if (nReturn == -1)
                {
                    this.myUCButtonList.ibtListSaveAndCancel();
                }
            }
            // Results -10005 and -10004 get the duplicate alert with no rebind, and -1 also skips
            // the rebind. Any other result reloads the list at the stored position and locks the
            // panel.
            if (nReturn == -10005 || nReturn == -10004)
            {
                this.myUCButtonList.ibtListSaveAndCancel();
                string sScript = "<script language= javascript>alert('编号或名称重复!');</script>";
                Response.Write(sScript);
            }
            else if (nReturn != -1)
            {
                this.myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));
            }
        }
        private void ibtCancel_Click(object sender, EventArgs e)
        {
            // The panel is locked first, then the rebind reloads the stored row's values and locks
            // it again.
            SetEnabled(false);
            this.myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));
        }
        /// <summary>
        /// Loads and locks the clicked row and stores its page and index, without rebinding the
        /// grid.
        /// </summary>
        private void dgd_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nID = int.Parse(((TableRow)this.dgd.SelectedItem).Cells[0].Text);
            this.rGetDetail(nID);
            this.SetEnabled(false);
            this.txtPageIndex.Text = this.dgd.CurrentPageIndex.ToString();
            this.txtItemIndex.Text = this.dgd.SelectedIndex.ToString();
          
        }
        /// <summary>
        /// Binds the new page with its first row selected, then stores the page and selection the
        /// grid actually shows. That can be page 0 after a fallback, or -1 on a page with no rows.
        /// </summary>
        private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.myDataGridBind(e.NewPageIndex, 0);	// 页数
            this.txtPageIndex.Text = this.dgd.CurrentPageIndex.ToString();
            this.txtItemIndex.Text = this.dgd.SelectedIndex.ToString();
        }
        /// <summary>
        /// A new search resets the position to the first row of the first page before rebinding.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.txtPageIndex.Text = "0";
            this.txtItemIndex.Text = "0";
            this.myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));
        }
        /// <summary>
        /// Resets the position and turns paging off before the bind, so the grid items hold every
        /// matching row, and those rows are what gets exported.
        /// </summary>
        private void btnDC_Click(object sender, EventArgs e)
        {
            this.txtPageIndex.Text = "0";
            this.txtItemIndex.Text = "0";
            this.dgd.AllowPaging=false;
            this.myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));
            // Nothing is exported when the query returns no rows.
            if (this.dgd.Items.Count == 0) return;
            // The file name is YLDA followed by today's date in the current culture's short date
            // pattern.
            ExportExcel.exportToExcel(Response, Server, this.dgd, "YLDA" + DateTime.Today.ToString("d"));

            // Paging is switched back on, and the grid is rebound at the reset position, page 0,
            // row 0.
            this.dgd.AllowPaging=true;
            this.myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));

        }
    }
}
