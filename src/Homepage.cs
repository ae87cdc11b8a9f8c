/*
 * Lists the menu functions the signed-in user may use in a paged grid and sends the user to the
 * page of a selected function. Page_Load sets the heading from the session and binds the first
 * page only on the first request. Paging rebinds at the new page, and selecting a row redirects.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Web2004
{
	public class Homepage : PageBase
	{
		protected System.Web.UI.WebControls.Label lblFunction;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid Datagrid1;
		protected System.Web.UI.WebControls.DataGrid dgdFunction;
		protected System.Web.UI.WebControls.Label lblUserHomePage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Session["sUserName"]!=null)
				lblUserHomePage.Text=Session["sUserName"].ToString()+"的工作主页";
			if(!this.Page.IsPostBack)
				myDataGridBind(0,0);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}

		private void InitializeComponent()
		{
			this.dgdFunction.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdFunction_PageIndexChanged);
			this.dgdFunction.SelectedIndexChanged += new System.EventHandler(this.dgdFunction_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			// Needs nUserID in the session. A missing or non-numeric value throws here.
			int nUserID=int.Parse(Session["nUserID"].ToString());
			string sql=" SELECT distinct SystemOperateID,  OperatePage,          MenuID, MenuName,  ParentMenuName ,MenuOrder       FROM dbo.v_MenuInfo where UserID =" + nUserID.ToString() + " order by ParentMenuName,MenuOrder,MenuID";
			DataAccess.DB.PublicAccess myPA = new DataAccess.DB.PublicAccess();
			DataTable dt = myPA.PublicSearchDataTable(sql);
			dgdFunction.DataSource=dt;
			if(dgdFunction.PageCount > nPageIndex)
				dgdFunction.CurrentPageIndex=nPageIndex;
			else
				dgdFunction.CurrentPageIndex=0;
			// If binding fails at the requested page, the grid binds again from page 0.
			try
			{
				dgdFunction.DataBind();
			}
			catch
			{
				dgdFunction.CurrentPageIndex=0;
				dgdFunction.DataBind();
			}
			// The requested row is selected only if it exists on the shown page.
			if(dgdFunction.Items.Count > nRowIndex)
				dgdFunction.SelectedIndex=nRowIndex;
		}

		private void dgdFunction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The third cell of the selected row gives a page path, which is added to the RootPath
			// setting to build the redirect address.
			string sPage=dgdFunction.SelectedItem.Cells[2].Text;
			string sRootPath=System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			Response.Redirect(sRootPath+sPage);
		}

		private void dgdFunction_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}
	}
}
