/*
 * Searches customer records by code and short name, shows the matches in a paged grid and hands
 * the chosen row's first cell back to the hosting page. myDataGridBind records a caller number in
 * txtResult and a code in CustomerCodeBox, then builds and binds a LIKE query. Paging and the OK
 * button re-run it from the values held in those boxes. Selecting a row hides the control and uses
 * the stored number to pick the page type that receives the value.
 */
namespace Web2004
{
	public abstract class CustomerArchiveControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox CustomerCodeBox;
		protected System.Web.UI.WebControls.TextBox CustomerShortNameBox;
		protected System.Web.UI.WebControls.TextBox txtResult;

		private void Page_Load(object sender, System.EventArgs e)
		{
		
		}
		public void myDataGridBind(int nPageIndex, int nRowIndex, string sKHBH, int nResult)
		{
			// The caller number is kept in a text box so that later postbacks can read it back
			// with int.Parse.
			this.txtResult.Text =nResult.ToString();
			this.CustomerCodeBox.Text = sKHBH.ToString();
			string strSQL="";
			
			strSQL=" SELECT nKHDAID, sKHBH, sKHJC, sKHMC, "+
                    " sKHLXR, sKHLXDH,  sSZGJ, sSKBZ, "+
					" nJSFS, sYJDZ, sGSWZ, sDABZ "+
					" FROM acKHDA  where sKHBH like '%"+ EscapeSqlText(this.CustomerCodeBox.Text)+"%'" +
					" and  sKHJC like '%"+ EscapeSqlText(this.CustomerShortNameBox.Text)+"%'" +
					" order by sKHBH ";	

			DataAccess.DB.PublicAccess pac=new DataAccess.DB.PublicAccess();
			System.Data.DataTable dt = pac.PublicSearchDataTable(strSQL);
			this.ResultGrid.DataSource=dt ;
			// An index past the last page falls back to the first page, so asking for index 3 with
			// 2 pages shows page 0.
			if (this.ResultGrid.PageCount>nPageIndex) this.ResultGrid.CurrentPageIndex = nPageIndex;
			else this.ResultGrid.CurrentPageIndex=0;
			try
			{
				this.ResultGrid.DataBind()	;
			}
			catch
			{
				// If binding throws, it is retried once from the first page.
				this.ResultGrid.CurrentPageIndex=0;
				this.ResultGrid.DataBind()	;
			}
		}

		private static string EscapeSqlText(string value)
		{
			if (value == null) return "";
			// Doubling quotes keeps the value inside the quoted LIKE literal, so a'b becomes a''b.
			// Null becomes empty, which makes that filter match every row.
			return value.Replace("'", "''");
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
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
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.ResultGrid_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.ResultGrid_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ResultGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex, 0, this.CustomerCodeBox.Text,int.Parse(this.txtResult.Text));
		}


		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// A new search always starts on the first page.
			myDataGridBind(0, 0, this.CustomerCodeBox.Text,int.Parse(this.txtResult.Text));
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
				this.Visible=false;
		}

		private void ResultGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.ResultGrid.SelectedItem==null) return;
			string strid= ((System.Web.UI.WebControls.TableRow)(this.ResultGrid.SelectedItem)).Cells[0].Text.Trim();
			this.Visible = false;
			// The number picks the page type to cast to. A number outside 1 to 8 only hides the
			// control.
			switch(int.Parse(this.txtResult.Text))
			{
				case 1:((smXSDDfrm01)this.Page ).setsKHBH(strid);
					break;
				case 2:(( smSHDfrm01)this.Page ).setsKHBH(strid);
					break;
				case 3:(( SalesInvoiceEditPage)this.Page ).setsKHBH(strid);
					break;
				case 4:(( ProductQuotationEditPage)this.Page ).setsKHBH(strid);
					break;
				case 5:(( ReceivablePage)this.Page ).setsKHBH(strid);
					break;
				case 6:(( ReceiptVoucherPage)this.Page ).setsKHBH(strid);
					break;
				case 7:(( CustomerBomPage)this.Page ).setsKHBH(strid);
					break;				
				case 8:(( acDCPZfrm01)this.Page ).setsKHBH(strid);
					break;				

			}		

		}
	}
}
