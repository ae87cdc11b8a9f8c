/*
 * Lets a user list, view, insert, update and delete records drawn from the view v_stYCLSL, handing
 * the record work to WebTools, which is keyed by the table name in txtTableName. The grid lists
 * rows with nCGDID = 0 and nSLDZT of 0 or 24. Selecting a row loads that record's detail, using
 * the ID in the row's first cell. The hidden boxes txtPageIndex and txtItemIndex carry the current
 * page and row across postbacks, so each rebind returns to the same place. The button list's
 * handlers are attached in OnInit and most of them rebind the grid. Because myDataGridBind ends
 * with SetEnabled(false), Insert and Update enable the panel only after rebinding. A material
 * picker fills sYCLBH and sSLDW through setsYCLBH.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;



namespace Web2004
{
    public class ConsumableReceiptPage : PageBase
    {
        /// <summary>
        /// Its Insert, Save, Delete, Cancel and Update buttons are wired to this page in OnInit.
        /// </summary>
        public UCButtonList myUCButtonList;
        protected System.Web.UI.WebControls.DataGrid ResultGrid;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.Table tbDetail;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        /// <summary>
        /// Names the table that each WebTools call works on.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTableName;
        protected System.Web.UI.WebControls.Table tbInVisable;
        /// <summary>
        /// Holds the page and row between postbacks. Both boxes are read with int.Parse on nearly
        /// every rebind, so their text must parse as integers from the first load on.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPageIndex;
        protected System.Web.UI.WebControls.TextBox txtItemIndex;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox sSLDH;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.TextBox sGYSSHDH;
        protected System.Web.UI.WebControls.Label dsds;
        protected System.Web.UI.WebControls.TextBox dtSLRQ;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox sSLRY;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox sYCLBH;
        protected System.Web.UI.WebControls.LinkButton ConsumableCodeLink;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox nSLSL;
        protected System.Web.UI.WebControls.TextBox sSLDW;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox sSLBZ;
        protected System.Web.UI.WebControls.TextBox nYCLSLID;
        protected System.Web.UI.WebControls.TextBox nCGDID;
        protected System.Web.UI.WebControls.TextBox sYHID;
        protected System.Web.UI.WebControls.TextBox dtXTSJ;
        protected System.Web.UI.WebControls.TextBox nSLDZT;
        /// <summary>
        /// Holds "Insert" or "Update" from the button click until Save; ibtSave_Click treats any
        /// value other than "Insert" as an update.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtStatus;
        protected System.Web.UI.WebControls.DropDownList sHCBH;
        public MaterialPickerControl SelectorControl;
    
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                // nLeaderID is spliced in as a bare number. The list keeps rows whose nFGSID
                // equals it, or all rows when it is 0, since "0 = 0" is true. A missing session
                // value throws at ToString.
                string strWhere=" and ( nFGSID ="+Session["nLeaderID"].ToString()
                    +" or "+ Session["nLeaderID"].ToString() +" = 0 ) ";
                // Only rows with nHCLB=1 fill the sHCBH list.
                new MainProc().myBindDropDownList(sHCBH,"v_stHCDA","sHCMC","sHCBH",
                    " where nHCLB=1 "+strWhere);
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);//从C#类LanguageChange中读取各个控件对应的语言
                //绑定DataGrid的数据集其它在此处添加
                myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
                SetEnabled(false);
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

            CALDETEC_PageInit(this);

            // These handlers are attached on every request, after base.OnInit, so the user
            // control's click events reach this page on each postback.
            this.myUCButtonList.ibtInsert.Click += new EventHandler(ibtInsert_Click);
            this.myUCButtonList.ibtSave.Click += new EventHandler(ibtSave_Click);
            this.myUCButtonList.ibtDelete.Click += new EventHandler(ibtDelete_Click);
            this.myUCButtonList.ibtCancel.Click += new EventHandler(ibtCancel_Click);
            this.myUCButtonList.ibtUpdate.Click += new EventHandler(ibtUpdate_Click);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.ConsumableCodeLink.Click += new System.EventHandler(this.lbtnsYCLBH_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void myDataGridBind(int nPageIndex, int nRowIndex)
        {
	        string sSql = " ";
	            
            // No ordering clause is given, so row order is whatever the view returns.
            string strSql=" SELECT nYCLSLID, nCGDID, sSLRY, sSLDH, sGYSSHDH, dtSLRQ, sYHID, dtXTSJ, sHCBH, sYCLBH, nSLSL, sSLDW, sSLBZ, nSLDZT, sGYSJC, sCGDH, sGYSBH, dtCGDRQ," +
                "      sCGY, nCGDHH, nCGSL, dlCGDJ, dlCGJE, dtJHRQ, sYLJC, sYLMC, sCGDW, sKCDW,"+
                "      ZWSM FROM v_stCGDSL where nCGDID = 0  and ( nSLDZT=0 or nSLDZT=24 ) "+sSql;

	
	        PublicAccess myPublicAccess=new PublicAccess();
	        DataTable dtbl = myPublicAccess.PublicSearchDataTable(strSql);

	        ResultGrid.DataSource=dtbl;

            if (ResultGrid.PageCount > nPageIndex)
                ResultGrid.CurrentPageIndex = nPageIndex;
            else
                ResultGrid.CurrentPageIndex = 0;

            // If DataBind throws, for example because the page index does not fit the new rows,
            // the grid is rebound at page 0.
            try
	        {
	            ResultGrid.DataBind();
	        }
	        catch
	        {
	            ResultGrid.CurrentPageIndex =0; 
	            ResultGrid.DataBind();
	        }
	    
            // When the stored row exists, its first cell must parse as an int ID and its detail is
            // loaded. Otherwise the selection is cleared and no detail is loaded, so the detail
            // fields keep their text; for example, row 3 on a page of 2 items gives -1.
            if (ResultGrid.Items.Count > nRowIndex)
            {
                ResultGrid.SelectedIndex = nRowIndex;  
                int iID = int.Parse(ResultGrid.SelectedItem.Cells[0].Text);
                rGetDetail(iID);
            }
            else
                ResultGrid.SelectedIndex=-1;

	    
            SetEnabled(false);
        }

        private void SetEnabled(bool b)
        {
            // Builds a new WebTools from the table name and this page on each call.
            new WebTools(txtTableName.Text,this).SetPanelStatus(b);
        }


        private void rGetDetail(int nID)
        {
            new WebTools(txtTableName.Text,this).InvokeDBGetDetail(nID);
        }

        private void ibtInsert_Click(object sender, System.EventArgs e)
        {
            // The rebind runs first; it disables the panel and reloads the stored row. Then
            // rGetDetail(0) runs before sSLDH and sSLRY are filled, so the new serial number and
            // the user name replace whatever that call put into those two boxes.
            myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
            rGetDetail(0);
            SetEnabled(true);
            txtStatus.Text = "Insert"; 
            sSLDH.Text=new CodingRuleDB().sGetSerial(1,"stYCLSL");
            sSLRY.Text = Session["sUserName"].ToString();
        }

        private void ibtDelete_Click(object sender, System.EventArgs e)
        {
            // Nothing is deleted unless a row is selected.
            if(ResultGrid.Items.Count==0 || ResultGrid.SelectedItem==null)
                return;
            int id=int.Parse(ResultGrid.SelectedItem.Cells[0].Text);
            // A log entry with the user, table and ID is written before the delete runs.
            new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),
                txtTableName.Text, id.ToString(), "删除前的值");
            new WebTools(txtTableName.Text,this).InvokeDBDelete(id);
            // If the stored page or row no longer exists after the delete, myDataGridBind falls
            // back to page 0 or clears the selection.
            myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
        }

        private void ibtUpdate_Click(object sender, System.EventArgs e)
        {
            // Rebinds before enabling, so the panel opens on the stored row's current detail.
            myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
            SetEnabled(true);
            txtStatus.Text = "Update";
        }

        private void ibtSave_Click(object sender, System.EventArgs e)
        {
            int i=0;
            // Any status other than "Insert" goes down the update path.
            if (txtStatus.Text != "Insert")
            {
                i = new WebTools(txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
                // A result of -1 calls ibtListSaveAndCancel and skips the rebind at the end, so
                // the entered values stay on screen.
                if (i == -1)
                {
                    myUCButtonList.ibtListSaveAndCancel();
                }    
                        
            }
            else
            {
                // Before an insert, sYHID receives the session user ID, but only when it is a
                // plain TextBox. The exact type-name match skips any subclass of TextBox.
                System.Web.UI.Control myControl = MyFindControl(this, "sYHID");
                if (myControl !=null)
                {
                    // 避免类型不匹配
                    switch(myControl.GetType().ToString())
                    {
                        case "System.Web.UI.WebControls.TextBox":
                            try{
                                ((TextBox)myControl).Text = Session["nUserID"].ToString();
                            }
                            catch{}
                            break;
                    }
                }
                i = new WebTools(txtTableName.Text,this).InvokeDBMethod("InsertRecord");
                if (i == -1)
                {
                    myUCButtonList.ibtListSaveAndCancel();
                }
            }
            // Any result other than -1 rebinds at the stored page and row.
            if (i != -1)
                myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));		
        }

        private void ibtCancel_Click(object sender, System.EventArgs e)
        {
            // Disables the panel, then rebinds at the stored place, which reloads that row's
            // detail over any edits.
            SetEnabled(false);
            myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
        }

        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Loads the clicked row's detail, stores its page and row, and then rebinds; the
            // rebind loads the same detail a second time.
            int iID = int.Parse(ResultGrid.SelectedItem.Cells[0].Text);
            rGetDetail(iID);
            SetEnabled(false);
            txtPageIndex.Text = ResultGrid.CurrentPageIndex.ToString();
            txtItemIndex.Text = ResultGrid.SelectedIndex.ToString();
            myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
        }

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex,0);
            // Written after the rebind, so the boxes hold the page actually shown (0 if the
            // requested one was out of range) and the selected row (-1 when the page is empty).
            txtPageIndex.Text = ResultGrid.CurrentPageIndex.ToString();
            txtItemIndex.Text = ResultGrid.SelectedIndex.ToString();

        }

        private void lbtnsYCLBH_Click(object sender, System.EventArgs e)
        {
             SelectorControl.Visible=true;
             // Opens the picker, searching on the current sYCLBH text; the other arguments are
             // passed as they stand.
             SelectorControl.myDataGridBind(0, 0, this.sYCLBH.Text, 8);
        }

        public void setsYCLBH(string sResult)
        {
            sHCBH.Visible = true;
            // A null result is treated as empty, and quotes are doubled for the SQL literal.
            string sKey = (sResult ?? "").Replace("'", "''");
            // The value must match sYLBH or sYLJC in teYLDA exactly; no pattern is used.
            string sSql = " select * from teYLDA where sYLBH ='" + sKey +
            "' or sYLJC ='" + sKey + "' ";
            DataTable dtbl = new PublicAccess().PublicSearchDataTable(sSql);
            // Only the first matching row is used. It fills sYCLBH with its trimmed sYLBH and
            // sSLDW with its trimmed sCGDW. With no match, both boxes keep their text.
            if(dtbl.Rows.Count>0)
            {
                sYCLBH.Text=dtbl.Rows[0]["sYLBH"].ToString().Trim();
                sSLDW.Text=dtbl.Rows[0]["sCGDW"].ToString().Trim();
            }
        }
    }
}
