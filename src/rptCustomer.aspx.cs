/*
 * Lists customers whose sKHBH starts with the sCustomerCode request parameter. The rows are read
 * from v_acKHDA through PublicAccess and bound to dgdDetail, with the encoded code and today's
 * date shown above the grid.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004 
{
	/// <summary>
	/// rptCustomer 的摘要说明。
	/// </summary>
	public class rptCustomer : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblCustomerCode;
		protected System.Web.UI.WebControls.Label lblDate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if( Request.Params["sCustomerCode"]!=null )
			{
				lblDate.Text=DateTime.Today.ToString("d");
				string sCustomerCode=Request.Params["sCustomerCode"].ToString();
				// HtmlEncode makes the code display as literal text in the label.
				lblCustomerCode.Text=HttpUtility.HtmlEncode(sCustomerCode);
				if( sCustomerCode.Trim().Length==0 ) Label2.Text="所有客户";

				// sKHMC is returned as the trimmed name and address joined by an HTML line break,
				// for display in one grid cell.
				string sqlSelect="select sKHBH,rtrim(sKHMC)+'<br>'+rtrim(sKHDZ) as sKHMC, sKHLXR  ,  sKHLXDH ,  sKHCZ, sSKBZ, sJSFSMC "
					+"     from v_acKHDA "
					+"   where sKHBH like '" + sCustomerCode.Replace("'", "''") + "%' order by sKHBH" ;
				DataTable dt = new PublicAccess().PublicSearchDataTable(sqlSelect);
				dgdDetail.DataSource = dt;
				dgdDetail.DataBind();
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}


}
