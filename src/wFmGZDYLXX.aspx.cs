/*
 * Shows a read-only grid filled by sp_prGLD_YLXX for the ID given as the nID query parameter,
 * which is kept in txtnID. The grid is bound on the first load and rebound on each page change.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using DataAccess.DB;

	/// <summary>
	///		wFmGZDYLXX 的摘要说明。
	/// </summary>
	public class wFmGZDYLXX : PageBase
	{
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.TextBox txtnID;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Params["nID"]!=null)
				txtnID.Text=Request.Params["nID"].ToString();
			else
				return;
			lblDetailCaption.Text="材料状况";
			if(!this.Page.IsPostBack)
			{
				LanguageChange LC=new LanguageChange();
				LC.WriteControlText(this);
				LC.ReadControlText(this);
				myDataGridBind(0,0);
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
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sql;
			DataTable dt;
			int nID=0;
			try{ nID=Int32.Parse(txtnID.Text); }
			catch{ nID=0; }
			 // A non-numeric nID is run as 0, giving "exec sp_prGLD_YLXX 0  ".
			 sql="exec sp_prGLD_YLXX "+nID.ToString()+"  ";
			dt=(new DataAccess.DB.PublicAccess()).PublicSearchDataTable(sql);
			dgd.DataSource=dt;
			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex =0;
			// If binding throws at the chosen page, it retries once from page 0.
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex =0;
				dgd.DataBind();
			}
			// A row past the item count falls back to the first row; an empty grid is left
			// unselected.
			if(dgd.Items.Count>nRowIndex)
			{
				dgd.SelectedIndex=nRowIndex;
			}
			else if(dgd.Items.Count>0)
			{
				dgd.SelectedIndex=0;
			}
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Each page change reruns the procedure and selects the first row of the new page.
			myDataGridBind(e.NewPageIndex,0);
		}


	}
}
