/*
 * Page for running free-form SQL from txtCode. Button1 treats the text as a query and binds the
 * result to the dgd grid. btnExec executes it with no result shown, and the other two buttons
 * redirect.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// FrmSQL 的摘要说明。
	/// </summary>
	public class FrmSQL : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button btnConn;
		protected System.Web.UI.WebControls.Button btnClipBoard;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Button btnMenu;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button btnExec;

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
			this.btnClipBoard.Click += new System.EventHandler(this.btnClipBoard_Click);
			this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
			this.btnExec.Click += new System.EventHandler(this.btnExec_Click);
			this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if ( !this.Page.IsPostBack )
			{
			}
		}

		private void btnClipBoard_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Manage.aspx");
		}

		private void btnExec_Click(object sender, System.EventArgs e)
		{
			string sql=txtCode.Text;
			// The statement runs without feedback, so its effect is only visible through a later
			// query.
			new PublicAccess().SQLExecute(sql);
		}
		private void txtCode_TextChanged(object sender, System.EventArgs e)
		{
			
		}
		private void btnMenu_Click(object sender, System.EventArgs e)
		{	
			Response.Redirect("wFmMenuInfo.aspx");
		}

		/// <summary>
		/// Runs the query and binds the result to the grid.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{
			string available;
			available=txtCode.Text;
			DataTable dtTemp=new PublicAccess().PublicSearchDataTable(available);
			dgd.DataSource=dtTemp;
			// If the first bind throws, the page and selected index reset to 0 and the bind is
			// retried once. A page index beyond the new row count is one such case. A second
			// failure is not caught.
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex=0;
				dgd.SelectedIndex=0;
				dgd.DataBind();
			}
		}
	}
}
