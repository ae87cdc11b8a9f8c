/*
 * Lists sales orders for audit in a master grid, with one row per order, and shows the selected
 * order's lines in a detail grid. It lets the user approve or revoke approval through stored
 * procedures. The status radio list picks the view for both grids and decides which buttons are
 * enabled. myDataGridBind queries the master, puts the selected row's first cell into
 * txtMasterCode, and then calls myDataGridBindDetail, which reads that text box as its
 * order-number filter, so the master must bind first. For status 1, two buttons load
 * AdvanceLinkControl with the selected detail line, and one of them first checks prDDPE.
 */
using System;
using DataAccess.DB;
using DataAccess.Stru;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Configuration;

namespace Web2004
{
    public class SalesOrderAuditPage : PageBase
    {
        protected System.Web.UI.WebControls.DataGrid MasterGrid;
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
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Button btnCheck;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.TextBox DateText;
        protected System.Web.UI.WebControls.TextBox CustomerCodeText;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.CheckBox CustomerOrderCheck;
        protected System.Web.UI.WebControls.TextBox CustomerOrderText;
        /// <summary>
        /// Carries the current order number between the master grid, the detail query and the audit
        /// calls, or the placeholder text when no master row is selected.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtMasterCode;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.Button btnDYSD;
        protected System.Web.UI.WebControls.Button AdvanceLinkButton;
        protected System.Web.UI.WebControls.TextBox ProductText;
        protected System.Web.UI.WebControls.CheckBox Checkbox1;
        /// <summary>
        /// Bound once on first load; its value is used as a prefix filter only while Checkbox1 is
        /// checked.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList SalesmanDropDown;
        /// <summary>
        /// Made visible and loaded with the selected detail line's id by the two advance-link
        /// buttons.
        /// </summary>
        public  SalesOrderAllocationControl AdvanceLinkControl;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)  
			{
				// LangaueVer must be present and numeric, because int.Parse throws otherwise; the
				// value 2 gives English prompts and any other number gives the Chinese ones.
				if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"]) ==2)
				{ 
					// When confirm returns false, the button's postback is stopped, so a refused
					// prompt runs no audit.
					btnCheck.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
					btnCancel.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
				}
				else
				{ 
					btnCheck.Attributes["OnClick"] = "javascript:return confirm('确认核准？');";
					btnCancel.Attributes["OnClick"] = "javascript:return confirm('确认取消核准？');";
				} 
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				new MainProc().myBindDropDownList(SalesmanDropDown,"smXSDD","sYWYBH");
				// The date filter starts on with today's date in the server culture's short
				// format, so the first list only shows orders whose dtDDRQ equals today.
				DateCheck.Checked=true; 
				DateText.Text = System.DateTime.Today.ToString("d"); 
				myDataGridBind(0,0);
			}  
		}
		#region Web 窗体设计器生成的代码

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent attaches every handler before base.OnInit runs, so they are in
			// place before Load; CALDETEC_PageInit from PageBase is called after that.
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
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.AdvanceLinkButton.Click += new System.EventHandler(this.btnDYCX_Click);
			this.btnDYSD.Click += new System.EventHandler(this.btnDYSD_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Doubles single quotes so that user text stays inside the SQL string literal, e.g. O'Hara
        /// becomes O''Hara; null becomes an empty string.
        /// </summary>
        private static String SqlText(String value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds the master list from the filters and then always rebinds the detail grid. A
        /// negative nPageIndex keeps the current page and selection. A negative nRowIndex keeps the
        /// detail grid's page and row instead of resetting them. Callers in this file pass 0 for
        /// nRowIndex.
        /// </summary>
        public void myDataGridBind(int nPageIndex,int nRowIndex)
        {     
			String table = "v_smXSDD";   
            // Index 0 reads v_smXSDD and any other index reads v_smXSDD01; the detail query makes
            // the same choice, so both grids use one view.
            if (rblStatus.SelectedIndex ==0)
                table = "v_smXSDD";
            else
                table = "v_smXSDD01";

			String strSqlCondition ;   
			// A nonzero nLeaderID restricts rows to that unit, e.g. 5 gives nSYDW =5 or 5 = 0,
			// while 0 makes the clause true for every row.
			strSqlCondition =" where ( nSYDW =" + Session["nLeaderID"]+" or " + Session["nLeaderID"]+" = 0 ) "; 
			String strSql =" SELECT max(nXSDDID) as nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ,sDDLB, sYWYBH, sKHBH, sKHJC,sSKBZ ,sum(dlDDJE) as dlDDJE FROM "+ table;
			strSql +=	 strSqlCondition ;

			// Each checked box adds an AND clause; text filters match as prefixes through LIKE,
			// while the date and the customer code need an exact match.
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
            if (Checkbox1.Checked) //业务员
                strSql += " and sYWYBH  like  '" + SqlText(SalesmanDropDown.SelectedItem.Value) + "%' ";
			strSql +=" group by sNBDDBH, sKHDDBH, dtDDRQ,sDDLB, sYWYBH, sKHBH, sKHJC,sSKBZ order by nXSDDID desc   ";  
			DataTable tb = new PublicAccess().PublicSearchDataTable(strSql);
			MasterGrid.DataSource = tb;
            //***显示数据
            if (nPageIndex >= 0) 
            {
                if (MasterGrid.PageCount > nPageIndex) MasterGrid.CurrentPageIndex = nPageIndex; else MasterGrid.CurrentPageIndex = 0;
                MasterGrid.SelectedIndex =-1;
            }
            try
            {
                // DataBind throws when CurrentPageIndex is past the new page count, e.g. page 3
                // kept from a search that now returns one page, so the catch retries from page 0.
                MasterGrid.DataBind();
            }
            catch
            {
                MasterGrid.CurrentPageIndex =0;
                MasterGrid.DataBind();
            }

            // Selects the requested row if the page has that many rows, otherwise the first row;
            // an empty page leaves nothing selected.
            if (nRowIndex >= 0)
                if (MasterGrid.Items.Count > nRowIndex)
                    MasterGrid.SelectedIndex = nRowIndex;
                else
                    if (MasterGrid.Items.Count > 0)
                        MasterGrid.SelectedIndex = 0;


            // Reset first, so an empty result never leaves an old order number for the detail
            // query or the audit.
            txtMasterCode.Text = "无";
            if (MasterGrid.Items.Count > 0)
                if (MasterGrid.SelectedItem == null)
                    txtMasterCode.Text = "无";
                else
                    txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text;

            if (nRowIndex >= 0) 
                myDataGridBindDetail(0, 0);
            else
                myDataGridBindDetail(dgdDetail.CurrentPageIndex , dgdDetail.SelectedIndex);



            // Approval is offered only in status 0 and revocation only in status 1.
            btnCheck.Enabled = (rblStatus.SelectedIndex == 0);
            btnCancel.Enabled = (rblStatus.SelectedIndex == 1);
            AdvanceLinkButton.Enabled = (rblStatus.SelectedIndex == 1);
            btnDYSD.Enabled = (rblStatus.SelectedIndex == 1);

            // In status 1 the advance-link buttons are switched off again, and they are enabled
            // only when a row is selected and its tenth cell differs from the literal compared
            // here; the row click handler repeats this test.
            if (rblStatus.SelectedIndex == 1)
            { 
                AdvanceLinkButton.Enabled = false;
                btnDYSD.Enabled = false;
                if (MasterGrid.Items.Count > 0 && MasterGrid.SelectedItem != null)
                    if (MasterGrid.SelectedItem.Cells[9].Text == "先行订单")
                    {
                        AdvanceLinkButton.Enabled = false;
                        btnDYSD.Enabled = false;
                    }
                    else
                    {
                        AdvanceLinkButton.Enabled = true;
                        btnDYSD.Enabled = true;
                    }
            }
        }
		
		/// <summary>
		/// Lists every line of the order in txtMasterCode from the master's view, ordered by nDDHH;
		/// nZC is nDGSL minus nSHSL, e.g. 100 and 40 give 60.
		/// </summary>
		public void myDataGridBindDetail(int nPageIndex,int nRowIndex)
		{    
			String strSqlCondition ;  
			String strSql;  

            String MasterCode;
            MasterCode = txtMasterCode.Text;

            String table = "v_puCGD"; 
            if (rblStatus.SelectedIndex == 0)
                table = "v_smXSDD";
            else
                table = "v_smXSDD01"; 

            strSql = " SELECT  nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH,       nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW,       ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ,nSHSL,nDGSL-nSHSL as nZC,sSFHB FROM  " + table;
			strSqlCondition =" where  sNBDDBH = '" +  SqlText(MasterCode)+"' "      ;
            strSql = strSql + strSqlCondition + " order by nDDHH ";
            DataTable tb = new PublicAccess().PublicSearchDataTable(strSql);
            dgdDetail.DataSource = tb;
            //***显示数据
            dgdDetail.SelectedIndex =-1;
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
            // cleared, and the advance-link handlers then return early.
            if (dgdDetail.Items.Count > nRowIndex) dgdDetail.SelectedIndex = nRowIndex; else if (dgdDetail.Items.Count > 0) dgdDetail.SelectedIndex = 0; 
		}

        /// <summary>
        /// Stores the clicked order's number, re-evaluates the advance-link buttons for status 1,
        /// and shows that order's lines from the first page.
        /// </summary>
        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            txtMasterCode.Text = MasterGrid.SelectedItem.Cells[0].Text;
            if (rblStatus.SelectedIndex == 1)
            {
                if (MasterGrid.SelectedItem.Cells[9].Text == "先行订单")
                {
                    AdvanceLinkButton.Enabled = false;
                    btnDYSD.Enabled = false;
                }
                else
                {
                    AdvanceLinkButton.Enabled = true;
                    btnDYSD.Enabled = true;
                }
            }
            myDataGridBindDetail(0, 0); 
        }

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind(e.NewPageIndex,0);
        }
        /// <summary>
        /// A value of 1 runs the approve procedure and 0 the revoke procedure, each given the order
        /// number and the session user id. The master is then rebuilt on the same page with row 0
        /// selected.
        /// </summary>
        private void XSDDAudit(int nDDZT)
        {
            String strSql ="";
            if (nDDZT == 0)
                strSql = " exec sp_smXSDD_UnAudit '" + SqlText(txtMasterCode.Text) + "','" + Session["nUserID"] + "' ";
            if (nDDZT == 1)
                strSql = " exec sp_smXSDD_Audit '" + SqlText(txtMasterCode.Text) + "','" + Session["nUserID"] + "' ";
            new PublicAccess().SQLExecute(strSql);
            myDataGridBind(MasterGrid.CurrentPageIndex, 0);
        }

        private void btnCheck_Click(object sender, System.EventArgs e)
        {
            XSDDAudit(1);
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            XSDDAudit(0);
        }

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0,0);
        }

        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            myDataGridBind(0,0);
        }




        private void btnDYCX_Click(object sender, System.EventArgs e)
        {
            // The first cell of the selected detail line is parsed as its id, so a non-numeric
            // cell makes int.Parse throw; the control is then initialised with second argument 0.
            if (dgdDetail.SelectedItem == null) return;
            int nXSDDID =0;
            nXSDDID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);

            smXSDDDetail Temp = new SalesOrderDataAccess().GetsmXSDDInfo(nXSDDID);

            AdvanceLinkControl.Visible = true;
            AdvanceLinkControl.setDataInit(nXSDDID, 0, 1);
            AdvanceLinkControl.myDataGridBind(0,0);
            
        }

        private void btnDYSD_Click(object sender, System.EventArgs e)
        {
            if (dgdDetail.SelectedItem == null) return;
            int nXSDDID = 0;
            nXSDDID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);


            // A line that already has a row in prDDPE with this id gets a message and is not
            // loaded; otherwise the control is initialised with second argument 1.
            String strSql1 = "select nDDID from prDDPE where nDDID = " + nXSDDID.ToString() ;
            DataTable tb1 = new PublicAccess().PublicSearchDataTable(strSql1);
            if (tb1.Rows.Count > 0)
            {
                new MainProc().ShowMessage(this, "对不起，此订单已做生产计划，不能再做先行对应！");
                return;
            }


            smXSDDDetail Temp = new SalesOrderDataAccess().GetsmXSDDInfo(nXSDDID);

            AdvanceLinkControl.Visible = true;
            AdvanceLinkControl.setDataInit(nXSDDID, 1, 1);
            AdvanceLinkControl.myDataGridBind(0, 0);

        }

        /// <summary>
        /// Changes only the detail page and selects its first row; the master grid is not rebound.
        /// </summary>
        private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBindDetail(e.NewPageIndex,0);
        }
		
    }
}
