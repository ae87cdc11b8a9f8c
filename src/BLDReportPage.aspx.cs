/*
 * Shows documents keyed by sBLDBH as a filtered master list from one of three views chosen by
 * rblStatus, with the lines of the selected document below it. myDataGridBind builds the master
 * query, selects a row and writes its first cell into txtMasterCode. It then calls
 * myDataGridBindDetail, which queries lines by that code, so both methods must pick the same view
 * from rblStatus. Unlike the audit page, the date filter is a range, and no code here writes to
 * the database.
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
	/// BLDReportPage 的摘要说明。
	/// </summary>
	public class BLDReportPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid ItemGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox CodeFilterCheck;
		protected System.Web.UI.WebControls.TextBox CodeFilterText;
		protected System.Web.UI.WebControls.CheckBox DateFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox OrderFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox KeywordFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox DateFilterText;
		protected System.Web.UI.WebControls.TextBox OrderFilterText;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox Textbox4;
		protected System.Web.UI.WebControls.TextBox KeywordFilterText;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				LanguageChange myLanguageChange =new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
			 
				// The first load sets both ends of the date range to today.
				DateFilterCheck.Checked=true;
				DateFilterText.Text =System.DateTime.Today.ToString("d");
				Textbox4.Text =System.DateTime.Today.ToString("d");
				myDataGridBind(0,0);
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
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ItemGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ItemGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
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
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string strSQLString;

			// Index 0 and any unexpected index read v_prBLD, 1 reads v_prBLD01 and 2 reads
			// v_prBLD02; myDataGridBindDetail repeats this switch.
			switch (rblStatus.SelectedIndex)
			{
				case 0: 
					strSQLString="v_prBLD";
					break;
				case 1: 
					strSQLString="v_prBLD01";
					break;
				case 2: 
					strSQLString="v_prBLD02";
					break;
				default : 
					strSQLString="v_prBLD";
					break;
			}

			// "where 1=1" lets each optional filter be appended as " and ..." without tracking
			// whether it is the first condition.
			string baseSQLString=
				" SELECT distinct sBLDBH,sBLBM, dtBLRQ, sBLRY, nGZDID, nBLDZT, sGZDBH, sDDBH,  sKHDH, sCPBH ,ZWSM" +
				" FROM  "+strSQLString+" where 1=1 ";

          
			if (CodeFilterCheck.Checked)
				baseSQLString =baseSQLString+" and sBLDBH  like  '" +SqlText(CodeFilterText.Text)+"%' " ;
			if (DateFilterCheck.Checked)
			{
				// Both bounds are inclusive: DateFilterText is the start and Textbox4 the end.
				baseSQLString =baseSQLString+" and dtBLRQ >= '" +SqlText(DateFilterText.Text)+"' " ;
				baseSQLString =baseSQLString+" and dtBLRQ <= '" +SqlText(Textbox4.Text)+"' " ;
			}
			if (OrderFilterCheck.Checked)
				baseSQLString =baseSQLString+" and sGZDBH  like '" +SqlText(OrderFilterText.Text)+"%' " ;
			// Here the keyword matches only sCPBH, by prefix.
			if (KeywordFilterCheck.Checked)
				baseSQLString =baseSQLString+" and  sCPBH like  '" +SqlText(KeywordFilterText.Text)+"%'  " ;
			baseSQLString=baseSQLString+"  order by sBLDBH ";

			PublicAccess  myPublicAccess =new PublicAccess();
			DataTable myDataTable =myPublicAccess.PublicSearchDataTable(baseSQLString);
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

			// Keeps the requested row when it exists, otherwise selects row 0; e.g. nRowIndex 4
			// with 2 rows selects row 0.
			if (ItemGrid.Items.Count>nRowIndex)
				ItemGrid.SelectedIndex=nRowIndex;
			else
				if (ItemGrid.Items.Count>0) ItemGrid.SelectedIndex=0;
			
			// Stays "无" when the list is empty, and the detail query then searches for that text.
			txtMasterCode.Text="无";
			if (ItemGrid.Items.Count>0)
				if (ItemGrid.SelectedItem==null)
					txtMasterCode.Text="无"; 
				else
					txtMasterCode.Text=ItemGrid.SelectedItem.Cells[0].Text;					
				
			// Runs after txtMasterCode is set because it queries by that code, and always starts
			// at detail page 0.
			myDataGridBindDetail(0,0);
	
		}

		private void myDataGridBindDetail(int nPageIndex, int nRowIndex)
		{

			string sID=txtMasterCode.Text;

			string strSQLString;
			switch (rblStatus.SelectedIndex)
			{
				case 0: 
					strSQLString="v_prBLD";
					break;
				case 1: 
					strSQLString="v_prBLD01";
					break;
				case 2: 
					strSQLString="v_prBLD02";
					break;
				default : 
					strSQLString="v_prBLD";
					break;
			}


			string sqlSearchString;
			sqlSearchString=" SELECT nBLDID, sBLDBH, sBLBM, dtBLRQ, sBLRY, nGZDID, sBLBZ, sYLBH, dlBLSL,      dlYLSL, sBLDW, sYHID, dtXTSJ, nBLDZT, sGZDBH, sDDBH, sKHDH, sCPBH, sYLJC,sSFHB,"+
				" sYLMC, sYLGG, sYLLB, sZZCS, sWLY,ZWSM FROM  "+ strSQLString+
				" where sBLDBH='"+SqlText(sID)+"' order by sYLBH";
		 
			PublicAccess  myPublicAccess =new PublicAccess();
			DataTable myDataTable =myPublicAccess.PublicSearchDataTable(sqlSearchString);
			dgdDetail.DataSource=myDataTable;

			if (dgdDetail.PageCount>nPageIndex)
				dgdDetail.CurrentPageIndex=nPageIndex;
			else
				dgdDetail.CurrentPageIndex=0;																						  
			try
			{
				dgdDetail.DataBind();
			}
			catch
			{
				dgdDetail.CurrentPageIndex=0;
				dgdDetail.DataBind();
			}

			if (dgdDetail.Items.Count>nRowIndex)
				dgdDetail.SelectedIndex=nRowIndex;
			else
				if (dgdDetail.Items.Count>0) dgdDetail.SelectedIndex=0;

		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking another master row reloads the detail grid from its first page.
			txtMasterCode.Text=ItemGrid.SelectedItem.Cells[0].Text;	 
			myDataGridBindDetail(0,0);
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}
		#endregion  DataGrid Operation ..........................

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);	
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);	
		}

		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Paging the detail grid keeps the same master code and only moves the detail page.
			myDataGridBindDetail(e.NewPageIndex,0);		
		}
	}
}
