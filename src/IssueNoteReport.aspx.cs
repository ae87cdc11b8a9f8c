/*
 * Builds a printable view of one note, picked by the sBLDBH request parameter, from the view
 * v_prBLD01. A first query fills the header labels. A second query fills a paged grid of material
 * lines, where the page comes from nPageNo and the page size from nLineNumber. A third query
 * returns the line count and a remark, which drive the remark label and the "page x/y" label.
 * Nothing is shown when the parameter is absent or no row matches.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// 备料单报表的摘要说明。
	/// </summary>
	public class IssueNoteReport : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label25;
		protected System.Web.UI.WebControls.Label Label26;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label lblBLDBH;
		protected System.Web.UI.WebControls.Label lblGZDBH;
		protected System.Web.UI.WebControls.Label lblBLRY;
		protected System.Web.UI.WebControls.Label lblBLBM;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblBLRQ;
        protected System.Web.UI.WebControls.Label lblBLDBZ;
        protected System.Web.UI.WebControls.Label lblPages;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			if (Request.Params ["sBLDBH"]!=null) 
			{
                // Single quotes are doubled so the value stays inside the SQL string literals
                // built below.
                string sBLDBH = Request.Params ["sBLDBH"].ToString().Replace("'", "''") ;
                string str = " SELECT distinct sBLDBH, sBLBM, dtBLRQ, sBLRY,   sGZDBH,sSFHB  FROM v_prBLD01 where sBLDBH= '"+ sBLDBH.ToString() +"' ";

                DataTable dt = new PublicAccess().PublicSearchDataTable (str);
				// When no header row matches, the detail grid, remark and page label are left
				// unset.
				if (dt.Rows.Count >0)
				{
					lblBLDBH.Text =dt.Rows[0]["sBLDBH"].ToString ().Trim ();
					lblGZDBH.Text =dt.Rows[0]["sGZDBH"].ToString ().Trim ();
					lblBLRY.Text =dt.Rows[0]["sBLRY"].ToString ().Trim ();
					lblBLBM.Text =dt.Rows[0]["sBLBM"].ToString ().Trim ();
					// The stored date is parsed from its string form and shown in the current
					// culture's short date format.
					lblBLRQ.Text = DateTime.Parse (dt.Rows[0]["dtBLRQ"].ToString ().Trim()).ToString("d") ;

					// nPageNo is 1-based and becomes the grid's 0-based page index below.
					int nPageNo = int.Parse(Request.Params ["nPageNo"].ToString());
					int nLineNumber =12;
					if((object)Request.Params["nLineNumber"]!=null)
					nLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());
					// Zero or negative line counts fall back to 12, which also keeps the
					// page-count division below from dividing by zero.
					if(nLineNumber<1)
					nLineNumber =12;

                    str = " select     PinPai =sZZCS , sYLBH MaterialCode ,sYLJC MaterialName ,dlBLSL Qty , sBLDW Unit,sSFHB  from v_prBLD01    where sBLDBH= '"+ sBLDBH.ToString() +"' order by  sYLBH " ;
					dt = new PublicAccess().PublicSearchDataTable (str);
					dgdDetail.DataSource=dt;


					//插入最大记录数
                    dgdDetail.PageSize = nLineNumber;
					dgdDetail.CurrentPageIndex=nPageNo-1;
					try
					{
						// A failed bind, such as a page past the end, is ignored, so the header
						// still shows with an empty grid.
						dgdDetail.DataBind ();
					}
					catch
					{
					}

					//显示备注
                    str = " select count(nBLDID ),max(sBLBZ) as sBLBZ from v_prBLD01  where sBLDBH= '" + sBLDBH.ToString() + "' ";
					dt = new PublicAccess().PublicSearchDataTable (str);
                    // max(sBLBZ) reduces the per-line rows to a single remark value for the whole
                    // note.
                    lblBLDBZ.Text=" 备注：" + new PublicAccess().ChgEnterToBr(dt.Rows[0]["sBLBZ"].ToString ().Trim ());

                    // Column 0 is count(nBLDID), the number of lines on the note.
                    int nRecordCount = int.Parse(dt.Rows[0][0].ToString());
					// This is ceiling division. For example, 25 lines at 12 per page gives 25/12 =
					// 2 with remainder 1, so there are 3 pages.
					int nPageCount=nRecordCount/nLineNumber; 
					if (nRecordCount%nLineNumber>0) nPageCount ++;
					
					lblPages.Text="页码： "+nPageNo.ToString()+"/"+nPageCount.ToString();


				}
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
