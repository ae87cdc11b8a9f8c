/*
 * Edits the rows of one document, identified by the code in txtBLBH, through a toolbar user
 * control (insert, update, save, delete, cancel) and several picker controls. myDataGridBind lists
 * every row with that code and, through rGetDetail, fills the edit fields from the selected row's
 * nBLDID. WebTools, built from the table name in txtTableName and this page, enables the panel,
 * loads records and performs the writes. Text boxes carry state between postbacks: txtStatus holds
 * Insert or Update for the save handler, and txtPageIndex/txtItemIndex hold the grid position that
 * delete, cancel and update-save return to. ckbDetailFlag switches insert between keeping the
 * current code and drawing a new one.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;
using Web2004;

namespace Web2004
{
	/// <summary>
	/// BLDEntryPage 的摘要说明。
	/// </summary>
	public class BLDEntryPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid ItemGrid;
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
		protected System.Web.UI.WebControls.TextBox OrderStatus;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label 采购员;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtBLBH;
		protected System.Web.UI.WebControls.TextBox nBLDID;
		protected System.Web.UI.WebControls.TextBox sBLDBH;
		protected System.Web.UI.WebControls.TextBox dtBLRQ;
		protected System.Web.UI.WebControls.DropDownList sBLBM;
		protected System.Web.UI.WebControls.TextBox sBLRY;
		protected System.Web.UI.WebControls.TextBox nGZDID;
		protected System.Web.UI.WebControls.TextBox sBLBZ;
		protected System.Web.UI.WebControls.TextBox sYLBH;
		protected System.Web.UI.WebControls.TextBox dlBLSL;
		protected System.Web.UI.WebControls.TextBox sBLDW;
		protected System.Web.UI.WebControls.TextBox dlYLSL;
		protected System.Web.UI.WebControls.TextBox nBLDZT;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox OrderCode;
		protected System.Web.UI.WebControls.LinkButton lbtnGZDH;
		protected System.Web.UI.WebControls.LinkButton lbtnYLBH;
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.Label LBLYWY;
		public MaterialPickerControl MaterialPicker;
		public OrderPickerControl OrderPicker;
		public PartPickerControl PartPicker;
	
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				LanguageChange myLanguageChange =new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
			 
				// Binds the department list from the session's nLeaderID, limited to DeptType=1; a
				// missing session value makes this line throw.
				int iDeptID= int.Parse(Session["nLeaderID"].ToString());
				MainProc myMainProc =new MainProc();
				myMainProc.DeptBind(sBLBM,iDeptID," and DeptType=1 ");

				SetEnabled(false);
				// The first load restores the grid position stored in txtPageIndex and
				// txtItemIndex, which must hold integers.
				myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text),0);
			}
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
	
			CALDETEC_PageInit(this);
			myUCButtonList.ibtInsert.Click +=new EventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click +=new EventHandler(ibtSave_Click);
			myUCButtonList.ibtDelete.Click +=new EventHandler(ibtDelete_Click);
			myUCButtonList.ibtCancel.Click +=new EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click +=new EventHandler(ibtUpdate_Click);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.ItemGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ItemGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.ckbDetailFlag.CheckedChanged += new System.EventHandler(this.ckbDetailFlag_CheckedChanged);
			this.lbtnGZDH.Click += new System.EventHandler(this.lbtnGZDH_Click);
			this.sYLBH.TextChanged += new System.EventHandler(this.sYLBH_TextChanged);
			this.lbtnYLBH.Click += new System.EventHandler(this.lbtnYLBH_Click);
			this.Load += new System.EventHandler(this.Page_Load);
  
		}
		#endregion

		/// <summary>
		/// Doubles each single quote so the value stays inside a quoted SQL literal; null becomes
		/// an empty string.
		/// </summary>
		private static string SqlText(string s)
		{
			return s==null ? "" : s.Replace("'","''");
		}

		#region DataGrid Operation ..........................

		/// <summary>
		/// 
		/// </summary>
		/// <param name="nPageIndex">DataGrid 当前页号，从0开始。</param>
		/// <param name="nRowIndex">选择行号</param>
		private void myDataGridBind(int nPageIndex, int nRowIndex,int nOrderby)
		{
			// Lists every v_prBLD row whose sBLDBH equals txtBLBH, so txtBLBH must be set before
			// binding. nOrderby 0 sorts by nBLDID ascending and any other value sorts descending;
			// with nOrderby 1 and row 0, the row with the highest nBLDID is selected.
			string strSQLString=" SELECT nBLDID, sBLDBH, sBLBM, dtBLRQ, sBLRY, nGZDID, sBLBZ, sYLBH, dlBLSL,      dlYLSL, sBLDW, sYHID, dtXTSJ, nBLDZT, sGZDBH, sDDBH, sKHDH, sCPBH, sYLJC,       sYLMC, sYLGG, sYLLB, sZZCS, sWLY,ZWSM FROM  v_prBLD where " +
				" sBLDBH = '"+SqlText(txtBLBH.Text)+"' ";
			if (nOrderby==0)
				strSQLString=strSQLString +"order by nBLDID ";
			else
				strSQLString=strSQLString +" order by nBLDID desc ";
			DataAccess.DB.PublicAccess  myPublicAccess =new PublicAccess();
			DataTable myDataTable =myPublicAccess.PublicSearchDataTable(strSQLString);
			ItemGrid.DataSource=myDataTable;

			// A requested page past PageCount falls back to 0. If the index still does not fit,
			// DataBind throws and the catch rebinds from page 0.
			if (ItemGrid.PageCount>nPageIndex)
				ItemGrid.CurrentPageIndex=nPageIndex;
			else
				ItemGrid.CurrentPageIndex=0;
			try
			{
				ItemGrid.DataBind();
			}
			catch
			{
				ItemGrid.CurrentPageIndex=0;
				ItemGrid.DataBind();
			}

			// nID stays 0 when the requested row is not on the page. The selection is then cleared
			// rather than moved to row 0, and rGetDetail receives 0.
			int nID=0;
			if (ItemGrid.Items.Count>nRowIndex)
			{
				ItemGrid.SelectedIndex=nRowIndex;
				nID=int.Parse(ItemGrid.SelectedItem.Cells[0].Text);
			}
			else
				ItemGrid.SelectedIndex=-1;
			rGetDetail(nID);
			// Every bind leaves the edit panel disabled, so editing again needs Update or Insert.
			SetEnabled(false);			
		}


		private void SetEnabled(bool b)
		{
			// Passes b to SetPanelStatus of a WebTools built for the table named in txtTableName.
			WebTools myWebTools=new WebTools(this.txtTableName.Text,this);
			myWebTools.SetPanelStatus (b);
		}

		/// <summary>
		/// 根据主键ID号，显示详细记录
		/// </summary>
		/// <param name="nID"></param>
		private void rGetDetail(int nID)
		{
			// Loads the record for nID through WebTools. It then reads the same record with
			// prBLDDB to get its nGZDID and shows that work order's sGZDBH in OrderCode.
			WebTools myWebTools=new WebTools(this.txtTableName.Text,this);
			myWebTools.InvokeDBGetDetail(nID);
						
			prBLDDB myprBLDDB =new prBLDDB();
			prBLDDetail myprBLDDetail =myprBLDDB.GetprBLDInfo(nID);
			WorkOrderDb myWorkOrderDb=new WorkOrderDb();
			prGZDDetail myprGZDDetail=myWorkOrderDb.GetprGZDInfo(myprBLDDetail.nGZDID);
			OrderCode.Text =myprGZDDetail.sGZDBH;
		}

		#endregion  DataGrid operation ..........................

		#region ToolBar Button Operation...........................

		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// With ckbDetailFlag checked, the current code and header fields stay. The line fields
			// are reset (nBLDID 0, quantity 0, status 0, today as dtXTSJ), and only sYLBH, dlBLSL
			// and sBLDW are enabled.
			if (ckbDetailFlag.Checked)
			{
				nBLDID.Text="0";
				sYLBH.Text="";
				dlBLSL.Text="0";
				sBLDW.Text="";
				dtXTSJ.Text =System.DateTime.Today.ToString("d");
				nBLDZT.Text="0";
				sYLBH.Enabled=true;
				dlBLSL.Enabled=true;
				sBLDW.Enabled=true;
			}
			else
			{
				// Otherwise the fields are loaded for ID 0, a new code is taken from
				// sGetSerial(4,"prBLD") and the whole panel is enabled.
				rGetDetail(0);
				CodingRuleDB myCodingRuleDB =new CodingRuleDB();
				sBLDBH.Text =myCodingRuleDB.sGetSerial(4,"prBLD");
				SetEnabled(true);
			}
			// The save handler reads txtStatus to choose between insert and update.
			txtStatus.Text="Insert";
			sBLRY.Text=Session["sUserName"].ToString();
		}
		
		
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Does nothing when no row is selected.
			if (ItemGrid.Items.Count==0 || ItemGrid.SelectedItem==null) return;
			int nID=int.Parse(ItemGrid.SelectedItem.Cells[0].Text);
			DataDictionaryDB myDataDictionaryDB =new DataDictionaryDB();
			// Logs the row with the user ID and table name before it is deleted.
			myDataDictionaryDB.WriteLog(Session["nUserID"].ToString(), txtTableName.Text,nID.ToString(),"删除前的值");
	
			WebTools myWebTools=new WebTools(this.txtTableName.Text,this);
			myWebTools.InvokeDBDelete(nID);
	
			// Rebinds at the stored position; if that row is gone, the selection is cleared as in
			// myDataGridBind.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);			
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text="Update";
		}


		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nStatus=0; 
			// Copies the edited code into txtBLBH so the rebind after saving lists the rows of the
			// document just saved.
			txtBLBH.Text=sBLDBH.Text;
			if (nStatus==-1 ) 
				myUCButtonList.ibtListSaveAndCancel();  // 错误信息处理。
			else
			{
				// Any status other than Insert, including an empty one, saves through
				// UpdateRecord. A result of -1 calls ibtListSaveAndCancel instead of rebinding.
				if (txtStatus.Text !="Insert")
				{
					nStatus=new WebTools(this.txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
					if (nStatus==-1 ) 
						myUCButtonList.ibtListSaveAndCancel();  // 错误信息处理。
					else
						myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
				}
				else
				{
					// An empty code checks ckbDetailFlag before the insert. If the insert returns
					// -1 and the code is still empty, the box is unchecked again.
					if (sBLDBH.Text.Trim ().Length==0)
						ckbDetailFlag.Checked=true;
					sYHID.Text =Session["nUserID"].ToString();
					nStatus=new WebTools(this.txtTableName.Text,this).InvokeDBMethod("InsertRecord");
					if (nStatus==-1 ) 
					{
						myUCButtonList.ibtListSaveAndCancel(); // 错误信息处理。
						if (sBLDBH.Text.Trim().Length ==0)
							ckbDetailFlag.Checked=false;
					}
					else
						myDataGridBind(int.Parse(txtPageIndex.Text),0,1);
				}			
			}
		}


		/// <summary>
		/// Cancel discards edits by disabling the panel and reloading the row at the stored
		/// position.
		/// </summary>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);						
		}

		#endregion ToolBar Button Operation...........................

		#region DataGrid .........................................
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stores the page and row so later rebinds (delete, cancel, save after update) return
			// to this row.
			int nID=int.Parse(ItemGrid.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			txtPageIndex.Text=ItemGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text=ItemGrid.SelectedIndex.ToString();
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// After paging, row 0 is selected, or none if the page is empty, and that position is
			// stored.
			myDataGridBind(e.NewPageIndex,0,0);
			txtPageIndex.Text=ItemGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text=ItemGrid.SelectedIndex.ToString();
		}
		#endregion  DataGrid .........................................

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0,0);
		}

		/// <summary>
		/// Toggling the flag disables editing and refreshes the toolbar.
		/// </summary>
		private void ckbDetailFlag_CheckedChanged(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myUCButtonList.ibtListRefresh();
		}

		/// <summary>
		/// Public, so other classes can set nGZDID directly.
		/// </summary>
		public void SetOrderId(string sResult)
		{
			nGZDID.Text=sResult;
		}

		private void lbtnYLBH_Click(object sender, System.EventArgs e)
		{
			// Shows the picker seeded with the current sYLBH text.
			MaterialPicker.Visible=true;
			MaterialPicker.myDataGridBind(0,0,sYLBH.Text,4);
		}

		public void setsYLBH(string sResult)
		{
			// Looks up teYLDA by sYLBH or by sYLJC. With several matches, the first returned row
			// supplies the code and its sKCDW unit.
			string sswl=" select * from teYLDA where sYLBH ='"+SqlText(sResult)+"' or sYLJC ='"+SqlText(sResult)+"'  and sYLLB <> 'RH' ";
			PublicAccess myPublicAccess=new PublicAccess();
			DataTable theTable =myPublicAccess.PublicSearchDataTable(sswl);
			if ( theTable.Rows.Count>0)
			{
				sYLBH.Text=theTable.Rows[0]["sYLBH"].ToString().Trim();
				sBLDW.Text=theTable.Rows[0]["sKCDW"].ToString().Trim();
			}
			else
			{
				sYLBH.Text="";//没找到,不能填内容
				sBLDW.Text="";//没找到,
			}
		}									
		

		private void lbtnGZDH_Click(object sender, System.EventArgs e)
		{
			// Shows the order picker seeded with the current OrderCode text.
			OrderPicker.Visible=true;
			OrderPicker.myDataGridBind(0,0,OrderCode.Text,3);
			
		}

		public void SetOrderCode(string sResult)
		{
			// Takes a work-order code, stores its nGZDID and rebinds the department list to that
			// order's nSYDW, still limited to DeptType=1.
			WorkOrderDb myWorkOrderDb =new WorkOrderDb();
			prGZDDetail myprGZDDetail=myWorkOrderDb.GetprGZDInfoBysGZDBH(sResult);
			this.OrderCode.Text=sResult;
			nGZDID.Text=myprGZDDetail.nGZDID.ToString();
			
			MainProc myMainProc =new MainProc();
			myMainProc.DeptBind(sBLBM,myprGZDDetail.nSYDW," and DeptType=1 ");
		}

		private void sYLBH_TextChanged(object sender, System.EventArgs e)
		{
			// Each text change in sYLBH is passed through setsYLBH, so text that matches no row
			// clears both code and unit.
			setsYLBH(sYLBH.Text);		
		}
		
	}
}
