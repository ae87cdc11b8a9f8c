/*
 * Lists payment vouchers from one of two views picked by rblStatus, filtered by optional voucher
 * number, date, cheque number and payee code, and shows the line items of the selected voucher in
 * a second grid. Every search, status switch, paging step and approval goes through
 * myDataGridBind. That method rebinds the master grid, stores the selected voucher's id in
 * txtMasterCode, then calls myDataGridBindDetail with that id. Approval and withdrawal run stored
 * procedures for the stored id, and clearing deletes the ticked detail rows. txtMasterCode is the
 * shared state that the detail paging, approval and clearing handlers read back on later
 * postbacks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DataAccess.DB;
using DataAccess.Stru;




namespace Web2004
{
	public class PaymentVoucherPage2 : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox chkVoucherCode;
		protected System.Web.UI.WebControls.TextBox txtVoucherCode;
		protected System.Web.UI.WebControls.CheckBox chkDate;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox chkCheckNo;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.CheckBox chkSupplierCode;
		protected System.Web.UI.WebControls.TextBox txtSupplierCode;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox txtCheckNo;
		protected System.Web.UI.WebControls.Button btnQCYCXM;



		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!Page.IsPostBack)
			{
                // A LangaueVer setting of 2 selects the English prompt and any other number
                // selects the Chinese one. When the onclick confirm returns false, the postback
                // stops, so the server Click handler runs only after the user agrees. The null
                // check leaves an attribute that is already set as it is.
                if (btnCheck.Attributes["OnClick"] == null)
                    if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                        btnCheck.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');"; 
                    else
                    btnCheck.Attributes["OnClick"] = "javascript:return confirm('确认核准？');"; 

                if (btnCancel.Attributes["OnClick"] == null)                    
                   if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                    btnCancel.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";  	
                   else
                    btnCancel.Attributes["OnClick"] = "javascript:return confirm('确认取消核准？');";  	

                if (btnQCYCXM.Attributes["OnClick"] == null)                    
                   if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                    btnQCYCXM.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";  	
                   else
                    btnQCYCXM.Attributes["OnClick"] = "javascript:return confirm('清除已冲帐项目？');";  	
                
               new LanguageChange().WriteControlText(this);                                         // 写多语言属性（后从表中动态选出填充控件的Text)
                new LanguageChange().ReadControlText(this);                                          // 写资料属性（后从资料表中动态选出填充控件的Attributes)  

            // The first load filters to today's date in the server culture's short date format,
            // and the date filter compares dtFKRQ with that text.
            chkDate.Checked =true ; 
            txtDate.Text  = System.DateTime.Today.ToString("d") ; 

            myDataGridBind( 0, 0 );
			}
		}

		protected override void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The base init runs before CALDETEC_PageInit, so the page-level check sees a page whose
			// controls are already built.
			base.OnInit(e);
            CALDETEC_PageInit(this);            //做权限校验，和设置页面浏览时选样式 
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnQCYCXM.Click += new System.EventHandler(this.btnQCYCXM_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}

        /// <summary>
        /// Doubles every single quote so a typed value stays inside the quoted SQL literal it is
        /// joined into; for example, O'Neil becomes O''Neil. Null becomes an empty string.
        /// </summary>
        private static string SqlText(string strValue)
        {
            if (strValue == null) return "";
            return strValue.Replace("'", "''");
        }

        /// <summary>
        ///  主DataGrid控制
        /// </summary>
        /// <param name="nPageIndex"></param>
        /// <param name="nRowIndex"></param>
        private void myDataGridBind(int nPageIndex, int nRowIndex)
        {
            // Index 0 of rblStatus reads v_acFKPZ and any other index reads v_acFKPZ01. The same
            // index later decides which action buttons are enabled.
            string strTable = "v_acFKPZ";
            if (rblStatus.SelectedIndex == 0) strTable = "v_acFKPZ"; else strTable = "v_acFKPZ01";

            string strSelect = "SELECT nFKPZID, sFKPZH, dtFKRQ, sFKDXBH, sFKDXMC, nFKFSID, sFKBZ, sFKZY,       dlFKJE, sYHID, dtXTSJ, sZPHM, sZPRQ, sFKLX, sFKPZZ, sYHMC, sYHZH, sJSR,       nFKPZZT,dlCZJE FROM  " + strTable + "  where 1=1 ";

            // Each ticked filter adds an AND clause. The LIKE filters are prefix matches, so
            // voucher text FK01 yields sFKPZH like 'FK01%'. The date filter is an exact match
            // against the text as typed.
            if (chkVoucherCode.Checked) strSelect = strSelect + " and sFKPZH  like  '" + SqlText(txtVoucherCode.Text) + "%' ";
            if (chkDate.Checked) strSelect = strSelect + " and dtFKRQ = '" + SqlText(txtDate.Text) + "' ";
            if (chkCheckNo.Checked) strSelect = strSelect + " and ( sZPHM like  '" + SqlText(txtCheckNo.Text) + "%'   ) ";
            if (chkSupplierCode.Checked) strSelect = strSelect + " and sFKDXBH  like  '" + SqlText(txtSupplierCode.Text) + "%' ";
            strSelect = strSelect + "  order by sFKPZH ";
            PublicAccess pa = new PublicAccess();
            DataTable dt = pa.PublicSearchDataTable(strSelect) ;

            dgd.DataSource = dt;
            // PageCount still reflects the previous binding, so this check only catches indexes
            // past the old page count. When the new result has fewer pages, DataBind throws and
            // the catch rebinds at page 0.
            if (dgd.PageCount > nPageIndex)
                dgd.CurrentPageIndex = nPageIndex;
            else
                dgd.CurrentPageIndex = 0;
            try
            {
                dgd.DataBind();
            }
            catch
            {
                dgd.CurrentPageIndex = 0;
                dgd.DataBind();
            }

            // A requested row beyond the rows on the page falls back to row 0; with no rows,
            // nothing is selected.
            if (dgd.Items.Count > nRowIndex)
                dgd.SelectedIndex = nRowIndex;
            else
                if (dgd.Items.Count > 0)
                    dgd.SelectedIndex = 0;

            // Cell 0 of a master row holds nFKPZID. "0" is kept when the grid is empty, so the
            // later int.Parse calls on this box still succeed.
            txtMasterCode.Text  = "0";
            if( dgd.Items.Count >0 ) 
            {
                if( dgd.SelectedItem == null )    //校验是否有选中行
                    txtMasterCode.Text  = "0";
                else
                txtMasterCode.Text  = dgd.SelectedItem.Cells[0].Text;                
             }

            // The detail grid always restarts at its first page for the voucher now selected.
            myDataGridBindDetail(0,0,int.Parse(txtMasterCode.Text)); 
            // Approval and clearing are enabled only on the index-0 list, and withdrawal only on
            // the other list.
            this.btnCheck.Enabled =  rblStatus.SelectedIndex == 0;
            this.btnCancel.Enabled = rblStatus.SelectedIndex ==1 ;
            this.btnQCYCXM.Enabled  = rblStatus.SelectedIndex == 0;

        }
        /// <summary>
        ///  主DataGrid从表
        /// </summary>
        /// <param name="nPageIndex"></param>
        /// <param name="nRowIndex"></param>
        public void myDataGridBindDetail(int nPageIndex, int nRowIndex, int nFKPZID)
        {
            // The id is an int rendered as digits, so it needs no quoting; the query returns the
            // line items of that one voucher.
            string strSelect = "SELECT nFKPZMXID, nFKPZID, dlFKJE, nYFZKID, sFKDXBH, sFKDXMC, dtYFRQ,     sFKBZ,sFPBH,  dlYFJE FROM v_acFKPZMX where nFKPZID ="+nFKPZID.ToString() ;

            PublicAccess pa = new PublicAccess();
            DataTable dt = pa.PublicSearchDataTable(strSelect);

            dgdDetail.DataSource = dt;
            // Uses the same paging check and page-0 retry as the master grid.
            if (dgdDetail.PageCount > nPageIndex)
                dgdDetail.CurrentPageIndex = nPageIndex;
            else
                dgdDetail.CurrentPageIndex = 0;
            try
            {
                dgdDetail.DataBind();
            }
            catch
            {
                dgdDetail.CurrentPageIndex = 0;
                dgdDetail.DataBind();
            }
        }

        /// <summary>
        /// 切换从表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Only the detail grid is rebound here, while the master grid keeps its page and the
            // new selection.
            txtMasterCode.Text  = dgd.SelectedItem.Cells[0].Text;
            myDataGridBindDetail(0,0,int.Parse(txtMasterCode.Text)); 
        }
        /// <summary>
        /// 切换页面方法
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            myDataGridBind( e.NewPageIndex, 0);
        }
        /// <summary>
        /// 核准、取消付款核准方法
        /// </summary>
        /// <param name="nDDZT">0，取消，1，核准</param>
        private void FKPZAudit(int nDDZT)
        {
            // If txtMasterCode does not parse, the id stays 0 and the procedure still runs with id
            // 0.
            int nMasterCode = 0;
            try
            {
                nMasterCode = int.Parse(txtMasterCode.Text);
            }
            catch
            {
            }
            string strAudit = "";
            // nDDZT 0 runs the withdrawal procedure and 1 runs the approval procedure, each given
            // the voucher id as its only argument.
            if (nDDZT == 0)
                strAudit = " exec sp_acFKPZ_UnAudit " + nMasterCode.ToString() + "  ";
            if (nDDZT == 1)
                strAudit = " exec sp_acFKPZ_Audit  " + nMasterCode.ToString() + "  "; 
            new PublicAccess().SQLExecute(strAudit) ;
            // The master grid keeps its current page but the selection resets to that page's first
            // row.
            myDataGridBind(dgd.CurrentPageIndex, 0 );
        }
        /// <summary>
        /// 核准
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheck_Click(object sender, System.EventArgs e)
        {
            // Approval requires at least one line item on the detail grid's current page and equal
            // decimal values in cells 5 and 6 of the selected master row; the messages call these
            // the payment amount and the offset amount. FKPZAudit(1) runs only when both
            // conditions hold.
            if (dgdDetail.Items.Count == 0 )
            {//无明细记录，不能核准                
                new MainProc().ShowMessage(this, "无冲帐项目，不可做核准操作！");
            }
            else
                if (decimal.Parse(dgd.SelectedItem.Cells[5].Text) != decimal.Parse(dgd.SelectedItem.Cells[6].Text))
            {//金额不符
                    new MainProc().ShowMessage(this, "付款金额与冲帐金额不符，不可做核准操作！");
            }
            else
                FKPZAudit(1); 
        }
        /// <summary>
        /// 取消核准
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            FKPZAudit(0); 
        }
        /// <summary>
        /// 查询方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            // A new search starts again at page 0, row 0.
            myDataGridBind( 0, 0 );
        }

        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Switching the status list also restarts at page 0, row 0, and this rebind flips
            // which action buttons are enabled.
            myDataGridBind( 0, 0 );        
        }

        private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Detail paging reads the voucher id that the last master bind or selection saved in
            // txtMasterCode.
            myDataGridBindDetail(e.NewPageIndex, 0, int.Parse(txtMasterCode.Text));
        }
        //清除已冲帐项目
        private void btnQCYCXM_Click(object sender, System.EventArgs e)
        {
            int inKcxmId = 0;
            
            // With no master row there is no voucher whose items could be cleared.
            if( dgd.Items.Count == 0 ) return ;         

            if( dgd.SelectedItem == null )     
                    return ;

            CheckBox myCheckBox = null;
            // dgdDetail.Items holds only the rows of the detail page on screen, so only ticked
            // rows there are deleted. Cell 0 gives the row id and cell 1 holds the chkSelect box.
            // A row that fails to parse or delete is skipped and the loop continues.
            for (int i = 0; i < dgdDetail.Items.Count; i++)
            {
                try
                {
                    myCheckBox =((CheckBox) this.dgdDetail.Items[i].Cells[1].FindControl("chkSelect"));
                    if( myCheckBox != null )
                    if( myCheckBox.Checked )
                    {
                        inKcxmId = int.Parse(dgdDetail.Items[i].Cells[0].Text);
                        new acFKPZMXDB().DeleteRecord(inKcxmId);
                    }                
                }
                catch
                {
                }
            }

            // The master grid keeps its page and selected row, and the detail grid is rebuilt from
            // its first page for the stored voucher id.
            this.myDataGridBind(dgd.CurrentPageIndex, dgd.SelectedIndex);
            this.myDataGridBindDetail(0, 0, int.Parse(txtMasterCode.Text));
        }

	}
}
