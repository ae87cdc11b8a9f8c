/*
 * Lists sales orders whose planned delivery date falls in a given range and that still have
 * unshipped quantity. It filters by a customer code prefix, a product code or name prefix, an
 * optional order class, and the unit held in the session. Page_Load builds a single query from the
 * request values, binds one page of the results to the grid, and shows the customer and the date
 * range in the header labels.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web2004.Statements
{
	/// <summary>
	/// 纳期未达成一览表
	/// </summary>
	public class rptDelaySO : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblCustomer;
		protected System.Web.UI.WebControls.Label lblDate;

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
			this.dgdDetail.SelectedIndexChanged += new System.EventHandler(this.dgdDetail_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Params["sDateFM"]!=null)
			{
				string sDateFM = Request.Params["sDateFM"].ToString();
				string sDateTO = Request.Params["sDateTO"].ToString();
				// sProductCode, sClass, sCustomerCode and nPageNo are read without null checks, so
				// each must be present whenever sDateFM is.
				string sProductCode = Request.Params["sProductCode"].ToString();
				string sClass = Request.Params["sClass"].ToString();
				int nPageNo = int.Parse(Request.Params["nPageNo"].ToString());
				int nLineNumber = 0;
				if(Request.Params["nLineNumber"]!=null)
		     		nLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());
				int nLen = (nPageNo-1)* nLineNumber ;
				string sCS = Request.Params["sCustomerCode"].ToString().Trim();
				// A blank customer code shows the all-customers caption. The LIKE with an empty
				// prefix then matches every customer code.
				if(sCS.Trim().Length==0)
					lblCustomer.Text="客户：所有客户";
				else
				{
					string sqlcs=" select rtrim(sKHJC)+'('+rtrim(sKHBH)+')'  from acKHDA where sKHBH='" + sCS.Replace("'", "''") +"' " ;
					DataTable dscs=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcs);
					if(dscs.Rows.Count>0)
						lblCustomer.Text="客户：" + dscs.Rows[0][0].ToString().Trim();
				}
				// A session nLeaderID of 0 makes the condition true for every row. Any other value
				// keeps only rows whose nSYDW equals it. Session["nLeaderID"] must be set, or
				// ToString throws.
				string sqlSYDW = " and ( nSYDW =" + Session["nLeaderID"].ToString()  + " or " + Session["nLeaderID"].ToString()  + " = 0 ) ";
				string sql= " select      sNBDDBH,sKHDDBH,rtrim(sCPJC)+'('+rtrim(sCPBH)+')' as Part_NO  ,nXSDDID,  dtJHRQ,nDGSL , nSHSL  " +
					" ,nDGSL-nSHSL as notshipqty,dtDDRQ, (nDGSL-nSHSL)*dlDGDJ as notshipamount ,sDDBZ,dbo.funGetGZDBHLIST(nXSDDID) as sGZDBHLIST " +
					" from v_smXSDD01  " +
				     " where dtJHRQ >='" + sDateFM.Replace("'", "''") + "'  and (nDDZT=1 or nDDZT=25 ) " + 
					" and dtJHRQ<='" + sDateTO.Replace("'", "''") + "'" + sqlSYDW + " and nDGSL > nSHSL and sKHBH like '" + sCS.Replace("'", "''") + "%' and " +
					" (sCPBH like '" + sProductCode.Replace("'", "''") + "%' or sCPJC like '" + sProductCode.Replace("'", "''") +"%') " ;
                // The comparison is exact and case-sensitive, so only "ALL" skips the order class
                // filter.
                if (!sClass.Equals("ALL"))   
					sql = sql  + " and sDDLB ='" + sClass.Replace("'", "''") +"' " ;
				sql = sql + " order by nXSDDID" ;

				DataTable dsdelayso=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
				dgdDetail.DataSource = dsdelayso;
				if(nLineNumber > 0)
					dgdDetail.PageSize = nLineNumber;
				dgdDetail.CurrentPageIndex = nPageNo - 1;
				// Binding errors are swallowed. For example, a page number past the last page
				// makes the grid reject the index, and the page then renders without rows.
				try{
				dgdDetail.DataBind();
				}
				catch
				{}

				lblDate.Text = "纳期 " + Server.HtmlEncode(sDateFM) + " 至 " + Server.HtmlEncode(sDateTO);
			}
		}

		private void dgdDetail_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}
	}
}
