/*
 * Approves or unapproves records grouped by sSHDBH. The master grid lists distinct numbers from
 * v_smSHD or v_smSHD01, chosen by rblStatus and narrowed by each ticked checkbox filter and the
 * session's nLeaderID. The selected number is kept in txtMasterCode, and the detail grid lists
 * that number's lines. btnCheck and btnCancel run the approve or unapprove procedure for that
 * number and rebind both grids. rblStatus decides which of the two buttons is enabled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web2004
{
	/// <summary>
	/// smSHDFrm2 送货单核准
	/// </summary>
	public class smSHDfrm02 : Web2004.PageBase
	{ 
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		/// <summary>
		/// Each ckb/txt pair turns one filter on; a text box is ignored unless its checkbox is
		/// ticked.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckb1;
		protected System.Web.UI.WebControls.TextBox txt1;
		protected System.Web.UI.WebControls.CheckBox ckb2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		/// <summary>
		/// Index 0 reads v_smSHD and allows approval. Index 1 reads v_smSHD01 and allows cancelling
		/// approval.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Holds the selected master number, or "无" when the grid is empty. The detail query reads
		/// it on every postback.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox txt2;
		protected System.Web.UI.WebControls.TextBox txt3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.CheckBox ckb5;
		protected System.Web.UI.WebControls.TextBox txt5;
		protected System.Web.UI.WebControls.CheckBox ckb6;
		protected System.Web.UI.WebControls.TextBox txt6;
		protected System.Web.UI.WebControls.TextBox txt4;

		#region Web 窗体设计器生成的代码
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
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack ) //第一次调用本页面
			{if (int.Parse(System.Configuration.ConfigurationSettings .AppSettings ["LangaueVer"].ToString()) ==2)
				{btnCheck.Attributes ["OnClick"]= "javascript:return confirm('Are you sure ？');";
					// Both buttons get a client confirm, and returning false stops the postback.
					btnCancel.Attributes ["OnClick"]= "javascript:return confirm('Are you sure ？');";}
			else
				{btnCheck.Attributes ["OnClick"]= "javascript:return confirm('确认核准？');";
					btnCancel.Attributes ["OnClick"]= "javascript:return confirm('确认取消核准？');";}
				//语言转换
				(new LanguageChange()).WriteControlText(this);
				//语言转换调到该窗体底色
				(new LanguageChange()).ReadControlText(this);

				//初始化控件
				ckb2.Checked = true;
				// The first load is filtered to today's date only, written in the server culture's
				// short date format and compared as text in SQL.
				txt2.Text = System.DateTime.Today.ToString ("d");

				myDataGridBind(0,0 );
			}
		} 


		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlQuote(string s)
		{
			return s == null ? "" : s.Replace("'", "''");
		}

		/// <summary>
		/// 带PageIndex ,ItemIndex, 查询关键字 ,得到datagrid
		/// </summary>
		/// <param name="nPageIndex"></param>
		/// <param name="nRowIndex"></param>
		private void myDataGridBind(int nPageIndex,int nRowIndex )
		{
			string sTableName = "v_smSHD";
			// The detail query repeats this choice, so both grids always read the same view.
			if (rblStatus.SelectedIndex == 0 ) sTableName= "v_smSHD" ;
			else sTableName  ="v_smSHD01";

			string  sql;
			string sWHERE ;
			// Starts with "where" because it is the first condition; every filter below appends
			// with "and".
			sWHERE = " where ( nSYDW =" +  Session["nLeaderID"].ToString () + 
				" or " + Session["nLeaderID"].ToString () +  " = 0 ) " ;
 
			//加载数据
			sql =" SELECT distinct sSHDBH, dtSHRQ, sKHBH, sKHJC, ZWSM,sYSFS  FROM " + sTableName + "  " + sWHERE ;

			// 订单号ok
			if (ckb1.Checked) sql = sql + " and sNBDDBH  like  '" + SqlQuote(txt1.Text) + "%' " ;
			if (ckb2.Checked) sql = sql + " and dtSHRQ = '" + SqlQuote(txt2.Text) + "' " ;
			if (ckb3.Checked) sql = sql + " and sKHBH = '" + SqlQuote(txt3.Text) + "' " ;
			if (ckb4.Checked) sql = sql + " and sSHDBH  like  '" + SqlQuote(txt4.Text) + "%' " ;
			if (ckb5.Checked) sql = sql + " and sKHDDBH  like  '" + SqlQuote(txt5.Text) + "%' " ;
			// The product filter is a prefix match on either sCPBH or sCPJC. The parentheses keep
			// the "or" from bypassing the other conditions.
			if (ckb6.Checked) sql = sql + " and ( sCPBH like  '" + SqlQuote(txt6.Text) + "%' or sCPJC like  '" + SqlQuote(txt6.Text) + "%' ) " ; 
 
			sql += "  order by dtSHRQ,sSHDBH " ;
			 
			DataTable dtb = new DataAccess.DB.PublicAccess().PublicSearchDataTable (sql);  
			//datagrid 
			
			dgd.DataSource  = dtb ;
			// Same fallback as the detail grid: an out-of-range page becomes 0, and a failed bind
			// retries from page 0.
			if (dgd.PageCount > nPageIndex ) dgd.CurrentPageIndex = nPageIndex  ;
			else dgd.CurrentPageIndex = 0  ;
			try 
			{
				dgd.DataBind ();
			}
			catch
			{
				dgd.CurrentPageIndex = 0  ;
				dgd.DataBind ();
			}
			 

			// Uses the requested row if it exists on this page, otherwise the first row when there
			// is any.
			if (dgd.Items.Count > nRowIndex )
			{
				dgd.SelectedIndex = nRowIndex ;
			}
			else if (dgd.Items.Count >0)
			{
				dgd.SelectedIndex =  0 ;
			}
  
 
			txtMasterCode.Text = "无" ; 
			if (dgd.Items.Count > 0 )
				if (dgd.SelectedItem == null) txtMasterCode.Text = "无" ;
				else
					txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text ;

			// Any master rebind resets the detail grid to page 0 for the new selection.
			myDataGridBindDetail(0,0 );

			btnCheck.Enabled = rblStatus.SelectedIndex == 0 ;
			btnCancel.Enabled = rblStatus.SelectedIndex == 1 ; 
		}
 
		/// <summary>
		/// 购货销售单
		/// </summary>
		/// <param name="nPageIndex"></param>
		/// <param name="nRowIndex"></param>
		private void myDataGridBindDetail(int nPageIndex,int nRowIndex )
		{
			// When no master row exists this is "无", so the detail query matches sSHDBH = '无'.
			string sSHDBH = txtMasterCode.Text;

			string sTableName = "v_smSHD";
			if (rblStatus.SelectedIndex == 0 ) sTableName= "v_smSHD" ;
			else sTableName  ="v_smSHD01";

			string  sql;
			 sql =" SELECT nSHDID, sCPBH,sCPJC, nSHSL,sCPDW, dlBZDXZL, " +
				"      nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, " +
				"       sCPMC,FPZWSM, sNBDDBH, sKHDDBH ,sSFHB from  "  + sTableName +
				" where  sSHDBH = '" + SqlQuote(sSHDBH) + "' order by nSHDID "  ;

			DataTable dtb = new DataAccess.DB.PublicAccess().PublicSearchDataTable (sql);   
			dgdDetail.DataSource  = dtb ;
			if (dgdDetail.PageCount > nPageIndex ) dgdDetail.CurrentPageIndex = nPageIndex  ;
			else dgdDetail.CurrentPageIndex = 0  ;
			try 
			{
				dgdDetail.DataBind ();
			}
			catch
			{
				dgdDetail.CurrentPageIndex = 0  ;
				dgdDetail.DataBind ();
			}
			 

			if (dgdDetail.Items.Count > nRowIndex )
			{
				dgdDetail.SelectedIndex = nRowIndex ;
			}
			else if (dgdDetail.Items.Count >0)
			{
				dgdDetail.SelectedIndex =  0 ;
			}

			  
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			 
			// Takes the number from the first cell, which the master query fills with sSHDBH.
			txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text ;
			myDataGridBindDetail(0,0 );
			
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Paging the master selects row 0 and refreshes the detail to that row's number.
			myDataGridBind(e.NewPageIndex ,0 );
		}

		private void smSHDAudit(int nSHDZT)
		{
			string sql = ""  ;
			// 0 runs the unapprove procedure and 1 runs the approve procedure, each with the
			// number and the session user ID. The grids then rebind on the current page at row 0.
			if (nSHDZT ==0 ) 
				sql = " exec sp_smSHD_UnAudit '" + SqlQuote(txtMasterCode.Text) + "','" + Session["nUserID"].ToString()  + "' " ;

			if (nSHDZT ==1 ) 
				sql = " exec sp_smSHD_Audit '" + SqlQuote(txtMasterCode.Text) + "','" + Session["nUserID"].ToString()  + "' " ;
  
			new DataAccess.DB.PublicAccess().SQLExecute (sql);
			myDataGridBind( dgd.CurrentPageIndex ,0 );
		}

		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			smSHDAudit(1) ;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			smSHDAudit(0) ;
		} 

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0 );
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0 );
		}

		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Pages the lines of the number still held in txtMasterCode.
			myDataGridBindDetail(e.NewPageIndex ,0 );
		}  

	}
}
