/*
 * Lists documents keyed by sBLDBH for approval, shows the lines of the selected one, and lets the
 * user approve, withdraw approval or open a printable report. myDataGridBind queries the master
 * grid from a view chosen by rblStatus, selects a row and copies its first cell into
 * txtMasterCode. It then calls myDataGridBindDetail, which reads that code to fill dgdDetail, so
 * txtMasterCode is the state both grids share and must be set before the detail bind. prBLDAudit
 * runs a stored procedure for that code, then resets the status list and code filter so the
 * rebound grid shows the document again. Filter text reaches SQL only through SqlText, and text
 * written into script only through ScriptText.
 */
using System;
using System.Configuration;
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
	/// BLDAuditPage 的摘要说明。
	/// </summary>
	public class BLDAuditPage : PageBase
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
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Holds the code of the master row whose lines are shown, or "无" when the master grid is
		/// empty. The detail bind, the audit procedures and the print button all read it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox DateFilterText;
		protected System.Web.UI.WebControls.TextBox OrderFilterText;
		protected System.Web.UI.WebControls.Button btnPrintTLD;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox KeywordFilterText;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// A setting value of 2 selects English confirm prompts; any other number gives the
				// Chinese ones.
				if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				{
					// Returning the confirm result from the client click handler stops the
					// postback when the user declines.
					btnCheck.Attributes["OnClick"]=  "javascript:return confirm('Are you sure ？');"; 	
					btnCancel.Attributes["OnClick"]=  "javascript:return confirm('Are you sure ？');"; 	
					
				}
				else
				{
					btnCheck.Attributes["OnClick"]=  "javascript:return confirm('确认核准？');"; 	
					btnCancel.Attributes["OnClick"]=  "javascript:return confirm('确认取消核准？');"; 	
				}
				

				LanguageChange myLanguageChange =new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
			 
				// The first load turns the date filter on and sets it to today, so the initial
				// list shows only today's documents.
				DateFilterCheck.Checked=true;
				DateFilterText.Text =System.DateTime.Today.ToString("d");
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
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnPrintTLD.Click += new System.EventHandler(this.btnPrintTLD_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Doubles each single quote so the value stays inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string.
		/// </summary>
		private static string SqlText(string s)
		{
			return s==null ? "" : s.Replace("'","''");
		}

		private static string ScriptText(string s)
		{
			if (s==null) return "";
			System.Text.StringBuilder sb =new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c=='\\' || c=='\'' || c=='"' || c=='<' || c=='>' || c=='&' || c<' ' || c=='\u2028' || c=='\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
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
			strSQLString="v_prBLD";
			// Index 0 reads v_prBLD and any other index reads v_prBLD01. The detail bind repeats
			// the same choice and must stay in step with it.
			if (rblStatus.SelectedIndex ==0)
				strSQLString="v_prBLD";
			else
				strSQLString="v_prBLD01";

			// "where 1=1" lets each optional filter below be appended as " and ..." without
			// tracking whether it is the first condition.
			string baseSQLString=" SELECT distinct sBLDBH,sBLBM, dtBLRQ, sBLRY, nGZDID, nBLDZT, sGZDBH, sDDBH,  sKHDH, sCPBH ,ZWSM" +
				" FROM  "+strSQLString+" where 1=1 ";

          
			// The code, order and keyword filters are prefix matches (value followed by %), while
			// the date filter must equal dtBLRQ exactly.
			if (CodeFilterCheck.Checked)
				baseSQLString =baseSQLString+" and sBLDBH like '" +SqlText(CodeFilterText.Text)+"%' " ;
			if (DateFilterCheck.Checked)
				baseSQLString =baseSQLString+" and dtBLRQ = '" +SqlText(DateFilterText.Text)+"' " ;
			if (OrderFilterCheck.Checked)
				baseSQLString =baseSQLString+" and sGZDBH  like  '" +SqlText(OrderFilterText.Text)+"%' " ;
			if (KeywordFilterCheck.Checked)
				baseSQLString =baseSQLString+" and ( sCPBH like  '" +SqlText(KeywordFilterText.Text)+"%' or  sBLBZ like  '" +SqlText(KeywordFilterText.Text)+"%' ) " ;
			baseSQLString=baseSQLString+"  order by sBLDBH ";

			PublicAccess  myPublicAccess =new PublicAccess();
			DataTable myDataTable =myPublicAccess.PublicSearchDataTable(baseSQLString);
			ItemGrid.DataSource=myDataTable;

			// A requested page past PageCount falls back to 0. If the index still does not fit the
			// new result, DataBind throws and the catch rebinds from page 0.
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

			// Keeps the requested row when it exists on the page, otherwise selects the first row;
			// e.g. nRowIndex 5 with 3 rows selects row 0. With no rows nothing is selected.
			if (ItemGrid.Items.Count>nRowIndex)
				ItemGrid.SelectedIndex=nRowIndex;
			else
				if (ItemGrid.Items.Count>0) ItemGrid.SelectedIndex=0;
			
			txtMasterCode.Text="无";
			if (ItemGrid.Items.Count>0)
				if (ItemGrid.SelectedItem==null)
					txtMasterCode.Text="无"; 
				else
					txtMasterCode.Text=ItemGrid.SelectedItem.Cells[0].Text;	 
				
			// Runs after txtMasterCode is set because it queries by that code; the detail grid
			// always restarts at page 0.
			myDataGridBindDetail(0,0);
			// Approve is available only while index 0 is listed, and withdraw only while index 1
			// is listed.
			btnCheck.Enabled=(rblStatus.SelectedIndex ==0);
			btnCancel.Enabled=(rblStatus.SelectedIndex ==1);
	
		}

		private void myDataGridBindDetail(int nPageIndex, int nRowIndex)
		{

			string sID=txtMasterCode.Text;

			string strSQLString="v_prBLD";
			if (rblStatus.SelectedIndex ==0)
				strSQLString="v_prBLD";
			else
				strSQLString="v_prBLD01";


			string sqlSearchString;
			sqlSearchString=" SELECT nBLDID, sBLDBH, sBLBM, dtBLRQ, sBLRY, nGZDID, sBLBZ, sYLBH, dlBLSL,      dlYLSL, sBLDW, sYHID, dtXTSJ, nBLDZT, sGZDBH, sDDBH, sKHDH, sCPBH, sYLJC,sSFHB,       sYLMC, sYLGG, sYLLB, sZZCS, sWLY,ZWSM FROM  "+ strSQLString+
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
			// Printing is enabled only while the status-1 view is listed.
			btnPrintTLD.Enabled=(rblStatus.SelectedIndex ==1);
		}

		/// <summary>
		/// Picking another master row reloads the detail grid from its first page for the new code.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtMasterCode.Text=ItemGrid.SelectedItem.Cells[0].Text;	 
			myDataGridBindDetail(0,0);
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}
		#endregion  DataGrid Operation ..........................

		#region 自定义函数
		/// <summary>
		/// 1 runs sp_prBLD_Audit and 0 runs sp_prBLD_UnAudit for the code in txtMasterCode. The
		/// status list is then set to the same number and the code filter to that code, so the
		/// rebind shows the view the document now belongs to. Because the code filter is a prefix
		/// match, other codes starting with the same text are listed too.
		/// </summary>
		private void prBLDAudit(int nBLDZT)                                                                   
		{
			string baseSQLString="";		
			if (nBLDZT==0)
			{
				baseSQLString=" exec sp_prBLD_UnAudit '"+SqlText(txtMasterCode.Text)+"' ";
			}
			if (nBLDZT==1)
			{
				baseSQLString=" exec sp_prBLD_Audit '"+SqlText(txtMasterCode.Text)+"' ";
			}

			PublicAccess  myPublicAccess =new PublicAccess();
			myPublicAccess.SQLExecute(baseSQLString);
			rblStatus.SelectedIndex=nBLDZT;
			CodeFilterCheck.Checked =true;
			CodeFilterText.Text=txtMasterCode.Text;//进行单号查询
			// Keeps the current master page and selects row 0; if that page no longer exists the
			// bind falls back to page 0.
			myDataGridBind(ItemGrid.CurrentPageIndex,0);	
	
		}
		#endregion 自定义函数

		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			prBLDAudit(1);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			prBLDAudit(0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);	
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);	
		}

		private void btnPrintTLD_Click(object sender, System.EventArgs e)
		{
			// Nothing is printed when the document code is blank.
			if (txtMasterCode.Text.Trim().Length==0) return;
		
			try
			{
				// The page number and the line count must both parse as Int32. Otherwise an alert
				// naming the bad value is written to the response and no report opens.
				int.Parse(txtPageNo.Text);
			}
			catch
			{
				string Msg = "<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNo.Text)+"');</script>";
				Response.Write(Msg); 
				return ;  
			}

			try
			{
				int.Parse(txtLines.Text);
			}
			catch
			{
				string Msg = "<script language= javascript>alert('Invalid Lines："+ScriptText(txtLines.Text)+"');</script>";
				Response.Write(Msg); 
				return ;  
			}			

			// Opens rptBLD.aspx in a browser window named report, passing the document code, page
			// number and line count on the query string.
			string MyStr = "<script language='JavaScript'>"  ; 
			MyStr=MyStr+"	window.open ('rptBLD.aspx?sBLDBH="+ScriptText(txtMasterCode.Text)+"&nPageNo="+ScriptText(txtPageNo.Text)+"&nLineNumber="+ScriptText(txtLines.Text)+"', 'report','') </script>" ;
		
		
			Response.Write(MyStr); 
		}

		/// <summary>
		/// Paging the detail grid keeps the same master code and only moves the detail page.
		/// </summary>
		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindDetail(e.NewPageIndex,0);		
		}
	}
}
