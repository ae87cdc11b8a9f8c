/*
 * Shows a filtered, paged master grid and its detail grid, like the view-and-select page, but
 * rblStatus chooses which view family is read: index 0 uses v_prGZD and v_prTLD, 1 uses the 01
 * views and 2 uses the 02 views. txtMasterCode holds the selected nGZDID. myDataGridBind fills the
 * master grid, then calls myddlBind and myDataGridBindTLD, which both switch on the same rblStatus
 * index. Searching, paging and changing rblStatus all rebind from the start. The remaining
 * handlers export the filtered master rows with values from prMPS01 or prMPS02 to Excel, open one
 * report window per process entry, and pass the selected id's nBOMZDID or nGZDID to MainProc.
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
	public class WorkOrderReportPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid MasterGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox ckb1;
		protected System.Web.UI.WebControls.TextBox txt1;
		protected System.Web.UI.WebControls.CheckBox ckb2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox txt2;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.CheckBox ckb5;
		protected System.Web.UI.WebControls.TextBox txt5;
		protected System.Web.UI.WebControls.DataGrid dgdTLD;
		protected System.Web.UI.WebControls.CheckBox ckb6;
		protected System.Web.UI.WebControls.TextBox txt6;
		protected System.Web.UI.WebControls.Button btnPrintTLD;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button ViewMaterialsButton;
		protected System.Web.UI.WebControls.CheckBox ProcessFilterCheck;
		protected System.Web.UI.WebControls.DropDownList ProcessDropDown;
		protected System.Web.UI.WebControls.Button btnViewFile;
		protected System.Web.UI.WebControls.TextBox txt4;

		/// <summary>
		/// Runs only on the first request: applies LanguageChange, presets the date filter to
		/// today's short date and binds both grids.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);			
				ckb2.Checked = true;
				txt2.Text = System.DateTime.Today.ToString("d");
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
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnPrintTLD.Click += new System.EventHandler(this.btnPrintTLD_Click);
			this.ViewMaterialsButton.Click += new System.EventHandler(this.btnYLXX_Click);
			this.ProcessDropDown.SelectedIndexChanged += new System.EventHandler(this.ddlGC_SelectedIndexChanged);
			this.dgdTLD.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.btnViewFile.Click += new System.EventHandler(this.btnViewFile_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Same flow as on the other page, but without the nMPSID &gt; 0 condition, and with the
		/// view picked by rblStatus.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string TableName = "v_prGZD" ;
			// With no radio item selected (SelectedIndex -1), no case matches and v_prGZD stays in
			// use.
			switch (rblStatus.SelectedIndex)
			{
				case 0:    //全部
					TableName = "v_prGZD" ;
					break ;
				case 1:   //当日
					TableName = "v_prGZD01" ;
					break ;
				case 2:   //历史
					TableName = "v_prGZD02" ;
					break ;
			}
			string strSql = " SELECT nGZDID, sGZDBH, nMPSID, nDDID, nDDLB, sDDBH, sKHDH, sCPBH, nSCSL, " +
				"      sDW, dtSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ, nGZDZT, nBOMZDID, sYHID, " +
				"      dtXTSJ, nSYDW, ZWSM, sCPJC,sSCDWMC,sCPDW,sSCBM,dtJHRQ  FROM " + TableName;

			// nLeaderID 0 lets every nSYDW through; any other value keeps only the matching nSYDW.
			string mysql = " where ( nSYDW =" + Session["nLeaderID"].ToString() +  " or "+ Session["nLeaderID"].ToString()+ " = 0 ) " ;
			strSql = strSql + mysql;

			//工作单号
			if (ckb6.Checked)
				strSql = strSql + " and sGZDBH  like  " + "'" + txt6.Text.Replace("'", "''") + "%' ";
			//订单编号
			if (ckb1.Checked)
				strSql = strSql + " and sDDBH  like  " + "'" + txt1.Text.Replace("'", "''") + "%' "; 
			//日期
			if (ckb2.Checked)
				strSql = strSql + " and dtSCRQ = " + "'" + txt2.Text.Replace("'", "''") + "' "; 
			//产品
			if (ckb4.Checked)
				strSql = strSql + " and ( sCPBH like  " + "'" + txt4.Text.Replace("'", "''") + "%' or " +
					" sCPJC like  " + "'" + txt4.Text.Replace("'", "''") + "%'  ) "; 
			//客户
			if (ckb5.Checked)
				strSql = strSql + " and sKHDH  like  " + "'" + txt5.Text.Replace("'", "''") + "%' "; 
			// Sorting by sGZDBH keeps page and row indexes stable across postbacks.
			strSql = strSql + "  order by sGZDBH ";
			PublicAccess myPublic = new PublicAccess();
			DataTable myds = myPublic.PublicSearchDataTable(strSql);

			MasterGrid.DataSource = myds;
			if (MasterGrid.PageCount > nPageIndex)
				MasterGrid.CurrentPageIndex = nPageIndex;
			else
				MasterGrid.CurrentPageIndex = 0;
			// On a bind failure, such as a stale page index, binding is retried on page 0.
			try
			{
				MasterGrid.DataBind();
			}
			catch
			{
				MasterGrid.CurrentPageIndex = 0;
				MasterGrid.DataBind();
			}
			if (MasterGrid.Items.Count > nRowIndex)
				MasterGrid.SelectedIndex = nRowIndex;
			else
				if (MasterGrid.Items.Count > 0)
					MasterGrid.SelectedIndex = 0;
			// "0" means no selection, so an empty master grid leads to detail queries for nGZDID
			// 0.
			txtMasterCode.Text = "0";
			if (MasterGrid.Items.Count > 0 )
				if (MasterGrid.SelectedItem == null)
					txtMasterCode.Text = "0";
				else
					txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text ;
			// The dropdown is filled before the detail grid because the detail query reads the
			// dropdown's selected item.
			myddlBind(int.Parse(txtMasterCode.Text));
			myDataGridBindTLD(0,0,int.Parse(txtMasterCode.Text));
			// Printing is enabled only for rblStatus index 1.
			btnPrintTLD.Enabled = (rblStatus.SelectedIndex == 1);

		}
		/// <summary>
		/// Lists the distinct process pairs for the id from the view matching rblStatus. With no
		/// index selected it falls back to v_prTLD01, unlike myDataGridBindTLD, which keeps
		/// v_prTLD.
		/// </summary>
		private void myddlBind(int nGZDID)
		{
			string TableName = "v_prTLD01" ;
			switch (rblStatus.SelectedIndex)
			{
				case 0:    //全部
					TableName = "v_prTLD" ;
					break ;
				case 1:   //当日
					TableName = "v_prTLD01" ;
					break ;
				case 2:   //历史
					TableName = "v_prTLD02" ;
					break ;
			}

			string strSql = " select distinct sGXBH , sGXMC  FROM " + TableName + " where nGZDID = " + nGZDID.ToString();

			PublicAccess myPublic = new PublicAccess();
			DataTable myds = myPublic.PublicSearchDataTable(strSql);
			ProcessDropDown.Items.Clear();
			ProcessDropDown.DataSource = myds;
			ProcessDropDown.DataTextField = "sGXMC";
			ProcessDropDown.DataValueField = "sGXBH";
			ProcessDropDown.DataBind();

			
		}
		/// <summary>
		/// Binds the detail rows of nGZDID from the rblStatus view, ordered by sYLBH, with the same
		/// page fallback as the master grid.
		/// </summary>
		public void myDataGridBindTLD(int nPageIndex, int nRowIndex,int nGZDID)
		{
			string TableName = "v_prTLD" ;
			switch (rblStatus.SelectedIndex)
			{
				case 0:    //全部
					TableName = "v_prTLD" ;
					break ;
				case 1:   //当日
					TableName = "v_prTLD01" ;
					break ;
				case 2:   //历史
					TableName = "v_prTLD02" ;
					break ;
			}

			string strSql = " SELECT nTLDID, nGZDID, sYLBH,sYLJC, dlBLSL, dlYLSL, sDW, sYLSM,dlWGZSL,sGXMC,sSFHB " +
				      " FROM "+ TableName + " where nGZDID = " + nGZDID.ToString();

			// Filters by process only when the box is checked and the list is not empty.
			if (ProcessFilterCheck.Checked && ProcessDropDown.Items.Count > 0)
				strSql = strSql + " and sGXBH='" + ProcessDropDown.SelectedItem.Value.Replace("'", "''") + "' ";
			strSql = strSql + " order by sYLBH ";

			PublicAccess myPublic = new PublicAccess();
			DataTable myds = myPublic.PublicSearchDataTable(strSql);

			dgdTLD.DataSource = myds;
			if (dgdTLD.PageCount > nPageIndex)
				dgdTLD.CurrentPageIndex = nPageIndex;
			else
				dgdTLD.CurrentPageIndex = 0;
			try
			{
				dgdTLD.DataBind();
			}
			catch
			{
				dgdTLD.CurrentPageIndex = 0;
				dgdTLD.DataBind();
			}
		}

		/// <summary>
		/// Reloading the list resets the process choice to its first entry before the detail grid
		/// is rebound at page 0.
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
		/// A different rblStatus index means a different view, so both grids are rebuilt from page
		/// 0 and row 0.
		/// </summary>
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}
		/// <summary>
		/// Checks that txtPageNo and txtLines hold integers and stops with an alert if not; the
		/// parsed values are discarded and the original text is sent. The value "0" in
		/// txtMasterCode is not blank, so it passes the first check.
		/// </summary>
		private void btnPrintTLD_Click(object sender, System.EventArgs e)
		{
			if (txtMasterCode.Text.Trim().Length == 0)
				return;
			
			try
			{
				int.Parse(txtPageNo.Text);
			}
			catch
			{
				string str = @"<script language= javascript>alert('Invalid PageNO：" + EncodeJsString(txtPageNo.Text) +  @"');</script>";
				Response.Write(str);	
				return;
			}
			try
			{
				int.Parse(txtLines.Text);
			}
			catch
			{
				string str = @"<script language= javascript>alert('Invalid Lines：" + EncodeJsString(txtLines.Text) +  @"');</script>";
				Response.Write(str);	
				return;
			}
			string strResult = "";

			string sGXBH="";

			// Writes one window.open script per process entry. Each window gets its own name, such
			// as report0, report1 and report2 for three entries, so the windows do not replace
			// each other. An empty list writes nothing.
			for (int i = 0; i < ProcessDropDown.Items.Count; i++)
			{
				sGXBH = ProcessDropDown.Items[i].Value.Trim();

				strResult = "<script language='JavaScript'>";
				string PageName = "\twindow.open ('../Report/rptJobDetail.aspx?nGZDID=" + EncodeJsString(txtMasterCode.Text) + "&nPageNo="
								+ EncodeJsString(txtPageNo.Text) + "&nLineNumber=" + EncodeJsString(txtLines.Text) + "&sGXBH=" + EncodeJsString(sGXBH) +   
								"', 'report" + i.ToString() +  "','') </script>";
				strResult = strResult +	PageName;
				Response.Write(strResult);	
			}
		}

		private static string EncodeJsString(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in value ?? "")
			{
				if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == '-' || c == '_')
					sb.Append(c);
				else
					sb.Append("\\u" + ((int)c).ToString("x4"));
			}
			return sb.ToString();
		}

		private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindTLD(e.NewPageIndex,0,int.Parse(txtMasterCode.Text));
		}

		/// <summary>
		/// Uses the grid's selected row, or its first row, instead of txtMasterCode; an id of 0
		/// opens nothing.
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

		/// <summary>
		/// Exports the master rows under the same filters as myDataGridBind, with Chinese column
		/// aliases. rblStatus indexes 0 and 1 read plan values from prMPS01 and index 2 reads them
		/// from prMPS02.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string TableName = "v_prGZD" ;
			string prTableName = "prMPS01";
			switch (rblStatus.SelectedIndex)
			{
				case 0:    //全部
					TableName = "v_prGZD" ;
					prTableName = "prMPS01" ;
					break ;
				case 1:   //当日
					TableName = "v_prGZD01" ;
					prTableName = "prMPS01" ;
					break ;
				case 2:   //历史
					TableName = "v_prGZD02" ;
					prTableName = "prMPS02" ;
					break ;
			}

			// Each subquery takes the max over the prTableName rows with the same nMPSID, so every
			// master row gets one value, or NULL when none match.
			string strSql = " SELECT 工作单号=sGZDBH, 订单编号=sDDBH, 客户单号=sKHDH, 产品编号=sCPBH,简称=sCPJC, 生产数量=nSCSL,单位=sDW, 生产日期=dtSCRQ, 客户=sKHJC, 完成数量=nWCSL, 制单人员=sZDRY, 制单日期=dtZDRQ,纳期=dtJHRQ,计划人员=(select max(sJHRY) from " + prTableName + 
				" where " + prTableName +".nMPSID = " + TableName + ".nMPSID )" + 
				",计划日期=(select max(dtJHSCRQ) from " + prTableName + 
				" where " + prTableName +".nMPSID = " + TableName + ".nMPSID )" +
				",计划数量=(select max(nJHSYSL) from " + prTableName + 
				" where " + prTableName +".nMPSID = " + TableName + ".nMPSID )" +
				",核准人员=(select max(sHZRY) from " + prTableName + 
				" where " + prTableName +".nMPSID = " + TableName + ".nMPSID )" +
				",核准日期=(select max(sHZRQ) from " + prTableName + 
				" where " + prTableName +".nMPSID = " + TableName + ".nMPSID )" +
				" FROM " + TableName ;

			string mysql = " where ( nSYDW =" + Session["nLeaderID"].ToString() +  " or "+ Session["nLeaderID"].ToString()+ " = 0 ) " ;
			strSql = strSql + mysql;

			//工作单号
			if (ckb6.Checked)
				strSql = strSql + " and sGZDBH  like  " + "'" + txt6.Text.Replace("'", "''") + "%' ";
			//订单编号
			if (ckb1.Checked)
				strSql = strSql + " and sDDBH  like  " + "'" + txt1.Text.Replace("'", "''") + "%' "; 
			//日期
			if (ckb2.Checked)
				strSql = strSql + " and dtSCRQ = " + "'" + txt2.Text.Replace("'", "''") + "' "; 
			//产品
			if (ckb4.Checked)
				strSql = strSql + " and ( sCPBH like  " + "'" + txt4.Text.Replace("'", "''") + "%' or " +
					" sCPJC like  " + "'" + txt4.Text.Replace("'", "''") + "%'  ) "; 
			//客户
			if (ckb5.Checked)
				strSql = strSql + " and sKHDH  like  " + "'" + txt5.Text.Replace("'", "''") + "%' "; 
			strSql = strSql + "  order by sGZDBH ";
			PublicAccess myPublic = new PublicAccess();
			DataTable myds = myPublic.PublicSearchDataTable(strSql);
			// Nothing is exported when the query returns no rows. The file name joins year, month
			// and day without zero padding, so the length of the suffix varies.
			if (myds.Rows.Count > 0)
				ExportExcel.exportToExcel(Response,Server,myds,"GZD&MPS" + System.DateTime.Today.Year.ToString()
                    + System.DateTime.Today.Month.ToString() + System.DateTime.Today.Day.ToString());
		}

		/// <summary>
		/// Rebinds the detail grid at page 0 for the stored id; the new choice filters only when
		/// ProcessFilterCheck is checked.
		/// </summary>
		private void ddlGC_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBindTLD(0,0,int.Parse(txtMasterCode.Text));
		}

		/// <summary>
		/// Looks up nBOMZDID for the stored master id and hands it, with Response, to
		/// MainProc.OpenCPJGT; non-numeric txtMasterCode text makes int.Parse throw.
		/// </summary>
		private void btnViewFile_Click(object sender, System.EventArgs e)
		{
			WorkOrderDb myGZDDB = new WorkOrderDb();
			int nBOMZDID = myGZDDB.GetprGZDInfo(int.Parse(txtMasterCode.Text)).nBOMZDID;
			MainProc myMain = new MainProc();
			myMain.OpenCPJGT(Response,nBOMZDID);
		}
		
	}
}
