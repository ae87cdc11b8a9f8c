/*
 * Shows a paged grid of rows from the table named in txtTableName next to a detail panel for the
 * selected row, and drives insert, update, save, cancel and delete through the button list
 * control. OnInit captures the posted table name and filter. Page_Load may replace the filter from
 * the ModuldID or MenuID query parameter, reads the table's dictionary entry, and lets WebTools
 * build the grid columns and the detail panel. Hidden text boxes carry page, row, filter and edit
 * status across postbacks. myDataGridBind re-queries, reselects the row and reloads the panel
 * after each change.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using DataAccess.DB;
	using DataAccess.Stru;
	using Licence;

	/// <summary>
	///		wFmMenuDetail 的摘要说明。
	/// </summary>
	public class wFmMenuDetail : System.Web.UI.Page
	{
		/// <summary>
		/// Button list user control; OnInit wires its insert, save, delete, cancel and update
		/// buttons to this page, and a failed save calls its ibtListSaveAndCancel.
		/// </summary>
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// Zero-based grid page and row, kept across postbacks and read with Int32.Parse on every
		/// load, so both boxes must hold integers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		/// <summary>
		/// Filter text handed to GetSelectSQL; a ModuldID or MenuID query parameter overwrites it
		/// on each load.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtWhere;
		protected System.Web.UI.WebControls.Button btnSystemOperate;
		/// <summary>
		/// Edit mode text; ibtSave_Click treats any value other than "Insert" as an update.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;
		/// <summary>
		/// Captured from the posted text box in OnInit and written back at the start of Page_Load.
		/// </summary>
		private string m_sTableName;
		private string m_sWhere;

		private void Page_Load(object sender, System.EventArgs e)
		{
			txtTableName.Text=m_sTableName;
			txtWhere.Text=m_sWhere;
			if(Request.Params["ModuldID"]!=null)
			{
				int nModuleID=0;
				// A non-numeric ModuldID falls back to 0, giving the filter " where ModuleID=0
				// order by menuOrder ".
				try{ nModuleID=Int32.Parse(Request.Params["ModuldID"].ToString()); }
				catch{ nModuleID=0; }
				txtWhere.Text=" where ModuleID="+nModuleID.ToString()+" order by menuOrder ";
			}
			if(Request.Params["MenuID"]!=null)
			{
				int nMenuID=0;
				try{ nMenuID=Int32.Parse(Request.Params["MenuID"].ToString()); }
				catch{ nMenuID=0; }
				// Runs after the ModuldID branch, so MenuID wins when both are given; for MenuID=5
				// the filter keeps rows whose MenuID, ParentMenuID or RootID is 5.
				txtWhere.Text=" where ( MenuID="+nMenuID.ToString()+" or ParentMenuID="+nMenuID.ToString()+" or RootID="+nMenuID.ToString()+" )  order by menuOrder ";
			}
			string sTableName=txtTableName.Text;
			DataAccess.Stru.DataDictionaryDetail ddetail;
			ddetail=(new DataDictionaryDB()).GetTableInfo(sTableName);
			// With no dictionary entry for the table the page stops here, and nothing is bound.
			if(ddetail==null)
				return;
			lblCaption.Text=ddetail.sObjectCaptionCn+"--列表";
			lblDetailCaption.Text=ddetail.sObjectCaptionCn+"--明细";
			WebTools tool=new WebTools(txtTableName.Text,this);
			tool.InitDataGrid(dgd);
			tool.InitPanel(tbDetail);
			// Runs on postbacks too, so the grid is already rebound before any button handler
			// runs, and handlers that rebind do so a second time.
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));//显示数据
			if(!this.Page.IsPostBack)
			{
				LanguageChange LC=new LanguageChange();
				LC.WriteControlText(this);
				LC.ReadControlText(this);
				SetEnabled(false);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e); 
			m_sTableName=txtTableName.Text;
			m_sWhere=txtWhere.Text;
			this.myUCButtonList.ibtInsert.Click+=new EventHandler(ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click+=new EventHandler(ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click+=new EventHandler(ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click+=new EventHandler(ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click+=new EventHandler(ibtUpdate_Click);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSystemOperate.Click += new System.EventHandler(this.btnSystemOperate_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Reloads all rows for the current filter and uses page 0 when the requested page is past
		/// the end, so nPageIndex 3 with PageCount 2 shows page 0. Selects the requested row only
		/// if it exists; otherwise nothing is selected and the detail panel loads ID 0.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sql = (new DataAccess.DB.DataDictionaryDB()).GetSelectSQL(txtTableName.Text,txtWhere.Text);
			DataTable dt=(new DataAccess.DB.PublicAccess()).PublicSearchDataTable(sql);
			dgd.DataSource=dt;
			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex =0;
			// If binding throws at the chosen page, it retries once from the first page.
			try{
				dgd.DataBind();
			}
			catch{
				dgd.CurrentPageIndex =0;
				dgd.DataBind();
			}
			int nSelectID=0;
			if(dgd.Items.Count>nRowIndex)
			{
				dgd.SelectedIndex=nRowIndex;
				// The first cell of each grid row must hold the integer record ID.
				nSelectID=Int32.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
				dgd.SelectedIndex=-1;
			rGetDetail(nSelectID);
			// Every rebind leaves the panel read-only, which ends any insert or update in
			// progress.
			SetEnabled(false);
		}

		//--------------------------------------------
		// DGD1
		//--------------------------------------------
		private void SetEnabled(bool b)
		{
			WebTools tool=new WebTools(txtTableName.Text,this);
			tool.SetPanelStatus(b);
		}
		private void rGetDetail(int nID)
		{
			WebTools tool=new  WebTools(txtTableName.Text,this);
			tool.InvokeDBGetDetail(nID);
		}
		//------------------------------
		// 新增
		//--------------------------------
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// Loads detail for ID 0, the same ID used when no row is selected, then unlocks the
			// panel for entry.
			rGetDetail(0);
			SetEnabled(true);
			txtStatus.Text="Insert";
		}

		//------------------------------
		// 删除
		//------------------------------
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Without a selected row there is nothing to delete.
			if(dgd.Items.Count==0 || dgd.SelectedItem==null)	return;
			int nID=System.Int32.Parse(dgd.SelectedItem.Cells[0].Text);

			WebTools tool=new  WebTools(txtTableName.Text,this);
			tool.InvokeDBDelete(nID);

			// Rebinds at the stored page and row; if that row is gone after the delete, no row is
			// selected.
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
		}

		//------------------------------
		// 修改
		//------------------------------
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text="Update";
		}
		//------------------------------
		// 保存
		//------------------------------
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int k;
			// Any status other than "Insert", including an empty one, saves as an update.
			if(txtStatus.Text!="Insert")
			{
				WebTools tool=new  WebTools(txtTableName.Text,this);
				k=tool.InvokeDBMethod("UpdateRecord");
			}
			else
			{
				WebTools tool=new  WebTools(txtTableName.Text,this);
				k=tool.InvokeDBMethod("InsertRecord");
			}
			// A result of -1 skips the rebind, so the panel stays as it is and the button list is
			// reset to its save and cancel state; any other result rebinds, which locks the panel.
			if(k==-1)
				myUCButtonList.ibtListSaveAndCancel();
			if(k!=-1)
				myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
		}
		//------------------------------
		// 取消
		//------------------------------
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
		}

		//-----------------------------------------------
		//  级联刷新方法 
		//------------------------------------------------
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stores the clicked page and row so later rebinds reselect the same row.
			int nID=System.Int32.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text=dgd.SelectedIndex.ToString();
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Shows the new page with its first row selected, then records whatever page and row
			// the bind settled on.
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text=dgd.SelectedIndex.ToString();
		}
		private void btnSystemOperate_Click(object sender, System.EventArgs e)
		{
			if(dgd.SelectedItem==null)
				return;
			int nMenuID=System.Int32.Parse(dgd.SelectedItem.Cells[0].Text);
			A_MenuDictionaryDetail dict=new A_MenuDictionaryDB().GetA_MenuDictionaryInfo(nMenuID);
			// Opens the operation page with the MenuID of the record read for the selected row's
			// ID.
			Response.Redirect("wFmSystemOperateDetail.aspx?MenuID="+dict.MenuID.ToString());
		}
	}
}
