/*
 * Lists v_stCPKC rows for the selected ddlHCBH value and lets the user overwrite nKCSL on checked
 * rows. myDataGridBind rebuilds the query from the checkboxes and text boxes on each search and
 * page change, and again after an update. btnTZ writes each new quantity straight to stCPKC, then
 * rebinds on the same page and row.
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

namespace Web2004.st
{
	/// <summary>
	/// stCPKCfrm02 的摘要说明。
	/// </summary>
	public class stCPKCfrm02 : PageBase
	{
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls. CheckBox chkProductCode;
		protected System.Web.UI.WebControls. TextBox TextBox1;
		protected System.Web.UI.WebControls. CheckBox CheckBox1;
		protected System.Web.UI.WebControls. TextBox TextBox2;
		protected System.Web.UI.WebControls. CheckBox ckb0;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnTZ;
		protected System.Web.UI.WebControls.DropDownList ddlHCBH;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgd;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
		if (!this.Page.IsPostBack)
		{
		   //语言	 	
			  LanguageChange mlanguage = new LanguageChange();
			  mlanguage.WriteControlText(this);
			  mlanguage.ReadControlText(this);
			 
			
			string strWhere=" where ( nHCLB=3 or nHCLB=4 ) ";
			new MainProc().myBindDropDownList(ddlHCBH,"stHCDA","sHCMC","sHCBH",strWhere);
			
			// TextBox1 holds "aaaaa" only during the first bind, and it filters the rows only if
			// chkProductCode is already checked; the box is then cleared.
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
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnTZ.Click += new System.EventHandler(this.btnTZ_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{

			// Dates before 1910-01-02 show as empty, and later ones are joined from DateName parts
			// with hyphens.
			string stDBSqlCmd=" select nCPKCID, sCPBH, sCPJC, sKCDW ,sHCBH ,nKCSL , case when dtZHGXSJ<'1910-1-2' then '' else   DateName(year,dtZHGXSJ)+'-'+DateName(mm,dtZHGXSJ)+'-'+DateName(dd,dtZHGXSJ) End as dtZHGXSJ     from v_stCPKC " ;
			
			//加条件
			stDBSqlCmd=stDBSqlCmd+" where 1=1  ";

			if (this.chkProductCode.Checked==true)
			{
			  stDBSqlCmd=stDBSqlCmd+ " and sCPBH like '%"+this.TextBox1.Text.Replace("'","''")+"%'"; 
			}

			if (this.CheckBox1.Checked==true)
			{
			  stDBSqlCmd=stDBSqlCmd+ " and sCPJC like '%"+this.TextBox2.Text.Replace("'","''")+"%'";
			}

			if (this.ckb0.Checked==true)
			{
			
				stDBSqlCmd=stDBSqlCmd+ " and nKCSL < 0 ";
			}
			
		    // The ddlHCBH filter is always applied, unlike the checkbox-gated conditions above.
		    stDBSqlCmd=stDBSqlCmd+" and sHCBH ='"+this.ddlHCBH.SelectedItem.Value.Replace("'","''")+"' ";

			
			stDBSqlCmd=stDBSqlCmd+" order by sHCBH , sCPBH";

			//实例化DataAccess
			DataTable dt=new PublicAccess().PublicSearchDataTable(stDBSqlCmd);
			dgd.DataSource=dt;
			

			// The page count is the ceiling of rows over PageSize. For example, 25 rows with
			// PageSize 10 give (25+9)/10 = 3 pages, so index 3 falls back to 0; with zero rows the
			// count is 0 and index 0 is used.
			if((dt.Rows.Count+dgd.PageSize-1)/dgd.PageSize>nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;
			else
				dgd.CurrentPageIndex=0;

			dgd.DataBind();
			if (dgd.Items.Count>nRowIndex)
				dgd.SelectedIndex=nRowIndex;
			
			
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		private void btnTZ_Click(object sender, System.EventArgs e)
		{
		
			System.Web .UI .WebControls.CheckBox  cbSelect=null;
			TextBox txtQty=null;
			int nID=0;
			string strSql="";
			for(int i=0;i<dgd.Items.Count;i++)
			{
				try
				{
					cbSelect=(CheckBox)dgd.Items[i].Cells[1].FindControl ("chkSelect");
					
					if (cbSelect!=null  && cbSelect.Checked==true )
					{
						nID=int.Parse(dgd.Items[i].Cells[0].Text);

                        txtQty=(TextBox )dgd.Items[i].Cells[8].FindControl ("txtQty");
						if(txtQty!=null)
						{ 
							float a=0;
							try
							{
								// A value that does not parse stops the whole loop with an alert,
								// and rows updated before it stay updated.
								a=float.Parse(txtQty.Text); 
							}
							catch(Exception  Exc)
							{
								string stOut="<script language= javascript>alert('不是有效的数值型："+Exc.Message.ToString()+"');</script>";
								Response.Write(stOut);
								return;
							}
							// The invariant culture with "R" writes a '.' decimal point and enough
							// digits to round-trip the float, whatever the server culture.
							strSql="update stCPKC set nKCSL ="+a.ToString("R",System.Globalization.CultureInfo.InvariantCulture)+" where nCPKCID="+nID.ToString ();
							new PublicAccess().SQLExecute(strSql);
						}
							
					}
				}
				catch
				{}

			}

			// Rebinds on the current page and selection so the updated quantities show in place.
			myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);

		}
	}
}
