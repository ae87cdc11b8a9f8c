/*
 * Lists vendors from v_acGYSDA whose code starts with the sVendorCode request value, in code
 * order, and shows today's date and the encoded code above the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DataAccess.DB;                //Database Access

namespace Web2004
{
	public class rptVendor : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblVendorCode;
		protected System.Web.UI.WebControls.Label lblDate;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if( Request.Params["sVendorCode"] != null )
			{
				this.lblDate.Text = System.DateTime.Today.ToString("d");
				string sVendorCode = Request.Params["sVendorCode"].ToString();
				this.lblVendorCode.Text = HttpUtility.HtmlEncode(sVendorCode);
				// An empty code makes the LIKE pattern just '%', which matches every vendor. A
				// code of only spaces also changes the heading, but the query still filters by
				// those spaces.
				if( sVendorCode.Trim().Length == 0  )
					Label2.Text = "所有供应商";

				// Name and address are trimmed and joined with a <br> in SQL into the one sGYSMC
				// column. Single quotes in the code are doubled, but % or _ in it still act as
				// LIKE wildcards.
				string sql = "select sGYSBH,rtrim(sGYSMC)+'<br>'+rtrim(sGYSDZ) as sGYSMC, sGYSLXR, sGYSLXDH, sGYSCZ , sSKBZ, sJSFSMC  "
					+ " from v_acGYSDA   where sGYSBH like '"+sVendorCode.Replace("'", "''")+"%' order by sGYSBH";
				PublicAccess objPublicAccess = new PublicAccess();
				DataTable dtMain = objPublicAccess.PublicSearchDataTable(sql);
			
				dgdDetail.DataSource = dtMain;
				// This bind has no try block, so a binding exception propagates out of Page_Load.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
