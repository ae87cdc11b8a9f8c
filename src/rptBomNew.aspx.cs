/*
 * Renders one printed page of a BOM given nBOMZDID, a 1-based nPageNo and an optional nLineNumber
 * (rows per page, 32 by default) in the request. It fills the header labels from the v_teBOMZB
 * row, binds only the requested page of v_teBOMLJ rows with running row numbers, and shows
 * "page/total" from a separate count query. Nothing is bound when nBOMZDID is absent.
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
	/// rptBom 的摘要说明。
	/// </summary>
	public class rptBomNew : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblPages;
		protected System.Web.UI.WebControls.Label lblChecker;
		protected System.Web.UI.WebControls.Label lblConfirm;
		protected System.Web.UI.WebControls.Label lblDesigner;
		protected System.Web.UI.WebControls.Label lblDesignDate;
		protected System.Web.UI.WebControls.Label lblCustomer;
		protected System.Web.UI.WebControls.Label lblPartNO;
		protected System.Web.UI.WebControls.Label lblVersion;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label lblSFHB;
		protected System.Web.UI.WebControls.Label Label13;

		/// <summary>
		/// There is no postback check, so every request runs the queries again from the request
		/// parameters.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.Params["nBOMZDID"]!=null)
			{
			int nMasterID = int.Parse(Request.Params["nBOMZDID"].ToString());
            int nPageIndex = int.Parse(Request.Params["nPageNo"].ToString());
            int PageLines = 32;     // 默认一页32行

            if(Request.Params["nLineNumber"]!=null) //每页的行数
               PageLines = int.Parse(Request.Params["nLineNumber"].ToString());

            // Counts the rows on the earlier pages: page 3 at 32 lines gives 64, so that page
            // starts numbering at 65.
            int LineIndex = (nPageIndex -1) *PageLines;
			
			string sql;

			//绑定Master
			sql = "select  nBOMZDID, sCPBH,sCPJC,dtSJRQ,sSJRY ,sBZ  ,  sSHRY , sBBH ,sKHJC,sSFHB  from v_teBOMZB where nBOMZDID = " + nMasterID.ToString();
			System.Data.DataTable myDataTable;
			myDataTable = new PublicAccess().PublicSearchDataTable(sql);
			// When no master row is found, the header labels keep their markup text.
			if (myDataTable.Rows.Count > 0)
			{
				lblChecker.Text = myDataTable.Rows[0]["sSHRY"].ToString().Trim();
				// lblChecker and lblConfirm both show sSHRY.
				lblConfirm.Text = myDataTable.Rows[0]["sSHRY"].ToString().Trim();
				lblDesigner.Text = myDataTable.Rows[0]["sSJRY"].ToString().Trim();
				lblSFHB.Text = myDataTable.Rows[0]["sSFHB"].ToString().Trim();
				// The date is parsed from its string form and shown in the current culture's short
				// date pattern ("d").
				lblDesignDate.Text = System.DateTime.Parse(myDataTable.Rows[0]["dtSJRQ"].ToString().Trim()).ToString("d");
				lblCustomer.Text = myDataTable.Rows[0]["sKHJC"].ToString().Trim();
				lblPartNO.Text = myDataTable.Rows[0]["sCPJC"].ToString().Trim() + "("+ myDataTable.Rows[0]["sCPBH"].ToString().Trim() +")";
				lblVersion.Text = "版本号: " + myDataTable.Rows[0]["sBBH"].ToString().Trim();
				lblRemark.Text = new PublicAccess().ChgEnterToBr(myDataTable.Rows[0]["sBZ"].ToString().Trim());
			}
			// Each material name is shown as name(sZJBH), and the rows are ordered by sZJBH so
			// that page slices stay stable between requests.
			sql = " select  nBOMLJID,sZJBH ," +
				"rtrim(sYLMC)+'('+rtrim(sZJBH)+')' as sYLMC  ," +
				"dlDWYH,nSHL , sKCDW ,sYLSM , " +
				"\tsYLLB ,sZZCS,sSFHB from v_teBOMLJ "+
				"   where   nBOMZDID= " + nMasterID.ToString() + "  order by  sZJBH " ;




			myDataTable = new PublicAccess().PublicSearchDataTable(sql);
			dgdDetail.DataSource = myDataTable;
			dgdDetail.PageSize = PageLines;
			// The grid is 0-based while nPageNo is 1-based; a bind that fails (for example, for a
			// page past the end) is ignored, leaving the numbering loop with whatever items the
			// grid has.
			dgdDetail.CurrentPageIndex = nPageIndex -1;
			try
			{
				dgdDetail.DataBind();
			}
			catch
			{
			}
			//为每行填写序号
			for(int i=0; i< dgdDetail.Items.Count; i++)
			{
				// Replaces the first cell with a sequence number that runs across pages: i plus 1
				// plus the number of rows before this page.
				dgdDetail.Items[i].Cells[0].Text = (i + 1 + LineIndex).ToString();
			}

			sql = " select count(nBOMLJID ) from v_teBOMLJ "
				   + "   where  nBOMZDID= " + nMasterID.ToString() ;
			myDataTable = new PublicAccess().PublicSearchDataTable(sql);
			int RecordCount = int.Parse(myDataTable.Rows[0][0].ToString());
			// Ceiling division: 70 rows at 32 lines give 2 full pages plus a remainder of 6, so 3
			// pages, and page 2 shows "2/3".
			int PageCount = RecordCount/PageLines;
			if (RecordCount % PageLines > 0)
				PageCount = PageCount +1;

			lblPages.Text = nPageIndex.ToString() + "/"  + PageCount.ToString() ;
							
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
