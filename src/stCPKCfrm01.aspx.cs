/*
 * Lists v_stCPKC rows for the ddlHCBH value together with the latest smkhbj price data per
 * product, and shows the row count and the nKCSL total for the same filter. myDataGridBind writes
 * the list query into txtSql and the total query into txtSqlCount, adding the same conditions to
 * both, then runs both. Search and paging only call it with a new page index.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess.DB;
using DataAccess.Stru ;
using DataAccess;

namespace Web2004
{
	/// <summary>
	/// stCPKCfrm01 的摘要说明。
	/// </summary>
	public class stCPKCfrm01 : PageBase
	{
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.CheckBox chkProductCode;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.CheckBox ckb0;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.Label lblRecordCount;
		protected System.Web.UI.WebControls.TextBox txtSql;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList ddlHCBH;
		protected System.Web.UI.WebControls.TextBox txtSqlCount;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
		if (!this.Page.IsPostBack)
		{
		   //语言	 	
			  LanguageChange mlanguage = new LanguageChange();
			  mlanguage.WriteControlText(this);
			  mlanguage.ReadControlText(this);
			 
			
			string strWhere=" where ( nHCLB=3 or nHCLB=4)";
			new MainProc().myBindDropDownList(ddlHCBH,"stHCDA","sHCMC","sHCBH",strWhere);
			// With chkProductCode checked and "aaaaa" in TextBox1, the first bind filters sCPBH by
			// that text. The box is then cleared, and an empty TextBox1 later gives LIKE '%%',
			// which matches any non-null sCPBH.
			chkProductCode.Checked=true;			
			this.TextBox1.Text="aaaaa";
			myDataGridBind(0,0);
			TextBox1.Text="";
		}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			// Each subquery takes the smkhbj row with the highest nCPBJID for the same sCPBH. With
			// no such row, dlBJDJ is 0, dtBJRQ is empty and sSKBZ is a fixed text.
			txtSql.Text=" select nCPKCID StockID,sCPBH ProductCode,sCPJC ProductionName,sCPDW StoreUnit,sHCBH StockCode,nKCSL StockQty,'HKD' StockCurrency,sCPLB ProductType, case when dtZHGXSJ<'1910-1-2' then '' else   DateName(year,dtZHGXSJ)+'-'+DateName(mm,dtZHGXSJ)+'-'+DateName(dd,dtZHGXSJ) End as LastUpdate  ,dlBJDJ=isnull(( select dlBJDJ from smkhbj where nCPBJID=(select max(nCPBJID) from smkhbj  where smkhbj.sCPBH =v_stCPKC.sCPBH  ) ),0) ,sSKBZ=isnull(( select sSKBZ from v_smkhbj where nCPBJID=(select max(nCPBJID) from smkhbj  where smkhbj.sCPBH =v_stCPKC.sCPBH  ) ),'未报价')  ,dtBJRQ=isnull(( select dtBJRQ from smkhbj where nCPBJID=(select max(nCPBJID) from smkhbj  where smkhbj.sCPBH =v_stCPKC.sCPBH  ) ),'')  from v_stCPKC ";
			
			txtSql.Text+=" where 1=1  " ;
            
			txtSqlCount.Text=" select isnull(sum(nKCSL),0) as sumQty   from v_stCPKC ";
            txtSqlCount.Text+=" where 1=1 ";

			// Every condition is appended to both strings, so the total in TextBox4 covers exactly
			// the rows listed in the grid across all pages.
			this.txtSql.Text+=" and sHCBH = '"+this.ddlHCBH.SelectedItem.Value.Replace("'","''")+"'";
			this.txtSqlCount.Text+=" and sHCBH = '"+this.ddlHCBH.SelectedItem.Value.Replace("'","''")+"'";

			if (this.chkProductCode.Checked==true)
			  
			{
			  this.txtSql.Text=this.txtSql.Text+ " and sCPBH like '%"+this.TextBox1.Text.Replace("'","''")+"%'";
			  this.txtSqlCount.Text=this.txtSqlCount.Text+ " and sCPBH like '%"+this.TextBox1.Text.Replace("'","''")+"%'"; 
			}
			if (this.CheckBox1.Checked==true)
			{
				this.txtSql.Text=this.txtSql.Text+ " and sCPJC like '%"+this.TextBox2.Text.Replace("'","''")+"%'";
				this.txtSqlCount.Text=this.txtSqlCount.Text+ " and sCPJC like '%"+this.TextBox2.Text.Replace("'","''")+"%'"; 
			}
			
			if (this.ckb0.Checked==true)
			{
				
				this.txtSql.Text=this.txtSql.Text+ " and nKCSL < 0 ";
			   this.txtSqlCount.Text=this.txtSqlCount.Text+ " and nKCSL < 0 "; 
			}

			string stDBSqlCmd=this.txtSql.Text;

			//实例化DataAccess
			DataTable dt=new PublicAccess().PublicSearchDataTable(stDBSqlCmd);
			// The count covers all matching rows, not only the page shown.
			this.lblRecordCount.Text=dt.Rows.Count.ToString()+"条";
			dgd.DataSource=dt;
			

			// The page count is the ceiling of rows over PageSize: 25 rows at PageSize 10 give 3
			// pages, so a requested index of 3 or more resets to 0.
			if((dt.Rows.Count+dgd.PageSize-1)/dgd.PageSize>nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;
			else
				dgd.CurrentPageIndex=0;

			dgd.DataBind();
			if (dgd.Items.Count>nRowIndex)
				dgd.SelectedIndex=nRowIndex;
			

			// SUM wrapped in isnull returns one row with 0 when nothing matches. The value is
			// reparsed as decimal and shown with three decimals and group separators, e.g. 1234.5
			// becomes 1,234.500 under an en-US culture.
			DataTable dt1=new PublicAccess().PublicSearchDataTable(this.txtSqlCount.Text);
			if (dt1.Rows.Count >0 )
			TextBox4.Text =decimal.Parse(dt1.Rows[0][0].ToString()).ToString("n3");
			else
				TextBox4.Text="0";
			
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
		   myDataGridBind(0,0);
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
		
			myDataGridBind(e.NewPageIndex,0);

		}
	}
}
