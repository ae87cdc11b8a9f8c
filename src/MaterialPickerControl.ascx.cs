/*
 * A user control that lists materials matching a code or short-name fragment and passes the chosen
 * code back to the page that hosts it. A caller opens it through myDataGridBind with a mode
 * number, which is kept in txtResult and read by every later postback. The mode both narrows the
 * query and picks which host page type and setter receive the result. Selecting a grid row passes
 * that row's code and closing passes an empty code; both hide the control before calling the host.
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

	/// <summary>
	///		MaterialPickerControl 的摘要说明。
	/// </summary>
	public abstract class MaterialPickerControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox txtResult;

		/// <summary>The caller modes of myDataGridBind that callers name: 9 lists every material for MaterialRecordPage.</summary>
		public enum QueryAction
		{
			QureryAll = 9
		}


	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
		}
		/// <summary>
		/// Matches the key anywhere in sYLBH or sYLJC, with quotes doubled. The parentheses keep
		/// the OR together so that a mode filter added afterwards applies to both columns. Example:
		/// key AB matches XAB1 as well as AB9.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex,string sYLBH,int nResult) 
		{
			this.txtResult.Text =nResult.ToString() ;
			this.txtYLBH.Text = sYLBH.ToString() ;
			string sKey = this.txtYLBH.Text.Replace("'", "''");
			string SQLstr = 
				" SELECT nYLDAID, sYLBH, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, sWLY, sKCDW, " +
				"     sCGDW, dlDWZHL, sYLBZ, sYHID, dtXTSJ, nYLZT,sWLYMC,sSFHB FROM v_teYLDA " +	
				" where (sYLBH like '%" + sKey + "%' " + 
				" or  sYLJC like '%" + sKey + "%')" ;
			// Modes 1, 2 and 4 leave out rows whose sYLLB is RH, while every other value,
			// including unlisted ones, adds no filter. An empty or non-numeric txtResult throws
			// here.
			switch(int.Parse(this.txtResult.Text))
			{
				case 1:
					SQLstr += " and sYLLB <> 'RH' " ;
					break;
				case 2:
					SQLstr += " and sYLLB <> 'RH' " ;
					break;
				case 3:
					break;
				case 4:
					SQLstr += " and sYLLB <> 'RH' " ;
					break;
				case 5:
					break;
				case 6:
					break;
				case 7:
					break;
				case 8:
					break;
				case 9:
					break;
				case 10:
					break;
				case 11:
					break;
			}
			SQLstr += "  order by sYLBH "; 
			PublicAccess PA = new PublicAccess();
			System.Data.DataTable DT = PA.PublicSearchDataTable(SQLstr);
			dgd.DataSource = DT;

			// PageCount still holds the previous binding's count, so a stale page number can get
			// through. When that happens, the failing DataBind is retried from page 0.
			if(dgd.PageCount > nPageIndex) dgd.CurrentPageIndex = nPageIndex ;
			else dgd.CurrentPageIndex=0;
			try
			{ dgd.DataBind() ;}
			catch 
			{
				dgd.CurrentPageIndex = 0 ;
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

		private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.myDataGridBind(e.NewPageIndex,0,this.txtYLBH.Text,int.Parse(this.txtResult.Text));
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0,0,this.txtYLBH.Text,int.Parse(this.txtResult.Text));
	
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible =false ;
			string sYLBH="";
			// This uses the same mode-to-page table as dgd_SelectedIndexChanged, but always passes
			// an empty code. A mode whose page type does not match the host throws on the cast,
			// and unlisted modes only hide the control.
			switch(int.Parse(this.txtResult.Text))
			{
				case 1:
					((PurchaseOrderPage)this.Page).setsYCLBH(sYLBH);
					break;

				case 2:
					((puYLBJfrm01)this.Page).setsYCLBH(sYLBH);
					break;
				case 3:
					((ItemStockPage)this.Page).setsYCLBH(sYLBH);
					break;
				case 4:
					((BLDEntryPage)this.Page).setsYLBH(sYLBH);
					break;
				case 5:
					((WorkOrderListPage)this.Page).nUpdateTLD(sYLBH);
					break;
				case 6:
					((stWLPDfrm01)this.Page).setsYCLBH(sYLBH);
					break;
				case 7:
					((KStockAdjuest)this.Page).setsYCLBH(sYLBH);
					break;
				case 8:
					((ConsumableReceiptPage)this.Page).setsYCLBH(sYLBH);
					break;
					case 9:
					((MaterialRecordPage)this.Page).setsYLBH(sYLBH);
					break;
				case 10:
					((ProductionReturnPage)this.Page).setsYLBH(sYLBH);
					break;
				case 11:
					((prWFBLDfrm01)this.Page).setsYLBH(sYLBH);
					break;
			}
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
			
			if(this.dgd.SelectedItem==null)return;
			// Cell 0 of the selected row must hold the material code. This switch and the one in
			// btnClose_Click must list the same modes and pages.
			string sYLBH=((TableRow)this.dgd.SelectedItem).Cells[0].Text.Trim();
			this.Visible =false ;
			
			switch(int.Parse(this.txtResult.Text))
			{
				case 1:
					((PurchaseOrderPage)this.Page).setsYCLBH(sYLBH);
					break;

				case 2:
					((puYLBJfrm01)this.Page).setsYCLBH(sYLBH);
					break;
				case 3:
					((ItemStockPage)this.Page).setsYCLBH(sYLBH);
					break;
				case 4:
					((BLDEntryPage)this.Page).setsYLBH(sYLBH);
					break;
				case 5:
					((WorkOrderListPage)this.Page).nUpdateTLD(sYLBH);
					break;
				case 6:
					((stWLPDfrm01)this.Page).setsYCLBH(sYLBH);
					break;
				case 7:
					((KStockAdjuest)this.Page).setsYCLBH(sYLBH);
					break;
				case 8:
					((ConsumableReceiptPage)this.Page).setsYCLBH(sYLBH);
					break;
				case 9:
					((MaterialRecordPage)this.Page).setsYLBH(sYLBH);
					break;
				case 10:
					((ProductionReturnPage)this.Page).setsYLBH(sYLBH);
					break;
				case 11:
					((prWFBLDfrm01)this.Page).setsYLBH(sYLBH);
					break;
			}
		}

	
	}
}
