/*
 * Lists master schedule rows from one of two views, filtered by the ticked search fields and
 * limited to the session's nLeaderID unit. The user can approve ticked rows, revoke approval on
 * them, or export the same filtered set to Excel. Page_Load, the search button, the status radio
 * list and paging all call myDataGridBind, which rebuilds the SQL from the current control state
 * on every call. MPSAudit walks the grid's chkSelect boxes, runs one stored procedure per ticked
 * row, then rebinds. btnDC_Click repeats the same view choice and filter logic with its own column
 * list, so the two query builders must be changed together.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;		// 结构

using System.Drawing.Drawing2D;
using Microsoft.Web.UI.WebControls;
using Web2004;
namespace Web2004
{
	public class MpsAuditPage : Web2004.PageBase
	{
		/// <summary>
		/// Each XxxCheck box decides whether its matching XxxFilter text is added to the WHERE
		/// clause; the text of an unticked filter is ignored.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox NbDdbhCheck;
		protected System.Web.UI.WebControls.TextBox NbDdbhFilter;
		protected System.Web.UI.WebControls.CheckBox PlanDateCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox CustomerCodeCheck;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox CustomerOrderCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.TextBox PlanDateFilter;
		protected System.Web.UI.WebControls.TextBox CustomerCodeFilter;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.CheckBox PlannerCheck;
		protected System.Web.UI.WebControls.TextBox PlannerFilter;
		protected System.Web.UI.WebControls.CheckBox ProductCheck;
		protected System.Web.UI.WebControls.TextBox ProductFilter;
		/// <summary>
		/// Holds the selected grid row's first-cell text, or "0" when nothing is selected; set by
		/// myDataGridBind and on row selection.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.CheckBox HandoverDateCheck;
		protected System.Web.UI.WebControls.TextBox HandoverDateFilter;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.TextBox CustomerOrderFilter;

		void Page_Load(object sender, System.EventArgs e)
		{


			if(!Page.IsPostBack)
			{


				// A LangaueVer setting of 2 gives English confirm prompts and any other number the
				// Chinese ones; int.Parse throws if the setting is missing or not an integer.
				if(  int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==2 )
				{
					// Returning the confirm result from the client click cancels the postback when
					// the user declines, so the server handler never runs.
					btnCheck.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
					btnCancel.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
				}
				else
				{
					btnCheck.Attributes["OnClick"] = "javascript:return confirm('确认核准？');";
					btnCancel.Attributes["OnClick"] = "javascript:return confirm('确认取消核准？');";
				}


				LanguageChange myLanguageChange = new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
				// The first load filters on today's plan date, written with the server culture's
				// short date pattern and compared to dtPDRQ as a quoted string literal.
				PlanDateCheck.Checked = true;
				PlanDateFilter.Text = System.DateTime.Today.ToString("d");
				myDataGridBind(0,0);
			}
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this); // 权限控制
		}
		
		/// <summary>
		/// 设计器支持所必需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.ckbSelectAll.CheckedChanged += new EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.ResultGrid.PageIndexChanged +=new DataGridPageChangedEventHandler(this.ResultGrid_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new EventHandler(this.ResultGrid_SelectedIndexChanged);
			
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 自定义事件
		/// <summary>
		/// Doubles single quotes so filter text can sit inside a '...' SQL literal, and turns null
		/// into an empty string; for example O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string s)
		{
			return s==null ? "" : s.Replace("'","''");
		}

		/// <summary>
		/// Rebuilds and runs the list query from the current controls, binds ResultGrid at the
		/// requested page and row, then refreshes txtMasterCode and the approval buttons.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			//初始化DataGrid
			string sTable ="v_prMPS";
			// Index 0 reads v_prMPS and any other selection reads v_prMPS01; the same index later
			// enables only btnCheck (0) or only btnCancel (1).
			if (this.rblStatus.SelectedIndex==0)
				sTable="v_prMPS";
			else
				sTable="v_prMPS01";
			
			// The where 1=1 lets every optional filter below start with " and ", whichever ones
			// are ticked.
			string sSQL ="select nMPSID, sJHRY, dtPDRQ, dtJHSCRQ, dtJHCHRQ, sHZRY, sHZRQ, nDDID, sCPBH, " + 
				"      nJHSYSL, nMPSZT, nJHLB, sJHBZ, sYHID, dtXTSJ, nSYDW, sNBDDBH, sKHDDBH, " + 
				"      sKHBH, nDGSL, dtJHRQ, sCPDW, sCPJC, sCPMC,ZWSM,sKHJC,CompanyName FROM " +  sTable + " where 1=1 ";

			string sy;
			// Session["nLeaderID"] must be set, or ToString throws. A value of 0 makes the second
			// comparison true, so every nSYDW passes; nLeaderID 5 gives (nSYDW =5 or 5 = 0), which
			// matches unit 5 only.
			sy = " and ( nSYDW =" + Session["nLeaderID"].ToString() + " or "+ Session["nLeaderID"].ToString() + " = 0 ) ";
			sSQL = sSQL + sy ;



			//查询条件
			if(NbDdbhCheck.Checked)sSQL=sSQL+" and sNBDDBH  like  '"+SqlText(NbDdbhFilter.Text)+"%' ";
			if(PlanDateCheck.Checked)sSQL=sSQL+" and dtPDRQ = '"+SqlText(PlanDateFilter.Text)+"' ";
			if(CustomerCodeCheck.Checked)sSQL=sSQL+" and sKHBH = '"+SqlText(CustomerCodeFilter.Text)+"' ";
			// The like filters append %, so the text is a prefix match; a ticked but empty filter
			// matches every non-null value.
			if(CustomerOrderCheck.Checked)sSQL=sSQL+" and sKHDDBH  like  '"+SqlText(CustomerOrderFilter.Text)+"%'";
			if(PlannerCheck.Checked)sSQL=sSQL+" and sJHRY= '"+SqlText(PlannerFilter.Text)+"'  ";
			// The product text is a prefix of either sCPBH or sCPJC; the parentheses keep the or
			// from cancelling the earlier and conditions.
			if(ProductCheck.Checked)sSQL=sSQL+" and ( sCPBH like  '"+SqlText(ProductFilter.Text)+"%' or  sCPJC like  '"+SqlText(ProductFilter.Text)+"%'  ) ";
			if(HandoverDateCheck.Checked)sSQL=sSQL+" and sHZRQ = '"+SqlText(HandoverDateFilter.Text)+"' ";
				
			//排序
			sSQL = sSQL + " order by dtPDRQ, sNBDDBH ";

			DataTable dtData =(new DataAccess.DB.PublicAccess()).PublicSearchDataTable(sSQL);


			this.ResultGrid.DataSource = dtData;
			// The PageCount check and the catch below both keep CurrentPageIndex inside the bound
			// data. When fewer pages exist than requested, for example page 5 of 3, the grid shows
			// page 0, and if DataBind still throws it is retried on page 0.
			if(this.ResultGrid.PageCount>nPageIndex)
				this.ResultGrid.CurrentPageIndex = nPageIndex;
			else this.ResultGrid.CurrentPageIndex=0;
			// //如果当前 checkForm 增、修、删后 当前页无数据，跳转到第一页
			try { this.ResultGrid.DataBind(); }
			catch { this.ResultGrid.CurrentPageIndex=0;this.ResultGrid.DataBind(); }
			// Prefers the requested row and falls back to the first row when the page is shorter;
			// when the page has no rows, SelectedIndex is not changed.
			if(this.ResultGrid.Items.Count>nRowIndex) this.ResultGrid.SelectedIndex= nRowIndex; else if(this.ResultGrid.Items.Count>0) this.ResultGrid.SelectedIndex=0;
			//同时给明确ID赋值
			this.txtMasterCode.Text="0";
			// Ends as the selected row's first cell text, or "0" when the grid is empty or no row
			// is selected.
			if ( this.ResultGrid.Items.Count>0) if(this.ResultGrid.SelectedItem==null) this.txtMasterCode.Text="0"; else this.txtMasterCode.Text=this.ResultGrid.SelectedItem.Cells[0].Text; 

			// Only one approval action is available per view: approve on view 0, revoke on view 1.
			this.btnCheck.Enabled = this.rblStatus.SelectedIndex==0;
			this.btnCancel.Enabled = this.rblStatus.SelectedIndex==1;

		}
		#endregion

		#region 自定义事件
		private void ResultGrid_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			this.txtMasterCode.Text=this.ResultGrid.SelectedItem.Cells[0].Text; 
		}
		private void ResultGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e) 
		{
			myDataGridBind(e.NewPageIndex,0);
		}
		/// <summary>
		/// nCGDZT 1 runs sp_prMPS_Audit and 0 runs sp_prMPS_UnAudit for each ticked row, passing
		/// the row's first-cell id and the session nUserID. Items holds only the current page, so
		/// ticked rows on other pages are not visited.
		/// </summary>
		private void MPSAudit(int nCGDZT)
		{
			string sheetCode="";
			CheckBox myCKB = null;
			int nid=0;
			for(int i=0;i<this.ResultGrid.Items.Count;i++)
			{
				try
				{
					// Cells[1] is expected to hold the template checkbox chkSelect; a row without
					// it is skipped.
					myCKB = (CheckBox)this.ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
					if(myCKB!=null)
					{
						if(myCKB.Checked)
						{
							// int.Parse throws on a non-numeric key cell, and the catch below
							// reports that like a database error.
							nid=int.Parse(this.ResultGrid.Items[i].Cells[0].Text); 
							if(nCGDZT==0){
								sheetCode=" exec sp_prMPS_UnAudit " + nid.ToString() + ",'" + SqlText(Session["nUserID"].ToString()) +  "' ";
							}
							if(nCGDZT==1){
								sheetCode=" exec sp_prMPS_Audit " + nid.ToString() + ",'" + SqlText(Session["nUserID"].ToString()) + "' ";
							}
							(new DataAccess.DB.PublicAccess()).SQLExecute(sheetCode);
						}
					}
				}
				catch(Exception ee)
				{
					// The first failure shows an alert with the exception message and stops the
					// loop; rows processed before it keep their new state, and the grid is still
					// rebound afterwards.
					Response.Write("<script language= javascript>alert('操作数据库错误：" + ee.Message.ToString() + "');</script>");
					break;
				}
			}
			// 绑定dataGrid和明细值
			this.myDataGridBind(this.ResultGrid.CurrentPageIndex,0);

		}

		private void btnCheck_Click(object sender, System.EventArgs e) 
		{
			MPSAudit(1);
		}
		private void btnCancel_Click(object sender, System.EventArgs e) 
		{
			MPSAudit(0);
		}

		/// <summary>
		/// A new search starts at page 0, row 0, because the old position may not exist in the new
		/// result.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e) 
		{
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Switching views also flips which approval button is enabled, through myDataGridBind.
		/// </summary>
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e) 
		{
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Exports the current filter result to Excel instead of binding it. For each nMPSID it
		/// adds the largest sGZDBH and sSCBM found in prgzd01, or an empty string when prgzd01 has
		/// no rows for it.
		/// </summary>
		private void btnDC_Click(object sender, EventArgs e)
		{
			#region 
			string sTable ="v_prMPS";
			if (this.rblStatus.SelectedIndex==0)
				sTable="v_prMPS";
			else
				sTable="v_prMPS01";
			
			// sCPJC is returned with a fixed text prefix prepended to each value.
			string sSQL ="select sJHRY, dtPDRQ, dtJHSCRQ, dtJHCHRQ, sHZRY, sHZRQ, sCPBH,sCPJC='品名'+sCPJC,       nJHSYSL,sCPDW,  sJHBZ,CompanyName , sNBDDBH, sKHDDBH,  nDGSL, dtJHRQ, sKHJC , " +
				"sGZDBH = isnull((select max(sGZDBH) from  prgzd01 where prgzd01.nMPSID = "+  sTable + ".nMPSID ),'') , " +
				"sSCBM = isnull((select max(sSCBM) from  prgzd01 where prgzd01.nMPSID = "+  sTable + ".nMPSID ),'')      FROM " +  sTable + " where 1=1 ";

			string sy;
			sy = " and ( nSYDW =" + Session["nLeaderID"].ToString() + " or "+ Session["nLeaderID"].ToString() + " = 0 ) ";
			sSQL = sSQL + sy ;



			//查询条件
			if(NbDdbhCheck.Checked)sSQL=sSQL+" and sNBDDBH  like  '"+SqlText(NbDdbhFilter.Text)+"%' ";
			if(PlanDateCheck.Checked)sSQL=sSQL+" and dtPDRQ = '"+SqlText(PlanDateFilter.Text)+"' ";
			if(CustomerCodeCheck.Checked)sSQL=sSQL+" and sKHBH = '"+SqlText(CustomerCodeFilter.Text)+"' ";
			if(CustomerOrderCheck.Checked)sSQL=sSQL+" and sKHDDBH  like  '"+SqlText(CustomerOrderFilter.Text)+"%'";
			if(PlannerCheck.Checked)sSQL=sSQL+" and sJHRY= '"+SqlText(PlannerFilter.Text)+"'  ";
			if(ProductCheck.Checked)sSQL=sSQL+" and ( sCPBH like  '"+SqlText(ProductFilter.Text)+"%' or  sCPJC like  '"+SqlText(ProductFilter.Text)+"%'  ) ";
			if(HandoverDateCheck.Checked)sSQL=sSQL+" and sHZRQ = '"+SqlText(HandoverDateFilter.Text)+"' ";
				
			//排序
			sSQL = sSQL + " order by dtPDRQ, sNBDDBH ";
			#endregion

			DataTable dtData =(new DataAccess.DB.PublicAccess()).PublicSearchDataTable(sSQL);
			// With no matching rows nothing is written, and the postback just redraws the page.
			if (dtData.Rows.Count>0)
			{

				// Month and day are appended without zero padding, so month 3 and day 5 give the
				// suffix 35 after the year.
				ExportExcel.exportToExcel(this.Response,this.Server,dtData,
					"MPS"+System.DateTime.Today.Year.ToString()+System.DateTime.Today.Month+System.DateTime.Today.Day);
			}

		}

		/// <summary>
		/// Sets every chkSelect on the current page to match the header box; a row without
		/// chkSelect makes this throw.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, EventArgs e)
		{
			bool b = this.ckbSelectAll.Checked;
			for(int i=0;i<this.ResultGrid.Items.Count;i++) 
			{
				((CheckBox)this.ResultGrid.Items[i].Cells[1].FindControl("chkSelect")).Checked = b;
			}

		}
		#endregion
	}
}
