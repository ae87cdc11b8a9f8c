/*
 * Lists material issue lines from one of three views chosen by rblStatus, scoped to the session's
 * departments and narrowed by optional filters, and offers printing, Excel export and deletion.
 * myDataGridBind chooses the view, enables btnDelete only for the second status and btnPrintLYB
 * only for the first, binds ResultGrid and shows the dlYLSL total. btnDC_Click repeats the view
 * choice and filters with a narrower column list and sends the result as an Excel file.
 * btnPrintLYB_Click passes filter values to rptStockOutSum.aspx in a new window, and
 * btnDelete_Click removes checked rows through stYCLLYDB.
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
using Licence;

namespace Web2004
{
	/// <summary>
	/// MaterialIssueReportPage 的摘要说明。
	/// </summary>
	public class MaterialIssueReportPage : PageBase
	{

		#region 页面申明

		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox WorkOrderNoBox;
		protected System.Web.UI.WebControls.TextBox OutDateBox;
		protected System.Web.UI.WebControls.TextBox BatchNoBox;
		protected System.Web.UI.WebControls.TextBox txtLLDBH;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.DropDownList SourceList;
		protected System.Web.UI.WebControls.CheckBox SourceCheck;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Button btnPrintLYB;
		protected System.Web.UI.WebControls.CheckBox ProductionDeptCheck;
		protected System.Web.UI.WebControls.DropDownList ProductionDeptList;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox MaterialCodeBox;
		protected System.Web.UI.WebControls.Label TotalLabel;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.Button btnDelete;
		#endregion
		
		protected System.Web.UI.WebControls.Label lblCaption;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{		
				// Sets the confirm text only when the markup has not already supplied an OnClick
				// attribute: English when LangaueVer is 2, Chinese otherwise.
				if (	btnDelete.Attributes["OnClick"] ==null	)
					if ( int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2 )
						btnDelete.Attributes["OnClick"] ="javascript:return confirm('Are you sure ？');";
					else
						btnDelete.Attributes["OnClick"] ="javascript:return confirm('确认删除？');";
				#region 多语言切换
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				#endregion

				// Defaults the date filter to today, so the first listing shows only lines whose
				// dtCCRQ equals today.
				OutDateBox.Text = System.DateTime.Today.ToString("d");
				new DataTools().myBindWLY(SourceList);
				new MainProc().DeptBind(ProductionDeptList, -1 ," and DeptType=1 ");
				// SourceList is bound a second time here from stWLY, with sWLYBH as the value that
				// the source filters compare against.
				new MainProc().myBindDropDownList(SourceList, "stWLY", "sWLYMC", "sWLYBH","");
				myDataGridBind(0,0);
			}
		}



		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Handlers are attached in InitializeComponent before base.OnInit, so Page_Load is
			// wired before the Load event fires.
			base.OnInit(e);
			CALDETEC_PageInit (this ) 	;
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.MaterialCodeBox.TextChanged += new System.EventHandler(this.txtYLBH_TextChanged);
			this.SourceCheck.CheckedChanged += new System.EventHandler(this.ckbWLY_CheckedChanged);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnPrintLYB.Click += new System.EventHandler(this.btnPrintLYB_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ResultGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgd_ItemDataBound);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles each single quote for use inside a quoted SQL literal; null stays null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private static string ScriptText(string value)
		{
			if (value == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			
			// Deletion is offered only for the second status; btnDelete_Click itself does not
			// check the status.
			btnDelete.Enabled = rblStatus.SelectedIndex==1;


			string tableName ="v_stTLDYL";
			// Index 0 reads v_stTLDYL and gives column 7 the not-posted caption; indexes 1 and 2
			// read v_stTLDYL01 and v_stTLDYL02 with the posted caption. With nothing selected
			// (index -1), the default view is kept and the header is left as it was.
			switch (rblStatus.SelectedIndex)
			{ 
				case 0:
					tableName = "v_stTLDYL";
					ResultGrid.Columns[7].HeaderText ="未过帐";
					break;
				case 1:
					tableName = "v_stTLDYL01";
					ResultGrid.Columns[7].HeaderText ="已过帐";
					break;
				case 2:
					tableName="v_stTLDYL02";
					ResultGrid.Columns[7].HeaderText ="已过帐";
					break;
			}

			// Keeps only departments whose nFGSID equals the session's nLeaderID; a value of 0
			// admits every department.
			string strLeader =" and sLYBM in (select Deptcode from a_dept where  ( nFGSID ="+Session["nLeaderID"].ToString () +" or "+Session["nLeaderID"].ToString () +" = 0 ))";
			string strSql ;
			strSql="";
			strSql =@" SELECT nYCLLYID, sLYRY, dtCCRQ, sCCPH, sGZDBH, sLLDBH, nTLDID, sYCLBH, dlYLSL,dlYLQKCL,
					sHCBH, sLYBM, sYHID, dtXTSJ, nYCLLYZT, nLYLB, nGZDID, sYLJC, sKCDW, ZWSM,sWLY,
					dtJHRQ,sWLYMC, sWLYBH ,sKHDH,dlDJSL,sSFHB 
					FROM "+tableName+" where  nTLDID > 0  "+strLeader;
			// With SourceCheck ticked, the same list value must match both sWLY here and sWLYBH
			// further down, since each check adds its own condition.
			if (SourceCheck.Checked)
			{
				strSql =  strSql +" and sWLY = '"+SqlText(SourceList.SelectedItem.Value)+"'";
			}

			// Prefix match on code or short name; the other text filters match anywhere in the
			// value.
			if (MaterialCodeBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and  ( sYCLBH like '"+SqlText(MaterialCodeBox.Text)+"%' or  sYLJC like '"+SqlText(MaterialCodeBox.Text)+"%' ) ";
			}

			if (txtLLDBH.Text.Trim().Length>0)
			{
				strSql =  strSql +" and sLLDBH like '%"+SqlText(txtLLDBH.Text)+"%'";
			}

			if (BatchNoBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and sCCPH like '%"+SqlText(BatchNoBox.Text)+"%'";
			}

			if (OutDateBox.Text.Trim().Length>0)
			{
				// Exact match on the date text as typed.
				strSql =  strSql +" and dtCCRQ = '"+SqlText(OutDateBox.Text)+"'";
			}


			if (WorkOrderNoBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and sGZDBH like '%"+SqlText(WorkOrderNoBox.Text)+"%'";
			}

			if (ProductionDeptCheck.Checked)
			{
				strSql =  strSql +" and sLYBM = '"+SqlText(ProductionDeptList.SelectedItem.Value)+"'";
			}
			if (SourceCheck.Checked)
			{
				strSql =  strSql +" and sWLYBH = '"+SqlText(SourceList.SelectedItem.Value)+"'";
			}

			strSql=strSql +" order by sCCPH, sYCLBH,dtJHRQ,sWLYBH    ";

			DataTable dtDataSource = new PublicAccess().PublicSearchDataTable(strSql); 
			// Sums dlYLSL over all matching rows, not just the current page. With no rows the sum
			// is DBNull, which prints as an empty string after the prefix.
			TotalLabel.Text = "合计：" + dtDataSource.Compute("sum(dlYLSL)","").ToString ();
			ResultGrid.DataSource = dtDataSource;
			// If binding rejects the page index because the result shrank, the catch below rebinds
			// at page 0.
			if (ResultGrid.PageCount>nPageIndex)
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
			if (ResultGrid.Items.Count>nRowIndex)
				ResultGrid.SelectedIndex = nRowIndex;				
			else if (ResultGrid.Items.Count>0)		
				ResultGrid.SelectedIndex = 0;

			// Printing is available only for the first status.
			btnPrintLYB.Enabled = rblStatus.SelectedIndex==0;
		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)		
		{		
			myDataGridBind(e.NewPageIndex,0);		
		}
				

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}


		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A status change rebinds from the first page with the newly chosen view.
			myDataGridBind(0,0);
		}

		private void ckbWLY_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Page number and line count must both parse as integers, and only the page number must
		/// also be at least 1. Invalid input shows an alert with the text echoed through ScriptText
		/// and opens nothing.
		/// </summary>
		private void btnPrintLYB_Click(object sender, System.EventArgs e)
		{
			int nPageNo = 0;
			try
			{
				nPageNo = int.Parse(txtPageNo.Text);				
			}
			catch
			{
				string msg3 = "<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNo.Text)+"');</script>";
				Response.Write(msg3);
				return;
			}

			int nLines = 0 ;
			try
			{
				nLines = int.Parse(txtLines.Text);
			}
			catch
			{
				string msg3 = "<script language= javascript>alert('Invalid Lines："+ScriptText(txtLines.Text)+"');</script>";
				Response.Write(msg3);
				return;
			}
			if (nPageNo<1)
			{
				string msg3 = "<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNo.Text)+"');</script>";
				Response.Write(msg3);
				return;
			}	
		
			string urlx = "";
	
			// Passes the date as typed, the source value and text, the department value and the
			// batch filter; lblClass is always empty.
			String strParams = "?dtDate="+OutDateBox.Text+"&sMaterialerCode="+SourceList.SelectedItem.Value.Trim()+"";
			strParams +="&lblClass="+urlx;
			strParams +="&nPageNo="+nPageNo.ToString() ;
			strParams +="&nLineNumber="+nLines.ToString() ;
			strParams +="&sREF_NO="+BatchNoBox.Text ;
			strParams+="&sDept="+ProductionDeptList.SelectedItem.Value.Trim();
			strParams+="&sMaterialer="+SourceList.SelectedItem.Text.Trim();

			string showdetail;
			showdetail = "<script language='JavaScript'>";
			showdetail+="\twindow.open ('"+ScriptText("rptStockOutSum.aspx"+strParams)+"', 'report'";
			showdetail+=") </script>";
			Response.Write (showdetail);
		}

		private void txtYLBH_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void dgd_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
		}

		/// <summary>
		/// Mirrors myDataGridBind's view choice and filters but selects only the spreadsheet
		/// columns, prefixing sYLJC with a fixed label. Nothing is written when no rows match.
		/// </summary>
		private void btnDC_Click(object sender, System.EventArgs e)
		{
			string tableName ="";
			// Column 7's header is changed here too, although this handler does not rebind the
			// grid.
			switch (rblStatus.SelectedIndex)
			{ 
				case 0:
					tableName = "v_stTLDYL";
					ResultGrid.Columns[7].HeaderText ="未过帐";
					break;
				case 1:
					tableName = "v_stTLDYL01";
					ResultGrid.Columns[7].HeaderText ="已过帐";
					break;
				case 2:
					tableName="v_stTLDYL02";
					ResultGrid.Columns[7].HeaderText ="已过帐";
					break;
			}
		
			string strLeader =" and sLYBM in (select Deptcode from a_dept where  ( nFGSID ="+Session["nLeaderID"].ToString () +" or "+Session["nLeaderID"].ToString () +" = 0 ))";
			string strSql ;
			strSql="";
			strSql =@" SELECT sLYRY, sCCPH, sGZDBH, sYCLBH,sYLJC='品名'+sYLJC, dlYLSL, sKCDW, sLYBM, dtJHRQ  FROM "+tableName
				+" where  nTLDID > 0  "+strLeader;
			if (SourceCheck.Checked)
			{
				strSql =  strSql +" and sWLY = '"+SqlText(SourceList.SelectedItem.Value)+"'";
			}

			if (MaterialCodeBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and  ( sYCLBH like '"+SqlText(MaterialCodeBox.Text)+"%' or  sYLJC like '"+SqlText(MaterialCodeBox.Text)+"%' ) ";
			}

			if (txtLLDBH.Text.Trim().Length>0)
			{
				strSql =  strSql +" and sLLDBH like '%"+SqlText(txtLLDBH.Text)+"%'";
			}

			if (BatchNoBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and sCCPH like '%"+SqlText(BatchNoBox.Text)+"%'";
			}

			if (OutDateBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and dtCCRQ = '"+SqlText(OutDateBox.Text)+"'";
			}


			if (WorkOrderNoBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and sGZDBH like '%"+SqlText(WorkOrderNoBox.Text)+"%'";
			}

			if (ProductionDeptCheck.Checked)
			{
				strSql =  strSql +" and sLYBM = '"+SqlText(ProductionDeptList.SelectedItem.Value)+"'";
			}
			if (SourceCheck.Checked)
			{
				strSql =  strSql +" and sWLYBH = '"+SqlText(SourceList.SelectedItem.Value)+"'";
			}

			strSql=strSql +" order by sCCPH, sYCLBH,dtJHRQ,sWLYBH    ";
			DataTable dtDataSource = new PublicAccess().PublicSearchDataTable(strSql); 
			if (dtDataSource.Rows.Count>0)
				ExportExcel.exportToExcel(Response,Server,dtDataSource,"YL"+System.DateTime.Today .Year .ToString ()+System.DateTime.Today .Month .ToString ()+System.DateTime.Today .Day .ToString ());
		}

		/// <summary>
		/// Needs a selected row before doing anything, then deletes every checked row on the
		/// current page, not just the selected one, and rebinds at page 0.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{		
			if (ResultGrid.SelectedItem == null)
				return;

			 CheckBox ckbSel = null;
			int  nYCLLYID = 0;
			for(int i=0;i<ResultGrid.Items.Count;i++)
			{
				ckbSel=(CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
				if (ckbSel != null && ckbSel.Checked )
				{
					nYCLLYID = int.Parse(ResultGrid.Items[i].Cells[0].Text );
					new stYCLLYDB().DeleteRecord(nYCLLYID);
				}
			}
			myDataGridBind(0,0);
		}


	}
}
