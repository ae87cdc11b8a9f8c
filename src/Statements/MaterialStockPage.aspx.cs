/*
 * Shows a stock report as a paged DataGrid, with a row count and totals of amount and quantity.
 * myDataGridBind builds two SQL strings side by side over v_stYCLKC, a row query in txtSql and a
 * totals query in txtSqlCount. Both get the same checkbox-driven filters, so the totals cover
 * every filtered row rather than only the visible page. Page_Load fills the two dropdowns and
 * binds page 0 on the first request. The search button and page changes rebind by calling
 * myDataGridBind again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;
using System.Data.SqlClient;

namespace Web2004.Statements
{
	public class MaterialStockPage : PageBase
	{
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.CheckBox chkProductCode;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		
		protected System.Web.UI.WebControls.Label Label8;
	
	
		
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.CheckBox NegativeStockCheckBox;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;

		protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox Textbox3;
		
	 
		
		
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label lblRecordCount;
		
		
		protected System.Web.UI.WebControls.CheckBox Checkbox3;
		
		protected System.Web.UI.WebControls.TextBox txtSql;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.DropDownList ddlWLY;
        protected System.Web.UI.WebControls.CheckBox ckbHCBH;
        protected System.Web.UI.WebControls.DropDownList ddlHCBH;
        protected System.Web.UI.WebControls.TextBox txtSqlCount;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				
				
				// The first bind runs while TextBox1 holds "aaaaa", so if chkProductCode is
				// checked at that moment, the first result is filtered by that text. The box is
				// emptied only after the bind.
				TextBox1.Text="aaaaa";
              
				new MainProc().myBindDropDownList(ddlWLY,"stWLY","sWLYMC","sWLYBH","");
                new MainProc().myBindDropDownList(ddlHCBH, "stHCDA", "sHCMC", "sHCBH", ""); 
                
				myDataGridBind(0,0);
				TextBox1.Text="";

        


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

			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.Load += new System.EventHandler(this.Page_Load);
			

		}
		#endregion

		/// <summary>
		/// Doubles single quotes so text stays inside its quoted SQL literal, and turns null into
		/// the empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}

		private void  myDataGridBind(int nPageIndex, int nRowIndex)
		{
			
			// Dates before 1910-01-02 show as empty. Other dates are joined from DateName parts,
			// which gives the month as a name, for example 2020-03-05 becomes "2020-March-5".
			// dlIQC sums nslsl in styclsl over rows with the same material code and stock
			// location, and is 0 when there are none.
			txtSql.Text=" select nYCLKCID StockID,sYCLBH ProductCode,sYLJC ProductionName,sKCDW StoreUnit,sHCBH StockCode,"+
				"dlKCSL StockQty,'HKD' StockCurrency,sYLLB ProductType,"+"  case when dtZHGXSJ<'1910-1-2' then '' else "+
				"   DateName(year,dtZHGXSJ)+'-'+DateName(mm,dtZHGXSJ)+'-'+DateName(dd,dtZHGXSJ) End as LastUpdate "+
				",  dlKCDJ StockPrice, dlKCJE Amount ,sYLLB ProductTypeName,sWLYMC,sWLYBH ,sSFHB , isnull((select sum(nslsl) from styclsl where styclsl.syclbh=v_stYCLKC.syclbh and styclsl.shcbh = v_stYCLKC.shcbh ),0) as dlIQC "+
				"  from v_stYCLKC ";
			
			txtSqlCount.Text=" select isnull(sum(dlKCJE),0) as SumAmount , isnull(sum(dlKCSL),0) as sumQty "+
				

				"  from v_stYCLKC";


            
			
			
            // "where 1=1" lets every optional filter below start with " and ", whichever of them
            // are checked.
            txtSql.Text += " where 1=1  "; 
            txtSqlCount.Text += " where 1=1 "; 

			if (chkProductCode.Checked) 
				{ txtSql.Text += " and sYCLBH like '%" + SqlText(TextBox1.Text) + "%'";
			    txtSqlCount.Text += " and sYCLBH like '%" + SqlText(TextBox1.Text) + "%'";}
			

			if (CheckBox1.Checked) 
				{ txtSql.Text += " and sYLJC like '%"+ SqlText(TextBox2.Text) + "%'";
				txtSqlCount.Text += " and sYLJC like '%"+ SqlText(TextBox2.Text) + "%'";}

			
			if (Checkbox3.Checked) 
			{ txtSql.Text += " and sWLYBH ='"+ SqlText(ddlWLY.SelectedItem.Value)+"'";
				txtSqlCount.Text += " and sWLYBH ='"+ SqlText(ddlWLY.SelectedItem.Value)+"'" ;
			}




			// Keeps only rows whose stock quantity is below zero.
			if (NegativeStockCheckBox.Checked) 
			{ txtSql.Text += " and dlKCSL < 0 ";
				txtSqlCount.Text += " and dlKCSL < 0 " ;}

            if (ckbHCBH.Checked)
            {
                txtSql.Text += " and sHCBH ='" + SqlText(ddlHCBH.SelectedItem.Value) + "' ";
                txtSqlCount.Text += " and sHCBH ='" + SqlText(ddlHCBH.SelectedItem.Value) + "' ";
            }

			string sss=txtSql.Text;	    
			PublicAccess pa = new PublicAccess();
			DataTable dt =pa.PublicSearchDataTable(sss); 
			
			// Counts every filtered row, not just those on the current page, and adds a counting
			// suffix.
			lblRecordCount.Text=dt.Rows.Count.ToString()+"条";

			

			this.dgd.DataSource=dt;
		

			// Page count by ceiling division. For example, 45 rows with PageSize 20 gives
			// (45+19)/20 = 3 pages, so index 2 is kept and index 3 resets to 0. Zero rows gives 0
			// pages, so the index is always 0.
			if ((dt.Rows.Count+this.dgd.PageSize-1)/this.dgd.PageSize > nPageIndex)
				this.dgd.CurrentPageIndex = nPageIndex;
			else
				this.dgd.CurrentPageIndex = 0;

			this.dgd.DataBind();		    



			// If the page has too few rows, the previous SelectedIndex is kept.
			if (this.dgd.Items.Count > nRowIndex)
				this.dgd.SelectedIndex = nRowIndex;

           

            // isnull makes both sums 0 rather than NULL, so the parse below gets a number when a
            // row comes back.
            DataTable dtTQC = pa.PublicSearchDataTable(txtSqlCount.Text);
            if (dtTQC.Rows.Count > 0)
            {
                // Parses and formats with the current culture, giving three decimals with group
                // separators, for example 1234.5 becomes 1,234.500 under an English culture.
                Textbox3.Text = decimal.Parse(dtTQC.Rows[0][0].ToString()).ToString("n3");
                TextBox4.Text = decimal.Parse(dtTQC.Rows[0][1].ToString()).ToString("n3");
            }
            else
            {
                Textbox3.Text = "0";
                TextBox4.Text = "0";
            }
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

        private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex, 0);
        }

	}
}
