/*
 * Builds a filtered query over the view dbo.v_stYCLLZB from the page's text boxes. It shows the
 * matching rows in a paged grid and writes the sum of nJYSL for the same filters into
 * lblDetailCaption. On first load the date range is set to yesterday through tomorrow and the grid
 * is bound at page 0. After that, the search button rebinds from page 0 and the grid's page-change
 * event rebinds at the requested page. Each bind runs two queries through PublicAccess: the row
 * query with its ordering, and a sum query that repeats the same filter clauses. A filter changed
 * in one query must be changed in the other.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;



namespace Web2004
{
    public class ConsumableLedgerPage : PageBase
    {
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.DataGrid ResultGrid;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox txtMDHCBH;
        protected System.Web.UI.WebControls.TextBox txtLYHCBH;
        protected System.Web.UI.WebControls.TextBox txtJYDH;
        /// <summary>
        /// Start of the date range; it is read back with DateTime.Parse on every bind.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtJYRQ;
        protected System.Web.UI.WebControls.TextBox txtYLBH;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox txtXGDH;
        /// <summary>
        /// End of the date range, parsed the same way as txtJYRQ.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox Textbox4;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.TextBox Textbox5;
        protected System.Web.UI.WebControls.Label lblCaption;
    
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);//从C#类LanguageChange中读取各个控件对应的语言
                //绑定DataGrid的数据集其它在此处添加
                
                txtJYRQ.Text = DateTime.Today.AddDays(-1).ToString("d");
                // Both defaults sit at midnight, so records stamped at any time today fall between
                // the bounds. ToString("d") writes the current culture's short date, which
                // DateTime.Parse reads back under that same culture.
                Textbox4.Text  = DateTime.Today.AddDays(1).ToString("d");
                myDataGridBind(0,0);
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {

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
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        #endregion
        
        public void myDataGridBind(int nPageIndex, int nRowIndex)
        {
	        // The "where 1=1" lets each optional filter below be appended the same way, with a
	        // leading "and".
	        string sSql = "SELECT nYCLLZBID, sLYSM, sLYBNBDH, sLYBWBDH, sYCLBH, sYLJC, dtJYRQ, nJYSL,"+
                " sJYDW, sLYHCBH, sMDHCBH, nKCSL, nJYHKC, sKCDW, dtXTSJ"+
                "	FROM dbo.v_stYCLLZB where 1=1 ";
	        // A filter is added only when its trimmed box is non-empty. Single quotes are doubled
	        // so the value stays inside its SQL string literal. The two document-number boxes
	        // match anywhere in their column, with % on both sides.
	        if(txtJYDH.Text.Trim().Length>0)
                sSql =sSql+ " and sLYBNBDH like '%" + txtJYDH.Text.Replace("'", "''") + "%'" ;
		

            if(txtXGDH.Text.Trim().Length>0)
                sSql =sSql+ " and sLYBWBDH like '%" + txtXGDH.Text.Replace("'", "''") + "%'" ;
            // The code box matches as a prefix of either column; for example, "AB" gives sYCLBH
            // like 'AB%' or sYLJC like 'AB%'.
            if(txtYLBH.Text.Trim().Length>0)
                sSql =sSql+" and (sYCLBH like '"+txtYLBH.Text.Trim().Replace("'", "''")+"%' or sYLJC like '"+
                    txtYLBH.Text.Trim().Replace("'", "''")+"%' )";

            if(Textbox5.Text.Trim().Length>0)
                sSql =sSql+ " and sLYSM like '%" + Textbox5.Text.Replace("'", "''") + "%' " ;
            // If either date box fails to parse, the catch drops the whole date condition and the
            // query runs across all dates. Both bounds use the invariant form yyyy-MM-ddTHH:mm:ss,
            // which SQL Server reads the same way whatever its language setting. Both ends are
            // inclusive.
            try
            {
                DateTime dtFrom = DateTime.Parse(txtJYRQ.Text);
                DateTime dtTo = DateTime.Parse(Textbox4.Text);
                sSql =sSql+ " and ( dtXTSJ >= '" + dtFrom.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) 
                    + "' and dtXTSJ <= '" + dtTo.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "') " ;
 
            }
            catch{}

            // These two boxes need an exact match, not a like pattern.
            if(txtLYHCBH.Text.Trim().Length>0)
                sSql =sSql+ " and sLYHCBH = '" + txtLYHCBH.Text.Replace("'", "''")  + "'" ;
            if(txtMDHCBH.Text.Trim().Length>0)
               sSql =sSql+ " and sMDHCBH = '" + txtMDHCBH.Text.Replace("'", "''")  + "'" ;
            sSql = sSql +" order by sYCLBH, dtXTSJ ,nYCLLZBID";
 
            PublicAccess myPublicAccess = new PublicAccess();
	        DataTable dtbl = myPublicAccess.PublicSearchDataTable(sSql);

	        ResultGrid.DataSource=dtbl;

            // A requested page past the grid's page count falls back to page 0.
            if (ResultGrid.PageCount > nPageIndex)
                ResultGrid.CurrentPageIndex = nPageIndex;
            else
                ResultGrid.CurrentPageIndex = 0;
            // If DataBind throws, for example because the chosen page no longer exists for the new
            // rows, the grid is reset to page 0 and bound again.
            try
            {
                ResultGrid.DataBind();
            }
            catch
            {
                ResultGrid.CurrentPageIndex =0; 
                ResultGrid.DataBind();
            }  

            // Selects the requested row if it is on the bound page, or else the first row. With no
            // rows, SelectedIndex is left as it was.
            if (ResultGrid.Items.Count > nRowIndex)
                ResultGrid.SelectedIndex = nRowIndex;
            else if (ResultGrid.Items.Count > 0)
                ResultGrid.SelectedIndex = 0;

            // Second query: the same filters without ordering, summing nJYSL. Each block here must
            // stay in step with the matching block above.
            sSql = "SELECT sum(nJYSL) FROM dbo.v_stYCLLZB where 1=1 ";
	        if(txtJYDH.Text.Trim().Length>0)
                sSql =sSql+ " and sLYBNBDH like '%" + txtJYDH.Text.Replace("'", "''") + "%'" ;
		

            if(txtXGDH.Text.Trim().Length>0)
                sSql =sSql+ " and sLYBWBDH like '%" + txtXGDH.Text.Replace("'", "''") + "%'" ;
            if(txtYLBH.Text.Trim().Length>0)
                sSql =sSql+" and (sYCLBH like '"+txtYLBH.Text.Trim().Replace("'", "''")+"%' or sYLJC like '"+
                    txtYLBH.Text.Trim().Replace("'", "''")+"%' )";

            if(Textbox5.Text.Trim().Length>0)
                sSql =sSql+ " and sLYSM like '%" + Textbox5.Text.Replace("'", "''") + "%' " ;
            try
            {
                DateTime dtFrom = DateTime.Parse(txtJYRQ.Text);
                DateTime dtTo = DateTime.Parse(Textbox4.Text);
                sSql =sSql+ " and ( dtXTSJ >= '" + dtFrom.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) 
                    + "' and dtXTSJ <= '" + dtTo.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "') " ;
 
            }
            catch{}

            if(txtLYHCBH.Text.Trim().Length>0)
                sSql =sSql+ " and sLYHCBH = '" + txtLYHCBH.Text.Replace("'", "''")  + "'" ;
            if(txtMDHCBH.Text.Trim().Length>0)
               sSql =sSql+ " and sMDHCBH = '" + txtMDHCBH.Text.Replace("'", "''")  + "'" ; 

            dtbl = myPublicAccess.PublicSearchDataTable(sSql);
            // SUM over no rows returns a single NULL, so when nothing matches the label keeps its
            // earlier text. Otherwise the total is parsed as a decimal and shown after the fixed
            // caption text; for example, 12.50 stays 12.50.
            if(dtbl.Rows.Count>0 && dtbl.Rows[0][0] != DBNull.Value)
                lblDetailCaption.Text = "交易数量合计：" + decimal.Parse(dtbl.Rows[0][0].ToString()).ToString();
            
        }

        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Rebinds with whatever filters the boxes hold now and selects the first row of the new
        /// page.
        /// </summary>
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex,0);
        }

        /// <summary>
        /// A new search always restarts at page 0, row 0.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0,0);
        }

        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
    
    }
}
