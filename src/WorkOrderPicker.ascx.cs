/*
 * Pop-up work-order chooser embedded in host pages. A host calls myDataGridBind with a prefix and
 * a result code; the control stores both in txtGZDH and txtResult, and later paging or OK
 * postbacks read them back from those boxes. Picking a row hides the control and hands the row's
 * first cell to the host page chosen by the result code. myDataGridBind must have run before any
 * paging, OK or selection event, since those parse txtResult.Text as an integer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DataAccess;
using DataAccess.DB;

namespace Web2004
{
	public abstract class WorkOrderPicker : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button btnOK;

		protected System.Web.UI.WebControls.TextBox txtCPBH;
		protected System.Web.UI.WebControls.TextBox txtGZDH;
		protected System.Web.UI.WebControls.TextBox txtResult;


		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region myDataGridBind
		public void myDataGridBind(int nPageIndex, int nRowIndex, string sWFGZDH, int nResult) 
		{
			txtResult.Text = nResult.ToString();
			txtGZDH.Text = sWFGZDH.ToString();
			string sqlWhere ="";
			// nLeaderID 0 makes the second term true and shows every nFGSID; any other value shows
			// only its own.
			sqlWhere = " where ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) " ;
            string sql = "SELECT top 200 nWFGZDID, sWFGZDBH, nMPSID, nDDID, sDDBH, sCPBH, nWFSCSL,       sCPDW, dtWFSCRQ, sKHJC, nWCSL, nBOMZDID, sYHID,       dtXTSJ, nFGSID, ZWSM, sCPJC, sCPDW, sWFSCDW,sGZDH FROM v_prWFGZD01   " + sqlWhere; 
            // Both filters are prefix matches: "A1" finds "A100" but not "BA1". top 200 together
            // with the order by keeps the 200 lowest nWFGZDID values.
            if (txtGZDH.Text.Trim().Length>0) 
				sql = sql + " and sWFGZDBH like '" + txtGZDH.Text.Replace("'", "''") + "%' "; 
			if (txtCPBH.Text.Trim().Length>0) 
				sql = sql + " and sCPBH like '" + txtCPBH.Text.Replace("'", "''") + "%' "; 
			sql = sql + " order by nWFGZDID ";
			
			PublicAccess pa = new PublicAccess();
			DataTable dt;
			dt = pa.PublicSearchDataTable(sql);
			
			dgd.DataSource = dt;
			if (dgd.PageCount > nPageIndex)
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

		#endregion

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
			myDataGridBind(e.NewPageIndex, 0, txtGZDH.Text, int.Parse(txtResult.Text));
		}


		private void btnOK_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0, txtGZDH.Text, int.Parse(txtResult.Text));

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
			switch (int.Parse(txtResult.Text))
			{
				case 1:
					break;
			}

		}


		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (dgd.SelectedItem == null) return;
			string sGZDBH = dgd.SelectedItem.Cells[0].Text.Trim();
			this.Visible = false;
			// Each code expects a specific host page type: 1 and 4 call setsGZDBH, 2 and 3 call
			// SetWorkOrderNo. If the host isn't that type the cast throws; a code outside 1 to 4
			// only hides the control.
			switch (int.Parse(txtResult.Text))
			{
				case 1:
					prWFSHDfrm01 P01 = (prWFSHDfrm01)this.Page;
					P01.setsGZDBH(sGZDBH);
					break;
				case 2:
					ReturnNotePage P02 = (ReturnNotePage)this.Page;
					P02.SetWorkOrderNo(sGZDBH);
					break;
				case 3:
					ProductionReturnPage P03 = (ProductionReturnPage)this.Page;
					P03.SetWorkOrderNo(sGZDBH);
					break;
				case 4:
					prWFBLDfrm01 P04 = (prWFBLDfrm01)this.Page;
					P04.setsGZDBH(sGZDBH);
					break;
			}

		}
	}
}
