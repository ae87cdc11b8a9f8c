/*
 * Browses sales orders by status in a master grid, with one row per order, and shows the selected
 * order's lines in a detail grid. It also exports the filtered lines to Excel and opens related
 * screens for a detail line. The five status choices pick one of three views, and two of them add
 * an nDDZT filter that applies to both grids and to the export. myDataGridBind fills the master,
 * stores the selected row's first cell in txtMasterCode, and then calls myDataGridBindDetail,
 * which filters on that text. Seven buttons share one pattern: they take an id from the selected
 * or first detail line and pass it to a MainProc method.
 */
using System;
using DataAccess.DB;
using DataAccess.Stru;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Web2004
{
    public class SalesOrderListPage : PageBase
    {
        protected System.Web.UI.WebControls.DataGrid MasterGrid;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.CheckBox OrderNoCheck;
        protected System.Web.UI.WebControls.TextBox OrderNoText;
        protected System.Web.UI.WebControls.CheckBox DateCheck;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.CheckBox CustomerCodeCheck;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.CheckBox ProductCheck;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.RadioButtonList rblStatus;
        protected System.Web.UI.WebControls.Button btnSearch;
        /// <summary>
        /// Holds the current order number for the detail query, or the placeholder text when no
        /// master row is selected.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtMasterCode;
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.TextBox DateText;
        protected System.Web.UI.WebControls.TextBox CustomerCodeText;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.CheckBox CustomerOrderCheck;
        protected System.Web.UI.WebControls.TextBox CustomerOrderText;
        protected System.Web.UI.WebControls.Button btnPayment;
        protected System.Web.UI.WebControls.Button btnOtherCGD;
        protected System.Web.UI.WebControls.Button btnReceiveData;
        protected System.Web.UI.WebControls.Button btnDetail;
        protected System.Web.UI.WebControls.Button btnDC;
        protected System.Web.UI.WebControls.Button ProductionPlanButton;
        protected System.Web.UI.WebControls.Button btnGZD;
        protected System.Web.UI.WebControls.Button AdvanceLinkButton;
        protected System.Web.UI.WebControls.TextBox ProductText;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if (!this.Page.IsPostBack)
            {
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);
                // The date filter starts on with today's short date, so the first list only shows
                // orders whose dtDDRQ equals today.
                DateCheck.Checked = true;
                DateText.Text = System.DateTime.Today.ToString("d"); 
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
			// Handlers are attached before base.OnInit runs, and CALDETEC_PageInit from PageBase
			// follows it.
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
			this.btnReceiveData.Click += new System.EventHandler(this.btnReceiveData_Click);
			this.ProductionPlanButton.Click += new System.EventHandler(this.btnSCJH_Click);
			this.btnGZD.Click += new System.EventHandler(this.btnGZD_Click);
			this.btnOtherCGD.Click += new System.EventHandler(this.btnOtherCGD_Click);
			this.btnPayment.Click += new System.EventHandler(this.btnPayment_Click);
			this.AdvanceLinkButton.Click += new System.EventHandler(this.btnXXDY_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Doubles single quotes so that user text stays inside the SQL literal, e.g. O'Hara
        /// becomes O''Hara; null becomes an empty string.
        /// </summary>
        private static String SqlText(String value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Unlike a negative-index mode, the page and row are always applied here, and the detail
        /// grid is always rebound from its first page and row.
        /// </summary>
        private void myDataGridBind(int nPageIndex,int nRowIndex)
        {     
			String table = "v_smXSDD";   
            // Indices 1 to 3 share v_smXSDD01 and index 4 uses v_smXSDD02; an index outside 0 to 4
            // keeps the v_smXSDD default.
            switch (rblStatus.SelectedIndex)
            {
                case 0: table = "v_smXSDD"; break;
                case 1: table = "v_smXSDD01"; break;
                case 2: table = "v_smXSDD01"; break;
                case 3: table = "v_smXSDD01"; break;
                case 4: table = "v_smXSDD02"; break;
            }

			String strSqlCondition ;   
			// A nonzero nLeaderID limits rows to that unit, e.g. 5 gives nSYDW =5 or 5 = 0; the
			// value 0 turns the clause into 0 = 0 and matches every row.
			strSqlCondition =" where ( nSYDW =" + Session["nLeaderID"]+" or " + Session["nLeaderID"]+" = 0 ) "; 

			String strSql =" SELECT max(nXSDDID) as nXSDDID,sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH,sDDLB, sKHJC,sSKBZ ,sum(dlDDJE) as dlDDJE FROM "+ table;
			strSql +=	 strSqlCondition ;
		    	
			// Each checked box adds an AND clause; text fields match as prefixes through LIKE,
			// while the date and the customer code must match exactly.
			if (OrderNoCheck.Checked) //Input0 内部订单编号
				strSql +=	 " and sNBDDBH  like  '" +SqlText(OrderNoText.Text) +"%' " ; 
			if (DateCheck.Checked) //Input1 单据日期
				strSql +=	 " and dtDDRQ = '" +SqlText(DateText.Text)+"' " ;
			if (CustomerCodeCheck.Checked) //Input2 客户编号
				strSql +=	 " and sKHBH = '" +SqlText(CustomerCodeText.Text)+"' " ; 
			if (ProductCheck.Checked)
				strSql +=	 " and ( sCPBH like  '" +SqlText(ProductText.Text)+"%' or  sCPJC like  '" +SqlText(ProductText.Text)+"%'  ) " ;
			if (CustomerOrderCheck.Checked) //Input1 客户单号
				strSql +=	 " and sKHDDBH  like  '" +SqlText(CustomerOrderText.Text)+"%' " ;
            // Status 2 keeps lines with nDDZT 1 and status 3 keeps lines with nDDZT 23, while
            // statuses 0, 1 and 4 add nothing. These filters and the product filter act before
            // grouping, so the sums only cover matching lines.
            switch (rblStatus.SelectedIndex)
            {
                case 0: break;
                case 2: strSql += " and nDDZT = 1 "; break;
                case 3: strSql += " and nDDZT = 23 "; break;
            }
            strSql += " group by sNBDDBH, sKHDDBH, dtDDRQ, sDDLB,sYWYBH, sKHBH, sKHJC,sSKBZ order by nXSDDID  desc ";  
			
			DataTable tb = new PublicAccess().PublicSearchDataTable(strSql);
			MasterGrid.DataSource = tb;

            // A page past the old page count is reset to 0 before binding, and the selection is
            // cleared.
            if (MasterGrid.PageCount > nPageIndex) MasterGrid.CurrentPageIndex = nPageIndex; else MasterGrid.CurrentPageIndex = 0;

            //***显示数据
            MasterGrid.SelectedIndex =-1;
            try
            {
                // DataBind throws if the page index is still beyond the new page count, so the
                // catch retries from page 0.
                MasterGrid.DataBind();
            }
            catch
            {
                MasterGrid.CurrentPageIndex =0;
                MasterGrid.DataBind();
            }

            // Selects the requested row if the page has that many rows, otherwise the first row;
            // an empty result leaves nothing selected.
            if (MasterGrid.Items.Count > nRowIndex) 
                MasterGrid.SelectedIndex = nRowIndex; 
            else 
                if (MasterGrid.Items.Count > 0) 
                    MasterGrid.SelectedIndex = 0;
             
            // Reset first, so an empty result never leaves an old order number for the detail
            // query.
            txtMasterCode.Text = "无";
            if (MasterGrid.Items.Count > 0)
                if (MasterGrid.SelectedItem == null) 
                    txtMasterCode.Text = "无";
                else
                    txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text;
 

            //***绑定明细
            myDataGridBindDetail(0, 0);
        }


        /// <summary>
        /// Loads the lines of the order in txtMasterCode from the master's view. It repeats the
        /// product and status filters, but not the header filters, and orders the lines by nDDHH.
        /// </summary>
        private void myDataGridBindDetail(int nPageIndex,int nRowIndex)
        {    
			String strSqlCondition ;  
			String strSql; 

            String MasterCode;
            MasterCode = txtMasterCode.Text;

            String table = "v_smXSDD"; 
            switch (rblStatus.SelectedIndex)
            {
                case 0: table = "v_smXSDD"; break;
                case 1: table = "v_smXSDD01"; break;
                case 2: table = "v_smXSDD01"; break;
                case 3: table = "v_smXSDD01"; break;
                case 4: table = "v_smXSDD02"; break;
            }


            // nZC is nDGSL minus nSHSL, e.g. 100 and 40 give 60.
            strSql = " SELECT  nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH,       nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW,       ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ,nSHSL,nDGSL-nSHSL as nZC,sSFHB FROM  " + table;
			strSqlCondition =" where  sNBDDBH = '" +  SqlText(MasterCode)+"' "      ;
            strSql = strSql + strSqlCondition;
			if (ProductCheck.Checked)
				strSql +=	 " and ( sCPBH like  '" +SqlText(ProductText.Text)+"%' or  sCPJC like  '" +SqlText(ProductText.Text)+"%'  ) " ;

            switch (rblStatus.SelectedIndex)
            {
                case 0: break;
                case 2: strSql += " and nDDZT = 1 "; break;
                case 3: strSql += " and nDDZT = 23 "; break;
            }

            strSql += " order by nDDHH ";
            DataTable tb = new PublicAccess().PublicSearchDataTable(strSql);
            dgdDetail.DataSource = tb;
            //***显示数据
            dgdDetail.SelectedIndex =-1;
            // Same page clamp and retry-on-failure as the master grid.
            if (dgdDetail.PageCount > nPageIndex) dgdDetail.CurrentPageIndex = nPageIndex; else dgdDetail.CurrentPageIndex = 0;
            try
            {
                dgdDetail.DataBind();
            }
            catch
            {
                dgdDetail.CurrentPageIndex =0;
                dgdDetail.DataBind();
            } 
            // A row past the end falls back to the first row; with no rows the selection stays
            // cleared, so the id buttons fall back to 0 and return.
            if (dgdDetail.Items.Count > nRowIndex) dgdDetail.SelectedIndex = nRowIndex; else if (dgdDetail.Items.Count > 0) dgdDetail.SelectedIndex = 0; 
        }

        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Shows the clicked order's lines from the first page without rebinding the master
            // grid.
            txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text;
            myDataGridBindDetail(0, 0);
        }

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Moves to the requested master page and selects its first row, which also reloads the
            // detail grid.
            myDataGridBind(e.NewPageIndex,0);
        }

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0,0);
        }

        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            myDataGridBind(0,0);
        }




        /// <summary>
        /// The id comes from the selected detail row's first cell, or from the first row when none
        /// is selected. It stays 0 only when the grid is empty, and then nothing is opened. A
        /// non-numeric cell makes int.Parse throw.
        /// </summary>
        private void btnDetail_Click(object sender, System.EventArgs e)
        {
            int nNotifyID = 0;

            if (dgdDetail.SelectedItem != null)
                nNotifyID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
            else
                if (dgdDetail.Items.Count > 0)
                nNotifyID = int.Parse(dgdDetail.Items[0].Cells[0].Text);

            if (nNotifyID == 0) return;
            new MainProc().OpenDetailData(this, "smXSDD", nNotifyID);
        }

        /// <summary>
        /// Same id choice as btnDetail_Click; the id is passed to OpenDDSHMX.
        /// </summary>
        private void btnReceiveData_Click(object sender, System.EventArgs e)
        {
            int nNotifyID = 0;

            if (dgdDetail.SelectedItem != null)
                nNotifyID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
            else
                if (dgdDetail.Items.Count > 0)
                nNotifyID = int.Parse(dgdDetail.Items[0].Cells[0].Text);

            if (nNotifyID == 0) return;
            new MainProc().OpenDDSHMX(this, nNotifyID);
        }

        /// <summary>
        /// Same id choice as btnDetail_Click; the id is passed to OpenDDYSZK.
        /// </summary>
        private void btnPayment_Click(object sender, System.EventArgs e)
        {
            int nNotifyID = 0;

            if (dgdDetail.SelectedItem != null)
                nNotifyID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
            else
                if (dgdDetail.Items.Count > 0)
                nNotifyID = int.Parse(dgdDetail.Items[0].Cells[0].Text);

            if (nNotifyID == 0) return;
            new MainProc().OpenDDYSZK(this, nNotifyID);
        }

        /// <summary>
        /// Same id choice as btnDetail_Click; the id is passed to OpenDDFPMX.
        /// </summary>
        private void btnOtherCGD_Click(object sender, System.EventArgs e)
        {
            int nNotifyID = 0;

            if (dgdDetail.SelectedItem != null)
                nNotifyID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
            else
                if (dgdDetail.Items.Count > 0)
                nNotifyID = int.Parse(dgdDetail.Items[0].Cells[0].Text);

            if (nNotifyID == 0) return;
            new MainProc().OpenDDFPMX(this, nNotifyID);
        }

        /// <summary>
        /// Changes only the detail page and selects its first row.
        /// </summary>
        private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBindDetail(e.NewPageIndex,0);
        }

        /// <summary>
        /// Exports line-level rows that match the current filters and status, without grouping. It
        /// covers all matching orders, not just the shown page or the selected order.
        /// </summary>
        private void btnDC_Click(object sender, System.EventArgs e)
        {

            String table = "v_smXSDD";
            switch (rblStatus.SelectedIndex)
            {
                case 0: table = "v_smXSDD"; break;
                case 1: table = "v_smXSDD01"; break;
                case 2: table = "v_smXSDD01"; break;
                case 3: table = "v_smXSDD01"; break;
                case 4: table = "v_smXSDD02"; break;
            }


            String strSqlCondition;
            strSqlCondition = " where ( nSYDW =" + Session["nLeaderID"] + " or " + Session["nLeaderID"] + " = 0 ) ";

            // sKHDDBH gets the prefix PO= and sCPJC gets a fixed label, each after rtrim removes
            // trailing blanks, so every exported cell carries its label; lines are ordered by
            // ascending nXSDDID.
            String strSql = " SELECT  nXSDDID, sNBDDBH, sKHDDBH='PO='+rtrim(sKHDDBH), dtDDRQ, sYWYBH, sKHBH, sKHJC, nDDHH, sCPBH,      sCPJC='品名='+rtrim(sCPJC),  nDGSL,  sCPDW,dlDGDJ, dlDDJE, dtJHRQ, sDDBZ,         sDDLB, sSHDZ,nSHSL FROM  "+ table;
            strSql += strSqlCondition;

            if (OrderNoCheck.Checked) //Input0 内部订单编号
                strSql += " and sNBDDBH  like  '" + SqlText(OrderNoText.Text) + "%' ";
            if (DateCheck.Checked) //Input1 单据日期
                strSql += " and dtDDRQ = '" + SqlText(DateText.Text) + "' ";
            if (CustomerCodeCheck.Checked) //Input2 客户编号
                strSql += " and sKHBH = '" + SqlText(CustomerCodeText.Text) + "' ";
            if (ProductCheck.Checked)
                strSql += " and ( sCPBH like  '" + SqlText(ProductText.Text) + "%' or  sCPJC like  '" + SqlText(ProductText.Text) + "%'  ) ";
            if (CustomerOrderCheck.Checked) //Input1 客户单号
                strSql += " and sKHDDBH  like  '" + SqlText(CustomerOrderText.Text) + "%' ";

            switch (rblStatus.SelectedIndex)
            {
                case 0: break;
                case 2: strSql += " and nDDZT = 1 "; break;
                case 3: strSql += " and nDDZT = 23 "; break;
            }
            strSql += "   order by nXSDDID ";

            DataTable tb = new PublicAccess().PublicSearchDataTable(strSql);
 
            // Nothing is sent when no rows match. The file name is XSDD followed by year, month
            // and day without zero padding, so its length varies.
            if (tb.Rows.Count > 0)
                ExportExcel.exportToExcel(Response, Server,tb, "XSDD" + System.DateTime.Today.Year.ToString() + System.DateTime.Today.Month.ToString() + System.DateTime.Today.Day.ToString());

        }

        /// <summary>
        /// Same id choice as btnDetail_Click; the id is passed to OpenGZDData.
        /// </summary>
        private void btnGZD_Click(object sender, System.EventArgs e)
        {
            int nNotifyID = 0;

            if (dgdDetail.SelectedItem != null)
                nNotifyID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
            else
                if (dgdDetail.Items.Count > 0)
                    nNotifyID = int.Parse(dgdDetail.Items[0].Cells[0].Text);

            if (nNotifyID == 0) return;
            new MainProc().OpenGZDData(this, nNotifyID);
        }

        /// <summary>
        /// Same id choice as btnDetail_Click; the id is passed to OpenMPSData.
        /// </summary>
        private void btnSCJH_Click(object sender, System.EventArgs e)
        {
            int nNotifyID = 0;

            if (dgdDetail.SelectedItem != null)
                nNotifyID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
            else
                if (dgdDetail.Items.Count > 0)
                    nNotifyID = int.Parse(dgdDetail.Items[0].Cells[0].Text);

            if (nNotifyID == 0) return;
            new MainProc().OpenMPSData(this, nNotifyID);
        }

        /// <summary>
        /// Same id choice as btnDetail_Click; the id is passed to OpenDDXXDYData.
        /// </summary>
        private void btnXXDY_Click(object sender, System.EventArgs e)
        {
            int nNotifyID = 0;

            if (dgdDetail.SelectedItem != null)
                nNotifyID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
            else
                if (dgdDetail.Items.Count > 0)
                    nNotifyID = int.Parse(dgdDetail.Items[0].Cells[0].Text);

            if (nNotifyID == 0) return;
            new MainProc().OpenDDXXDYData(this, nNotifyID);
        }

		
    }
}
