/*
 * Lists sales invoices in a master grid and their line items in a detail grid, and lets the user
 * approve or revoke approval of the selected invoice and open print windows for it. myDataGridBind
 * builds a grouped query from the checked filters against one of two views chosen by rblStatus,
 * binds the master grid, then stores the selected invoice number in txtMasterCode. setnDot and
 * myDataGridBindDetail both read that text box, so they must run after it is set. Every event
 * handler funnels back into these binds, making txtMasterCode the shared key for the grids, the
 * audit procedures and the report URLs.
 */
using System;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// Web Page SalesInvoiceAuditPage.
	/// </summary>
	public class SalesInvoiceAuditPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid MasterGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox ByNbddCheck;
		protected System.Web.UI.WebControls.TextBox NbddFilterBox;
		protected System.Web.UI.WebControls.CheckBox ByDateCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox ByProductCheck;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ByShdCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox DateFilterBox;
		protected System.Web.UI.WebControls.TextBox ProductFilterBox;
		protected System.Web.UI.WebControls.CheckBox ByCustomerCodeCheck;
		protected System.Web.UI.WebControls.TextBox CustomerCodeFilterBox;
		protected System.Web.UI.WebControls.CheckBox ByInvoiceNoCheck;
		protected System.Web.UI.WebControls.TextBox InvoiceNoFilterBox;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.Button btnPrintZXD;
		protected System.Web.UI.WebControls.Button btnPrintFP;
		protected System.Web.UI.WebControls.CheckBox ckTao;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		/// <summary>
		/// Holds the customer's decimal-place setting written by setnDot; the invoice print passes
		/// it to the report as nDot.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtDOT;
		protected System.Web.UI.WebControls.TextBox CustomerIdFilterBox;
		protected System.Web.UI.WebControls.CheckBox ByCustomerIdCheck;
		protected System.Web.UI.WebControls.TextBox ExtraFilterBox;

		#region 自动生成代码
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
            this.btnPrintFP.Click += new System.EventHandler(this.btnPrintFP_Click);
            this.btnPrintZXD.Click += new System.EventHandler(this.btnPrintZXD_Click);
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		/// <summary>
		/// Setup runs only on the first request. Later postbacks rely on view state for the
		/// filters, grids and button prompts.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
                // The AppSettings key LangaueVer picks the prompt language: 2 gives English
                // prompts, any other number the localized ones. A missing key or non-numeric value
                // makes this line throw.
                if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2) 
                {
                    // When the user declines the confirm dialog, the script returns false and the
                    // browser cancels the postback, so the server handler never runs.
                    btnCheck.Attributes["OnClick"]=@"javascript:return confirm('Are you sure ？');";
                    btnCancel.Attributes["OnClick"]=@"javascript:return confirm('Are you sure ？');";
                }
                else
                {
                    btnCheck.Attributes["OnClick"]=@"javascript:return confirm('确认核准？');";
                    btnCancel.Attributes["OnClick"]=@"javascript:return confirm('确认取消核准？');";
                }
                 
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);

                // The first view is filtered to today's date, formatted with the server culture's
                // short date pattern ("d"). It is sent as a string literal compared with dtFPRQ.
                ByDateCheck.Checked=true;
                this.DateFilterBox.Text=System.DateTime.Today.ToString("d");
                myDataGridBind(0,0);
			}
		}
        #region 随主程序定义数据的代码
        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal; for example
        /// O'Neil becomes O''Neil. Null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        private static string JsText(string sValue)
        {
            if (sValue == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(sValue.Length);
            foreach (char c in sValue)
            {
                if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == '-' || c == '_') sb.Append(c);
                else sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
            return sb.ToString();
        }

        private void myDataGridBind(int nPageIndex,int nRowIndex)
        {
            string sTable="v_smXSFP";
            // Index 0 reads v_smXSFP and index 1 reads v_smXSFP01; any other value, such as -1
            // with nothing selected, keeps the default v_smXSFP.
            switch (this.rblStatus.SelectedIndex)
            {
                case 0:
                    sTable="v_smXSFP";
                    break;
                case 1:
                    sTable="v_smXSFP01";
                    break;
            }

			// "where 1=1" lets every filter append " and ..." without tracking whether it is the
			// first condition. The view holds one row per line item, as the detail query shows,
			// and the group by collapses them to one row per invoice with summed amounts.
			string s=" SELECT sFPBH, dtFPRQ, sKHBH,sKHJC, sum(dlFPJE) as dlFPJE ,sBZ, ZWSM FROM " + sTable + " where 1=1 " ;
            // Text filters are prefix matches; date and customer ID are exact. Filters are applied
            // before grouping, so with a product filter dlFPJE sums only the matching lines. For
            // example, lines of 100 and 50 where only the first matches give 100.
            if (ByInvoiceNoCheck.Checked) s= s + " and sFPBH  like  '" +SqlText(this.InvoiceNoFilterBox.Text) + "%' ";
            if (ByNbddCheck.Checked) s= s + " and sNBDDBH  like  '" +SqlText(this.NbddFilterBox.Text) + "%' ";
            if (ByDateCheck.Checked ) s= s + " and dtFPRQ = '" +SqlText(this.DateFilterBox.Text) + "' ";
            if (ByProductCheck.Checked ) s= s + " and  ( sCPBH like '" +SqlText(this.ProductFilterBox.Text) + "%' or sCPJC  like '" +SqlText(this.ProductFilterBox.Text) + "%' ) ";
            if (ByShdCheck.Checked) s= s + " and sSHDBH  like  '" +SqlText(this.ExtraFilterBox.Text) + "%' ";
            if (ByCustomerCodeCheck.Checked) s= s + " and sKHDH  like  '" +SqlText(this.CustomerCodeFilterBox.Text) + "%' ";
            if (ByCustomerIdCheck.Checked) s= s + " and sKHBH = '" +SqlText(this.CustomerIdFilterBox.Text) + "' ";


            s=s+"  group by sFPBH, dtFPRQ, sKHBH,sKHJC, sBZ, ZWSM  order by sFPBH ";
            
            //绑定数据
            System.Data.DataTable dt=new DataAccess.DB.PublicAccess().PublicSearchDataTable(s);
            this.MasterGrid.DataSource=dt;
            // PageCount may still reflect the previous binding, so this check can pass with an
            // index the new data lacks. DataBind then throws and the catch rebinds from page 0.
            if (MasterGrid.PageCount>nPageIndex ) MasterGrid.CurrentPageIndex=nPageIndex;
            else MasterGrid.CurrentPageIndex=0;
            try {MasterGrid.DataBind();}
            catch 
            {
                MasterGrid.CurrentPageIndex=0;
                MasterGrid.DataBind();
            }
            // Selects the requested row if it exists, otherwise the first row. An empty grid
            // leaves the selection unchanged.
            if (MasterGrid.Items.Count>nRowIndex ) MasterGrid.SelectedIndex=nRowIndex;
            else  if (MasterGrid.Items.Count>0 ) MasterGrid.SelectedIndex=0;

            // Resets the key to a fixed placeholder text. With no rows, the detail query and
            // setnDot search for that literal as an invoice number and normally find nothing.
            this.txtMasterCode.Text="无";
            if (MasterGrid.Items.Count>0 )
                if (MasterGrid.SelectedItem == null) this.txtMasterCode.Text="无";
                else this.txtMasterCode.Text=this.MasterGrid.SelectedItem.Cells[0].Text;
            
            // Must follow the assignment of txtMasterCode, which setnDot reads.
            this.setnDot();

            myDataGridBindDetail(0,0);
            // Approval is offered only in the index-0 view; revoking and both prints are offered
            // only in the index-1 view.
            btnCheck.Enabled=rblStatus.SelectedIndex==0;
            btnCancel.Enabled=rblStatus.SelectedIndex==1;
            btnPrintFP.Enabled=rblStatus.SelectedIndex==1;
            btnPrintZXD.Enabled=rblStatus.SelectedIndex==1;
            
		}
		/// <summary>
		/// Takes the invoice number from txtMasterCode and the view from rblStatus, as the master
		/// bind does. It repeats the product filter so the listed lines match those summed in the
		/// master row.
		/// </summary>
		private void myDataGridBindDetail(int nPageIndex,int nRowIndex)
		{
            //绑定数据
			string s=txtMasterCode.Text ;          

            string sTable="v_smXSFP";
            switch (this.rblStatus.SelectedIndex)
            {
                case 0:
                    sTable="v_smXSFP";
                    break;
                case 1:
                    sTable="v_smXSFP01";
                    break;
            }

            string sqlstr="select  nXSFPID, sNBDDBH , sKHDH, nSHDSL, dlFPDJ, dlFPJE, sCPBH, sCPJC,       sCPDW  from  " + sTable +  " where  sFPBH = '" +SqlText(s) +"' " ; 

            if (ByProductCheck.Checked ) sqlstr= sqlstr+ " and  ( sCPBH like '" +SqlText(ProductFilterBox.Text) + "%' or sCPJC  like '" +SqlText(ProductFilterBox.Text) + "%' ) " ;
            sqlstr = sqlstr + " order by nSHDID " ;

            System.Data.DataTable dt=new PublicAccess().PublicSearchDataTable(sqlstr);
			dgdDetail.DataSource=dt;
            if (dgdDetail.PageCount>nPageIndex ) dgdDetail.CurrentPageIndex=nPageIndex;
            else dgdDetail.CurrentPageIndex=0;
			try {dgdDetail.DataBind();}
			catch 
			{
                dgdDetail.CurrentPageIndex=0;
                dgdDetail.DataBind();
			}
            if (dgdDetail.Items.Count>nRowIndex ) dgdDetail.SelectedIndex=nRowIndex;
            else  if (dgdDetail.Items.Count>0 ) dgdDetail.SelectedIndex=0;
		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{							
			// Reached only through a row selection, so SelectedItem is set. Its first cell becomes
			// the key before the decimals and detail are refreshed.
			this.txtMasterCode.Text =this.MasterGrid.SelectedItem.Cells[0].Text;
            this.setnDot();
			myDataGridBindDetail(0,0);
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Moving to another page always selects that page's first row and reloads its details.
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
        /// nFPZT 1 runs sp_smXSFP_Audit and 0 runs sp_smXSFP_UnAudit, each with the invoice number
        /// and the session's nUserID. Any other value leaves the command empty.
        /// </summary>
        private void smXSFPAudit(int nFPZT)
        {
            string s="";
            if (nFPZT==0) s=" exec sp_smXSFP_UnAudit '" +SqlText(this.txtMasterCode.Text)+"','" +SqlText(Session["nUserID"].ToString())+"' " ;
            if (nFPZT==1) s=" exec sp_smXSFP_Audit '" +SqlText(this.txtMasterCode.Text)+"','" +SqlText(Session["nUserID"].ToString())+"' " ;
            new PublicAccess().SQLExecute(s);
            // Narrows the list to the processed invoice and switches rblStatus to nFPZT, so the
            // invoice reappears in the view for its new status. Setting SelectedIndex in code does
            // not raise SelectedIndexChanged, so the explicit rebind is needed.
            this.ByInvoiceNoCheck.Checked=true;
            this.InvoiceNoFilterBox.Text=txtMasterCode.Text;
            this.rblStatus.SelectedIndex=nFPZT;
            myDataGridBind(this.MasterGrid.CurrentPageIndex,0);
            return;
        }
     

        #endregion
        #region 程序员自定义的代码

        private void btnCheck_Click(object sender, System.EventArgs e)
        {
            this.smXSFPAudit(1);
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.smXSFPAudit(0);
        }
        private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            this.myDataGridBindDetail(e.NewPageIndex,0);
        }
        private void btnPrintFP_Click(object sender, System.EventArgs e)
        {
            // With no rows, txtMasterCode holds only the placeholder, so there is nothing to
            // print.
            if (this.MasterGrid.Items.Count==0)  return;

            // 页码控制
            
            int n1,n2;
            // Parsing only validates the input; the URL below carries the original text, escaped
            // by JsText. Invalid input writes an alert script and stops.
            try{n1=int.Parse(this.txtPageNo.Text);}
            catch
            {
                string Isent="<script language= javascript>alert('Invalid PageNO：" + JsText(this.txtPageNo.Text) + "');</script>";
                Response.Write(Isent);
                return; 
            }

            try{n2=int.Parse(this.txtLines.Text);}
            catch
            {
                string Isent="<script language= javascript>alert('Invalid Lines：" + JsText(this.txtLines.Text) + "');</script>";
                Response.Write(Isent);
                return; 
            }

            int nN=0;
            // ckTao becomes nTao=1 when checked, else 0.
            if (this.ckTao.Checked) nN=1;
            string Rsent="";
            Rsent = "<script language='JavaScript'>";
            // The window name 'report' makes the browser reuse one window for repeated prints.
            Rsent = Rsent + "	window.open ('../Report/rptInvoiceNew.aspx?sFPBH=" + JsText(this.txtMasterCode.Text)+"&nPageNo="+JsText(this.txtPageNo.Text) +"&nLines="+JsText(this.txtLines.Text) +"&nTao="+nN.ToString()+"&nDot="+JsText(this.txtDOT.Text)+"', 'report','') </script>";
            Response.Write(Rsent);	        
        }
        private void btnPrintZXD_Click(object sender, System.EventArgs e)
        {
            // Unlike the invoice print, page number and line count are passed without validation,
            // and nDot is not sent.
            if (this.MasterGrid.Items.Count==0)  return;


            int nN=0;
            if (this.ckTao.Checked) nN=1;
            string Rsent="";
            Rsent = "<script language='JavaScript'>";
                Rsent = Rsent + "	window.open ('../Report/rptPackingListNew.aspx?sFPBH=" + JsText(this.txtMasterCode.Text)+"&nPageNo="+JsText(this.txtPageNo.Text) +"&nLines="+JsText(this.txtLines.Text) +"&nTao="+nN.ToString()+ "', 'report','') </script>";
            Response.Write(Rsent);	        
        }
        /// <summary>
        /// Always reads v_smXSFP01 whatever rblStatus selects. When no row matches, the customer
        /// lookup is made with an empty code, and its nFPXSW value goes into txtDOT.
        /// </summary>
        private void setnDot()
        {
            this.txtDOT.Text="0";
            int nDot=0;
            string sKHBH="";
            string sFPBH=txtMasterCode.Text;

            string sqlstr=" select sKHBH   FROM  v_smXSFP01 where sFPBH = '" +SqlText(sFPBH) + "' " ;
            System.Data.DataTable dt=new PublicAccess().PublicSearchDataTable(sqlstr);
            if (dt.Rows.Count >0)
                sKHBH=dt.Rows[0][0].ToString().Trim();
            nDot=new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(sKHBH).nFPXSW;
            this.txtDOT.Text =nDot.ToString();
        }
        #endregion
	}
}
