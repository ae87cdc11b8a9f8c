/*
 * Shows a search panel over v_prGZD01 and passes the first-column value of the picked row back to
 * the hosting page. myDataGridBind stores the caller code in txtResult and the sGZDH filter in
 * txtGZDH. Paging, the OK button, row selection and closing all read these two text boxes again on
 * each postback. Selecting a row or closing hides the control and casts Page to the page type
 * chosen by that code, so the code must match the real host or the cast throws.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess.Stru;
	using DataAccess.DB;

	public abstract class OrderPickerControl : System.Web.UI.UserControl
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
			// 在此处放置用于页初始化的用户代码
		}

		/// <summary>
		/// Builds the query, runs it and binds the grid. The query returns at most 200 rows ordered
		/// by nGZDID. Session nLeaderID must be present, or ToString throws before any query runs.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex, string sGZDH, int nResult)
		{
			this.txtResult.Text = nResult.ToString();
			this.txtGZDH.Text=sGZDH.ToString();
			string sSQL;	//SQL语句
			DataTable pdt;
            sSQL = "SELECT top 200 nGZDID, sGZDBH, nMPSID, nDDID, nDDLB, sDDBH, sKHDH, sCPBH, nSCSL,       sDW, dtSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ, nGZDZT, nBOMZDID, sYHID,       dtXTSJ, nSYDW, ZWSM, sCPJC, sCPDW, sSCDWMC FROM v_prGZD01   ";
			string sWhere;
			// With nLeaderID 5 this reads 'nSYDW = 5 or 5 = 0', so only rows with nSYDW 5 pass.
			// With 0 the second test is true and every row passes.
			sWhere=" where ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";
			sSQL=sSQL + sWhere;
			//根据工作令号查询
			if (this.txtGZDH.Text.Trim().Length>0)
				sSQL=sSQL + " and sGZDBH like '" + this.txtGZDH.Text.Replace("'","''") + "%' ";
			// Both text filters are prefix matches. Doubling single quotes keeps a typed quote
			// inside the SQL literal, and blank or all-space input adds no condition.
			if (this.txtCPBH.Text.Trim().Length>0)
				sSQL=sSQL+" and sCPBH like '"+this.txtCPBH.Text.Replace("'","''")+"%' ";
			
			sSQL=sSQL+" order by nGZDID ";

			DataAccess.DB.PublicAccess pPublicDB =new DataAccess.DB.PublicAccess();
			
			//以表的形式返回结果
			pdt= pPublicDB.PublicSearchDataTable(sSQL);

			//数据绑定
			this.dgd.DataSource=pdt;
			// With 3 pages, an index of 3 or more falls back to page 0. If DataBind still rejects
			// the index, the catch binds page 0.
			if(this.dgd.PageCount>nPageIndex)
			{
				this.dgd.CurrentPageIndex=nPageIndex;
			}
			else
				this.dgd.CurrentPageIndex=0;
			try
			{
				this.dgd.DataBind();
			}
			catch
			{
				this.dgd.CurrentPageIndex=0;
				this.dgd.DataBind();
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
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
			// A page change reruns the whole query with the current filter boxes and the stored
			// caller code. txtResult must hold an integer, or int.Parse throws.
			this.myDataGridBind(e.NewPageIndex,0, this.txtGZDH.Text, int.Parse( this.txtResult.Text));
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0,0, this.txtGZDH.Text, int.Parse(txtResult.Text ));
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible=false;
			// Code 1 calls setddlVisible(true) on the ProductionRecordForm host. Code 2 and every
			// other value only hide this panel.
			switch (int.Parse(txtResult.Text ))
			{ 
				case 1:
					((ProductionRecordForm) this.Page).setddlVisible(true);
					break;
				case 2:
					break;
			}
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.dgd.SelectedItem ==null)
				return;
			
			string sGZDH;
			// The returned value always comes from the first cell, so the grid's first column must
			// carry it.
			sGZDH=this.dgd.SelectedItem.Cells[0].Text.Trim();
			
			this.Visible=false;

			// Each of the codes 1 to 4 maps to one host page type and its setter. Any other code
			// hides the panel without passing the value on.
			switch (int.Parse(txtResult.Text ))
			{ 
				
				case 1:
					((ProductionRecordForm) this.Page).setsGZDBH(sGZDH);
					break;
				case 2:
					((prSCBZfrm01) this.Page).setsGZDBH(sGZDH);
					break;
				case 3:
					((BLDEntryPage) this.Page).SetOrderCode(sGZDH);
					break;
				case 4:
					((WorkOrderHostForm) this.Page).setsGZDBH(sGZDH);
					break;
			}
		}
	}
}
