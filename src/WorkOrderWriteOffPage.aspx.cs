/*
 * Lists the rows of view v_prGZD01 that match the session's nLeaderID and the ticked filters,
 * using the same query and paging logic as the order list page but without a detail grid. The user
 * ticks the chkSelect box on rows of the current page. The confirm button then runs sp_prGZD01_OK
 * once for each ticked row, rebinds the grid and shows an alert if any row raised an exception.
 * txtMasterCode holds cell 0 of the selected row.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess;
	using DataAccess.DB;
	using System.Web.UI;
	using System.Web.Security;

	#region 工作单核消
	public class WorkOrderWriteOffPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid OrderGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox DdbhFilterCheck;
		protected System.Web.UI.WebControls.TextBox DdbhFilterBox;
		protected System.Web.UI.WebControls.CheckBox DateFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.CheckBox ProductFilterCheck;
		protected System.Web.UI.WebControls.TextBox ProductFilterBox;
		protected System.Web.UI.WebControls.TextBox DateFilterBox;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid MaterialGrid;
		protected System.Web.UI.WebControls.Button btnPrintTLD;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Button ConfirmWriteOffButton;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox CustomerFilterBox;
		protected System.Web.UI.WebControls.CheckBox CustomerFilterCheck;
		protected System.Web.UI.WebControls.CheckBox OrderNoFilterCheck;
		protected System.Web.UI.WebControls.TextBox OrderNoFilterBox;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// A declined confirm cancels the postback, so no write-off runs; setting value 2
				// selects the English text.
				if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
					this.ConfirmWriteOffButton.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');" ;
				else	
					this.ConfirmWriteOffButton.Attributes["OnClick"] = "javascript:return confirm('确认核消？');" ;

				LanguageChange myLanguageChange = new LanguageChange();    
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);

				// The first list is limited to rows whose dtSCRQ equals today's date in the
				// current culture's short date text.
				this.DateFilterCheck.Checked = true;       //日期
				this.DateFilterBox.Text = System.DateTime.Today.ToString("d");

				myDataGridBind(0, 0);
			}
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit( e );
			// Global Declaration
			CALDETEC_PageInit(this);
		}

		private void InitializeComponent()
		{    
			this.ConfirmWriteOffButton.Click += new System.EventHandler(this.btnGZDHX_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.OrderGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.OrderGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 自定义函数
		private static string SqlText(string s)
		{
			return s == null ? s : s.Replace("'", "''");
		}

		/// <summary>
		/// Builds the filtered query, binds OrderGrid at the requested page, selects a row and
		/// stores that row's cell 0 in txtMasterCode.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sView = "v_prGZD01" ; 
			{
				string strSql1;

				strSql1 = " SELECT nGZDID, sGZDBH, nMPSID, nDDID, nDDLB, sDDBH, sKHDH, sCPBH, nSCSL, "
					+ "      sDW, dtSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ, nGZDZT, nBOMZDID, sYHID, "
					+ "      dtXTSJ, nSYDW, ZWSM, sCPJC,sSCDWMC,sCPDW,sSCBM,dtJHRQ " 
					+ " FROM " + sView ;

				// With nLeaderID 0 the clause reduces to "0 = 0" and keeps every row; any other
				// value keeps only rows whose nSYDW equals it.
				string strSql2 = " where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "
					+Session["nLeaderID"].ToString() +" = 0 ) " ;	

				strSql1 += strSql2 ;

				// Ticked text filters are AND-ed as prefix matches, e.g. customer "K" adds "and
				// sKHDH like 'K%'".
				if (OrderNoFilterCheck.Checked)
					strSql1 = strSql1 + " and sGZDBH  like  " 
						+ "'" + SqlText(this.OrderNoFilterBox.Text) + "%' " ;

				if (this.DdbhFilterCheck.Checked)
					strSql1 = strSql1 + " and sDDBH  like  " 
						+ "'" + SqlText(this.DdbhFilterBox.Text) + "%' " ;

				// The date filter is an exact equality against the quoted text, not a prefix
				// match.
				if (this.DateFilterCheck.Checked)
					strSql1 = strSql1 + " and dtSCRQ = '" + SqlText(this.DateFilterBox.Text) +"' " ;
				
				if (this.ProductFilterCheck.Checked)
					strSql1 = strSql1 + " and ( sCPBH like  " 
						+ "'" + SqlText(this.ProductFilterBox.Text) + "%' or  sCPJC like  " 
						+ "'" + SqlText(this.ProductFilterBox.Text) + "%'  ) "  ;
				
				if (this.CustomerFilterCheck.Checked)
					strSql1 = strSql1 + " and sKHDH  like  " 
						+ "'" + SqlText(this.CustomerFilterBox.Text) + "%' "  ;

				strSql1 = strSql1 +"  order by sGZDBH " ;

				// 访问数据库
				PublicAccess DB = new PublicAccess() ;
				DataTable dt = DB.PublicSearchDataTable(strSql1);

				// 绑定数据集				     					
				this.OrderGrid.DataSource = dt ;
				if ( this.OrderGrid.PageCount > nPageIndex )
					this.OrderGrid.CurrentPageIndex = nPageIndex ;
				else
					this.OrderGrid.CurrentPageIndex = 0 ;

				// Rebinding at page 0 recovers when the stored page index exceeds the pages of a
				// smaller result.
				try
				{
					this.OrderGrid.DataBind();
				}
				catch
				{
					this.OrderGrid.CurrentPageIndex = 0 ;
					this.OrderGrid.DataBind();
				}
				// A row index beyond the page falls back to row 0; an empty grid keeps no new
				// selection and txtMasterCode stays "0".
				if ( this.OrderGrid.Items.Count > nRowIndex )
					this.OrderGrid.SelectedIndex = nRowIndex;
				else
				{
					if (this.OrderGrid.Items.Count > 0)
						this.OrderGrid.SelectedIndex = 0 ;
				}
				this.txtMasterCode.Text = "0" ;
				if (this.OrderGrid.Items.Count > 0)
				{
					if (this.OrderGrid.SelectedItem == null )
						this.txtMasterCode.Text = "0" ; 
					else
						this.txtMasterCode.Text = this.OrderGrid.SelectedItem.Cells[0].Text;
				}
			}
		}

		#endregion

		#region dgd事件
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.txtMasterCode.Text = this.OrderGrid.SelectedItem.Cells[0].Text;
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex, 0 );
		}
		#endregion
            		
		#region 数据列表框控制
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0, 0 );		
		}

		#endregion		

		/// <summary>
		/// DataGrid.Items holds only the rows of the current page, so ticks on other pages are
		/// never seen. Each row is handled in its own try: if three rows are ticked and the second
		/// throws, the first and third are still executed and bFailed is set.
		/// </summary>
		private void btnGZDHX_Click(object sender, System.EventArgs e)
		{
			int nGZDID = 0;
			// 检查每个item的选中状态
			// 定义变量  
			// 判断每一行的cell是否被选中
			System.Web.UI.WebControls.CheckBox aCheck  = null ;
			string sSql = "" ;
			bool bFailed = false ;
			for(int i=0; i < OrderGrid.Items.Count ; i++)
			{
				try
				{
					// FindControl returns null when cell 1 holds no control with ID chkSelect, and
					// such a row is skipped.
					aCheck = (CheckBox)(this.OrderGrid.Items[i].Cells[1].FindControl("chkSelect"));

					if (aCheck !=null && aCheck.Checked == true)
					{
						nGZDID = int.Parse(this.OrderGrid.Items[i].Cells[0].Text);

						// 如果不为 null 表示选中了
						// 则执行核消操作
						sSql = " exec sp_prGZD01_OK " + nGZDID.ToString() + " " ;
						// 访问数据库
						PublicAccess DB1 = new PublicAccess() ;
						DB1.SQLExecute(sSql);
					}
				}
				catch
				{
					bFailed = true ;
				}
			}
			// The rebind runs after every ticked row is processed, keeping the same page and
			// selected row so the grid shows the new state.
			myDataGridBind(this.OrderGrid.CurrentPageIndex, this.OrderGrid.SelectedIndex);	
			if (bFailed)
			{
				// The alert is registered under the fixed key WriteOffFailed, so it appears once
				// per response however many rows failed; LangaueVer 2 selects the English text.
				if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
					this.RegisterStartupScript("WriteOffFailed", "<script language='javascript'>alert('Write-off failed.');</script>");
				else
					this.RegisterStartupScript("WriteOffFailed", "<script language='javascript'>alert('核消失败！');</script>");
			}
		}


	}
}
