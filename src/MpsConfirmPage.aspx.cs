/*
 * Lists rows from the v_prMPS01 view with the same filter controls and nSYDW restriction as the
 * audit page, lets the user tick rows and confirm them, and exports the filtered rows to Excel.
 * myDataGridBind queries and binds ResultGrid and stores the selected row's first cell in
 * txtMasterCode. ckbSelectAll ticks or clears the chkSelect boxes on the displayed page.
 * btnMPSHX_Click runs sp_prMPS01_OK once for each ticked row before rebinding. btnDC_Click repeats
 * the filter logic with a different column list and sends the result to ExportExcel instead of the
 * grid.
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
using System.Security.Cryptography; 
using DataAccess.DB; 


namespace Web2004
{
	/// <summary>
	/// MpsConfirmPage 的摘要说明。
	/// </summary>
	public class MpsConfirmPage : PageBase
	{
		protected System.Web.UI.WebControls.CheckBox NbOrderFilterCheck;
		protected System.Web.UI.WebControls.TextBox NbOrderFilterText;
		protected System.Web.UI.WebControls.CheckBox DateFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox CustomerCodeCheck;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox CustomerOrderCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox DateFilterText;
		protected System.Web.UI.WebControls.TextBox CustomerCodeText;

		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
	
	
	
		protected System.Web.UI.WebControls.CheckBox OperatorCheck;
		protected System.Web.UI.WebControls.TextBox OperatorText;
		protected System.Web.UI.WebControls.CheckBox ProductFilterCheck;
		protected System.Web.UI.WebControls.TextBox ProductFilterText;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.CheckBox HandoverDateCheck;
		protected System.Web.UI.WebControls.TextBox HandoverDateText;
		/// <summary>
		/// Select-all box whose change handler sets every row check box on the current grid page.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		/// <summary>
		/// Wired to btnMPSHX_Click, and given a confirm prompt on first load.
		/// </summary>
		protected System.Web.UI.WebControls.Button ConfirmButton;
		protected System.Web.UI.WebControls.TextBox CustomerOrderText;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !this.Page.IsPostBack ) 
			{
                // LangaueVer 2 selects the English confirm text for ConfirmButton and any other
                // number the Chinese; cancelling the prompt stops the postback.
                if (Int32.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                {
                    ConfirmButton.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                }
                else
				    ConfirmButton.Attributes["OnClick"] = "javascript:return confirm('确认核消？');";

				LanguageChange lc = new LanguageChange();
				lc.WriteControlText(this);
				lc.ReadControlText(this);        //显示文加
				// The first listing shows only rows whose dtPDRQ equals today's date in the
				// server's short date format.
				DateFilterCheck.Checked = true;
				DateFilterText.Text = System.DateTime.Today.ToString("d");

				this.myDataGridBind(0, 0);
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
			base.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.ConfirmButton.Click += new System.EventHandler(this.btnMPSHX_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles single quotes for text placed inside quoted SQL literals, e.g. ab'c becomes
		/// ab''c; null becomes empty.
		/// </summary>
		private string SqlText(string sText)
		{
			return sText == null ? "" : sText.Replace("'", "''");
		}

		/// <summary>
		/// Same query-and-bind routine as on the audit page, but over v_prMPS01 and with no nDDID
		/// condition, since the base clause is 1=1.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sView = "v_prMPS01";

			string sSQL = "select nMPSID, sJHRY, dtPDRQ, dtJHSCRQ, dtJHCHRQ, sHZRY, sHZRQ, nDDID, sCPBH, "
				+ "      nJHSYSL, nMPSZT, nJHLB, sJHBZ, sYHID, dtXTSJ, nSYDW, sNBDDBH, sKHDDBH, "
				+ "      sKHBH, nDGSL, dtJHRQ, sCPDW, sCPJC, sCPMC,ZWSM,sKHJC,CompanyName "
				+ "FROM " + sView
				+ " where 1=1 ";

			// A session nLeaderID of 0 makes the right side 0 = 0, so all nSYDW values pass; any
			// other value keeps only rows with that nSYDW.
			string sWhere = " and ( nSYDW =" + Session["nLeaderID"].ToString()
				+ " or " + Session["nLeaderID"].ToString() + " = 0 ) ";
			sSQL += sWhere;

			// Each ticked filter adds an AND; like filters are prefix matches, and equality
			// filters need the exact value.
			if(NbOrderFilterCheck.Checked)      // 内部订单号
			{
				sSQL += " and sNBDDBH  like  '" + SqlText(NbOrderFilterText.Text) + "%' ";
			}
			if(DateFilterCheck.Checked)
			{
				sSQL += " and dtPDRQ = '" + SqlText(DateFilterText.Text) + "' ";
			}
			if(CustomerCodeCheck.Checked)
			{
				sSQL += " and sKHBH = '" + SqlText(CustomerCodeText.Text) +  "' ";
			}
			if(CustomerOrderCheck.Checked)      // 订单号
			{
				sSQL += " and sKHDDBH  like  '" + SqlText(CustomerOrderText.Text) + "%'";
			}
			if(OperatorCheck.Checked)      // 计划人
			{
				sSQL += " and sJHRY= '" + SqlText(OperatorText.Text) + "'  ";
			}
			if(ProductFilterCheck.Checked)      // 物料号
			{
				sSQL +=  " and ( sCPBH like  '" + SqlText(ProductFilterText.Text) + "%' or  sCPJC like  '" + SqlText(ProductFilterText.Text) + "%'  ) ";
			}
			if(HandoverDateCheck.Checked)
			{
				sSQL += " and sHZRQ = '" + SqlText(HandoverDateText.Text) +  "' ";
			}
	
			sSQL += " order by dtPDRQ, sNBDDBH ";
			//取订单列表，并绑定到DataGrid控件上
			PublicAccess pa = new PublicAccess();
			DataTable dt = pa.PublicSearchDataTable(sSQL);
			ResultGrid.DataSource = dt;

			// Out-of-range page indexes fall back to page 0, and a DataBind failure is retried
			// once on page 0.
			if(ResultGrid.PageCount > nPageIndex) ResultGrid.CurrentPageIndex = nPageIndex;
			else ResultGrid.CurrentPageIndex = 0;

			try{ ResultGrid.DataBind(); }
			catch 
			{
				ResultGrid.CurrentPageIndex = 0;
				ResultGrid.DataBind();
			}

			// Keeps the requested row when it exists, else the first row; an empty grid leaves
			// txtMasterCode at "0".
			if(ResultGrid.Items.Count > nRowIndex) ResultGrid.SelectedIndex = nRowIndex;
			else if(ResultGrid.Items.Count > 0) ResultGrid.SelectedIndex = 0;

			txtMasterCode.Text = "0";
			if( ResultGrid.Items.Count >0 )
			{
				if(ResultGrid.SelectedItem == null) txtMasterCode.Text = "0";
				else txtMasterCode.Text = ResultGrid.SelectedItem.Cells[0].Text;
			}
			
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Copies the picked row's first cell into txtMasterCode.
			txtMasterCode.Text = ResultGrid.SelectedItem.Cells[0].Text;
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Paging selects row 0 on the new page.
			this.myDataGridBind(e.NewPageIndex, 0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0);
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0);
		}

		/// <summary>
		/// Exports all filtered rows, not just the displayed page, to Excel.
		/// </summary>
		private void btnDC_Click(object sender, System.EventArgs e)
		{
			string sView = "v_prMPS01";

			// The export columns differ from the grid's: nMPSID, nDDID, nSYDW and several other
			// columns are left out, and sCPJC is returned with a fixed text prefix.
			string sSQL = "select sJHRY, dtPDRQ, dtJHSCRQ, dtJHCHRQ, sHZRY, sHZRQ, sCPBH,sCPJC='品名'+sCPJC, "
				+ "      nJHSYSL,sCPDW,  sJHBZ,CompanyName , sNBDDBH, sKHDDBH, "
				+ "       nDGSL, dtJHRQ, sKHJC "
				+ "FROM " + sView
				+ " where 1=1 ";

			// These filters must match those in myDataGridBind for the export to hold the same
			// rows as the grid.
			string sWhere = " and ( nSYDW =" + Session["nLeaderID"].ToString()
				+ " or " + Session["nLeaderID"].ToString() + " = 0 ) ";
			sSQL += sWhere;

			if(NbOrderFilterCheck.Checked)      // 内部订单号
			{
				sSQL += " and sNBDDBH  like  '" + SqlText(NbOrderFilterText.Text) + "%' ";
			}
			if(DateFilterCheck.Checked)
			{
				sSQL += " and dtPDRQ = '" + SqlText(DateFilterText.Text) + "' ";
			}
			if(CustomerCodeCheck.Checked)
			{
				sSQL += " and sKHBH = '" + SqlText(CustomerCodeText.Text) +  "' ";
			}
			if(CustomerOrderCheck.Checked)      // 订单号
			{
				sSQL += " and sKHDDBH  like  '" + SqlText(CustomerOrderText.Text) + "%'";
			}
			if(OperatorCheck.Checked)      // 计划人
			{
				sSQL += " and sJHRY= '" + SqlText(OperatorText.Text) + "'  ";
			}
			if(ProductFilterCheck.Checked)      // 物料号
			{
				sSQL +=  " and ( sCPBH like  '" + SqlText(ProductFilterText.Text) + "%' or  sCPJC like  '" + SqlText(ProductFilterText.Text) + "%'  ) ";
			}
			if(HandoverDateCheck.Checked)
			{
				sSQL += " and sHZRQ = '" + SqlText(HandoverDateText.Text) +  "' ";
			}
	
			sSQL += " order by dtPDRQ, sNBDDBH ";
			//取订单列表，并绑定到DataGrid控件上
			PublicAccess pa = new PublicAccess();
			DataTable dt = pa.PublicSearchDataTable(sSQL);

			// With no matching rows nothing is exported and the page renders normally. The file
			// name is MPS followed by year, month and day without zero padding, so single-digit
			// months or days give shorter names.
			if(dt.Rows.Count > 0)
				ExportExcel.exportToExcel(Response, Server, dt, "MPS" + System.DateTime.Today.Year.ToString() + System.DateTime.Today.Month.ToString() + System.DateTime.Today.Day.ToString());	
		}

		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bChecked = ckbSelectAll.Checked;
			// Only the rows on the displayed page are affected, because Items holds just that
			// page.
			for(int i = 0; i < ResultGrid.Items.Count; i++)
			{
				
				((CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect")).Checked = bChecked;
			}
		}


		/// <summary>
		/// Confirms each ticked row on the current page by its first-cell id, with one stored
		/// procedure call per row.
		/// </summary>
		private void btnMPSHX_Click(object sender, System.EventArgs e)
		{
			int nMasterCode = 0;				
			CheckBox chk = null;	
			string sSQL="";
			for(int i = 0; i < ResultGrid.Items.Count; i++)
			{
				try
				{
					chk = ((CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect"));
			
					// Unticked rows and rows without the check box are skipped.
					if(chk != null && chk.Checked)
					{
						// The id is parsed to an integer, so the command carries only digits; a
						// non-numeric cell throws and lands in the catch.
						nMasterCode = Int32.Parse(ResultGrid.Items[i].Cells[0].Text);
						sSQL=" exec sp_prMPS01_OK "+ nMasterCode.ToString()+" ";

						// Each call runs on its own, so rows confirmed before a failure stay
						// confirmed.
						new PublicAccess().SQLExecute(sSQL);					
					}
				}
				catch (Exception ee)
				{
					// On the first error an alert with the message is written to the response and
					// the loop stops, leaving later ticked rows untouched.
					Response.Write("<script language= javascript>alert('操作数据库错误：" + ee.Message.ToString() + "');</script>");
					break;
				}
			}
			// Rebinding keeps the current page and selected row, so the list shows the view's rows
			// after confirmation without moving the user's place.
			myDataGridBind(ResultGrid.CurrentPageIndex, ResultGrid.SelectedIndex);
		}
	}
}
