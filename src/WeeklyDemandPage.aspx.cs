/*
 * Shows material demand for a calculation date as a grid whose columns are headed at seven-day
 * steps, and lets the user export it or open detail pages for one material. On the first request
 * the page sets the date to today and fills the unit list before the first bind. Search, paging
 * and export each call myDataGridBind, which picks a view from the unit list and the
 * exclude-purchased box, adds a condition for each checked filter, and binds the rows. The two
 * detail buttons read column 1 of the selected row, or of the first row when none is selected.
 */
namespace Web2004 {
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.SqlClient;

    /// <summary>
    /// The controls are declared here and wired in InitializeComponent.
    /// </summary>
    public class WeeklyDemandPage : PageBase{
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.DataGrid ResultGrid;
        protected System.Web.UI.WebControls.CheckBox chkMaterialCode;
        protected System.Web.UI.WebControls.TextBox txtMaterialCode;
        protected System.Web.UI.WebControls.TextBox txtCalcDate;
        protected System.Web.UI.WebControls.CheckBox chkMinQty;
        protected System.Web.UI.WebControls.TextBox txtMinQty;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Button btnDC;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.DropDownList UnitDropDown;
        protected System.Web.UI.WebControls.CheckBox chkMaterialShortName;
        protected System.Web.UI.WebControls.TextBox txtMaterialShortName;
        protected System.Web.UI.WebControls.CheckBox chkExcludePurchased;
        protected System.Web.UI.WebControls.Button btnXQMX;
        protected System.Web.UI.WebControls.CheckBox Checkbox1;
        protected System.Web.UI.WebControls.TextBox Textbox1;
        protected System.Web.UI.WebControls.Label lblCaption;
        
        
        /// <summary>
        /// The list must be filled before myDataGridBind, because that method parses
        /// UnitDropDown.SelectedItem.Value and would fail on an empty list.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e) {
            if (!this.Page.IsPostBack) {
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);
            
                // Short-date text in the current culture, so DateTime.Parse in the later steps can
                // read it back.
                txtCalcDate.Text = System.DateTime.Today.ToString("d");//需求日期 重要

                myBindFGS(UnitDropDown);
                myDataGridBind(0,0);
            }
        }
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the Load handler is attached before the
        /// page raises Load.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            CALDETEC_PageInit(this);

        }
		private void InitializeComponent() {    
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
            this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.btnXQMX.Click += new System.EventHandler(this.btnXQMX_Click);
            this.Textbox1.TextChanged += new System.EventHandler(this.Textbox1_TextChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        /// <summary>
        /// nPageIndex and nRowIndex ask for a page and a selected row; either falls back to 0 when
        /// it is out of range.
        /// </summary>
        private void myDataGridBind(int nPageIndex,int nRowIndex){
            string sjoin = "v_plWLFDXQB_W";
            // Values 1 to 4 choose a view; any other value keeps the _W default, and non-numeric
            // text makes int.Parse throw.
            switch (int.Parse(UnitDropDown.SelectedItem.Value)){
                case 1:sjoin = "v_plWLFDXQB_W";break;
                case 2:sjoin = "v_plWLFDXQB_S";break;
                case 3:sjoin = "v_plWLFDXQB_F";break;
                case 4:sjoin = "v_plWLFDXQB_M";break;
                default:break;
            }
            // Replaces the chosen view with its NoCGSL variant; an unknown unit value keeps the
            // view from the first switch.
            if (this.chkExcludePurchased.Checked){
                switch (int.Parse(UnitDropDown.SelectedItem.Value)){
                    case 1: sjoin = "v_plWLFDXQB_W_NoCGSL"; break;
                    case 2: sjoin = "v_plWLFDXQB_S_NoCGSL"; break;
                    case 3: sjoin = "v_plWLFDXQB_F_NoCGSL"; break;
                    case 4: sjoin = "v_plWLFDXQB_M_NoCGSL"; break;
                    default: break;
                }
            }
            //设置表头
            DateTime dt0;
            // An unreadable date shows a message and leaves the grid as it was.
            try{
                dt0 = DateTime.Parse(this.txtCalcDate.Text);
            }
            catch{
                new MainProc().ShowMessage(this,"请输入有效的计算日期！");
                return;
            }
            // Fifteen headers, columns 8 to 22, each seven days after the last: for 3/1 they read
            // 3月1日, 3月8日 and so on up to 6月7日 for column 22. The grid needs at least 23 columns.
            for (int i = 8; i <= 22; i++){
                this.ResultGrid.Columns[i].HeaderText = dt0.Month.ToString() + "月" + dt0.Day.ToString() + "日";
                dt0 = dt0.AddDays(7);
            }


            //主语句
            string strSQL = "SELECT nWLFDXQID, sYLBH, sYLJC, sKCDW, dlZXQSL, dlXQ0, dlXQ1, dlXQ2, dlXQ3,   " +
            "    dlXQ4, dlXQ5, dlXQ6, dlXQ7, dlXQ8, dlXQ9, dtWLXQRQ, dlXQ10, nXQZT,nXQZT,dlCGZTSL,dlKCSL " +
            " , dlXQ11, dlXQ12, dlXQ13, dlXQ14 " +
            " FROM " + sjoin + " ";
            // Each filter value has its single quotes doubled so that it stays inside its SQL
            // literal; the date text is compared as typed.
            strSQL = strSQL + " where dtWLXQRQ = '" + this.txtCalcDate.Text.Replace("'", "''") + "' ";
            // The % on both sides gives a contains match, and the same holds for the short name
            // below.
            if (this.chkMaterialCode.Checked) strSQL = strSQL + " and   sYLBH like  '%" + this.txtMaterialCode.Text.Replace("'", "''") + "%' ";
            if (this.chkMaterialShortName.Checked) strSQL = strSQL + " and   sYLJC like  '%" + this.txtMaterialShortName.Text.Replace("'", "''") + "%' ";
            if (this.Checkbox1.Checked) {
                // Keeps only materials whose teYLDA row has sZZCS equal to Textbox1.
                strSQL = strSQL + " and sYLBH in (select sYLBH from teYLDA where sZZCS='" + this.Textbox1.Text.Replace("'", "''") + "' ) ";
            }
            // A strictly greater-than test, so a row equal to the entered amount is left out.
            if (this.chkMinQty.Checked) strSQL = strSQL + " and dlZXQSL > '" + this.txtMinQty.Text.Replace("'", "''") + "' ";
            strSQL +=" order by sYLBH  ";
            DataAccess.DB.PublicAccess sqlN = new DataAccess.DB.PublicAccess();
            DataTable dt = new DataTable();
            dt = sqlN.PublicSearchDataTable(strSQL);
            ResultGrid.DataSource = dt;
            // PageCount still reflects the previous bind. If fewer rows now arrive, DataBind can
            // reject the page index, and the catch below then binds page 0.
            if (this.ResultGrid.PageCount > nPageIndex)
                this.ResultGrid.CurrentPageIndex = nPageIndex;
            else
                this.ResultGrid.CurrentPageIndex = 0;
           
            try
            {
                ResultGrid.DataBind();
            }
            catch{
                ResultGrid.CurrentPageIndex = 0;
                ResultGrid.DataBind();
            }
            // Selects the requested row, else the first row, and leaves the selection alone when
            // the page is empty.
            if (ResultGrid.Items.Count > nRowIndex)
                ResultGrid.SelectedIndex = nRowIndex;
            else if (ResultGrid.Items.Count > 0)
                ResultGrid.SelectedIndex = 0;
        }
        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e){
        }
        /// <summary>
        /// A new page always starts with its first row selected.
        /// </summary>
        private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e){
            myDataGridBind(e.NewPageIndex,0);
        }

        private void btnSearch_Click(object sender, System.EventArgs e){
            try{
                DateTime.Parse(this.txtCalcDate.Text);
            }
            catch{
                new MainProc().ShowMessage(this,"请输入有效的计算日期！");
                return;
            }
            myDataGridBind(0,0);
        }

        /// <summary>
        /// Paging is turned off so that every matching row is in the grid when it is written out.
        /// The file name is "MRP" plus today's short date, and paging is turned back on and the
        /// grid rebound afterwards.
        /// </summary>
        private void btnDC_Click(object sender, System.EventArgs e){
            try{
                DateTime.Parse(this.txtCalcDate.Text);
            }
            catch{
                new MainProc().ShowMessage(this,"请输入有效的计算日期！");
                return;
            }
            this.ResultGrid.AllowPaging = false;
            myDataGridBind(0,0);
            if (ResultGrid.Items.Count == 0)return;
            ExportExcel.exportToExcel(Response, Server, ResultGrid,"MRP" + DateTime.Today.ToString("d"));   

            this.ResultGrid.AllowPaging = true;
            myDataGridBind(0,0);
        }

        /// <summary>
        /// Column 1 holds the material code. It is trimmed because cell text may carry padding.
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e)
        {
            string sYLBH="";
            if (ResultGrid.Items.Count == 0)return;
            sYLBH = ResultGrid.Items[0].Cells[1].Text.Trim();
            if (ResultGrid.SelectedItem !=null) sYLBH = ResultGrid.SelectedItem.Cells[1].Text.Trim();
            new MainProc().OpenCGDMXLB(this, sYLBH);
        }

        private void btnXQMX_Click(object sender, System.EventArgs e)
        {
            string sYLBH = "";
            if (ResultGrid.Items.Count == 0)return;
            sYLBH = ResultGrid.Items[0].Cells[1].Text;
            if (ResultGrid.SelectedItem !=null) sYLBH = ResultGrid.SelectedItem.Cells[1].Text;
            string sCustomerCode = "";
            string sProductCode = "";
            // UrlEncode leaves apostrophes as they are, so they become %27; otherwise a quote
            // would end the single-quoted JavaScript string built below.
            string sMaterialCode = HttpUtility.UrlEncode(sYLBH).Replace("'", "%27");
            int nFLCGD = 0;
            if (this.chkExcludePurchased.Checked) nFLCGD = 1;
            // nFGSID comes from Session["nLeaderID"], and ToString throws if that entry is
            // missing. nFLCGD is 1 when purchased quantities are excluded.
            string urlInput = "?sCustomerCode=" + sCustomerCode + "&sProductCode=" + sProductCode +
                "&sMaterialCode=" + sMaterialCode + "&sSaleOrderCode=&nFGSID=" + Session["nLeaderID"].ToString()
                + "&nFLCGD=" + nFLCGD;
            string urlscript;
            urlscript = "<script language='JavaScript'>";
            // The script is written into the response, and the detail report opens in a window
            // named 'report'.
            urlscript = urlscript + "	window.open ('../mrp/rptMaterialInfoForSaleOrderA.aspx" + urlInput + "', 'report') </script>";
            Response.Write(urlscript);
        }

        private void Textbox1_TextChanged(object sender, System.EventArgs e)
        {
        
        }

    }
}
