/*
 * Maintains records of v_prWFSHD on one page: a grid lists the records whose sWFSHDBH contains the
 * text in txtBLBH, and the selected record is loaded into the form fields through WebTools.
 * WebTools works from the table name in txtTableName. The button list user control drives insert,
 * update, save, delete and cancel. txtStatus carries the Insert or Update mode across postbacks,
 * and txtPageIndex and txtItemIndex carry the grid position that later rebinds return to. A
 * WorkOrderPicker control and setsGZDBH fill sWFGZDBH and sCPBH from a work order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using DataAccess.DB;

namespace Web2004 {
	/// <summary>
	///   prWFSHDfrm01 的摘要说明。
	/// </summary>
	public class prWFSHDfrm01 : PageBase {
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		/// <summary>
		/// Table name passed to every WebTools instance on this page.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// txtPageIndex and txtItemIndex keep the last selected page and row; delete, cancel and
		/// update saves rebind to them, so both must hold integers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Button btnSearch;
		/// <summary>
		/// Label that holds the edit mode: Insert after ibtInsert_Click and Update after
		/// ibtUpdate_Click; save treats anything other than Insert as an update.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;
		protected System.Web.UI.WebControls.CheckBox ckbDetailFlag;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nDDZT;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label 采购员;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtBLBH;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.LinkButton lbtnGZDH;
		protected System.Web.UI.WebControls.TextBox nWFSHDZT;
		protected System.Web.UI.WebControls.TextBox nWFSHDID;
		protected System.Web.UI.WebControls.TextBox sWFSHDBH;
		protected System.Web.UI.WebControls.TextBox dtSHRQ;
		protected System.Web.UI.WebControls.TextBox sSHRY;
		protected System.Web.UI.WebControls.TextBox sCPBH;
		protected System.Web.UI.WebControls.TextBox dlSHSL;
		protected System.Web.UI.WebControls.TextBox sJGFSHDBH;
		protected System.Web.UI.WebControls.TextBox sSHBZ;
		protected System.Web.UI.WebControls.Label LBLYWY;
		protected System.Web.UI.WebControls.TextBox sWFGZDBH;
		public WorkOrderPicker UCprWFGZD1;
    
		private void Page_Load(object sender, System.EventArgs e) {
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack) {

				LanguageChange myLanguageChg = new LanguageChange();
				myLanguageChg.WriteControlText(this);
				myLanguageChg.ReadControlText(this);

				SetEnabled(false);
				// The first bind uses the position stored in txtPageIndex and txtItemIndex, and
				// the form starts locked.
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
			}

            
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			// Routes the button list's insert, save, delete, cancel and update buttons to this
			// page's handlers.
			myUCButtonList.ibtInsert.Click += new EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new EventHandler(this.ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent() {    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.ckbDetailFlag.CheckedChanged += new System.EventHandler(this.ckbDetailFlag_CheckedChanged);
			this.sWFGZDBH.TextChanged += new System.EventHandler(this.sWFGZDBH_TextChanged);
			this.lbtnGZDH.Click += new System.EventHandler(this.lbtnGZDH_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region DataGrid
		/// <summary>
		/// Binds the grid, selects a row, loads that record into the form and locks the form;
		/// nOrderby 0 sorts by nWFSHDID ascending and any other value descending.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex,int nOrderby){

            // txtBLBH is matched anywhere in sWFSHDBH, e.g. 12 matches both A12 and 120B, and
            // single quotes are doubled.
            string SQLStr="SELECT nWFSHDID, sWFSHDBH, dtSHRQ, sSHRY, sSHBZ, sCPBH, sCPJC, sCPDW, " +
				" dlSHSL, sYHID, dtXTSJ, nWFSHDZT, sJGFSHDBH, sWFGZDBH, ZWSM "+
				" FROM dbo.v_prWFSHD where  sWFSHDBH like '%"+txtBLBH.Text.Replace("'","''")+"%' ";
			if (nOrderby==0)
				SQLStr+="order by nWFSHDID ";
			else
				SQLStr+=" order by nWFSHDID desc ";
			PublicAccess myPubAccess = new PublicAccess();
			DataTable myDataTable = myPubAccess.PublicSearchDataTable(SQLStr);

			dgd.DataSource =myDataTable;   

			// A requested page past the end falls back to page 0, and a bind that throws is
			// retried at page 0.
			if ( dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex =nPageIndex;
			else
				dgd.CurrentPageIndex =0;

			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex =0;
				dgd.DataBind();
			}
            
			// If the page lacks the requested row, the selection is cleared and nID stays 0, e.g.
			// row 7 on a page of 5 rows; otherwise the first cell of the selected row is parsed as
			// the ID.
			int nID=0;
			if (dgd.Items.Count>nRowIndex){
				dgd.SelectedIndex =nRowIndex;
				nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
				dgd.SelectedIndex=-1;
            
			rGetDetail(nID);
			// Every rebind ends with the form locked, so a successful save or a cancel leaves edit
			// mode.
			SetEnabled(false); 
                        
		}
		private void SetEnabled(bool b){
			WebTools myWebTools = new WebTools(txtTableName.Text,this);
			myWebTools.SetPanelStatus(b);
		}

		#region GetDetail
		private void rGetDetail(int nID){
			WebTools myWebTools = new WebTools(txtTableName.Text,this);
			myWebTools.InvokeDBGetDetail(nID);			
		}
		#endregion

		#endregion

		#region myUCButtons
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// Quick entry keeps the header fields of the loaded record and resets only the line
			// fields, with ID 0, status 0, and only sCPBH and dlSHSL enabled. Normal entry loads
			// record 0, takes a new number from sGetSerial and unlocks the whole form.
			if (ckbDetailFlag.Checked) {
				this.nWFSHDID.Text="0";
				this.sCPBH.Text="";
				this.dlSHSL.Text="0";
				this.dtXTSJ.Text=System.DateTime.Today.ToString("d");
				this.nWFSHDZT.Text="0";
				this.sCPBH.Enabled=true;
				this.dlSHSL.Enabled=true;
			}
			else {
				rGetDetail(0);
				this.sWFSHDBH.Text=new CodingRuleDB().sGetSerial(4,"prWFSHD");
				SetEnabled(true);
			}
			txtStatus.Text = "Insert";
			// Both paths set the mode to Insert and put the session user name in sSHRY.
			this.sSHRY.Text=Session["sUserName"].ToString();
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{

			// Delete needs a selected grid row, whose first cell is taken as the record ID.
			if(dgd.Items.Count==0 || dgd.SelectedItem==null)
				return;

			int nID=	int.Parse(dgd.SelectedItem.Cells[0].Text);
			DataDictionaryDB myda=new DataDictionaryDB();
			// The log entry is written before the delete, while the record still exists; the grid
			// then rebinds to the stored position.
			myda.WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");
   
			WebTools myWebTools = new WebTools(txtTableName.Text,this);
			myWebTools.InvokeDBDelete(nID);
   
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text = "Update";
		}

		#region Save
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nResult=0;
			// Copying the number into the search box makes the rebind list the saved record.
			txtBLBH.Text=sWFSHDBH.Text;
			if (txtStatus.Text!="Insert"){
				// A result of -1 is the rejected case: the button list is reset to save and cancel
				// and a message is shown without a rebind, so the entered values stay on the form;
				// any other result rebinds to the stored position.
				nResult = InvokeDBMethod("UpdateRecord");
                if (nResult == -1)
                {
                    myUCButtonList.ibtListSaveAndCancel();
                    new MainProc().ShowMessage(this, "收货数量不可超过加工数量");
                }
                else
                    myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text), 0);

					
			} else {
				// An insert without a header number is sent with ckbDetailFlag checked, and the
				// flag is cleared again if the insert returns -1.
				if (this.sWFSHDBH.Text.Trim().Length==0)
					this.ckbDetailFlag.Checked=true;

				sYHID.Text = Session["nUserID"].ToString();
				// A successful insert rebinds with descending nWFSHDID and selects row 0 of the
				// stored page.
				nResult = InvokeDBMethod("InsertRecord");

                if (nResult == -1)
                {
                    myUCButtonList.ibtListSaveAndCancel();
                    if (this.sWFSHDBH.Text.Trim().Length == 0)
                        this.ckbDetailFlag.Checked = false;
                    new MainProc().ShowMessage(this, "收货数量不可超过加工数量");
                }
                else
                    myDataGridBind(int.Parse(txtPageIndex.Text), 0, 1);

			}
   
		}
		#endregion

		// 取消
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// Discards edits by locking the form and reloading the stored row from the database.
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
      
		}
		#endregion
    
		#region dbMethod 公用方法
		/// <summary>
		/// 调用webtools 的 dbmethod
		/// </summary>
		private int InvokeDBMethod(string dbMethodName){
			// Returns the WebTools result unchanged; ibtSave_Click treats -1 as a rejected save.
			WebTools myWebTools = new WebTools(txtTableName.Text,this);
			return myWebTools.InvokeDBMethod(dbMethodName);		}	
		#endregion

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e){

			// Loads and locks the chosen record and stores its page and row for later rebinds.
			int nID=	int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);

			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text=dgd.SelectedIndex.ToString();
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
       
			// The position is read back from the grid after binding, because a page past the end
			// has been reset to 0.
			myDataGridBind(e.NewPageIndex,0,0);
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text=dgd.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search starts at page 0, row 0, in ascending order.
			myDataGridBind(0,0,0);
		}

		//快捷输入
		private void ckbDetailFlag_CheckedChanged(object sender, System.EventArgs e){
			// Switching quick entry locks the form and refreshes the button list.
			SetEnabled(false);
			myUCButtonList.ibtListRefresh();
        
		}

		//定位工作单
		private void lbtnGZDH_Click(object sender, System.EventArgs e){
			// Shows the picker, bound with the code currently typed in sWFGZDBH.
			UCprWFGZD1.Visible=true;
			UCprWFGZD1.myDataGridBind(0,0,sWFGZDBH.Text,1);
		}
		/// <summary>
		/// Sets the work order code and fills sCPBH from the record prWFGZDDB returns for that
		/// code.
		/// </summary>
		public void setsGZDBH(string sResult){
			sWFGZDBH.Text=sResult;	
			sCPBH.Text=new prWFGZDDB().GetprWFGZDInfoBysWFGZDBH(sResult).sCPBH;
		}
		
		//改变gzdbh
		private void sWFGZDBH_TextChanged(object sender, System.EventArgs e){
			// A typed code gets the same lookup as a picked one.
			setsGZDBH(sWFGZDBH.Text);
		}

	}
}
