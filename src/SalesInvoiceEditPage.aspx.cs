/*
 * Edits sales invoice lines. ItemsGrid lists rows of v_smXSFP filtered by an invoice-number prefix
 * and a product prefix, and the form fields show the selected row. Loading, locking and saving the
 * form go through WebTools, keyed by the table name in txtTableName and by the record ID in the
 * first cell of the grid row. Entering a customer code fills the customer fields from
 * CustomerDataAccess, and btnAddDetail hands the header fields to UCsmSHDforprFP1. myDataGridBind
 * stores its invoice filter in txtsFPBH, which later handlers pass back on every rebind.
 */
using System;

namespace Web2004
{
	/// <summary>
	/// Web Page SalesInvoiceEditPage.
	/// </summary>
	public class SalesInvoiceEditPage : PageBase
	{
		public UCsmSHDforprFP UCsmSHDforprFP1;
		public CustomerArchiveControl CustomerSearchControl;
		protected System.Web.UI.WebControls.DataGrid ItemsGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox sKHBH;
		protected System.Web.UI.WebControls.Label 采购员;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox sFPBH;
		protected System.Web.UI.WebControls.TextBox dtFPRQ;
		protected System.Web.UI.WebControls.TextBox sFPLXR;
		protected System.Web.UI.WebControls.TextBox sKHMC;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.TextBox sBZ;
		protected System.Web.UI.WebControls.TextBox dtJHRQ;
		protected System.Web.UI.WebControls.TextBox sLoading;
		protected System.Web.UI.WebControls.TextBox sDischarge;
		protected System.Web.UI.WebControls.TextBox sVessel;
		protected System.Web.UI.WebControls.TextBox sSailing;
		protected System.Web.UI.WebControls.TextBox nSHDSL;
		protected System.Web.UI.WebControls.TextBox sFPBZ;
		protected System.Web.UI.WebControls.TextBox sKHDH;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.TextBox dlFPJE;
		protected System.Web.UI.WebControls.TextBox dlFPDJ;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.TextBox txtsFPBH;
		protected System.Web.UI.WebControls.LinkButton lbtnKHBH;
		protected System.Web.UI.WebControls.Label txtStatus;
		protected System.Web.UI.WebControls.TextBox nSHDID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nXSFPID;
		protected System.Web.UI.WebControls.TextBox nFPZT;
		protected System.Web.UI.WebControls.Button btnDetail;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnAddDetail;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.TextBox sKHSHDZ;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.TextBox sKHFPDZ;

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
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.ItemsGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.ItemsGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnAddDetail.Click += new System.EventHandler(this.btnAddDetail_Click);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.sKHBH.TextChanged += new System.EventHandler(this.sKHBH_TextChanged);
            this.lbtnKHBH.Click += new System.EventHandler(this.lbtnKHBH_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

		/// <summary>
		/// Only the first request sets the delete confirmation, chosen by LangaueVer as on the
		/// audit page. It then locks the form and binds with whatever txtsFPBH holds at that point.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
                if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2) 
                    btnDelete.Attributes["OnClick"]=@"javascript:return confirm('Are you sure ？');";
                else
                    btnDelete.Attributes["OnClick"]=@"javascript:return confirm('确认删除？');";
              
                new LanguageChange().WriteControlText(this);
                new LanguageChange().ReadControlText(this);
                SetEnabled(false);		
                myDataGridBind(0,0,0,this.txtsFPBH.Text);
    
			}
		}
        #region 随主程序定义数据的代码
        
        /// <summary>
        /// Doubles single quotes so user text stays inside a quoted SQL literal; null becomes an
        /// empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// nPageIndex and nRowIndex choose the page and row to restore. nOrderby 0 sorts by nXSFPID
        /// ascending and any other value sorts descending. sFPBH is the invoice-number prefix.
        /// </summary>
        public void myDataGridBind(int nPageIndex,int nRowIndex, int nOrderby,string sFPBH)
        {
            this.txtsFPBH.Text=sFPBH;
            //绑定数据
            string s="SELECT nXSFPID, sFPBH, dtFPRQ, sKHBH,sFPLXR, sBZ, nFPZT,"
                +" sKHDH, nSHDID, nSHDSL, dlFPDJ, dlFPJE, dtXTSJ, sYHID, sSHDBH, dtSHRQ, sCPBH, sCPJC,"
                + " sCPMC, sCPDW FROM dbo.v_smXSFP ";
            // With both boxes empty the patterns become '%', which matches any non-null value.
            // Rows whose sCPBH and sCPJC are both null are still excluded.
            if (nOrderby==0) s+=" where sFPBH like '" + SqlText(this.txtsFPBH.Text) + "%' and ( sCPBH like '" +SqlText(this.Textbox1.Text) +"%' or  sCPJC like '" +SqlText(this.Textbox1.Text) +"%') order by nXSFPID  " ;
            else s+=" where sFPBH like '" + SqlText(this.txtsFPBH.Text) + "%' and ( sCPBH like '" +SqlText(this.Textbox1.Text) +"%' or  sCPJC like '" +SqlText(this.Textbox1.Text) +"%')  order by nXSFPID desc " ;

            System.Data.DataTable dt=new DataAccess.DB.PublicAccess().PublicSearchDataTable(s);
            this.ItemsGrid.DataSource=dt;
            // PageCount may still reflect the previous binding; an index the new data lacks makes
            // DataBind throw, and the catch retries from page 0.
            if (this.ItemsGrid.PageCount>nPageIndex ) this.ItemsGrid.CurrentPageIndex=nPageIndex;
            else this.ItemsGrid.CurrentPageIndex=0;
            try {this.ItemsGrid.DataBind();}
            catch 
            {
                this.ItemsGrid.CurrentPageIndex=0;
                this.ItemsGrid.DataBind();
            }
            int nSelID=0;
            // A negative or too-large nRowIndex clears the selection and leaves nSelID at 0.
            // btnSave and btnDelete pass ItemsGrid.SelectedIndex, which is -1 when nothing is
            // selected.
            if (nRowIndex>=0 && ItemsGrid.Items.Count>nRowIndex)
            {
                ItemsGrid.SelectedIndex=nRowIndex;
                // The first cell is parsed as the record ID; a non-numeric cell throws here.
                nSelID=int.Parse(ItemsGrid.SelectedItem.Cells[0].Text);
            }
            else
                ItemsGrid.SelectedIndex=-1;
        
            // After every bind the form shows the selected row, is locked, and Add is available
            // again.
            rGetDetail(nSelID);
            SetEnabled(false);
            this.btnAdd.Enabled=true;
        }
        private void SetEnabled(bool b)
        {
            // 此函数是录入控件出理函数，可实现递归式查找所有的录入控件，不用每个控件指明
            WebTools pWebTools=new WebTools(this.txtTableName.Text,this);
            pWebTools.SetPanelStatus(b);            
        }
        /// <summary>
        /// Add and Cancel pass 0 here to reset the form.
        /// </summary>
        private void rGetDetail(int nID)
        {
            // 获得当前编码所对应的详细信息
            WebTools pWebTools=new WebTools(this.txtTableName.Text,this);
            pWebTools.InvokeDBGetDetail(nID);
            
        }
        private void ibtInsert_Click(object sender,System.EventArgs e)
        {
            // 清除并设为录入状态
            rGetDetail(0);
            SetEnabled(true);
            this.txtStatus.Text="Insert";
        }
        private void ibtDelete_Click(object sender,System.EventArgs e)
        {
            //先找到该行
            if (this.ItemsGrid.Items.Count==0 || this.ItemsGrid.SelectedItem==null) return;
            int nID=int.Parse(ItemsGrid.SelectedItem.Cells[0].Text);
            DataAccess.DB.DataDictionaryDB pDataDictionaryDB=new DataAccess.DB.DataDictionaryDB();
            pDataDictionaryDB.WriteLog(Session["nUserID"].ToString(),this.txtTableName.Text,nID.ToString(),"删除前的值");

            WebTools pWebTools=new WebTools(this.txtTableName.Text,this);
            pWebTools.InvokeDBDelete(nID);

            //主界面保持不变
            myDataGridBind(0,0,0,this.txtsFPBH.Text);

        }
        private void ibtUpdate_Click(object sender,System.EventArgs e)
        {
            // 置成修改状态
            SetEnabled(true);
            this.txtStatus.Text="Update";
        }
        private void ibtSave_Click(object sender,System.EventArgs e)
        {
            int nA=0;
            if (this.txtStatus.Text!="Insert") 
            {
                // 修改处理               
                WebTools pWebTools=new WebTools(this.txtTableName.Text,this);
                nA=pWebTools.InvokeDBMethod("UpdateRecord");
                myDataGridBind(0,0,0,this.txtsFPBH.Text);
            }
        }
        private void ibtCancel_Click(object sender,System.EventArgs e)
        {
            SetEnabled(false);
        }
        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Loads the clicked row into the form and locks it, without changing the Add, Update
            // or Save buttons.
            int nID=int.Parse(ItemsGrid.SelectedItem.Cells[0].Text);
            rGetDetail(nID);
            SetEnabled(false);
        }
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
            myDataGridBind(e.NewPageIndex,0,0,this.txtsFPBH.Text);
		}
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0,0,0,this.txtsFPBH.Text);
        }


        #endregion
        #region 程序员自定义的代码
        private void btnAddDetail_Click(object sender, System.EventArgs e)
        {
            // A blank customer code stops the step. Otherwise the header fields go to SetInitData
            // in its fixed parameter order, and the control is shown.
            if (this.sKHBH.Text.Trim().Length==0 ) return;
            UCsmSHDforprFP1.SetInitData(this.dtFPRQ.Text,this.sBZ.Text,this.sDischarge.Text,this.sFPBH.Text,this.sFPBZ.Text,this.sFPLXR.Text,this.sKHBH.Text,this.sKHFPDZ.Text,this.sKHMC.Text,this.sKHSHDZ.Text,this.sLoading.Text,this.sSailing.Text,this.sVessel.Text,this.dtJHRQ.Text);
            this.UCsmSHDforprFP1.Visible=true;
        }        


        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // Add stays disabled until the next bind or Cancel re-enables it.
            rGetDetail(0);
            SetEnabled(true);
            this.btnAdd.Enabled=false;


        }
        private void lbtnKHBH_Click(object sender, System.EventArgs e)
        {
            // 调用客户查询窗口
            this.CustomerSearchControl.Visible=true;
            // Shows the customer search control, filtered by the code currently typed.
            this.CustomerSearchControl.myDataGridBind(0,0,this.sKHBH.Text,3);
        }
      

        /// <summary>
        /// Public, so other controls can set the customer. The name box receives the customer name
        /// and sFPDZ joined by a newline, sKHFPDZ receives sKHDZ, and the contact and sBZ come from
        /// the same record.
        /// </summary>
        public void setsKHBH(string sKHBH)
        {
            this.sKHBH.Text=sKHBH;
            DataAccess.Stru.acKHDADetail p=new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(sKHBH);
            this.sKHMC.Text=p.sKHMC + "\n"+p.sFPDZ;
            this.sKHFPDZ.Text=p.sKHDZ;
            this.sFPLXR.Text=p.sFPLXR;//这是发票到具体的联系人
            this.sBZ.Text=p.sSKBZ;
            
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            rGetDetail(0);
            SetEnabled(false);
            this.btnAdd.Enabled=true;
            this.btnUpdate.Enabled=true;
            this.btnSave.Enabled=false;

        }
        /// <summary>
        /// Raised on the postback after the code text changes, so a typed code fills the customer
        /// fields.
        /// </summary>
        private void sKHBH_TextChanged(object sender, System.EventArgs e)
        {
            setsKHBH(this.sKHBH.Text);
        }
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            // Without an invoice number in the form there is nothing to edit.
            if (this.sFPBH.Text.Trim().Length==0) return;
            this.btnSave.Enabled=true;
            SetEnabled(true);
            // These two locks must follow SetEnabled(true), which would otherwise unlock them
            // again; quantity and the second customer code stay read-only during an update.
            this.nSHDSL.Enabled=false;
            this.sKHDH.Enabled=false;
            this.btnUpdate.Enabled=false ;
        }
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Buttons are reset before saving, so a failed save still leaves Save disabled and
            // Update enabled.
            this.btnSave.Enabled=false ;
            this.btnUpdate.Enabled=true ;
            int nX=new WebTools(this.txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
            // A result of -1 skips the rebind and leaves the form showing the entered values.
            // Otherwise the grid rebinds on the same page and row so the saved row reloads.
            if (nX==-1) return;
              myDataGridBind(this.ItemsGrid.CurrentPageIndex,this.ItemsGrid.SelectedIndex,0,this.txtsFPBH.Text);
        }
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            int n0=0;
            // When nothing is selected or the cell is not numeric, the exception is swallowed, n0
            // stays 0, and DeleteRecord is still called with it.
            try {n0=int.Parse(this.ItemsGrid.SelectedItem.Cells[0].Text);}
            catch {}
            new DataAccess.DB.SalesInvoiceDB().DeleteRecord(n0);
            // Rebinding at the same page and index moves the selection to the row that takes the
            // deleted row's place.
            this.myDataGridBind(this.ItemsGrid.CurrentPageIndex,this.ItemsGrid.SelectedIndex,0,this.txtsFPBH.Text);
        }
        #endregion
    }
}
