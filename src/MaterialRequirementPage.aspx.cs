/*
 * Lists grouped material requirement totals for a material code and short name taken from the
 * query string, and can export them to Excel. Page_Load fills both filter boxes on every request
 * and binds page 0 on first load only. Later postbacks rebind through the grid's page event or the
 * export button. myDataGridBind chooses a view from the session's nLeaderID and runs a grouped
 * LIKE query, then clamps the page and selected row to the result.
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
	public class MaterialRequirementPage : PageBase
	{   
   
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.DataGrid ResultGrid;
        protected System.Web.UI.WebControls.Button btnDC;
        protected System.Web.UI.WebControls.TextBox MaterialShortNameBox;
        protected System.Web.UI.WebControls.TextBox MaterialCodeBox;




		/// <summary>
		/// Both sYLBH and sYLJC are required: a missing sYLBH sets nothing, and a missing sYLJC
		/// returns after the code box is filled. Load runs before click events, so on postbacks the
		/// boxes are refilled from the query string.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            if (Request.Params["sYLBH"] != null)
                MaterialCodeBox.Text = Request.Params["sYLBH"].ToString() ;
            else
                return ;
            if (Request.Params["sYLJC"] != null)
                MaterialShortNameBox.Text=Request.Params["sYLJC"].ToString();
            else
                return;
            if (!this.Page.IsPostBack  ) 
            {
                LanguageChange myLanguageChange = new LanguageChange();
                myLanguageChange.WriteControlText(this );
                myLanguageChange.ReadControlText(this );
                this.myDataGridBind(0,0);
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
            this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
            this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }

		#region 自定义方法
        public  void myDataGridBind(int nPageIndex,int nRowIndex)
        {

            String  sWLXQZBView="v_prWLXQB";
            // Session must hold nLeaderID as an integer string or parsing throws. Values 1 to 4
            // choose the _W, _S, _F and _M views, and any other value falls back to _W.
            int nLeaderID = int.Parse(Session["nLeaderID"].ToString());
            switch (nLeaderID)
            {
                case 1:
                    sWLXQZBView = "v_prWLXQB_W";
                    break;
                case 2:
                    sWLXQZBView = "v_prWLXQB_S";
                    break;
                case 3:
                    sWLXQZBView = "v_prWLXQB_F";
                    break;
                case 4:
                    sWLXQZBView = "v_prWLXQB_M";
                    break;
                default:
                    sWLXQZBView = "v_prWLXQB_W";
                    break;
            }
            // Per sYLBH, sYLJC and sKCDW group, dlZXQSL sums dlZXQSL+dlYLSL, but dlQLSL subtracts
            // only the raw dlZXQSL sum. For example, rows with dlZXQSL 5 and 3, dlYLSL 2 and 1,
            // dlKCSL 10 and dlIQCKC 4 give dlZXQSL 11, dlYLSL 3 and dlQLSL 10+4-8 = 6.
            String sSQL = 
                "SELECT   sYLBH,sYLJC,sum( dlZXQSL+dlYLSL) as dlZXQSL," + 
                "       sum( dlYLSL) as dlYLSL , max(dlKCSL) as dlKCSL ,  max(dlIQCKC) as dlIQCKC, max(dlCGZTSL) as dlCGZTSL ," +
                "max(dlKCSL)+max(dlIQCKC)-sum( dlZXQSL) as dlQLSL ,sKCDW " +
                " FROM " + sWLXQZBView  + 
                " where  sYLBH like '%" + MaterialCodeBox.Text.Replace("'", "''") +"%' and " +
                " sYLJC like '%" + MaterialShortNameBox.Text.Replace("'", "''") + "%' " +
                "  group by  sYLBH,sYLJC, sKCDW order by sYLBH ";
            System.Data.DataTable myDataTable = new PublicAccess().PublicSearchDataTable(sSQL);
            ResultGrid.DataSource = myDataTable;
            if (ResultGrid.PageCount > nPageIndex)
                ResultGrid.CurrentPageIndex = nPageIndex;
            else
                ResultGrid.CurrentPageIndex = 0;


            // If binding throws, for example on a page index past the new result, it retries once
            // from page 0; a second failure propagates.
            try
            {
                ResultGrid.DataBind();
            }
            catch
            {
                ResultGrid.CurrentPageIndex = 0;
                ResultGrid.DataBind();
            }

            // Keeps the requested row if the page has that many items, otherwise row 0. An empty
            // grid leaves SelectedIndex unchanged.
            if (ResultGrid.Items.Count > nRowIndex)
                ResultGrid.SelectedIndex = nRowIndex;
            else
                if (ResultGrid.Items.Count >0) ResultGrid.SelectedIndex = 0 ;
        }

		#endregion

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex, 0);           
        }

        private void btnDC_Click(object sender, System.EventArgs e)
        {
           
            // Turning paging off binds every matching row into one page for the export, and an
            // empty result skips the export. The file name is MRP plus today's date in the current
            // culture's short format.
            ResultGrid.AllowPaging = false;
            this.myDataGridBind(0, 0);
            if (ResultGrid.Items.Count == 0  ) return ;
            ExportExcel.exportToExcel(Response, Server, ResultGrid,"MRP" + DateTime.Today.ToString("d"));
            ResultGrid.AllowPaging  = true;
            this.myDataGridBind(0,0);
        }

    }
}
