/*
 * Lists rows of the v_prGZD view in a paged master grid, filtered by the checked search boxes and
 * by the session value nLeaderID, and shows the v_prTLD rows of the selected master row in a
 * second paged grid. txtMasterCode carries the selected nGZDID across postbacks. myDataGridBind
 * sets it, then fills ProcessDropDown through myddlBind and the detail grid through
 * myDataGridBindTLD, in that order, because the detail query reads the dropdown's selection.
 * Searching, master paging and deleting rerun the whole chain, while selecting a row reruns only
 * its last two steps; the other buttons reveal BomControl or UCprMPSforGZD1 or pass the selected
 * id to MainProc.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess.DB;

namespace Web2004
{
	public class WorkOrderMasterPage : PageBase
	{
		public BomDetailControl BomControl;		
		public UCprMPSforGZD UCprMPSforGZD1;
		protected System.Web.UI.WebControls.DataGrid MasterGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox OrderNoCheck;
		protected System.Web.UI.WebControls.TextBox OrderNoText;
		protected System.Web.UI.WebControls.CheckBox DateCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ProductSearchCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox DateText;
		protected System.Web.UI.WebControls.CheckBox CustomerCheck;
		protected System.Web.UI.WebControls.TextBox CustomerText;
		protected System.Web.UI.WebControls.DataGrid DetailGrid;
		protected System.Web.UI.WebControls.CheckBox WorkOrderNoCheck;
		protected System.Web.UI.WebControls.TextBox WorkOrderNoText;
		protected System.Web.UI.WebControls.Button ShowMpsButton;
		protected System.Web.UI.WebControls.Button btnTLDSC;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button ViewMaterialsButton;
		protected System.Web.UI.WebControls.CheckBox ProcessFilterCheck;
		protected System.Web.UI.WebControls.DropDownList ProcessDropDown;
		protected System.Web.UI.WebControls.TextBox ProductText;

		/// <summary>
		/// Runs its setup only on the first request; later postbacks keep grid and control state
		/// without rebinding here. An app setting value of 2 picks the English delete prompt, and
		/// any other number picks the Chinese one.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
					btnDelete.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				else
					btnDelete.Attributes["OnClick"]="javascript:return confirm('确认删除？');";
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);
				DateCheck.Checked = true;
				// This text is later sent as a SQL literal compared with dtSCRQ, so its format
				// follows the current culture's short date pattern.
				DateText.Text = System.DateTime.Today.ToString("d");
				myDataGridBind(0,0);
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
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.ShowMpsButton.Click += new System.EventHandler(this.btnGZDSC_Click);
			this.btnTLDSC.Click += new System.EventHandler(this.btnTLDSC_Click);
			this.ViewMaterialsButton.Click += new System.EventHandler(this.btnYLXX_Click);
			this.DetailGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Queries the master view with the active filters, shows page nPageIndex and selects row
		/// nRowIndex, falling back to page 0 and row 0. For example, with 3 pages and nPageIndex 5,
		/// page 0 is shown. It then refreshes the detail side for the selected id.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string TableName = "v_prGZD" ;
			string strSql = " SELECT nGZDID, sGZDBH, nMPSID, nDDID, nDDLB, sDDBH, sKHDH, sCPBH, nSCSL, " +
				"      sDW, dtSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ, nGZDZT, nBOMZDID, sYHID, " +
				"      dtXTSJ, nSYDW, ZWSM, sCPJC,sSCDWMC,sCPDW,sSCBM,dtJHRQ FROM " + TableName;

			// An nLeaderID of 0 makes the second test true, so rows of every nSYDW pass; with 7
			// the clause reads "( nSYDW =7 or 7 = 0 )" and keeps only nSYDW 7.
			string mysql = " where ( nSYDW =" + Session["nLeaderID"].ToString() +  " or "+ Session["nLeaderID"].ToString()+ " = 0 ) " ;
			// This page lists only rows with a positive nMPSID.
			strSql = strSql + mysql + " and nMPSID > 0 " ;
			//工作单号
			if (WorkOrderNoCheck.Checked)
				strSql = strSql + " and sGZDBH  like  " + "'" + WorkOrderNoText.Text.Replace("'", "''") + "%' ";
			//订单编号
			if (OrderNoCheck.Checked)
				strSql = strSql + " and sDDBH  like  " + "'" + OrderNoText.Text.Replace("'", "''") + "%' "; 
			//日期
			if (DateCheck.Checked)
				strSql = strSql + " and dtSCRQ = " + "'" + DateText.Text.Replace("'", "''") + "' "; 
			//产品
			if (ProductSearchCheck.Checked)
				strSql = strSql + " and ( sCPBH like  " + "'" + ProductText.Text.Replace("'", "''") + "%' or " +
					" sCPJC like  " + "'" + ProductText.Text.Replace("'", "''") + "%'  ) "; 

			//客户
			if (CustomerCheck.Checked)
				strSql = strSql + " and sKHDH  like  " + "'" + CustomerText.Text.Replace("'", "''") + "%' "; 
			// A fixed sort order keeps page and row indexes pointing at the same rows between
			// postbacks.
			strSql = strSql + "  order by sGZDBH ";
			PublicAccess myPublic = new PublicAccess();
			DataTable myds = myPublic.PublicSearchDataTable(strSql);

			MasterGrid.DataSource = myds;
			if (MasterGrid.PageCount > nPageIndex)
				MasterGrid.CurrentPageIndex = nPageIndex;
			else
				MasterGrid.CurrentPageIndex = 0;
			// If binding still fails, for example on a page index the new data no longer has, it
			// is retried on the first page.
			try
			{
				MasterGrid.DataBind();
			}
			catch
			{
				MasterGrid.CurrentPageIndex = 0;
				MasterGrid.DataBind();
			}
			// With an empty grid, SelectedIndex is left unchanged.
			if (MasterGrid.Items.Count > nRowIndex)
				MasterGrid.SelectedIndex = nRowIndex;
			else
				if (MasterGrid.Items.Count > 0)
					MasterGrid.SelectedIndex = 0;
			// The value "0" stands for no selection, so an empty result queries the detail views
			// for nGZDID 0 and shows nothing. Column 0 must hold the numeric nGZDID because it is
			// parsed with int.Parse.
			txtMasterCode.Text = "0";
			if (MasterGrid.Items.Count > 0 )
				if (MasterGrid.SelectedItem == null)
					txtMasterCode.Text = "0";
				else
					txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text ;

			ProcessDropDown.Visible = true;

			myddlBind(int.Parse(txtMasterCode.Text));

			myDataGridBindTLD(0,0,int.Parse(txtMasterCode.Text));
		}
		private void myddlBind(int nGZDID)
		{
			string TableName = "v_prTLD" ;

			// Builds the process list from the distinct sGXBH/sGXMC pairs of the given master id;
			// the old items are cleared first so entries from a previous id do not remain.
			string strSql = " select distinct sGXBH , sGXMC  FROM " + TableName + " where nGZDID = " + nGZDID.ToString();

			PublicAccess myPublic = new PublicAccess();
			DataTable myds = myPublic.PublicSearchDataTable(strSql);
			ProcessDropDown.Items.Clear();
			ProcessDropDown.DataSource = myds;
			ProcessDropDown.DataTextField = "sGXMC";
			ProcessDropDown.DataValueField = "sGXBH";
			ProcessDropDown.DataBind();

			
		}
		public void myDataGridBindTLD(int nPageIndex, int nRowIndex,int nGZDID)
		{
			string strSql = " SELECT nTLDID, nGZDID, sYLBH,sYLJC, dlBLSL, dlYLSL, sDW, sYLSM,dlWGZSL,sGXMC,sSFHB " +
							" FROM v_prTLD where nGZDID = " + nGZDID.ToString() + " " ;

			// The process filter applies only when its box is checked and the list has entries;
			// after binding, the first entry is the selected one.
			if (ProcessFilterCheck.Checked && ProcessDropDown.Items.Count > 0)
				strSql = strSql + " and sGXBH='" + ProcessDropDown.SelectedItem.Value.Replace("'", "''") + "' ";
			strSql = strSql + " order by sYLBH ";

			PublicAccess myPublic = new PublicAccess();
			DataTable myds = myPublic.PublicSearchDataTable(strSql);

			DetailGrid.DataSource = myds;
			if (DetailGrid.PageCount > nPageIndex)
				DetailGrid.CurrentPageIndex = nPageIndex;
			else
				DetailGrid.CurrentPageIndex = 0;
			try
			{
				DetailGrid.DataBind();
			}
			catch
			{
				DetailGrid.CurrentPageIndex = 0;
				DetailGrid.DataBind();
			}

			ProcessDropDown.Visible = true;
		}

		/// <summary>
		/// Reloads the process list before the detail grid, which resets the process choice to the
		/// first entry and the detail grid to page 0.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// 根据当前记录，显示GZD对应的领料单
			txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text ;
			myddlBind(int.Parse(txtMasterCode.Text));
			myDataGridBindTLD(0,0,int.Parse(txtMasterCode.Text));
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		

		/// <summary>
		/// Looks up the stored master id and passes its sCPBH, nGZDID and nSCSL, plus the literal
		/// 2, to BomControl at page 0 and row 0.
		/// </summary>
		private void btnTLDSC_Click(object sender, System.EventArgs e)
		{
			ProcessDropDown.Visible = false;
			WorkOrderDb myGZD = new WorkOrderDb();
			DataAccess.Stru.prGZDDetail myGZDInfo = myGZD.GetprGZDInfo(int.Parse(txtMasterCode.Text));

			BomControl.Visible = true;
			BomControl.myDataGridBindBOMZD(0,0,myGZDInfo.sCPBH,myGZDInfo.nGZDID,myGZDInfo.nSCSL,2);
		}

		private void btnGZDSC_Click(object sender, System.EventArgs e)
		{
			// 先显示MPS列表
			UCprMPSforGZD1.Visible = true;
			ProcessDropDown.Visible = false;
		}

		/// <summary>
		/// Writes the log entry before calling the delete procedure. Parsing and reformatting the
		/// id lets only integer text reach the exec string; non-numeric text throws.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (txtMasterCode.Text.Trim().Length == 0)
				return;

			DataDictionaryDB myDB = new DataDictionaryDB();
			myDB.WriteLog(Session["nUserID"].ToString(),"prGZD",txtMasterCode.Text,"删除前的值");

			string strSql = "exec sp_prGZD_Delete " + int.Parse(txtMasterCode.Text).ToString();
			PublicAccess myPub = new PublicAccess();

			myPub.SQLExecute(strSql);

			// Rebinds from page 0 and row 0, so the selection moves to the first remaining row.
			myDataGridBind(0,0);

		}

		private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindTLD(e.NewPageIndex,0,int.Parse(txtMasterCode.Text));
		}

		/// <summary>
		/// Reads the id from the grid itself rather than from txtMasterCode, using the first row
		/// when none is selected; an id of 0 opens nothing.
		/// </summary>
		private void btnYLXX_Click(object sender, System.EventArgs e)
		{
			int nGZDID = 0 ;
			if (MasterGrid.SelectedItem != null)
				nGZDID = int.Parse(MasterGrid.SelectedItem.Cells[0].Text);
			else if (MasterGrid.Items.Count > 0)
				nGZDID = int.Parse(MasterGrid.Items[0].Cells[0].Text);

			if (nGZDID == 0)
				return;
			
			MainProc myMain = new MainProc();
			myMain.OpenGZDYLXX(this,nGZDID);
		}
}
}
