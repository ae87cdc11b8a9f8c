/*
 * Runs a data-dictionary list-and-detail maintenance screen limited to the rows of one menu's
 * operate page code. MenuID is read from the query string on first request and kept in txtMenuID.
 * Each load maps it through MenuDictionaryDB and SystemOperateDB to a page code and builds
 * txtWhere from it. It then rebuilds the grid and panel and rebinds at the indices held in
 * txtPageIndex and txtItemIndex. UCButtonList buttons toggle Insert and Update modes through
 * txtStatus, and btnSystemOperate redirects to wFmMenuDetail.aspx for the same menu.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;
using DataAccess.DB;
using DataAccess.Stru;
namespace Web2004
{
    public class wFmSystemOperateDetail : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DataGrid ResultGrid;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.Table tbDetail;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.TextBox txtTableName;
        protected System.Web.UI.WebControls.Table tbInVisable;
        protected System.Web.UI.WebControls.TextBox txtPageIndex;
        protected System.Web.UI.WebControls.TextBox txtItemIndex;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.TextBox txtWhere;
        public UCButtonList myUCButtonList;
        protected System.Web.UI.WebControls.Button btnSystemOperate;
        protected System.Web.UI.WebControls.TextBox txtMenuID;
        protected System.Web.UI.WebControls.Label txtStatus;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                // Only the first request reads MenuID, and postbacks reuse txtMenuID, which must
                // parse as an integer or the page throws.
                if (Request.Params["MenuID"] != null)
                    txtMenuID.Text  = Request.Params["MenuID"].ToString();
            }
            int nMenuID = Int32.Parse(txtMenuID.Text  );
            MenuDictionaryDetail myMenuDictionaryDetail = new MenuDictionaryDB().GetMenuDictionaryInfo(nMenuID );
            int nSystemOperateID = myMenuDictionaryDetail.nSystemOperateID ;
            // The condition is passed as the text "=" plus the id. A null result leaves the page
            // code empty, giving OperatePageCode = ''; otherwise the first element's code is used.
            SystemOperateDetail[] mySystemOperateDetail = new SystemOperateDB().GetSystemOperateInfo("*","nSystemOperateID","=" + nSystemOperateID.ToString());                                        
            String sOperatePageCode = "";
            if (mySystemOperateDetail != null )
                sOperatePageCode = mySystemOperateDetail[0].sOperatePageCode ;
            // Rebuilt on every request, and it must be set before myDataGridBind reads it below.
            txtWhere.Text = " where OperatePageCode = '" + sOperatePageCode + "' order by SystemOperateID ";
            String sTableName = txtTableName.Text;
            DataDictionaryDetail myTableInfo;
            myTableInfo = new DataDictionaryDB().GetTableInfo(sTableName);
            // An unknown table name stops the load after txtWhere is set but before the grid and
            // panel are built.
            if (myTableInfo == null)
            {
                return;
            }
            lblCaption.Text = myTableInfo.sObjectCaptionCn + "--列表";
            lblDetailCaption.Text = myTableInfo.sObjectCaptionCn + "--明细";

            WebTools myWebTools = new WebTools(txtTableName.Text,this);
            myWebTools.InitDataGrid(ResultGrid);
            myWebTools.InitPanel(tbDetail);
            
            // Binding runs on every request before the button and grid events, which then rebind
            // on their own.
            myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
            if (!this.Page.IsPostBack)
            {
                LanguageChange myLanguageChange = new LanguageChange();
                myLanguageChange.WriteControlText(this );
                myLanguageChange.ReadControlText(this );
                SetEnabled(false);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
            // The handlers attach after base init, so myUCButtonList must already exist from
            // markup.
            myUCButtonList.ibtInsert.Click +=new EventHandler(ibtInsert_Click);
            myUCButtonList.ibtSave.Click +=new EventHandler(ibtSave_Click);
            myUCButtonList.ibtDelete.Click +=new EventHandler(ibtDelete_Click);
            myUCButtonList.ibtCancel.Click +=new EventHandler(ibtCancel_Click);
            myUCButtonList.ibtUpdate.Click +=new EventHandler(ibtUpdate_Click);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.btnSystemOperate.Click += new System.EventHandler(this.btnSystemOperate_Click);
            this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void myDataGridBind(int nPageIndex, int nRowIndex)
        {
            // The txtWhere condition limits the listed rows to the menu's operate page code.
            String sSQL = new DataDictionaryDB().GetSelectSQL(txtTableName.Text, txtWhere.Text);
            
            System.Data.DataTable dt = new PublicAccess().PublicSearchDataTable(sSQL);
            ResultGrid.DataSource = dt;
            if (ResultGrid.PageCount > nPageIndex)
                ResultGrid.CurrentPageIndex = nPageIndex;
            else
                ResultGrid.CurrentPageIndex = 0;
            // A failing bind, for example on a page past the end, is retried once from page 0; a
            // second failure propagates.
            try
            {
                ResultGrid.DataBind();
            }
            catch
            {
                ResultGrid.CurrentPageIndex = 0;
                ResultGrid.DataBind();
            }
            // The selected row's first cell must parse as an integer id. A missing row selects
            // nothing and loads detail id 0; for example, nRowIndex 2 on a one-row page gives
            // SelectedIndex -1. The panel is locked either way.
            int nObjectID = 0;
            if (ResultGrid.Items.Count > nRowIndex)
            {
                ResultGrid.SelectedIndex = nRowIndex;
                nObjectID = Int32.Parse(ResultGrid.SelectedItem.Cells[0].Text);
            }
            else
                ResultGrid.SelectedIndex=-1;
            rGetDetail(nObjectID);
            SetEnabled(false);
        }

        private void SetEnabled(bool b)
        {
            WebTools myWebTools = new WebTools(txtTableName.Text,this);
            myWebTools.SetPanelStatus(b);
        }

        private void rGetDetail(int nID)
        {
            WebTools myWebTools = new WebTools(txtTableName.Text , this );
            myWebTools.InvokeDBGetDetail(nID);
        }
        
        private void ibtInsert_Click(object sender, System.EventArgs e)
        {
            // Id 0 matches the no-selection case. txtStatus tells Save to insert.
            rGetDetail(0);
            SetEnabled(true);
            txtStatus.Text = "Insert";                  
        }

        private void ibtDelete_Click(object sender, System.EventArgs e)
        {
            // Deletes by the integer in the first cell without writing a log entry. It then
            // rebinds at the stored indices, where the stored row may no longer exist.
            if (ResultGrid.Items.Count == 0 || ResultGrid.SelectedItem == null)
                return;
            int nID = Int32.Parse(ResultGrid.SelectedItem.Cells[0].Text);
            WebTools myWebTools = new WebTools(txtTableName.Text , this);
            myWebTools.InvokeDBDelete(nID);
            myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
        }

        private void ibtUpdate_Click(object sender, System.EventArgs e)
        {
            SetEnabled(true);
            txtStatus.Text = "Update";                  
        }

        private void ibtSave_Click(object sender, System.EventArgs e)
        {
            int nRes = 0;
            // Every status but Insert, empty included, updates. A -1 result calls
            // ibtListSaveAndCancel and skips the rebind, and any other value rebinds.
            if (txtStatus.Text != "Insert")
            {
                WebTools myWebTools = new WebTools(txtTableName.Text , this);
                nRes = myWebTools.InvokeDBMethod("UpdateRecord");                
            }
            else
            {
                WebTools myWebTools = new WebTools(txtTableName.Text , this);
                nRes = myWebTools.InvokeDBMethod("InsertRecord");                
            }
            if (nRes == -1) myUCButtonList.ibtListSaveAndCancel();
            if (nRes != -1)
                myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
        }

        private void ibtCancel_Click(object sender, System.EventArgs e)
        {
            SetEnabled(false);
            myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
        }

        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Records the page and row so that rebinds on later postbacks return here.
            int nID = Int32.Parse(ResultGrid.SelectedItem.Cells[0].Text);    
            rGetDetail(nID);
            SetEnabled(false);
            txtPageIndex.Text = ResultGrid.CurrentPageIndex.ToString();
            txtItemIndex.Text = ResultGrid.SelectedIndex.ToString();           
        }

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The stored page is CurrentPageIndex after clamping, and the stored row is 0, or -1
            // on an empty page.
            myDataGridBind(e.NewPageIndex, 0);           
            txtPageIndex.Text = ResultGrid.CurrentPageIndex.ToString();
            txtItemIndex.Text = ResultGrid.SelectedIndex.ToString();                   
        }

        private void btnSystemOperate_Click(object sender, System.EventArgs e)
        {
             // Uses the id kept in txtMenuID, which survives postbacks, rather than the query
             // string.
             Response.Redirect("wFmMenuDetail.aspx?MenuID=" + txtMenuID.Text );
        }

    }
}
