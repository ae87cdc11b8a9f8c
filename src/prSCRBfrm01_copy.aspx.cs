/*
 * Lists records from one of two views, picked by rblStatus, and shows the total of nSCSL for the
 * same filters. The filters are the session's nLeaderID department scope, a part prefix, an
 * optional department, an optional work center, an order-number prefix and a date range. Page_Load
 * runs only on the first request: it fills the date boxes and the department list, binds the grid
 * through PageRefresh, and only then fills the work-center list. Searching, paging and switching
 * status all go through myDataGridBind. That method builds the SQL text, stores it in txtSql,
 * reads it back to run the grid query, then builds and runs the sum query.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient; //导入数据库访问命名空间
using System.Configuration; //导入取配置文件命名空间
using DataAccess.DB;
using Web2004;


namespace Web2004
{
	/// <summary>
    /// prSCRBfrm03 的摘要说明。
	/// </summary>
    public class prSCRBfrm03 : PageBase
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.TextBox txtInputID;
        protected System.Web.UI.WebControls.TextBox txtSql;
        protected System.Web.UI.WebControls.TextBox txtID;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox txtMadeOrder;
        protected System.Web.UI.WebControls.CheckBox ckbDeptName;
        protected System.Web.UI.WebControls.DropDownList ddlDeptName;
        protected System.Web.UI.WebControls.Label Label18;
        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.TextBox txtFM;
        protected System.Web.UI.WebControls.CheckBox ckbWC;
        protected System.Web.UI.WebControls.DropDownList ddlWCSelect;
        protected System.Web.UI.WebControls.Label Label16;
        protected System.Web.UI.WebControls.TextBox txtTO;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.TextBox txtPartNO;
        protected System.Web.UI.WebControls.Label lblCount;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.RadioButtonList rblStatus;
        protected System.Web.UI.WebControls.TextBox txtGZDID;

        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);
                this.txtInputID.Text = Session["nProjectID"].ToString();
                // The "d" short-date pattern of the current culture is used here, and
                // myDataGridBind parses the same text back with DateTime.Parse.
                this.txtFM.Text = System.DateTime.Today.ToString("d");
                this.txtTO.Text = System.DateTime.Today.ToString("d");

                string sMore, sql; DataTable dt;

                // A row passes when its nFGSID equals the session nLeaderID, or when that ID is 0.
                // For example, an nLeaderID of 0 produces "0 = 0", which is true for every
                // department.
                sMore = " and ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";

                sql = " select  rtrim(DeptCode) as DeptCode    , rtrim( DeptName) as DeptName from a_dept where depttype=1 " + sMore + "  order by DeptCode ";

                dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
                this.ddlDeptName.Items.Clear();
                this.ddlDeptName.DataSource = dt;
                this.ddlDeptName.DataValueField = "DeptName";
                this.ddlDeptName.DataTextField = "DeptName";
                this.ddlDeptName.DataBind();
                // The placeholder is inserted after DataBind, because binding rebuilds the item
                // list and would drop an item added before it.
                this.ddlDeptName.Items.Insert(0, new ListItem("-请选择-", "-请选择-"));

                // The grid is bound here, before ddlWCSelect is filled further down.
                this.PageRefresh();

                sql = @" select rtrim(sGZZXMC) AS sGZZXMC ,sGZZXBH from prGZZX  order by sGZZXBH ";

                dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
                this.ddlWCSelect.Items.Clear();
                this.ddlWCSelect.DataSource = dt;
                this.ddlWCSelect.DataValueField = "sGZZXMC";
                this.ddlWCSelect.DataTextField = "sGZZXMC";
                this.ddlWCSelect.DataBind();
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            CALDETEC_PageInit(this);

            InitializeComponent();
            base.OnInit(e);
        }
        
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

		private void PageRefresh()
		{
			myDataGridBind(0, 0);
		}

		/// <summary>
		/// Doubles every single quote so the value stays inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null becomes the empty string.
		/// </summary>
		private static string SqlText(string s)
		{
			return s == null ? "" : s.Replace("'", "''");
		}

		private void myDataGridBind(int nPageIndex , int nRowIndex)
		{
			string s8, sql ;
			DataTable dt ;

			// Index 0 selects v_prSCRB; any other index, including -1 when nothing is selected,
			// selects v_prSCRB02.
			if (rblStatus.SelectedIndex==0) s8 = "v_prSCRB" ; else s8 = "v_prSCRB02" ;


			string sMore, sML ;
			// Keeps only rows whose sSCBM is a department name within the same nLeaderID scope
			// used for the department list.
			sMore = " and sSCBM in (select DeptName from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))" ;

			sML = "" ;
			// Prefix match on either sCPBH or sCPJC; an empty box yields "like '%'", which matches
			// every non-null value.
			sML = sML + " and ( sCPBH like '" + SqlText(this.txtPartNO.Text) + "%' or  sCPJC like '" + SqlText(this.txtPartNO.Text) + "%' ) "  ;


			string sfilter0, sfilter1, sfilter2, sfilter3, sfilter4 ;
			sfilter0 = " SELECT nSCRBID,sSCBM,dtSCRQ,sSCXZ, sSCBB ,sYHID,  sCPJC,nGZDSL, sCPBH  , nSCSL ,nFPSL, sGZDH  from " + s8 + " where 1=1 " + sMore  ;

			
			if (this.ckbDeptName.Checked ) sfilter1 = " and sSCBM like '" + SqlText(this.ddlDeptName.SelectedItem.Value) + "%'" ; else sfilter1 = "" ;


			if (this.ckbWC.Checked ) sfilter2 = " and sSCXZ = '" + SqlText(this.ddlWCSelect.SelectedItem.Text) + "'" ; else sfilter2 = "" ;

			
			 // Unlike the department and work-center filters, the order-number prefix is always
			 // applied; an empty box matches any non-null sGZDH.
			 sfilter3 = " and sGZDH like '" + SqlText(this.txtMadeOrder.Text) + "%'";
				
			sfilter4 = "" ;
			// If a date fails to parse, the catch keeps whatever was appended before the failure.
			// A valid From date with an invalid To date keeps only the lower bound; an invalid
			// From date drops both bounds.
			try
			{
				sfilter4 = sfilter4 + " and dtSCRQ >= '" + DateTime.Parse(this.txtFM.Text).ToString("d") + "'";
				sfilter4 = sfilter4 + " and dtSCRQ <= '" + DateTime.Parse(this.txtTO.Text).ToString("d") + "'";
			}
			catch{}

			// txtSql holds the grid query only until the sum query overwrites it further down.
			txtSql.Text = sfilter0 + sML + sfilter1 + sfilter2 +sfilter3 + sfilter4 + " order by dtSCRQ desc " ; 
			sql = this.txtSql.Text;			

			dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
			dgd.DataSource = dt ;
			
			// A requested page past PageCount falls back to page 0. The catch binds again at page
			// 0 if DataBind rejects the current page index.
			if (dgd.PageCount > nPageIndex) dgd.CurrentPageIndex = nPageIndex ; else dgd.CurrentPageIndex = 0 ;
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0 ;
				dgd.DataBind();
			}

			int nID = 0 ;
			// The row is selected only if the current page has more than nRowIndex items. The
			// first cell must hold integer text, or int.Parse throws.
			if (dgd.Items.Count > nRowIndex )
			{
				dgd.SelectedIndex = nRowIndex ;
				nID = int.Parse(dgd.SelectedItem.Cells[0].Text) ; 
			}



			// The sum query uses the same view and filters as the grid, so the total covers every
			// matching row, not just the visible page.
			txtSql.Text = " SELECT sum( nSCSL) as nSCSL  from " + s8 + "  where 1=1 " + sMore  ;

			sML = "" ;
			sML = sML + " and ( sCPBH like '" + SqlText(this.txtPartNO.Text) + "%' or  sCPJC like '" + SqlText(this.txtPartNO.Text) + "%' ) "  ;


			if (this.ckbDeptName.Checked ) sfilter1 = " and sSCBM like '" + SqlText(this.ddlDeptName.SelectedItem.Value) + "%'" ; else sfilter1 = "" ;


			if (this.ckbWC.Checked ) sfilter2 = " and sSCXZ = '" + SqlText(this.ddlWCSelect.SelectedItem.Text) + "'" ; else sfilter2 = "" ;

			
			sfilter3 = " and sGZDH like '" + SqlText(this.txtMadeOrder.Text) + "%'" ;
				
			sfilter4 = "" ;
			try
			{
				sfilter4 = sfilter4 + " and dtSCRQ >= '" + DateTime.Parse(this.txtFM.Text).ToString("d") + "'";
				sfilter4 = sfilter4 + " and dtSCRQ <= '" + DateTime.Parse(this.txtTO.Text).ToString("d") + "'";
			}
			catch{}


			txtSql.Text = this.txtSql.Text + sML + sfilter1 + sfilter2 +sfilter3 + sfilter4 ;
			sql = this.txtSql.Text;

			// The label starts at zero in case no row comes back. When SUM finds no rows it
			// returns NULL, and DBNull prints as an empty string after the colon.
			this.lblCount.Text = "合计：0" ;
			dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
			if (dt.Rows.Count>0) this.lblCount.Text = "合计：" + dt.Rows[0][0].ToString() ;
            
		}

        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
        }

        /// <summary>
        /// Paging rebuilds the query from the current control values and selects the first row of
        /// the new page.
        /// </summary>
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex, 0);
        }

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            PageRefresh();
        }

        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            PageRefresh();		
        }
    }
}
