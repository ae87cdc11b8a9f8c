/*
 * Shows up to 200 sales orders visible to the session's unit, filtered by order-number and
 * customer-order prefixes, and hands the chosen order back to its host page. The host opens it
 * through myDataGridBind, whose nResult is kept in txtResult so later postbacks can reuse it.
 * Selecting a row or closing hides the control and, only when nResult is 1, calls setsDDBH on the
 * host WorkOrderHostForm.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public abstract class SalesOrderSelector : System.Web.UI.UserControl
	{

		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox ProductCodeBox;
		protected System.Web.UI.WebControls.TextBox WorkOrderNoBox;
		protected System.Web.UI.WebControls.TextBox txtResult;

		private static string SqlText(string sValue)
		{
			return sValue.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Stores nResult and sDDBH in text boxes so that paging and OK can pass them back in;
		/// sDDBH must not be null.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex, string sDDBH, int nResult)
		{
			txtResult.Text = nResult.ToString();
			WorkOrderNoBox.Text = sDDBH.ToString();

			string strSQL,strWhere;
			// With Session["nLeaderID"] 5 the clause reads "nSYDW =5 or 5 = 0"; with 0 the second
			// term is true and rows from every unit are shown.
			strWhere = " where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "
				+ Session["nLeaderID"].ToString() + " = 0 ) ";

			strSQL = "SELECT top 200 nXSDDID,  sNBDDBH , sKHDDBH , dtDDRQ , sDDLB, nDDHH, sCPBH , sCPJC , nDGSL ,nSHSL, dtJHRQ ,sKHJC " ;
            strSQL +=   "  from v_smxsdd01    " + strWhere  ;
			if (WorkOrderNoBox.Text.Trim().Length >0)
				strSQL = strSQL + " and sNBDDBH like '" + SqlText(WorkOrderNoBox.Text) + "%' ";	
			// ProductCodeBox is matched by prefix against sKHDDBH.
			if (ProductCodeBox.Text.Trim().Length >0)
				strSQL = strSQL + " and sKHDDBH like '" + SqlText(ProductCodeBox.Text)  + "%' ";	

			strSQL +=" order by nXSDDID ";
			PublicAccess pu = new PublicAccess();
			DataTable logTable = pu.PublicSearchDataTable(strSQL);
			dgd.DataSource = logTable;
			// A requested page past the end falls back to page 0, and a failed bind is retried
			// from page 0.
			if (dgd.PageCount > nPageIndex )
				dgd.CurrentPageIndex = nPageIndex;
			else			
				dgd.CurrentPageIndex = 0;
			try
			{
				dgd.DataBind();

			}
			catch
			{
				dgd.CurrentPageIndex = 0;

				dgd.DataBind();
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
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0, WorkOrderNoBox.Text ,System.Int32.Parse(txtResult.Text) );

		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0, WorkOrderNoBox.Text ,System.Int32.Parse(txtResult.Text));	
		}

		/// <summary>
		/// Closing without a choice sends "0" and an empty string to the host.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
			string str = "0";
			int nResult = System.Int32.Parse(txtResult.Text);
			if(nResult == 1)
			{
				WorkOrderHostForm myPage2 = (WorkOrderHostForm)this.Page;
				myPage2.setsDDBH(str,"");
			}
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(dgd.SelectedItem == null ) return;
			// Passes cells 0 and 9 of the selected row; when nResult is 1 the host must be a
			// WorkOrderHostForm or the cast throws.
			string str = dgd.SelectedItem.Cells[0].Text.Trim();
			this.Visible = false;
			int nResult = System.Int32.Parse(txtResult.Text);
			if(nResult == 1)
			{
				WorkOrderHostForm myPage2 = (WorkOrderHostForm)this.Page;
				myPage2.setsDDBH(str,dgd.SelectedItem.Cells[9].Text.Trim() );
			}
		}
	}
}
