/*
 * Runs the stored procedure sp_YLKC_info with two like-patterns and the value chosen in UnitList,
 * and shows the result in a paged grid. It can also export the full result to Excel. Nothing is
 * bound on first load: only the list is filled, by myBindFGS, and the grid appears after a search
 * or a page change. Button1 turns paging off, rebinds, prefixes the second column of each row, and
 * hands the grid to ExportExcel. It then restores paging and rebinds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004.Statements
{
    public class stYCLKCinfofrm01 : PageBase
    {
         protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.DataGrid ResultGrid;
        protected System.Web.UI.WebControls.CheckBox chkProductCode;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.CheckBox CheckBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.DropDownList UnitList;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button btnSearch;
    
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);//从C#类LanguageChange中读取各个控件对应的
                myBindFGS(UnitList);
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
            this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
        
        private void myDataGridBind(int nPageIndex, int nRowIndex)
        {
            string sYLBH="";
            string sYLJC="";
            // An unchecked filter leaves its value empty, which becomes '%%' and matches any
            // non-null value. TextBox1 holding "A1" while checked gives '%A1%'.
            if (chkProductCode.Checked)
                sYLBH = TextBox1.Text;
		    if(CheckBox1.Checked)
			    sYLJC=TextBox2.Text;
			    
            // The arguments go in order: the code pattern, the short-name pattern, and then the
            // UnitList value as a quoted string.
            string strSql = "exec sp_YLKC_info '%" + sYLBH.Replace("'", "''")
                + "%','%" + sYLJC.Replace("'", "''") + "%'," 
                + "'" + UnitList.SelectedItem.Value.Replace("'", "''") + "'";
            

            PublicAccess myPublicAccess=new PublicAccess();
	        DataTable dtbl = myPublicAccess.PublicSearchDataTable(strSql);

	        ResultGrid.DataSource=dtbl;

            // The page count is found by ceiling division over the row count; a requested page
            // beyond it falls back to 0.
            if ((dtbl.Rows.Count+ResultGrid.PageSize-1)/ResultGrid.PageSize > nPageIndex)
                ResultGrid.CurrentPageIndex = nPageIndex;
            else
                ResultGrid.CurrentPageIndex = 0;

	        ResultGrid.DataBind();  

            if (ResultGrid.Items.Count > nRowIndex)
                ResultGrid.SelectedIndex = nRowIndex;
        }
        
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0,0);
        }
 

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex,0);
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            // With paging off, every result row becomes a grid item, so the export holds all rows
            // and not only the current page.
            this.ResultGrid.AllowPaging=false;
            myDataGridBind(0,0);
            // An empty result exports nothing; paging is switched back on before returning.
            if(this.ResultGrid.Items.Count==0)
            {
                this.ResultGrid.AllowPaging=true;
                return;
            }
            
            for (int I = 0; I < ResultGrid.Items.Count; I++)
            {
                // The prefix changes only the rendered cell text of this bind, not the underlying
                // data.
                ResultGrid.Items[I].Cells[1].Text = "品名=" + ResultGrid.Items[I].Cells[1].Text;
    
            }
    
            // The file name is KCXX followed by today's short date in the current culture.
            ExportExcel.exportToExcel(Response,Server,ResultGrid,"KCXX"+ DateTime.Today.ToString("d"));
            // Restoring paging and rebinding at page 0 replaces the prefixed cells with fresh
            // data.
            this.ResultGrid.AllowPaging=true;
            myDataGridBind(0,0);
        }
    }
}
