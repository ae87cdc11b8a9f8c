/*
 * Edits one table generically: list, detail panel, search and toolbar are all driven by the table
 * name held in `txtTableName` through `WebTools` and `DataDictionaryDB`. Grid, panel and search
 * table are rebuilt on every load, and the toolbar's click handlers are attached in `OnInit`. The
 * hidden `txtPageIndex` and `txtItemIndex` boxes keep the grid position between postbacks, and
 * most handlers rebind from them. `txtStatus` records whether the panel is in "Insert" or "Update"
 * mode for the save handler. Every rebind finishes with the panel read-only, so a handler that
 * wants an editable panel must enable it after rebinding.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004 {
	public class PaymentMethodPage : PageBase {
		private void Page_Load(object sender, System.EventArgs e) {
			// Runs on every request, postbacks included. If the table has no dictionary entry, the
			// page returns before any grid, panel or search table is built.
			string TableName=txtTableName.Text;
			DataDictionaryDetail detail=new DataDictionaryDB().GetTableInfo(TableName);
			if (detail==null) return;

			lblCaption.Text = detail.sObjectCaptionCn + "--列表";
			lblDetailCaption.Text = detail.sObjectCaptionCn + "--明细";

			WebTools tools=new WebTools(txtTableName.Text,this);

			tools.InitDataGrid(dgd);
			tools.InitPanel(tbDetail);
			tools.InitSearchTable(tbSearch);
			if (!IsPostBack) {
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				// The initial position comes from the hidden boxes, which must hold integer text.
				myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
				SetEnabled(false);
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e) {
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);

			// Toolbar click handlers are wired after `InitializeComponent` and `base.OnInit`.
			myUCButtonList.ibtInsert.Click +=new EventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click +=new EventHandler(ibtSave_Click);
			myUCButtonList.ibtDelete.Click +=new EventHandler(ibtDelete_Click);
			myUCButtonList.ibtCancel.Click +=new EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click +=new EventHandler(ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent() {
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region Web server controls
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
		#endregion
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label txtStatus;

	
	
		#region 自定义函数
		public void myDataGridBind(int nPageIndex, int nRowIndex) {
			// Records the requested position before binding. The grid may still show page 0 if the
			// request is out of range.
			txtPageIndex.Text = nPageIndex.ToString();
			txtItemIndex.Text = nRowIndex.ToString();

			WebTools tools=new WebTools(txtTableName.Text,this);
			// The search table's criteria come first, then the sort, and `GetSelectSQL` combines
			// them with the table's select list.
			string sWhere=tools.sGetSearchSQL(tbSearch);

			sWhere+=" order by nFKFSID ";

			string strSQL=new DataDictionaryDB().GetSelectSQL(txtTableName.Text,sWhere);

			DataTable dt=new PublicAccess().PublicSearchDataTable(strSQL);
			dgd.DataSource = dt;

			if (dgd.PageCount>nPageIndex) 
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex = 0;
			try {
				dgd.DataBind();
			}
			catch {
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}
			
			// `nID` stays 0 when the page has fewer rows than `nRowIndex`. In that case the
			// selection is cleared and the detail is loaded for id 0.
			int nID=0;
			if (dgd.Items.Count > nRowIndex) {
				dgd.SelectedIndex = nRowIndex;
				nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
				dgd.SelectedIndex=-1;
			
			rGetDetail(nID);
			// Every rebind leaves the panel read-only, so the insert and update handlers enable it
			// only after rebinding.
			SetEnabled(false);
		}

		private void SetEnabled(bool b) {
			WebTools tools=new WebTools(txtTableName.Text,this);
			tools.SetPanelStatus(b);
		}

		private void rGetDetail(int nID) {
			WebTools tools=new WebTools(txtTableName.Text,this);
			tools.InvokeDBGetDetail(nID);
		}
		#endregion
	
		#region 工具栏处理
		private void ibtInsert_Click(object sender, System.EventArgs e) {
			// The rebind disables the panel, so enabling must follow it. The detail for id 0 is
			// then loaded into the panel for a new entry.
			myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
			SetEnabled(true);
			txtStatus.Text = "Insert";
			rGetDetail(0);
		}

		private void ibtDelete_Click(object sender, System.EventArgs e) {
			// Nothing is deleted without a selected row.
			if (dgd.Items.Count == 0 || dgd.SelectedItem == null) return;
			int nid=int.Parse(dgd.SelectedItem.Cells[0].Text);

			// The log entry is written before the delete, under the session user.
			// `Session["nUserID"]` must be set, or `ToString` throws.
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nid.ToString(),"删除前的值");
			WebTools tools=new WebTools(txtTableName.Text,this);
			tools.InvokeDBDelete(nid);
			myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e) {
			myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
			SetEnabled(true);
			txtStatus.Text = "Update";
		}

		private void ibtSave_Click(object sender, System.EventArgs e) {
			int RetVal = 0;

			// Any status other than "Insert", including an empty one, is saved as an update.
			if (txtStatus.Text != "Insert") {
				WebTools tools=new WebTools(txtTableName.Text,this);
				RetVal=tools.InvokeDBMethod("UpdateRecord");
				// A return of -1 calls `ibtListSaveAndCancel` and skips the rebind, so the entered
				// values stay in the panel.
				if (RetVal == -1) 
					myUCButtonList.ibtListSaveAndCancel();
			}
			else {
				

				// If a control named sYHID exists and is exactly a TextBox, it gets the session
				// user id before the insert. Any other type is left alone, and a failure here is
				// ignored.
				Control myControl= MyFindControl(this, "sYHID");

				if (myControl!=null)
				{
			
					// The check compares the full type name, so a subclass of TextBox would not
					// match.
					switch (myControl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
								try
								{
										((TextBox) myControl).Text = Session["nUserID"].ToString();
								}
								catch
								{}
							break;
					}
				}

				WebTools tools=new WebTools(txtTableName.Text,this);
                RetVal=tools.InvokeDBMethod("InsertRecord");
				if (RetVal == -1) 
					myUCButtonList.ibtListSaveAndCancel();
			}

			if (RetVal != -1)
				myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
		}

		private void ibtCancel_Click(object sender, System.EventArgs e) {
			// Cancel returns the panel to read-only and reloads the saved position, discarding
			// edits.
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
		}
		#endregion
	
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Loads the clicked row's detail, then stores the new position and rebinds, which
			// reloads the same detail once more.
			int nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);

			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
			myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
		}

		private void dgd_PageIndexChanged(object source, 
			System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			// After paging, `myDataGridBind` selects row 0, or -1 on an empty page. The actual
			// page and selection are then copied back into the hidden boxes.
			myDataGridBind(e.NewPageIndex, 0);

			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e) {
			// A new search always starts at the first row of the first page.
			txtPageIndex.Text="0";
			txtItemIndex.Text="0";
			myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
		}

	
	
	
	}
}
