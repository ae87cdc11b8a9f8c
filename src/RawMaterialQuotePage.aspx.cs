/*
 * Lists the v_puYLBJ quote rows for one material whose code arrives as the nID query parameter.
 * Page_Load copies that value into the code box and sets the caption. On first load it applies
 * LanguageChange and binds page 0. myDataGridBind runs an exact-match query and clamps the page
 * and selected row to the result.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;
using DataAccess.DB;
using DataAccess.Stru;
namespace Web2004
{
	public class RawMaterialQuotePage : PageBase
	{   
   
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.DataGrid ResultGrid;
        protected System.Web.UI.WebControls.TextBox MaterialCodeBox;




		/// <summary>
		/// Without nID, the method returns before the caption is set or anything is bound.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            if (Request.Params["nID"] != null)
                MaterialCodeBox.Text = Request.Params["nID"].ToString() ;
            else
                return ;
            this.lblDetailCaption.Text = "原料报价清单列表";
            if (!this.Page.IsPostBack  ) 
            {
                LanguageChange myLanguageChange = new LanguageChange();
                myLanguageChange.WriteControlText(this );
                myLanguageChange.ReadControlText(this );
                myDataGridBind(0, 0);
            }
		}

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);   
            CALDETEC_PageInit(this);
        }
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
        private void InitializeComponent()
        {    
            this.Load += new System.EventHandler(this.Page_Load);

        }

		#region 自定义方法
        public void myDataGridBind(int nPageIndex, int nRowIndex)
        {
            // Exact match on sYCLBH with single quotes doubled. Rows are ordered newest dtBJRQ
            // first, and ties are ordered by sGYSBH.
            String sSQLsWhere = " where sYCLBH='" + MaterialCodeBox.Text.Replace("'", "''") + "' order by dtBJRQ desc , sGYSBH ";
           
            String sSQL = " SELECT nYLBJID, sBJDH, sGYSBH, sGYSJC, sYCLBH, sYLJC, dlBJDJ, sSKBZ, nZDCGL,       sCGDW, sCGY, dtBJRQ, sYHID, dtXTSJ, sCGDD, nJHQZQ FROM  v_puYLBJ " + sSQLsWhere;


            System.Data.DataTable myDataTable = new PublicAccess().PublicSearchDataTable(sSQL);
            ResultGrid.DataSource = myDataTable;
            if (ResultGrid.PageCount > nPageIndex)
                ResultGrid.CurrentPageIndex = nPageIndex;
            else
                ResultGrid.CurrentPageIndex = 0;
            // A failed bind, for example on an out-of-range page, is retried once from page 0; a
            // second failure propagates.
            try
            {
                ResultGrid.DataBind();
            }
            catch
            {
                ResultGrid.CurrentPageIndex = 0;
                ResultGrid.DataBind();
            }

            // Selects the requested row if it exists on this page, otherwise row 0. Nothing is
            // selected when the grid is empty.
            if (ResultGrid.Items.Count > nRowIndex)
                ResultGrid.SelectedIndex = nRowIndex;
            else
                if (ResultGrid.Items.Count > 0) ResultGrid.SelectedIndex = 0;
        }

		#endregion

      

    }
}
