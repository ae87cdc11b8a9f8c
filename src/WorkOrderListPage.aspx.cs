/*
 * Shows rows of view v_prGZD01 in OrderGrid, limited to the session's nLeaderID and to whichever
 * prefix or date filters are ticked. The rows of v_prTLD01 for the selected order row appear in
 * MaterialGrid. Hidden boxes carry selection across postbacks: txtMasterCode holds the selected
 * order's cell 0, txtSCSL its cell 6, and txtTLDID the selected material row's cell 0. Each bind
 * of OrderGrid rebinds MaterialGrid for the new selection. The buttons read these boxes to open
 * details for the order, to show MaterialChangeControl, and to run sp_prGZD_SCSLBG; the public
 * nUpdateTLD writes a chosen value into sYLBH of the row in txtTLDID.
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

	#region 完工报告单查询
	public class WorkOrderListPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid OrderGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox DdbhFilterCheck;
		protected System.Web.UI.WebControls.TextBox DdbhFilterBox;
		protected System.Web.UI.WebControls.CheckBox DateFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ProductFilterCheck;
		protected System.Web.UI.WebControls.TextBox ProductFilterBox;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox DateFilterBox;
		protected System.Web.UI.WebControls.CheckBox CustomerFilterCheck;
		protected System.Web.UI.WebControls.TextBox CustomerFilterBox;
		protected System.Web.UI.WebControls.DataGrid MaterialGrid;
		protected System.Web.UI.WebControls.CheckBox OrderNoFilterCheck;
		protected System.Web.UI.WebControls.TextBox OrderNoFilterBox;
		protected System.Web.UI.WebControls.Button MaterialInfoButton;
		protected System.Web.UI.WebControls.Button MaterialChangeButton;
		protected System.Web.UI.WebControls.Button ProductionQtyChangeButton;
		protected System.Web.UI.WebControls.TextBox txtTLDID;
		protected System.Web.UI.WebControls.TextBox txtSCSL;
		/// <summary>
		/// Hidden until btnYLBG_Click shows it and binds it.
		/// </summary>
		public MaterialPickerControl MaterialChangeControl;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				// Setting value 2 picks the English confirm text and any other integer the Chinese
				// one; a missing or non-integer setting makes this line throw. When the user
				// declines, confirm returns false and the postback is cancelled.
				if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
					this.ProductionQtyChangeButton.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');" ;
				else
					this.ProductionQtyChangeButton.Attributes["OnClick"] = "javascript:return confirm('是否确定要变更生产数量？');" ;

				LanguageChange myLanguageChange = new LanguageChange();    
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);

				// The date filter starts on with today's date in the current culture's short date
				// format ("d"); this text goes into the SQL as a quoted literal compared for
				// equality with dtSCRQ.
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
			this.OrderGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.OrderGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.MaterialChangeButton.Click += new System.EventHandler(this.btnYLBG_Click);
			this.txtSCSL.TextChanged += new System.EventHandler(this.txtSCSL_TextChanged);
			this.ProductionQtyChangeButton.Click += new System.EventHandler(this.btnSCSLBG_Click);
			this.MaterialInfoButton.Click += new System.EventHandler(this.btnYLXX_Click);
			this.MaterialGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.MaterialGrid.SelectedIndexChanged += new System.EventHandler(this.dgdTLD_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 自定义函数
		private static string SqlText(string s)
		{
			return s == null ? s : s.Replace("'", "''");
		}

		private static bool IsSqlNumber(string s)
		{
			decimal d;
			return s != null && decimal.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d);
		}

		/// <summary>
		/// Builds the query from the fixed column list, the leader clause and each ticked filter
		/// joined with "and", binds OrderGrid, selects a row and rebinds MaterialGrid for that row.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sView = "v_prGZD01" ; 
			{
				string strSql1;

				strSql1 = " SELECT nGZDID, sGZDBH, nMPSID, nDDID, nDDLB, sDDBH, sKHDH, sCPBH, nSCSL, "
					+ "      sDW, dtSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ, nGZDZT, nBOMZDID, sYHID, "
					+ "      dtXTSJ, nSYDW, ZWSM, sCPJC,sSCDWMC,sCPDW,sSCBM ,dtJHRQ"
					+ " FROM " + sView ;

				string strSql2 = " where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "
					+Session["nLeaderID"].ToString() +" = 0 ) " ;	

				strSql1 += strSql2 ;

				// Each text filter is a prefix match: ticking the order-number filter with "A1"
				// adds "and sGZDBH like 'A1%'". Quotes are doubled by SqlText, but % and _ typed
				// into a box still act as wildcards.
				if (OrderNoFilterCheck.Checked)
					strSql1 = strSql1 + " and sGZDBH  like  " 
						+ "'" + SqlText(this.OrderNoFilterBox.Text) + "%' " ;

				if (this.DdbhFilterCheck.Checked)
					strSql1 = strSql1 + " and sDDBH  like  " 
						+ "'" + SqlText(this.DdbhFilterBox.Text) + "%' " ;

				if (this.DateFilterCheck.Checked)
					strSql1 = strSql1 + " and dtSCRQ = '" + SqlText(this.DateFilterBox.Text) +"' " ;
				
				// A product filter matches when either sCPBH or sCPJC starts with the text.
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

				// DataBind throws when CurrentPageIndex lies outside the new result's pages, e.g.
				// narrower filters cut 5 pages to 1 while the index is still 3; the retry binds
				// page 0.
				try
				{
					this.OrderGrid.DataBind();
				}
				catch
				{
					this.OrderGrid.CurrentPageIndex = 0 ;
					this.OrderGrid.DataBind();
				}
				// Falls back to the first row when nRowIndex is past the page's rows; an empty
				// grid is left without a new selection.
				if ( this.OrderGrid.Items.Count > nRowIndex )
					this.OrderGrid.SelectedIndex = nRowIndex;
				else
				{
					if (this.OrderGrid.Items.Count > 0)
						this.OrderGrid.SelectedIndex = 0 ;
				}

				// Both boxes are reset first, so with no rows MaterialGrid is bound for id 0.
				this.txtMasterCode.Text = "0" ;
				this.txtSCSL.Text = "0" ;
				if (this.OrderGrid.Items.Count > 0)
				{
					if (this.OrderGrid.SelectedItem == null )
						this.txtMasterCode.Text = "0" ; 
					else
					{
						this.txtMasterCode.Text = this.OrderGrid.SelectedItem.Cells[0].Text;
						this.txtSCSL.Text = this.OrderGrid.SelectedItem.Cells[6].Text;
					}
				}
				// MaterialGrid always restarts at page 0 for the newly selected order.
				myDataGridBindTLD(0,0,int.Parse(this.txtMasterCode.Text) ) ;
			}
		}

		/// <summary>
		/// Lists the v_prTLD01 rows for nGZDID ordered by sYLBH, with the same page fallback and
		/// rebind-on-failure as myDataGridBind, then records the selected material row's id in
		/// txtTLDID.
		/// </summary>
		public void myDataGridBindTLD(int nPageIndex, int nRowIndex, int nGZDID )
		{
			string sView = "v_prTLD01" ; 
			{
				string strSql1;

				strSql1 = " SELECT nTLDID, nGZDID, sYLBH,sYLJC, dlBLSL, dlYLSL, sDW, sYLSM,dlWGZSL,sGXMC,sSFHB  FROM " + sView 
					+ " where nGZDID = " + nGZDID.ToString()
					+   " order by sYLBH " ; 

				// 访问数据库
				PublicAccess DB = new PublicAccess() ;
				DataTable dt = DB.PublicSearchDataTable(strSql1);

				// 绑定数据集				     					
				this.MaterialGrid.DataSource = dt ;
				if ( this.MaterialGrid.PageCount > nPageIndex )
					this.MaterialGrid.CurrentPageIndex = nPageIndex ;
				else
					this.MaterialGrid.CurrentPageIndex = 0 ;

				try
				{
					this.MaterialGrid.DataBind();
				}
				catch
				{
					this.MaterialGrid.CurrentPageIndex = 0 ;
					this.MaterialGrid.DataBind();
				}

				// Stays 0 unless MaterialGrid has a selected item, and btnYLBG_Click refuses to
				// proceed while it is 0.
				this.txtTLDID.Text = "0" ;

				if (this.MaterialGrid.Items.Count > 0)
				{
					if (this.MaterialGrid.SelectedItem == null )
						return;

					this.txtTLDID.Text = this.MaterialGrid.SelectedItem.Cells[0].Text ; 
				}
			}
		}


		#endregion

		#region dgd事件
		/// <summary>
		/// Copies cells 0 and 6 of the newly selected order into the hidden boxes and shows that
		/// order's material rows.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.txtMasterCode.Text = this.OrderGrid.SelectedItem.Cells[0].Text;
			this.txtSCSL.Text = this.OrderGrid.SelectedItem.Cells[6].Text;
			myDataGridBindTLD(0,0,int.Parse(this.txtMasterCode.Text) ) ;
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

		private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The order id comes from txtMasterCode, so paging material rows does not change which
			// order they belong to.
			myDataGridBindTLD(e.NewPageIndex, 0, int.Parse(this.txtMasterCode.Text) ) ;
		}

		/// <summary>
		/// Takes the id from the selected order row, or else from the first row on the page; with
		/// no rows nID stays 0 and the method returns without opening anything.
		/// </summary>
		private void btnYLXX_Click(object sender, System.EventArgs e)
		{
			// 查看原料信息
			int nID = 0;
			if (this.OrderGrid.SelectedItem != null )
				nID = int.Parse(this.OrderGrid.SelectedItem.Cells[0].Text);
			else
			{
				if (this.OrderGrid.Items.Count > 0 )
					nID = int.Parse(this.OrderGrid.Items[0].Cells[0].Text);
			}

			if (nID==0)
				return;

			MainProc myMainProc = new MainProc();
			myMainProc.OpenGZDYLXX(this, nID);			
		}

		private void btnYLBG_Click(object sender, System.EventArgs e)
		{
			if (int.Parse(this.txtTLDID.Text) == 0)
			{
				MainProc myMainProc = new MainProc();
				myMainProc.ShowMessage(this, "请选中要变更的原料！");
			}
			else
			{
				// 打开原料表 选择界面
				MaterialChangeControl.Visible = true ;
				// Shows the picker and binds it from its first page with an empty string and the
				// value 5.
				MaterialChangeControl.myDataGridBind(0, 0, "", 5 );
			}
		}

		/// <summary>
		/// A blank or whitespace-only result is ignored, and a null one makes Trim throw.
		/// </summary>
		public void nUpdateTLD(string sResult)
		{
			// 当我选择从原料库添加时执行
			if (sResult.Trim().Length == 0 )
				return ;

			string sSql = " update prTLD01 set sYLBH ='" + SqlText(sResult)
				+ "' where nTLDID = " + this.txtTLDID.Text ;

			PublicAccess DB = new PublicAccess() ;
			// The update runs only when txtTLDID is numeric; the material grid is rebound
			// afterwards, keeping its current page.
			if (IsSqlNumber(this.txtTLDID.Text))
				DB.SQLExecute(sSql) ;

			myDataGridBindTLD(this.MaterialGrid.CurrentPageIndex, this.MaterialGrid.SelectedIndex, int.Parse(this.txtMasterCode.Text) ) ;
		}


		private void dgdTLD_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.txtTLDID.Text = this.MaterialGrid.SelectedItem.Cells[0].Text;
		}

		/// <summary>
		/// Calls sp_prGZD_SCSLBG with the order id and the quantity text, both unquoted, e.g. ids
		/// 17 and 250 give " exec sp_prGZD_SCSLBG 17, 250"; it runs only when both are numeric.
		/// </summary>
		private void btnSCSLBG_Click(object sender, System.EventArgs e)
		{
			string sSql = " exec sp_prGZD_SCSLBG " 
				+ this.txtMasterCode.Text 
				+ ", " +  this.txtSCSL.Text  ;

			// 访问数据库
			PublicAccess DB = new PublicAccess() ;
			if (IsSqlNumber(this.txtMasterCode.Text) && IsSqlNumber(this.txtSCSL.Text))
				DB.SQLExecute(sSql);
      
			// Rebinding on the same page and row reloads txtSCSL from cell 6 of the refreshed row.
			myDataGridBind(this.OrderGrid.CurrentPageIndex, this.OrderGrid.SelectedIndex);
		}

		private void txtSCSL_TextChanged(object sender, System.EventArgs e)
		{
		
		}


    
	}
}
