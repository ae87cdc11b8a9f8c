/*
 * Runs the stored procedure sp_prCP_YLXX for a product code and a quantity, both required in the
 * query string, and shows its result set in a paged DataGrid. Page_Load copies sCPBH and nSCSL
 * into text boxes, puts both HTML-encoded into the caption and binds page 0 on the first request.
 * The search button rebinds without paging so every row can be exported to Excel, then restores
 * the paged view. Paging clicks rerun the procedure for the chosen page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Stru;
using DataAccess.DB;
using Web2004;

namespace Web2004
{
    /// <summary>
    /// wFmCPYLXX 的摘要说明。
    /// </summary>
    public class wFmCPYLXX : Web2004.PageBase
    {
        protected System.Web.UI.WebControls.Label lblDetailCaption;

        protected System.Web.UI.WebControls.TextBox txtCPBH;
        protected System.Web.UI.WebControls.TextBox txtSCSL;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.DataGrid dgd;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // If either parameter is missing, the load ends before the caption is set or anything
            // is bound.
            if (Request.Params["sCPBH"] != null)
                txtCPBH.Text = Request.Params["sCPBH"].ToString();
            else
                return;
            if (Request.Params["nSCSL"] != null)
                txtSCSL.Text = Request.Params["nSCSL"].ToString();
            else
                return;

            // HtmlEncode makes characters such as < and & in the query values display as text in
            // the label.
            lblDetailCaption.Text = "按产品进行材料状况评估   产品编号："
                                + HttpUtility.HtmlEncode(txtCPBH.Text)
                                + "   模拟生产数量："
                                + HttpUtility.HtmlEncode(txtSCSL.Text)
                                ;

            if (!this.Page.IsPostBack)
            {
                Web2004.LanguageChange pl = new Web2004.LanguageChange();
                pl.WriteControlText(this);
                pl.ReadControlText(this);
            
                myDataGridBind(0, 0);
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

            CALDETEC_PageInit(this);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        
 		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{        	

            // Code P'1, quantity 10 and nLeaderID 3 produce "exec sp_prCP_YLXX 'P''1',10,  3". The
            // code has its quotes doubled, the quantity is normalized by SqlNumber and the session
            // value is appended as its text.
            String sql = "exec sp_prCP_YLXX '"
                            + txtCPBH.Text.Replace("'", "''")
                            + "',"
                            + SqlNumber(txtSCSL.Text)
                            + ",  "
                            + Session["nLeaderID"].ToString()
                            ;

			
			PublicAccess pa = new PublicAccess();
			System.Data.DataTable dt = pa.PublicSearchDataTable(sql);
			
			this.dgd.DataSource = dt;
            
			//设置显示第nPageIndex页
			if(this.dgd.PageCount>nPageIndex)
				this.dgd.CurrentPageIndex = nPageIndex;
			else
                this.dgd.CurrentPageIndex = 0;
			try
			{				
				this.dgd.DataBind();
			}
			catch
			{
				this.dgd.CurrentPageIndex = 0;
                this.dgd.DataBind();				
			}
			//设置第nRowIndex行为当前行
			if(dgd.Items.Count>nRowIndex)
				dgd.SelectedIndex = nRowIndex;
			else
				if(dgd.Items.Count>0)
					dgd.SelectedIndex = 0;
        }

        /// <summary>
        /// Parses with the invariant culture and the Number style, so "1,250.5" gives "1250.5" and
        /// "-3" gives "-3"; text that does not parse, including an empty string, gives "0".
        /// </summary>
        private string SqlNumber(string s)
        {
            decimal d;
            if (decimal.TryParse(s, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d))
                return d.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return "0";
        }
        
        /// <summary>
        /// Reruns the procedure and shows the requested page with its first row selected.
        /// </summary>
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.myDataGridBind(e.NewPageIndex,0);
		}
        
        /// <summary>
        /// Paging is switched off first so the bind puts every row into dgd.Items for the export.
        /// With no rows nothing is exported and paging is simply turned back on.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            dgd.AllowPaging = false;
            myDataGridBind (0, 0);
            if(dgd.Items.Count==0)
                dgd.AllowPaging = true;
            else
            {
                // The file name ends with today's date in the current culture's short date
                // pattern. Afterwards paging is restored and page 0 is bound again so the grid
                // returns to its paged view.
                ExportExcel.exportToExcel(Response, Server, dgd, "PurchaseInfo" + DateTime.Today.ToString("d"));
                dgd.AllowPaging = true;
                myDataGridBind (0, 0);
            }
        }
        
	}
}
