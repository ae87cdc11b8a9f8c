/*
 * Lists rows of the view v_stYCLKC for the one entry selected in MaterialList, narrowed by
 * whichever optional filters are ticked. It also lets the user post per-row quantities through the
 * stored procedure sp_stYCLKC_TD. On first load it fills WarehouseList from stWLY and MaterialList
 * from stHCDA, limited by the session's nLeaderID unless that is 0. These lists are filled before
 * the first bind because the query always reads MaterialList's selected value. btnTZ_Click walks
 * the bound grid items and runs the procedure for each ticked row. It then rebinds at the current
 * page and selection.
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

namespace Web2004.Statements
{
    public class ConsumableStockPage : PageBase
    {
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.CheckBox chkProductCode;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.CheckBox Checkbox3;
        protected System.Web.UI.WebControls.DropDownList WarehouseList;
        protected System.Web.UI.WebControls.CheckBox CheckBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.CheckBox NegativeStockCheck;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnTZ;
        protected System.Web.UI.WebControls.DropDownList MaterialList;
        protected System.Web.UI.WebControls.Label Label1;
    
        protected System.Web.UI.WebControls.DataGrid ResultGrid;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);//从C#类LanguageChange中读取各个控件对应的
                new MainProc().myBindDropDownList(WarehouseList,"stWLY","sWLYMC","sWLYBH","");
            
                // Keeps entries with nHCLB 1 or 2 whose department belongs to the session's
                // nFGSID, or all departments when nLeaderID is 0.
                string strWhere = " where ( nHCLB=1 or nHCLB=2 ) and sSSBMBH in (select deptcode "
                    + " from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString()
                    + " or " + Session["nLeaderID"].ToString() + " = 0 ))";
                new MainProc().myBindDropDownList(MaterialList, "stHCDA", "sHCMC", "sHCBH", strWhere);

                // The first bind runs with TextBox1 holding this text, which affects the query
                // only if chkProductCode is already checked. The box is emptied again right after.
                TextBox1.Text = "aaaaa";
            
                //绑定DataGrid的数据集其它在此处添加
                myDataGridBind(0,0);
                TextBox1.Text = "";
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
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnTZ.Click += new System.EventHandler(this.btnTZ_Click);
            this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion
        
        private void myDataGridBind(int nPageIndex, int nRowIndex)
        {
	        // Dates before 1910-01-02 are shown as an empty string. Later dates are built from
	        // DateName parts as year-month-day; DateName on the month gives the month's name, so
	        // the middle part is a word rather than a number.
	        string sSql = 
                " select nYCLKCID, sYCLBH, sYLJC, sKCDW ,sHCBH ,dlKCSL ,sYLLB, case when dtZHGXSJ<'1910-1-2' then '' else " +
                " DateName(year,dtZHGXSJ)+'-'+DateName(mm,dtZHGXSJ)+'-'+DateName(dd,dtZHGXSJ) End as dtZHGXSJ , "+
                " sWLYMC,sWLYBH " +
                "  from v_stYCLKC  where 1=1 ";
	          
            // Each checkbox turns its filter on. A checked box with empty text gives like '%%',
            // which matches every non-null value.
            if(chkProductCode.Checked)
		        sSql = sSql + " and sYCLBH like '%" + TextBox1.Text.Replace("'", "''") +"%'";
	        if(CheckBox1.Checked)
	            sSql = sSql+" and sYLJC like '%" + TextBox2.Text.Replace("'", "''") + "%'" ;
            
            if (Checkbox3.Checked)
		        sSql = sSql+" and sWLYBH ='" + WarehouseList.SelectedItem.Value.Replace("'", "''") + "'";
            if(NegativeStockCheck.Checked)
                sSql= sSql +" and dlKCSL < 0 ";
            // The material filter is always applied. With an empty MaterialList, SelectedItem is
            // null and this line throws.
            sSql = sSql
                + " and sHCBH ='" + MaterialList.SelectedItem.Value.Replace("'", "''") + "' ";
            sSql = sSql  +" order by sHCBH , sYCLBH";
            PublicAccess myPublicAccess=new PublicAccess();
	        DataTable dtbl = myPublicAccess.PublicSearchDataTable(sSql);

	        ResultGrid.DataSource=dtbl;

            // The page count is found by ceiling division. For example, 45 rows with PageSize 20
            // gives (45+19)/20 = 3 pages, so page index 2 is kept and 3 falls back to 0. Zero rows
            // give 0 pages and index 0.
            if ((dtbl.Rows.Count+ResultGrid.PageSize-1)/ResultGrid.PageSize > nPageIndex)
                ResultGrid.CurrentPageIndex = nPageIndex;
            else
                ResultGrid.CurrentPageIndex = 0;

	        ResultGrid.DataBind();  

            // A selection is set only when that row exists; otherwise the previous SelectedIndex
            // stays.
            if (ResultGrid.Items.Count > nRowIndex)
                ResultGrid.SelectedIndex = nRowIndex;
        }
        
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0,0);
        }

        private void btnTZ_Click(object sender, System.EventArgs e)
        {
            CheckBox chkSelect=null;
            TextBox txtQty=null;
            int iKCID=0;
            string sSql = "";
            for(int iRow=0; iRow<this.ResultGrid.Items.Count; iRow++)
            {
                // Any exception in a row, such as an ID cell that is not an int, is swallowed and
                // the loop moves to the next row.
                try
                {
                    chkSelect = (CheckBox)ResultGrid.Items[iRow].Cells[1].FindControl("chkSelect");
                    if (chkSelect != null && chkSelect.Checked)
                    {
                        // The ID comes from cell 0, the checkbox from cell 1 and the quantity box
                        // from cell 9, so the grid's column layout must keep these positions.
                        iKCID = int.Parse(ResultGrid.Items[iRow].Cells[0].Text);
                        txtQty = (TextBox)ResultGrid.Items[iRow].Cells[9].FindControl("txtQty");
                        float fQty = 0;
                        if (txtQty != null)
                        {
                            try
                            {
                                // Empty or non-numeric text stops the whole loop with a script
                                // alert written into the response. Rows before it have already
                                // been posted, and the grid is not rebound.
                                fQty = float.Parse(txtQty.Text);
                            }
                            catch(Exception ect)
                            {
                                String msg="<script language= javascript>alert('不是有效的数值型："+ect.Message.ToString()+"');</script>";
                                Response.Write(msg);
                                return;
                            }
                        }
                        else
                        {
                            // A ticked row with no quantity box is skipped.
                            continue;
                        }
                       
                        //更新库存
                        sSql = " exec sp_stYCLKC_TD  " + iKCID.ToString() + ", " + fQty.ToString("R", CultureInfo.InvariantCulture); 
                        // The statement above writes the quantity with the "R" format and
                        // invariant culture, so 2.5 is sent as 2.5 under any locale. Each ticked
                        // row runs as its own call.
                        new PublicAccess().SQLExecute(sSql);

                    }
                }
                catch
                {}
            }

            // Rebinding at the current page and selection shows the quantities after the procedure
            // calls.
            myDataGridBind(this.ResultGrid.CurrentPageIndex, this.ResultGrid.SelectedIndex);

        }

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex,0);
        }

    }
}
