		/*
		 * Lists rows of v_puYLBJ in a paged DataGrid, shows the selected row in the detail
		 * controls, and supports insert, update, delete, search and Excel export. Page_Load looks
		 * up metadata for the table named in txtTableName and rebuilds the search table on every
		 * request. The first request also binds the grid and disables the edit panel. The text
		 * boxes txtPageIndex and txtItemIndex carry the current page and row across postbacks, and
		 * nearly every handler rebinds through myDataGridBind with them. txtStatus tells
		 * ibtSave_Click whether to insert or update.
		 */
		namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess.DB;
	using Microsoft.VisualBasic;

	/// <summary>
	/// 报价单 的摘要说明。
	/// </summary>
    public class puYLBJfrm01 : PageBase
    {
        /// <summary>
        /// Toolbar whose Insert, Save, Delete, Cancel and Update buttons are wired to this page's
        /// handlers in OnInit.
        /// </summary>
        public UCButtonList myUCButtonList;
        protected System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        /// <summary>
        /// Its Text names the table passed to the metadata lookup, the dropdown binding and every
        /// WebTools instance on this page.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTableName;
        protected System.Web.UI.WebControls.Table tbInVisable;
        /// <summary>
        /// Stored page index; parsed with int.Parse before each rebind, so it must always hold an
        /// integer.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPageIndex;
        /// <summary>
        /// Stored row index within the page; a value past the rows on that page makes
        /// myDataGridBind clear the selection.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtItemIndex;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Table tbSearch;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.TextBox dlBJDJ;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox dtBJRQ;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox sBJDH;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox sCGY;
        protected System.Web.UI.WebControls.TextBox nZDCGL;
        protected System.Web.UI.WebControls.TextBox sYCLBH;
        protected System.Web.UI.WebControls.TextBox sGYSBH;
        protected System.Web.UI.WebControls.TextBox nYLBJID;
        protected System.Web.UI.WebControls.TextBox sYHID;
        protected System.Web.UI.WebControls.TextBox dtXTSJ;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.DropDownList sCGDD;
        protected System.Web.UI.WebControls.LinkButton lbtnYCLBH;
        protected System.Web.UI.WebControls.LinkButton lbtnGYSBH;
        /// <summary>
        /// Holds "Insert" after the Insert button or "Update" after the Update button; Save tests
        /// only for "Insert".
        /// </summary>
        protected System.Web.UI.WebControls.Label txtStatus;
        public SupplierArchiveControl UCacGYSDA1;
        protected System.Web.UI.WebControls.TextBox nJHQZQ;
        protected System.Web.UI.WebControls.TextBox sBJBZ;
        protected System.Web.UI.WebControls.Label Label8;
        /// <summary>
        /// When checked, Insert keeps the current sBJDH, dtBJRQ and sGYSBH values (and disables
        /// those boxes) and clears only sYCLBH, dlBJDJ and sBJBZ.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox ckbDetailFlag;
        protected System.Web.UI.WebControls.Button btnDC;
        public MaterialPickerControl UCteYCLDA1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            string sTableName=txtTableName.Text;
            DataAccess.Stru.DataDictionaryDetail myDetail=new DataDictionaryDB().GetTableInfo(sTableName);
            // Without table metadata the page stops here, so no search table is built and the grid
            // is never bound.
            if (myDetail==null) return;
            lblCaption.Text=myDetail.sObjectCaptionCn+"--列表";
            lblDetailCaption.Text=myDetail.sObjectCaptionCn+"--明细";
            WebTools mywt=new WebTools(txtTableName.Text,this);
            // Runs on postbacks too, so the search controls exist again before sGetSearchSQL reads
            // them.
            mywt.InitSearchTable(tbSearch);
            if (!this.Page.IsPostBack)
            {
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);
                new MainProc().myBindDropDownList(sCGDD,txtTableName.Text,"sCGDD");
                // Looks for a control with ID txtdtBJRQ, not the dtBJRQ detail box, and fills it
                // with today's date in the current culture's short format if it is a TextBox.
                System.Web.UI.Control myControl=MyFindControl(this,"txtdtBJRQ");
                if (myControl!=null)
                {
                    switch (myControl.GetType().ToString())
                    {
                        case "System.Web.UI.WebControls.TextBox":
                            try
                            {
                                ((System.Web.UI.WebControls.TextBox)myControl).Text=DateTime.Today.ToString("d");
                            }
                            catch {}
                            break;
                        default:
                            break;
                    }
                }
                // The first bind uses whatever indices the two text boxes already hold.
                myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
                SetEnabled(false);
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

			CALDETEC_PageInit(this);					//注意:必须放在构件的生成代码之前
			
			// Each toolbar handler reads the page and row indices back from the text boxes rather
			// than from the grid.
			myUCButtonList.ibtInsert.Click+= new EventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click+= new EventHandler(ibtSave_Click);
			myUCButtonList.ibtDelete.Click+= new EventHandler(ibtDelete_Click);
			myUCButtonList.ibtCancel.Click+= new EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click+= new EventHandler(ibtUpdate_Click);

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.lbtnGYSBH.Click += new System.EventHandler(this.lbtnGYSBH_Click);
			this.lbtnYCLBH.Click += new System.EventHandler(this.lbtnYCLBH_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        /// <summary>
        /// 绑定datagrid 数据源
        /// </summary>
        private void myDataGridBind(int nPageIndex,int nRowIndex)
        {
            // The WHERE clause comes from the search table, and the fixed sort keeps row positions
            // stable between requests, so a stored row index keeps pointing at the same record
            // while the data is unchanged.
            WebTools mywt=new WebTools(txtTableName.Text,this);
            string sSearchString=mywt.sGetSearchSQL(tbSearch);
            sSearchString+=" order by dtBJRQ desc , sGYSBH,sYCLBH ";
            string sql1 =@" SELECT nYLBJID, sBJDH, sGYSBH, sGYSJC, sYCLBH, sYLJC, dlBJDJ, sSKBZ, nZDCGL,       sCGDW, sCGY, dtBJRQ, sYHID, dtXTSJ, sCGDD, nJHQZQ,sSFHB FROM  v_puYLBJ "+sSearchString;
            DataTable dt1=new PublicAccess().PublicSearchDataTable(sql1);
            dgd.DataSource =dt1;
            // Falls back to page 0 when the requested page is not below PageCount. For example,
            // nPageIndex 3 with PageCount 3 gives page 0.
            if (dgd.PageCount > nPageIndex)  dgd.CurrentPageIndex = nPageIndex;
            else dgd.CurrentPageIndex=0;//转到第一页
            // DataBind throws when CurrentPageIndex is out of range for the new rows (for example
            // after a narrower search), so the catch rebinds from page 0.
            try
            {
                dgd.DataBind();
            }
            catch
            {	
                dgd.CurrentPageIndex=0;
                dgd.DataBind();
            }
			
            // The key stays 0 when the page has too few rows. For example, 5 rows with nRowIndex 7
            // gives SelectedIndex -1 and rGetDetail(0).
            int myKeyValue=0;
            if (dgd.Items.Count > nRowIndex )
            {
                dgd.SelectedIndex=nRowIndex;
                // The first cell's text of the selected row is parsed as the record key.
                myKeyValue=int.Parse(dgd.SelectedItem.Cells[0].Text);
            }
            else
                dgd.SelectedIndex=-1;
            rGetDetail(myKeyValue);
            // Every bind ends with editing disabled, so handlers that need edit mode call
            // SetEnabled(true) after binding.
            SetEnabled(false);
        }
        /// <summary>
        /// 权限控制
        /// </summary>
        private void SetEnabled(bool b)
        {
            WebTools mywb = new WebTools(txtTableName.Text, this);
            mywb.SetPanelStatus(b);
        }
        /// <summary>
        /// 系统方法,取得输入控件的对应表字段的扩展属性
        /// </summary>
        private void rGetDetail(int nID)
        {
            WebTools mywt = new WebTools(txtTableName.Text, this);
            mywt.InvokeDBGetDetail(nID);
        }
        private void ibtInsert_Click(object sender, EventArgs e)
        {
            SetEnabled(true);
            // Throws if the session has no sUserName.
            sCGY.Text=Session["sUserName"].ToString();
            if (ckbDetailFlag.Checked)
            {
                sBJDH.Enabled=false;
                dtBJRQ.Enabled=false; 
                sGYSBH.Enabled=false;
                sYCLBH.Text="";
                dlBJDJ.Text="0";
                sBJBZ.Text="";
            }
            else rGetDetail(0);
            txtStatus.Text="Insert";
        }
        private void ibtDelete_Click(object sender, EventArgs e)
        {
            // With no rows or no selection, Delete does nothing.
            if (dgd.Items.Count==0 || dgd.SelectedItem==null) return;
            int myKeyValue=int.Parse( dgd.SelectedItem.Cells[0].Text);
            DataDictionaryDB mydb=new DataDictionaryDB();
            // The log entry is written with the key before the delete runs.
            mydb.WriteLog(Session["nUserID"].ToString(),txtTableName.Text,myKeyValue.ToString(),"删除前的值");
            WebTools mywt=new WebTools(txtTableName.Text,this);
            mywt.InvokeDBDelete(myKeyValue);
            // If the deleted row was the last on its page, myDataGridBind's fallbacks move to page
            // 0 or clear the selection.
            myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
        }
        private void ibtUpdate_Click(object sender, EventArgs e)
        {
            // Rebinding reloads the selected record but disables editing, so the panel is enabled
            // afterwards.
            myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
            SetEnabled(true);
            txtStatus.Text="Update";
        }
        private void ibtSave_Click(object sender, EventArgs e)
        {
            int iReturn=0;
            // Any status other than "Insert", including an empty one, goes down the UpdateRecord
            // path.
            if (txtStatus.Text!="Insert") 
            {
                
                WebTools mywt=new WebTools(txtTableName.Text,this);
                iReturn=mywt.InvokeDBMethod("UpdateRecord");
            }
            else
            {
                
                System.Web.UI.Control myControl;
                // On insert only, sYHID is set to the session's nUserID before InsertRecord reads
                // the controls.
                myControl=MyFindControl(this,"sYHID");
                if (myControl!=null)
                {
                   switch (myControl.GetType().ToString())
                        {
                            case  "System.Web.UI.WebControls.TextBox" :
                                try
                                {  
                                    ((System.Web.UI.WebControls.TextBox)myControl).Text=Session["nUserID"].ToString(); 
                                }
                                catch {}
                                break;
                          
                             default:
                             break;	
                        }
                    
                }
                
                WebTools mywt=new WebTools(txtTableName.Text,this);
                iReturn=mywt.InvokeDBMethod("InsertRecord");
            }
            // Codes -10005 and -10004 show an alert that the supplier or material number is wrong
            // and skip the rebind, so the entered values stay. -1 does the same without the alert,
            // and any other code rebinds, which disables editing.
            if (iReturn==-10005 ||iReturn==-10004)
            {
                myUCButtonList.ibtListSaveAndCancel();
                string sScript="<script language= javascript>alert('供应商编号或物料编号不正确!');</script>";
                Response.Write(sScript);
                
            }
            else if (iReturn!=-1) myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
            else myUCButtonList.ibtListSaveAndCancel();
            

        }
        private void ibtCancel_Click(object sender, EventArgs e)
        {
            SetEnabled(false);
            // Rebinding restores the stored selection's values into the detail controls.
            myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
        }
        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Throws if no item is selected.
            int myKeyValue=int.Parse(dgd.SelectedItem.Cells[0].Text);
            rGetDetail(myKeyValue);
            SetEnabled(false);
            // The indices are saved before the rebind because myDataGridBind reads them back from
            // the text boxes.
            txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
            txtItemIndex.Text=dgd.SelectedIndex.ToString();
            myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
        }

        private void dgd_PageIndexChanged(Object source, DataGridPageChangedEventArgs e) 
        {
            // A new page always starts with its first row selected. The indices are stored after
            // binding so that a fallback to page 0 is what gets saved.
            myDataGridBind(e.NewPageIndex,0);
            txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
            txtItemIndex.Text=dgd.SelectedIndex.ToString();
        }
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            // A new filter can change the row set, so paging restarts at the first page and first
            // row.
            txtPageIndex.Text="0";
            txtItemIndex.Text="0";
            myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
        }       
        private void lbtnGYSBH_Click(object sender, System.EventArgs e)
        {
            UCacGYSDA1.Visible=true;
            // Shows the picker and binds it from 0, 0 with the current sGYSBH text and 2 as
            // arguments.
            UCacGYSDA1.myDataGridBind(0,0,sGYSBH.Text,2);
        }
        private void lbtnYCLBH_Click(object sender, System.EventArgs e)
        {
            UCteYCLDA1.Visible=true;
            // Same as the supplier picker, seeded with the current sYCLBH text.
            UCteYCLDA1.myDataGridBind(0,0,sYCLBH.Text,2);
        }
        //供应商代码_设置文本框值
        public void setsGYSBH(string sResult){sGYSBH.Text=sResult;}
        //原料编号_设置文本框值
        public void setsYCLBH(string sResult){sYCLBH.Text=sResult;}  
        private void btnDC_Click(object sender, System.EventArgs e)
        {
            WebTools mywt=new WebTools(txtTableName.Text,this);
            // Uses the same filter and sort as the grid, but with a smaller set of columns under
            // aliased headings.
            string sSearchString=mywt.sGetSearchSQL(tbSearch);
            sSearchString+=" order by dtBJRQ desc , sGYSBH,sYCLBH ";
            string sql1 =@" SELECT '单号='+rtrim(sBJDH) as 报价单号, sGYSBH as 供应商号, sGYSJC as 供应商简称, sYCLBH as 原料编号, '品名='+rtrim(sYLJC) as 品名, dlBJDJ as 单价, sSKBZ as 币种,       sCGDW as 单位, dtBJRQ as 报价日期 FROM  v_puYLBJ "+sSearchString;
            DataTable dt1=new PublicAccess().PublicSearchDataTable(sql1);
            // Exports only when there is at least one row. The file name joins year, month and day
            // without zero padding, so month 3 and day 5 add "35".
            if(dt1.Rows.Count>0)ExportExcel.exportToExcel(Response,Server,dt1,"YLBJ"+DateTime.Today.Year.ToString()+DateTime.Today.Month.ToString()+DateTime.Today.Day.ToString());
        }
	}
}
