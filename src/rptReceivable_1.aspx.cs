/*
 * Shows a receivable balance report by running sp_acReceivableBalance_1 with the end date from the
 * request and binding its result to the grid, then passes the page to ExportExcel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;                //Database Access


namespace Web2004
{
	public class rptReceivable_1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label6;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
	 		
			if( Request.Params["sEndDate"] != null )
			{
				string sEndDate	 = Request.Params["sEndDate"].ToString();
				lblDate.Text = HttpUtility.HtmlEncode(sEndDate);       

				// Single quotes in the date are doubled so it stays a single SQL string argument.
				string sql=" exec sp_acReceivableBalance_1 '"+sEndDate.Replace("'", "''")+"' ";
				PublicAccess objPublicAccess = new PublicAccess();
				DataTable dtMain = objPublicAccess.PublicSearchDataTable(sql);			
				dgdDetail.DataSource = dtMain;
				// A binding exception is swallowed so the page still renders and is exported.
				try
				{
					dgdDetail.DataBind();
				}
				catch{}

				lblDate.Text = HttpUtility.HtmlEncode(sEndDate);
			}
			// Runs even when sEndDate is absent; in that case no query runs and the grid is never
			// bound.
			ExportExcel.OutPutExcel(Response, this,0);  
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
			this.dgdDetail.SelectedIndexChanged += new System.EventHandler(this.dgdDetail_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgdDetail_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}
	}
}
