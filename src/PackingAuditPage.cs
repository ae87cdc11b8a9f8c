/*
 * Lists packing records from one of three views chosen by rblStatus, limited by the session's
 * nLeaderID and by optional filters, and lets the user audit the rows ticked in the grid. Search,
 * status change and paging all go through myDataGridBind, which rebuilds the whole query from the
 * current control values on each call, so filters carry over between pages. btnAudit_Click runs a
 * stored procedure once per ticked row, using the id text in that row's first cell, then rebinds
 * at the first page and reports with one alert if any row failed.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;

namespace Web2004
{
	public class PackingAuditPage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.CheckBox CheckBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox3;
		protected System.Web.UI.WebControls.CheckBox CheckBox4;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnAudit;
		protected System.Web.UI.WebControls.CheckBox Checkbox5;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.TextBox txtSOCode;
		protected System.Web.UI.WebControls.TextBox txtCustomerPO;
		protected System.Web.UI.WebControls.TextBox txtPartNo;
		protected System.Web.UI.WebControls.TextBox txtJobCode;
		protected System.Web.UI.WebControls.Label lblCaption;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (Page.IsPostBack==false)
			{
				// LangaueVer from app settings picks the prompt language, and 2 means English; a
				// missing or non-numeric setting makes int.Parse throw here.
				if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
				{
					btnAudit.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
				}
				else
				{
					btnAudit.Attributes["OnClick"] = "javascript:return confirm('确认？');";
				}
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				// The date box starts as today in the current culture's short date format, so the
				// first listing shows only today's records.
				txtDate.Text = DateTime.Today.ToString("d");
				myDataGridBind(0, 0);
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
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnAudit.Click += new System.EventHandler(this.btnAudit_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.ResultGrid_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			// Keeps only rows whose sGZDH appears in prGZD01 with nSYDW equal to the session's
			// nLeaderID; when nLeaderID is 0, "0 = 0" is true and every row passes.
			string sData = " and sGZDH in (select sGZDBH from prGZD01 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 )) ";
			string sTableName = "v_prSCBZ";
			// Cases 0 and 1 look up prGZD01 and case 2 looks up prGZD02; any other index, such as
			// -1 with nothing selected, keeps the defaults set above, the same as case 0.
			switch (rblStatus.SelectedIndex)
			{
				case 0:         
				sTableName = "v_prSCBZ" ;
					sData = " and sGZDH in (select sGZDBH from prGZD01 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 )) ";
					break;
				case 1:
					sTableName = "v_prSCBZ01";
					sData = " and sGZDH in (select sGZDBH from prGZD01 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 )) ";
					break;
				case 2:
					sTableName = "v_prSCBZ02";
					sData = " and sGZDH in (select sGZDBH from prGZD02 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 )) ";
					break;
			}
			

			// "where 1=1" lets each optional condition below be appended with a leading " and ".
			string sSQL = "SELECT nSCBZID, dtBZRQ, nBZSL, nDXSL, sBZXX, nBZXS, nSRYID, dtXTSJ, sYHID, " + 
				"      nGZDID, nBZZT, sQARY, sQARQ, sDDBH, sGZDH, sCPBH, sCPDW, sBZLB, sPKG_1, " + 
				"      sPKG_2, sPKG_3, sPKG_4, sBZRY, sBZBZ, nDDID,  sKHDH, sCPJC, " + 
				"      sKHJC FROM " + sTableName + " where 1=1" + sData;

			// Each filter applies only when its checkbox is ticked and matches the text anywhere
			// in the column; single quotes are doubled to stay inside the literal, and an empty
			// box gives '%%', which matches any non-null value.
			if (CheckBox1.Checked ==true)	sSQL += " and sDDBH like '%" + txtSOCode.Text.Replace("'", "''") + "%'";
			if (CheckBox2.Checked ==true)	sSQL += " and sKHDH like '%" + txtCustomerPO.Text.Replace("'", "''") + "%' ";
			// A part number matches either sCPBH or sCPJC.
			if (CheckBox3.Checked ==true)	sSQL += " and ( sCPBH like '%" + txtPartNo.Text.Replace("'", "''") + "%' or sCPJC like '%" +txtPartNo.Text.Replace("'", "''") + "%' ) ";
			if (CheckBox4.Checked ==true)	sSQL += " and sGZDH like '%" + txtJobCode.Text.Replace("'", "''") + "%'";
			try
			{
				// Empty or unparseable date text throws into the empty catch and the date
				// condition is skipped. Parse gives midnight, so only dtBZRQ values stored as
				// exactly 00:00:00 on that day match.
				System.DateTime dtFilter = System.DateTime.Parse(txtDate.Text);
				// Invariant culture keeps the yyyyMMdd literal the same whatever the server
				// culture is.
				sSQL += " and dtBZRQ = '" + dtFilter.ToString("yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "'";
			}
			catch
			{
			}

			sSQL += " order by dtBZRQ desc , sCPBH";

			DataAccess.DB.PublicAccess pa = new DataAccess.DB.PublicAccess();
			DataTable dt = pa.PublicSearchDataTable(sSQL);

			ResultGrid.DataSource = dt;
			// PageCount reflects the new data source, so a page that no longer exists after a
			// narrower search falls back to 0.
			if (ResultGrid.PageCount > nPageIndex)
				ResultGrid.CurrentPageIndex = nPageIndex;
			else
				ResultGrid.CurrentPageIndex =0;
			// If DataBind still rejects the page index, it retries once at page 0.
			try
			{
				ResultGrid.DataBind();
			}
			catch
			{
				ResultGrid.CurrentPageIndex =0;
				ResultGrid.DataBind();
			}
			// Selects the requested row if the page has it, otherwise the first row; an empty grid
			// keeps its previous SelectedIndex.
			if (ResultGrid.Items.Count>nRowIndex)
				ResultGrid.SelectedIndex = nRowIndex;
			else if (ResultGrid.Items.Count >0 )
				ResultGrid.SelectedIndex = 0;
			// Auditing is offered only while the first status option is selected.
			btnAudit.Enabled = (rblStatus.SelectedIndex == 0);
		}

		private void ResultGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			
		}

		private void ResultGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		private void btnAudit_Click(object sender, System.EventArgs e)
		{
			// A missing sUserName in the session throws before any row is processed.
			string sEmployeeName =Session["sUserName"].ToString() ;
			string sDate = DateTime.Today.ToString("d");
			int nStockBARPre =0;
			bool bFailed = false;
			CheckBox ckSelect =null;

			Control	myControl;
			string sSQL = "";
			// Rows are handled one by one: a failure only sets bFailed and the loop continues, so
			// rows already audited stay audited.
			for (int i=0;i<ResultGrid.Items.Count;i++)
			{
				try
				{
					// Expects the checkbox chkSelect in cell 1 and a numeric record id in cell 0;
					// a non-numeric id fails just that row.
					myControl=  ((TableRow)ResultGrid.Items[i]).Cells[1].FindControl("chkSelect");
					ckSelect = (CheckBox)myControl;
					if (ckSelect != null && ckSelect.Checked)
					{
						nStockBARPre = int.Parse(((TableRow)ResultGrid.Items[i]).Cells[0].Text);
						sSQL = " exec sp_prSCBZ_Audit " + nStockBARPre.ToString() + " ,'" + sEmployeeName.Replace("'", "''") + "','"+sDate +  "'";
						DataAccess.DB.PublicAccess pa = new DataAccess.DB.PublicAccess();
						pa.SQLExecute(sSQL);
					}
				}
				catch
				{
					bFailed = true;
				}
			}
			// Rebinds at page 0, row 0 so the grid shows the result of the audit before any alert.
			myDataGridBind(0,0);
			if (bFailed)
				this.RegisterStartupScript("AuditFailed", "<script>alert('" + (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2 ? "Operation failed." : "操作失败。") + "');</script>");
		}

	}
}
