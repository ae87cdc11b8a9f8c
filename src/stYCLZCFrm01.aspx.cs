/*
 * A list-and-detail editing page for records in the v_stYCLZC view. txtTableName names the table,
 * and WebTools uses it to build the search clause from tbSearch, load a record into the detail
 * panel, switch the panel between editable and read-only, and run insert, update and delete.
 * txtPageIndex and txtItemIndex hold the grid position across postbacks, so the grid returns to
 * the same page and row after a save or delete. txtStatus holds "Insert" or "Update", set by the
 * toolbar buttons and read by save. Two picker controls fill detail fields; the WlJybPicker calls
 * setJYM back.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Stru;
using DataAccess.DB;

namespace Web2004
{
	public class ItemStockPage : PageBase
	{
		//common usage start
		public UCButtonList myUCButtonList;

		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;

		protected System.Web.UI.WebControls.Table  tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;

		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
		protected System.Web.UI.WebControls.Label lblCaption;
		//common usage end
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox dtZCRQ;
		protected System.Web.UI.WebControls.Label DateLabel;
		protected System.Web.UI.WebControls.TextBox sZCDH;
		protected System.Web.UI.WebControls.TextBox sZCRY;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox sLYHCBH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox nYCLZCID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nZCZT;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox sMDHCBH;
		protected System.Web.UI.WebControls.TextBox sYCLBH;
		protected System.Web.UI.WebControls.TextBox dlZCSL;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox sZCBZ;
		protected System.Web.UI.WebControls.LinkButton lbtnJYM;
		protected System.Web.UI.WebControls.LinkButton lbtnsYCLBH;
		protected System.Web.UI.WebControls.Label txtStatus;
		public MaterialPickerControl YclDetailPicker;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox sZCPH;
		/// <summary>
		/// Opened in mode 1 by lbtnJYM, so its selection comes back through setJYM on this page.
		/// </summary>
		public WlJybPickerControl WlJybPicker;
		private void Page_Load(object sender, System.EventArgs e)
		{
			String abc=txtTableName.Text;

			DataDictionaryDetail detail = new DataDictionaryDB().GetTableInfo(abc);
			// When no dictionary entry exists for the table name, the whole load stops, and
			// neither the search table nor the first grid bind is set up.
			if(detail==null) 
				return;

			lblCaption.Text=detail.sObjectCaptionCn+"--列表";
			lblDetailCaption.Text=detail.sObjectCaptionCn+"--明细";

			WebTools myTool = new WebTools(txtTableName.Text,this);
			// This runs on every request, postbacks included, before the handlers that call
			// sGetSearchSQL on tbSearch.
			myTool.InitSearchTable(tbSearch);
			// Put user code to initialize the page here
			if (!this.Page.IsPostBack)
			{
				//add for language version start
				LanguageChange myLanguage=new LanguageChange();
				myLanguage.WriteControlText(this);
				myLanguage.ReadControlText(this);
				// The first load uses whatever numbers the hidden position boxes start with, so
				// they must hold integers.
				myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
				SetEnabled(false);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);

			// The toolbar buttons belong to the myUCButtonList user control, so their Click events
			// are wired here rather than in InitializeComponent.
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
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.lbtnJYM.Click += new System.EventHandler(this.lbtnJYM_Click);
			this.lbtnsYCLBH.Click += new System.EventHandler(this.lbtnsYCLBH_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Records the position first, then loads the list and detail for it. The query is the
		/// fixed column list, then the clause WebTools builds from tbSearch appended directly after
		/// the view name, then the fixed ordering.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			txtPageIndex.Text = nPageIndex.ToString();
			txtItemIndex.Text = nRowIndex.ToString();
			WebTools myTool = new WebTools(txtTableName.Text,this);
			string mySQL = myTool.sGetSearchSQL(tbSearch);

			mySQL = mySQL + " order by dtZCRQ,sYCLBH " ;

            string abc = @" SELECT nYCLZCID, sZCDH, sZCRY, dtZCRQ, sYHID, dtXTSJ, nZCZT, ZWSM, sLYHCBH,       sMDHCBH, sYLJC, sYCLBH, dlZCSL, sZCBZ, sKCDW, sYLGG, sYLLB, sZZCS,sZCPH,       sWLY FROM v_stYCLZC " 
				+ mySQL;

			DataTable myDataFrame = new PublicAccess().PublicSearchDataTable(abc);
			ResultGrid.DataSource = myDataFrame;
			if(ResultGrid.PageCount > nPageIndex)
				ResultGrid.CurrentPageIndex = nPageIndex;
			else
				ResultGrid.CurrentPageIndex = 0;

			try
			{
				ResultGrid.DataBind();
			}
			catch
			{
				ResultGrid.CurrentPageIndex = 0;
				ResultGrid.DataBind();
			}


			int ndocid=0;
			// Selects the requested row when the page has that many items and loads its id from
			// cell 0. Otherwise the selection is cleared and ndocid stays 0, e.g. nRowIndex 5 on a
			// 3-row page loads detail for id 0.
			if (ResultGrid.Items.Count > nRowIndex )
			{
				ResultGrid.SelectedIndex = nRowIndex;
				ndocid = Int32.Parse(ResultGrid.SelectedItem.Cells[0].Text);
			}
			else
				ResultGrid.SelectedIndex = -1;
			
			rGetDetail(ndocid);
			// Each rebind leaves the detail panel read-only, whatever mode it was in before.
			SetEnabled(false);
		}

		private void SetEnabled(Boolean b)
		{
			WebTools myTool = new WebTools(txtTableName.Text,this);
			myTool.SetPanelStatus(b);
		}

		private void rGetDetail(int nID)
		{
			WebTools myTool = new WebTools(txtTableName.Text,this);
			myTool.InvokeDBGetDetail(nID);
		}

		#region event
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text = "Insert";
			// Loading id 0 gives the detail panel a blank record before the defaults below are
			// filled in.
			rGetDetail(0);
			sZCRY.Text = Session["sUserName"].ToString();
			// The document number comes from CodingRuleDB with arguments 3 and "stYCLZC", and it
			// is made read-only so the user cannot edit it.
			sZCDH.Text = new CodingRuleDB().sGetSerial(3,"stYCLZC");
			sZCDH.ReadOnly = true;
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing is deleted unless a grid row is selected.
			if(ResultGrid.Items.Count == 0 || ResultGrid.SelectedItem == null)
				return;

	        int nDCID=Int32.Parse(ResultGrid.SelectedItem.Cells[0].Text);
		    // A log entry for the record id is written before the delete call.
		    new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text ,nDCID.ToString(),"删除前的值");
			
			WebTools myTool = new WebTools(txtTableName.Text,this);
			myTool.InvokeDBDelete(nDCID);

			// Rebinds at the stored position; if the deleted row was the last on its page,
			// myDataGridBind drops back to page 0 or clears the selection.
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			// Update does not reload the record; it unlocks whatever detail is already shown.
			SetEnabled(true);
			txtStatus.Text = "Update";
			sZCDH.ReadOnly = true;

		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int i = 0;
			
			// Any status other than "Insert", including an empty one, takes the update path.
			if (txtStatus.Text != "Insert")
			{
				WebTools myTool = new WebTools(txtTableName.Text,this);
				i = myTool.InvokeDBMethod("UpdateRecord");
				// When the call returns -1, the button list is switched via ibtListSaveAndCancel
				// and the grid is not rebound; any other result falls through to the rebind below.
				if (i == -1)
				{
					myUCButtonList.ibtListSaveAndCancel();
				}
			}
			else
			{
				// Before inserting, the sYHID text box is set to the session user id. Any error
				// while doing so is ignored and the insert still runs.
				Control Ctrl = MyFindControl(this,"sYHID");
				if (Ctrl != null)
				{
					switch(Ctrl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox)Ctrl).Text = Session["nUserID"].ToString();
							}
							catch
							{
							}
							break;
						default:
							break;
					}
				}

				WebTools myTool = new WebTools(txtTableName.Text,this);
				i = myTool.InvokeDBMethod("InsertRecord");

				if (i == -1)
				{
					myUCButtonList.ibtListSaveAndCancel();
				}
			}

			if (i != -1)
				myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
        
		}
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reads the id from cell 0 of the newly selected row, shows it read-only, and saves
			// the position for later rebinds.
			int ndocid = Int32.Parse(ResultGrid.SelectedItem.Cells[0].Text); 
			rGetDetail(ndocid);
			SetEnabled(false);
			txtPageIndex.Text = ResultGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text = ResultGrid.SelectedIndex.ToString();
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Selects row 0 of the new page. The page stored afterwards is the one actually shown,
			// which is 0 if the requested page was out of range.
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text = ResultGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text = ResultGrid.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search restarts at page 0, row 0.
			txtPageIndex.Text = "0";
			txtItemIndex.Text = "0";
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
		}
		#endregion

		private void lbtnJYM_Click(object sender, System.EventArgs e)
		{
			WlJybPicker.Visible = true;
			// Mode 1 makes the picker call setJYM with the chosen record id.
			WlJybPicker.myDataGridBind(0,0,1);
		}

		private void lbtnsYCLBH_Click(object sender, System.EventArgs e)
		{
			YclDetailPicker.Visible = true;
			// Passes the current sYCLBH text along with mode 3.
			YclDetailPicker.myDataGridBind(0,0,sYCLBH.Text,3);
		}

		public void setsYCLBH(string sResult)
		{
			sYCLBH.Text = sResult;
		}

		public void setJYM(string sResult)
		{
			// sResult is the record id taken from the picker's first grid cell. It is parsed and
			// the record's sLYHCBH and sMDHCBH are copied into the detail fields.
			syWLJYBDetail myDetail = new syWLJYBDB().GetsyWLJYBInfo(Int32.Parse(sResult));
			sLYHCBH.Text = myDetail.sLYHCBH;
			sMDHCBH.Text = myDetail.sMDHCBH;
		}

	}
}
