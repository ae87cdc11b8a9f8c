/*
 * Provides a grid-plus-detail editor for v_prWFBLD records, matched by their sWFBLDBH number.
 * Loading details, switching the panel's enabled state, and inserting, updating and deleting are
 * all delegated to WebTools, keyed by the table name in txtTableName. The page and row last chosen
 * are kept as text in txtPageIndex and txtItemIndex, so rebinding after delete, cancel or save
 * returns to the same place. The button-list control's click events are wired in OnInit. The
 * material and work-order picker controls write their results back through setsYLBH and setsGZDBH.
 * ckbDetailFlag switches Insert between clearing only the line fields and starting a whole new
 * record with a fresh serial number.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; //导入数据库访问命名空间
using System.Configuration; //导入取配置文件命名空间
using DataAccess.DB;
using Web2004;

namespace Web2004
{
    /// <summary>
    /// prWFBLDfrm01 的摘要说明。
    /// </summary>
    public class prWFBLDfrm01 : PageBase
    {
        public UCButtonList myUCButtonList;
        protected System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.TextBox txtTableName;
        protected System.Web.UI.WebControls.Table tbInVisable;
        protected System.Web.UI.WebControls.TextBox txtPageIndex;
        protected System.Web.UI.WebControls.TextBox txtItemIndex;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Label txtStatus;
        protected System.Web.UI.WebControls.CheckBox ckbDetailFlag;
        protected System.Web.UI.WebControls.TextBox sYHID;
        protected System.Web.UI.WebControls.TextBox dtXTSJ;
        protected System.Web.UI.WebControls.TextBox nDDZT;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.Label 采购员;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.TextBox txtBLBH;
        protected System.Web.UI.WebControls.TextBox dtBLRQ;
        protected System.Web.UI.WebControls.TextBox sBLRY;
        protected System.Web.UI.WebControls.TextBox sBLBZ;
        protected System.Web.UI.WebControls.TextBox sYLBH;
        protected System.Web.UI.WebControls.TextBox dlBLSL;
        protected System.Web.UI.WebControls.TextBox dlYLSL;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.LinkButton lbtnGZDH;
        protected System.Web.UI.WebControls.LinkButton lbtnYLBH;
        protected System.Web.UI.WebControls.Label LBLYWY;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);
                SetEnabled(false);
                // On the first request, txtPageIndex and txtItemIndex must already hold integer
                // text, or int.Parse throws.
                myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text), 0);
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);

            // Handlers are attached during Init, so they are already in place when postback events
            // are raised after Load.
            myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
            myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
            myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
            myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
            myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);


        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.ckbDetailFlag.CheckedChanged += new System.EventHandler(this.ckbDetailFlag_CheckedChanged);
            this.sWFGZDBH.TextChanged += new System.EventHandler(this.sWFGZDBH_TextChanged);
            this.lbtnGZDH.Click += new System.EventHandler(this.lbtnGZDH_Click);
            this.sYLBH.TextChanged += new System.EventHandler(this.sYLBH_TextChanged);
            this.lbtnYLBH.Click += new System.EventHandler(this.lbtnYLBH_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// nOrderby 0 sorts by nWFBLDID ascending; any other value sorts descending. Save after an
        /// insert passes 1 with row 0, so the highest nWFBLDID is selected first.
        /// </summary>
        private void myDataGridBind(int nPageIndex, int nRowIndex, int nOrderby)
        {
            string sql;
            DataTable dt;

            // Matches the search text anywhere in sWFBLDBH; quotes are doubled by SqlText.
            sql = " SELECT nWFBLDID, sWFBLDBH,  dtBLRQ, sBLRY, sBLBZ, sYLBH, dlBLSL,      dlYLSL,  sYHID, dtXTSJ, nWFBLDZT, sWFGZDBH,sKCDW,       sYLJC, ZWSM FROM v_prWFBLD where  sWFBLDBH like '%" +  SqlText(txtBLBH.Text) + "%' ";
            if (nOrderby == 0) sql = sql + "order by nWFBLDID "; else sql = sql + " order by nWFBLDID desc ";
            dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);


            dgd.DataSource = dt;
            // A requested page past PageCount falls back to page 0. The catch binds again at page
            // 0 if DataBind still rejects the page index.
            if (dgd.PageCount > nPageIndex) dgd.CurrentPageIndex = nPageIndex; else dgd.CurrentPageIndex = 0;
            try
            {
                dgd.DataBind();
            }
            catch
            {
                dgd.CurrentPageIndex = 0;
                dgd.DataBind();
            }

            int nID = 0;
            // When the page has no row at nRowIndex, the selection is cleared and nID stays 0, so
            // the detail is loaded with ID 0.
            if (dgd.Items.Count > nRowIndex)
            {
                dgd.SelectedIndex = nRowIndex;
                nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
            }
            else
                dgd.SelectedIndex=-1;
            rGetDetail(nID);

            // Every rebind leaves the detail panel disabled, whatever state it was in before.
            SetEnabled(false);
        }

        private void SetEnabled(bool b)
        {
            new WebTools(txtTableName.Text, this).SetPanelStatus(b);
        }

        private void rGetDetail(int nID)
        {
            new WebTools(txtTableName.Text, this).InvokeDBGetDetail(nID);
        }


        private void ibtInsert_Click(object sender, System.EventArgs e)
        {
            // With the flag checked, only the line fields are reset and enabled; the header fields
            // keep their values. With the flag unchecked, the whole form is cleared through
            // rGetDetail(0), a new serial is requested for sWFBLDBH, and the panel is enabled.
            if (ckbDetailFlag.Checked)
            {
                nWFBLDID.Text = "0";
                sYLBH.Text = "";
                dlBLSL.Text = "0";
                dtXTSJ.Text = System.DateTime.Today.ToString("d");
                nWFBLDZT.Text = "0";
                sYLBH.Enabled = true;
                dlBLSL.Enabled = true;
            }
            else
            {
                rGetDetail(0);
                sWFBLDBH.Text = new DataAccess.DB.CodingRuleDB().sGetSerial(4, "prWFBLD");
                SetEnabled(true);
            }
            txtStatus.Text = "Insert";
            // In both branches the record is marked for insert and stamped with the session user
            // name.
            sBLRY.Text = Session["sUserName"].ToString() ;
        }
      
        private void ibtDelete_Click(object sender, System.EventArgs e)
        {
			// Does nothing when the grid is empty or no row is selected.
			if (dgd.Items.Count == 0 || dgd.SelectedItem == null) return;
            int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			// The log is written before the delete, so it captures the record's values before
			// removal.
			new DataAccess.DB.DataDictionaryDB().WriteLog(Session["nUserID"].ToString(), txtTableName.Text, nID.ToString(), "删除前的值");

			new WebTools(txtTableName.Text, this).InvokeDBDelete(nID);            
			myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text), 0);
		}



        private void ibtUpdate_Click(object sender, System.EventArgs e)
        {
            SetEnabled(true);
            txtStatus.Text = "Update";
        }

        private void ibtSave_Click(object sender, System.EventArgs e)
        {
            int a = 0;

            // Copying the record number into the search box makes the following rebind list only
            // records whose number contains it.
            txtBLBH.Text = sWFBLDBH.Text;

            if (txtStatus.Text != "Insert")
            {                    
                a = new WebTools(txtTableName.Text, this).InvokeDBMethod("UpdateRecord");
                // When the call returns -1, the grid is not rebound and the entered values stay on
                // the form.
                if (a == -1) myUCButtonList.ibtListSaveAndCancel();
                else myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text), 0);
            }
            else
            {
                // An empty record number sets ckbDetailFlag for the InsertRecord call. The flag is
                // cleared again only if the insert returns -1.
                if (sWFBLDBH.Text.Trim().Length==0) ckbDetailFlag.Checked = true ;
                sYHID.Text = Session["nUserID"].ToString();
                a = new WebTools(txtTableName.Text, this).InvokeDBMethod("InsertRecord");
                if (a == -1)
                {
                    myUCButtonList.ibtListSaveAndCancel();
                    if (sWFBLDBH.Text.Trim().Length == 0) ckbDetailFlag.Checked = false;
                }
                else
                {
                    myDataGridBind(int.Parse(txtPageIndex.Text), 0, 1);
                }
            }
        }


        private void ibtCancel_Click(object sender, System.EventArgs e)
        {
            SetEnabled(false);
            myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text), 0);
        }

        /// <summary>
        /// Remembering the page and row lets later rebinds from delete, cancel and save reselect
        /// this row.
        /// </summary>
        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
            rGetDetail(nID);
            SetEnabled(false);
            txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
            txtItemIndex.Text = dgd.SelectedIndex.ToString();
        }

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex, 0, 0);
            // After paging, the stored row is 0, or -1 when the new page is empty.
            txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
            txtItemIndex.Text = dgd.SelectedIndex.ToString();
        }



        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0, 0);
        }
        private void ckbDetailFlag_CheckedChanged(object sender, System.EventArgs e)
        {
            // A mode change disables the panel and refreshes the button list.
            SetEnabled(false);
            myUCButtonList.ibtListRefresh();
        }

        public void setBZDH(string sResult)
        {
        }

        
        public MaterialPickerControl UCteYCLDA1;
        private void lbtnYLBH_Click(object sender, System.EventArgs e)
        {
            UCteYCLDA1.Visible = true;
            // The picker opens with the current sYLBH text as its starting filter; 11 is passed
            // through unchanged.
            UCteYCLDA1.myDataGridBind(0, 0, sYLBH.Text, 11);
        }

        public void setsYLBH(string sResult)
        {
            string sql;
            DataTable dt;
            // In SQL, AND binds tighter than OR, so the sYLLB <> 'RH' test applies only to the
            // sYLJC comparison. A match on sYLBH is accepted whatever its sYLLB.
            sql = " select * from teYLDA where sYLBH ='" + SqlText(sResult) + "' or sYLJC ='" + SqlText(sResult) + "'  and sYLLB <> 'RH' ";
            dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
            // Replaces the input with the trimmed sYLBH of the first row, or clears it when
            // nothing matches.
            if (dt.Rows.Count > 0)
                sYLBH.Text = dt.Rows[0]["sYLBH"].ToString().Trim();
            else
                sYLBH.Text = "";
        }


        protected System.Web.UI.WebControls.TextBox nWFBLDZT;
        protected System.Web.UI.WebControls.TextBox nWFBLDID;
        protected System.Web.UI.WebControls.TextBox sWFBLDBH;
        protected System.Web.UI.WebControls.TextBox sWFGZDBH;

        public WorkOrderPicker UCprWFGZD1;

        private void lbtnGZDH_Click(object sender, System.EventArgs e)
        {
            UCprWFGZD1.Visible = true;
            // The work-order picker opens filtered by the current sWFGZDBH text; 4 is passed
            // through unchanged.
            UCprWFGZD1.myDataGridBind(0, 0, sWFGZDBH.Text, 4);
        }

        public void setsGZDBH(string sResult)
        {
            sWFGZDBH.Text = sResult;
        }

        
        /// <summary>
        /// Runs on a postback where the text changed, and replaces whatever was typed with the
        /// canonical code, or with blank when there is no match.
        /// </summary>
        private void sYLBH_TextChanged(object sender, System.EventArgs e)
        {
            setsYLBH(sYLBH.Text);
        }

        /// <summary>
        /// Writes the same text back through setsGZDBH, which does no lookup.
        /// </summary>
        private void sWFGZDBH_TextChanged(object sender, System.EventArgs e)
        {
            setsGZDBH(sWFGZDBH.Text);
        }


    }
}
