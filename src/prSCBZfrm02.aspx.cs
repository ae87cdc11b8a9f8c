/*
 * Shows a read-only, paged list of packing records and their total nBZSL, with no editing.
 * rblStatus picks which view to query, the search checkboxes and the optional date add filters,
 * and the session's nLeaderID limits rows to its unit. Every control event calls myDataGridBind,
 * which runs the row query and then a SUM query built with the same conditions.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
namespace Web2004
{
	/// <summary>
	/// prSCBZfrm02 的摘要说明。
	/// </summary>
	public class prSCBZfrm02 : PageBase
	{
		#region prSCBZfrm02 类的构造函数
		#endregion

		#region prSCBZfrm02 类的成员变量
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.CheckBox CheckBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox3;
		protected System.Web.UI.WebControls.CheckBox CheckBox4;
		/// <summary>
		/// Its selected index chooses the view and work table used by myDataGridBind; changing it
		/// rebinds from the first page.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		/// <summary>
		/// Must be checked for txtDate to filter by dtBZRQ, unlike the edit page where a valid date
		/// always filters.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox Checkbox5; 
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.TextBox txtSOCode;
		protected System.Web.UI.WebControls.TextBox txtCustomerPO; 
		protected System.Web.UI.WebControls.TextBox txtPartNo; 
		protected System.Web.UI.WebControls.TextBox txtJobCode;
		protected System.Web.UI.WebControls.Label lblCount;
		protected System.Web.UI.WebControls.Label lblCaption;
		#endregion

		#region prSCBZfrm02 类的私有函数
		private void InitializeComponent()
		{    
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region prSCBZfrm02 类的事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(this.Page.IsPostBack==false)
			{	
				new LanguageChange().WriteControlText(this );
				new LanguageChange().ReadControlText(this );
				// Today's date is filled in, but it filters only once Checkbox5 is checked.
				txtDate.Text= DateTime.Today.ToString("d");
				myDataGridBind(0,0);

			}
			
		}

		#region OnInit
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			// 用户权限检查
			CALDETEC_PageInit(this);
		}
		#endregion 

		#region myDataGridBind
		/// <summary>
		/// Public so other code can refresh the list; nPageIndex and nRowIndex fall back to page 0
		/// and row 0 when out of range.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sWhere, sTableName ;
			string sSql;
			DataTable dtSource;
	
			//权限控制部门条件
			sWhere = " and sGZDH in (select sGZDBH from prGZD01 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "  + Session["nLeaderID"].ToString() + " = 0 )) ";
			
			sTableName = "v_prSCBZ" ;
			// Index 0 and 1 read v_prSCBZ and v_prSCBZ01 checked against prGZD01; index 2 reads
			// v_prSCBZ02 checked against prGZD02. With no selection the defaults above stay, as
			// for index 0.
			switch(rblStatus.SelectedIndex)
			{
				//未完成
				case 0:
					sTableName = "v_prSCBZ" ;
					sWhere = " and sGZDH in (select sGZDBH from prGZD01 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "  + Session["nLeaderID"].ToString() + " = 0 )) ";
					break ;
					//未审核
				case 1:
					sTableName = "v_prSCBZ01" ;
					sWhere = " and sGZDH in (select sGZDBH from prGZD01 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "  + Session["nLeaderID"].ToString() + " = 0 )) ";
					break ;
					//已审核
				case 2:
					sTableName = "v_prSCBZ02" ;
					sWhere = " and sGZDH in (select sGZDBH from prGZD02 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "  + Session["nLeaderID"].ToString() + " = 0 )) ";
					break ;
				default:
					break ;
			}

			sSql =	"SELECT nSCBZID, dtBZRQ, nBZSL, nDXSL, sBZXX, nBZXS, nSRYID, dtXTSJ, sYHID, "
				+		"      nGZDID, nBZZT, sQARY, sQARQ, sDDBH, sGZDH, sCPBH, sCPDW, sBZLB, sPKG_1, "
				+		"      sPKG_2, sPKG_3, sPKG_4, sBZRY, sBZBZ, nDDID,  sKHDH, sCPJC, "
				+		"      sKHJC,ZWSM FROM " + sTableName + " where 1=1" + sWhere ;
	 
			if(CheckBox1.Checked == true)
				sSql = sSql + " and sDDBH like '%" + txtSOCode.Text.Replace("'", "''") + "%'";

			if(CheckBox2.Checked == true)
				sSql = sSql + " and sKHDH like '%" + txtCustomerPO.Text.Replace("'", "''") + "%' " ;

			if(CheckBox3.Checked == true)
				sSql = sSql + " and ( sCPBH like '%" + txtPartNo.Text.Replace("'", "''") + "%' or sCPJC like '%" + txtPartNo.Text.Replace("'", "''") + "%' ) ";

			if(CheckBox4.Checked == true)
				sSql = sSql + " and sGZDH like '%" + txtJobCode.Text.Replace("'", "''") + "%'" ;
			
			if(Checkbox5.Checked == true) 
			{
				try{
					DateTime.Parse(txtDate.Text);
					sSql = sSql + " and dtBZRQ = '" + txtDate.Text + "'";
				}catch{};
			}

			sSql += " order by dtBZRQ desc , sCPBH";

			dtSource = new PublicAccess().PublicSearchDataTable(sSql);

			dgd.DataSource = dtSource ;
			// If DataBind still throws for the page index, the catch binds again from page 0.
			if(dgd.PageCount > nPageIndex)
				dgd.CurrentPageIndex = nPageIndex ;
			else
				dgd.CurrentPageIndex = 0 ;
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();
			}

			// 选中光条 
			if(dgd.Items.Count >nRowIndex)
				dgd.SelectedIndex = nRowIndex ;
			else if(dgd.Items.Count >0)
				dgd.SelectedIndex = 0 ;
			//计算包装数量合计
			sSql =	"SELECT sum( nBZSL) FROM " + sTableName + " where 1=1" + sWhere ;
	 
			if(CheckBox1.Checked == true)
				sSql = sSql + " and sDDBH like '%" + txtSOCode.Text.Replace("'", "''") + "%'";

			if(CheckBox2.Checked == true)
				sSql = sSql + " and sKHDH like '%" + txtCustomerPO.Text.Replace("'", "''") + "%' " ;

			if(CheckBox3.Checked == true)
				sSql = sSql + " and ( sCPBH like '%" + txtPartNo.Text.Replace("'", "''") + "%' or sCPJC like '%" + txtPartNo.Text.Replace("'", "''") + "%' ) ";

			if(CheckBox4.Checked == true)
				sSql = sSql + " and sGZDH like '%" + txtJobCode.Text.Replace("'", "''") + "%'" ;
			
			if(Checkbox5.Checked == true) 
			{
				try{
					DateTime.Parse(txtDate.Text);
					sSql = sSql + " and dtBZRQ = '" + txtDate.Text + "'";
				}catch{};
			}
			dtSource = new PublicAccess().PublicSearchDataTable(sSql);
			this.lblCount.Text = "包装数量合计：0";
			if(dtSource.Rows.Count >0)
			{
				try
				{
					this.lblCount.Text = "包装数量合计：" + decimal.Parse(dtSource.Rows[0][0].ToString().Trim()).ToString("n0");
				}
				catch{}
			}
		}

		#region dgd_SelectedIndexChanged
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		#endregion 

		#region dgd_PageIndexChanged
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			
			myDataGridBind(e.NewPageIndex,0);

		}
		#endregion 

		#region btnSearch_Click
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);

		}
		#endregion
		#region rblStatus_SelectedIndexChanged
		/// <summary>
		/// A status change rebinds from page 0, since the row count of the new view may differ.
		/// </summary>
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}
		#endregion
		#endregion
	}
	#endregion
}
