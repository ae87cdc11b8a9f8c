/*
 * Search pop-up that lists rows whose sCPBH or sCPJC contains the typed text, then hands the
 * chosen one back to its host page. The host calls myDataGridBind with a mode number. The mode and
 * filter are kept in txtResult and txtCPBH, so later paging and OK clicks rebind with the same
 * values. Picking a row hides the control and passes the row's first cell to a setter on the host
 * page.
 */
namespace Web2004
{
	using System;

	/// <summary>
	///		ProductSearchControl 的摘要说明。
	/// </summary>
	public abstract class ProductSearchControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox txtCPBH;
		protected System.Web.UI.WebControls.TextBox txtResult;

		private void Page_Load(object sender, EventArgs e)
		{

		} 

		public void myDataGridBind(int nPageIndex,int nRowIndex,string sCPBH ,int nResult)
		{
			txtResult.Text=nResult.ToString();
			txtCPBH.Text=sCPBH.ToString();

			string sView="teCPDA";
			// Modes 1, 3 and 4 query teCPDA and mode 2 queries v_CP_YL; any other mode keeps the
			// teCPDA default.
			switch(int.Parse(txtResult.Text))
			{
				case 1: sView="teCPDA";break;    //销售订单、、组合单
				case 2: sView="v_CP_YL";break;    //BOM
                case 3: sView = "teCPDA"; break;    // 成本组成估算
                case 4: sView = "teCPDA"; break;    //工艺卡组成估算
			}

			// Quotes are doubled so the text stays one SQL literal (A'B becomes A''B); an empty
			// filter gives '%%' and lists every row with either column set.
			string sFilter=txtCPBH.Text.Replace("'","''");
			string ssql="select  nCPDAID, sCPBH, sCPJC, sCPMC, sCPGG, sCPLB, sKCDW, sCPDW,sSFHB " +
						 			  "     FROM "+sView +
						 			  "  where ( sCPBH like '%"+sFilter +"%' or  sCPJC like '%"+sFilter +"%') ";
                       ssql += " order by sCPBH ";
					   
			System.Data.DataTable myDataTable=new DataAccess.DB.PublicAccess().PublicSearchDataTable(ssql);
			ResultGrid.DataSource=myDataTable;
			if(ResultGrid.PageCount > nPageIndex )
				ResultGrid.CurrentPageIndex=nPageIndex;
			else 
				ResultGrid.CurrentPageIndex=0;
			// DataBind throws when the page index exceeds the new page count, as after a narrower
			// filter; the retry from page 0 then shows the first page.
			try
			{    
				ResultGrid.DataBind();  
			}
			catch
			{
				ResultGrid.CurrentPageIndex=0;
				ResultGrid.DataBind();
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
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.ResultGrid_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.ResultGrid_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ResultGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
						myDataGridBind(e.NewPageIndex,0,txtCPBH.Text,int.Parse(txtResult.Text));
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0,txtCPBH.Text,int.Parse(txtResult.Text));
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible=false;
		}
		private void ResultGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ResultGrid.SelectedItem==null) return;
			string Str_value=ResultGrid.SelectedItem.Cells[0].Text.Trim();
			this.Visible=false;
			// Each mode expects a particular host page type, and any other page makes the cast
			// throw; a mode without a case only hides the control.
			switch(int.Parse(txtResult.Text))
			{
				case 1:
					((smXSDDfrm01)this.Page).setsCPBH(Str_value);
					break;
				case 2: 
					((BomFormTwo)this.Page).setsCPBH(Str_value);
					break;
				case 3: 
					((ProductQuotationEditPage)this.Page).setsCPBH(Str_value);
					break;
				case 4: 
					((JobOrderPage)this.Page).setsCPBH(Str_value);
					break;
				case 5: 
					((CustomerBomPage)this.Page).setsCPBH(Str_value);
					break;
                case 6: ((KStockAdjuest)this.Page).setsYCLBH(Str_value);
                    break;
                case 7: ((StockCountPage)this.Page).setsCPBH(Str_value);
                    break;
                case 8: ((WorkOrderHostForm)this.Page).setsCPBH(Str_value);
                    break;
			}
		}

	}
}
