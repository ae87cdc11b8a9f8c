/*
 * Lists receipt vouchers from one of two views, chosen by rblStatus, and shows the selected
 * voucher's offset lines in dgdDetail. txtMasterCode carries the selected voucher ID between
 * handlers and postbacks. The approve and cancel buttons run stored procedures on that voucher,
 * and the clear-offset button deletes the checked detail lines. Every action ends by rebinding the
 * master grid, which also rebinds the details and sets which buttons are enabled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using DataAccess.DB;

namespace Web2004
{
	public class ReceiptVoucherPage2 : PageBase
	{
		#region controll
		protected System.Web.UI.WebControls.DataGrid VoucherGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox VoucherNoCheck;
		protected System.Web.UI.WebControls.TextBox VoucherNoText;
		protected System.Web.UI.WebControls.CheckBox DateCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox CheckNoCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Holds the selected voucher ID as text, or "0" when the grid is empty; the detail binding
		/// and the audit call read it.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox DateText;
		protected System.Web.UI.WebControls.CheckBox PayerCodeCheck;
		protected System.Web.UI.WebControls.TextBox PayerCodeText;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.Button ClearOffsetButton;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.CheckBox Checkbox1;
		protected System.Web.UI.WebControls.TextBox Textbox4;
		protected System.Web.UI.WebControls.TextBox CheckNoText;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
                #region 确认信息设置
                // The confirm prompts are attached only once, on first load. A LangaueVer setting
                // of 2 selects the English text, and int.Parse throws if the setting is missing or
                // not a number.
                if (btnCheck.Attributes["OnClick"] == null)
                    if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                        btnCheck.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                    else
                        btnCheck.Attributes["OnClick"] = "javascript:return confirm('确认核准？');";
                if (btnCancel.Attributes["OnClick"] == null)
                    if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                        btnCancel.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                    else
                        btnCancel.Attributes["OnClick"] = "javascript:return confirm('确认取消核准？');";
                if (ClearOffsetButton.Attributes["OnClick"] == null)
                    if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                        ClearOffsetButton.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                    else
                        ClearOffsetButton.Attributes["OnClick"] = "javascript:return confirm('清除已冲帐项目？');";
                #endregion

                #region 多语言支持
                //多语言处理////////////////////////////////////////////////////////////////////////////
                LanguageChange myLanguageChange = new LanguageChange();
                myLanguageChange.WriteControlText(this);
                myLanguageChange.ReadControlText(this);
                #endregion 

                #region 默认搜索条件设置
                // By default the search shows only vouchers dated today, in the server's short
                // date format.
                DateCheck.Checked=true;		
                DateText.Text = System.DateTime.Today.ToString("d");
                #endregion 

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
			base.OnInit(e);
			CALDETEC_PageInit(this);

		}
		
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.VoucherGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.VoucherGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.ClearOffsetButton.Click += new System.EventHandler(this.btnQCYCXM_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Builds the query, binds the voucher grid, picks a row, publishes its ID and binds its
		/// details. A status index of 0 reads v_acSKPZ; any other index reads v_acSKPZ01. The same
		/// index decides which action buttons are enabled.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			#region 主表查询
			//为了区分收款确认和收款核准处理功能
			//收款确认使用视图v_acSKPZ
			//收款核准使用视图v_acSKPZ01
			string sTableView="v_acSKPZ";
			if(rblStatus.SelectedIndex==0)	sTableView="v_acSKPZ";
			else sTableView="v_acSKPZ01";

			string strSQL="SELECT nSKPZID, sSKPZH, dtSKRQ, sSKDXBH, sSKDXMC, nFKFSID, sSKBZ, sSKZY, "+     
				" dlSKJE, sYHID, dtXTSJ, sZPHM, sZPRQ, sSKLX, sSKPZZ, sYHMC, sYHZH, sJSR, "+      
				" nSKPZZT,dlCZJE FROM  "+sTableView + "  where 1=1 ";		
			// Each checked filter adds one AND clause. Single quotes in the typed text are
			// doubled, and voucher number, cheque number and payer code match by prefix.
			if(VoucherNoCheck.Checked)	strSQL+=" and sSKPZH  like  '"+VoucherNoText.Text.Replace("'","''")+"%' ";	
			if(DateCheck.Checked)	strSQL+=" and dtSKRQ = '"+DateText.Text.Replace("'","''")+"' ";	
			if(CheckNoCheck.Checked)  strSQL+=" and ( sZPHM like  '"+CheckNoText.Text.Replace("'","''")+"%'   ) ";
            if (PayerCodeCheck.Checked) strSQL += " and sSKDXBH  like  '" + PayerCodeText.Text.Replace("'", "''") + "%' ";	
			// The invoice text is used as the LIKE pattern with no % added, so it matches exactly
			// unless the user types wildcards. A voucher is included when any of its detail lines
			// carries that invoice.
			if(Checkbox1.Checked)	strSQL+=" and nSKPZID in ( SELECT  nSKPZID FROM dbo.v_acSKPZMX where sFPBH like '"+Textbox4.Text.Replace("'","''")+"' ) ";	

			strSQL+="  order by sSKPZH ";

			PublicAccess paOpenClass=new PublicAccess();

			//查询并获得一个DataTable
			DataTable dt=paOpenClass.PublicSearchDataTable(strSQL);

			VoucherGrid.DataSource=dt;			
			// A requested page that is not below the previous PageCount falls back to page 0, and
			// a failed bind is retried at page 0.
			if (VoucherGrid.PageCount>nPageIndex)	VoucherGrid.CurrentPageIndex=nPageIndex;
			else VoucherGrid.CurrentPageIndex=0;
			try
            {
                VoucherGrid.DataBind();
            }
            catch
            {
                VoucherGrid.CurrentPageIndex = 0;
                VoucherGrid.DataBind();
            }	
			// If the requested row is missing, row 0 is selected instead; the grid is left without
			// a selection only when it is empty.
			if (VoucherGrid.Items.Count>nRowIndex)	VoucherGrid.SelectedIndex=nRowIndex;
			else if (VoucherGrid.Items.Count>0)	VoucherGrid.SelectedIndex=0;

            // Resetting to "0" first means an empty result binds the detail grid for ID 0 instead
            // of keeping a stale voucher ID.
            txtMasterCode.Text = "0";
            if (VoucherGrid.Items.Count > 0)
                if (VoucherGrid.SelectedItem == null)
                    txtMasterCode.Text = "0";
                else
                    txtMasterCode.Text = VoucherGrid.SelectedItem.Cells[0].Text;
			
			#endregion 

			myDataGridBindDetail(0,0, int.Parse(txtMasterCode.Text));

			// Approving and clearing offsets are enabled only for status 0, and cancelling
			// approval only for status 1.
			btnCheck.Enabled=(rblStatus.SelectedIndex==0);
			btnCancel.Enabled=(rblStatus.SelectedIndex==1);
			ClearOffsetButton.Enabled =( rblStatus.SelectedIndex ==0);
		}
		
		/// <summary>
		/// Public. It binds the detail lines of one voucher, inserting the integer ID directly into
		/// the query, and uses the same page fallback and retry as the master grid.
		/// </summary>
		public void myDataGridBindDetail(int nPageIndex,int nRowIndex,int nSKPZID)
		{
			#region 明细表查询
			string strSQL="SELECT nSKPZMXID, nSKPZID, nYSZKID, dlSKJE, sSKDXBH, sSKDXMC, dtYSRQ, dlYSJE, "+
				"       sSHDBH, sFPBH, sSKBZ FROM dbo.v_acSKPZMX where nSKPZID= " +nSKPZID.ToString();
                                    
			PublicAccess paOpenClass=new PublicAccess();
								
			//查询并获得一个DataTable
			DataTable dt=paOpenClass.PublicSearchDataTable(strSQL);	

			dgdDetail.DataSource=dt;			
			if (dgdDetail.PageCount>nPageIndex)	dgdDetail.CurrentPageIndex=nPageIndex;
			else dgdDetail.CurrentPageIndex=0;
			try
			{
				dgdDetail.DataBind();
			}
			catch
			{
				dgdDetail.CurrentPageIndex=0;
				dgdDetail.DataBind();
			}	
		
			#endregion 
		}

		/// <summary>
		/// Only the detail grid is rebound; the master grid keeps its page and selection.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtMasterCode.Text=VoucherGrid.SelectedItem.Cells[0].Text;
			myDataGridBindDetail(0,0, int.Parse(txtMasterCode.Text));		
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}
		
		#region 收款单审核或反审核存储过程调用
		/// <summary>
		/// nDDZT 1 runs the approval procedure and 0 runs the cancel procedure on the voucher in
		/// txtMasterCode; text that does not parse becomes 0. The grid is then rebound on the
		/// current page at row 0, because the voucher may have moved to the other view.
		/// </summary>
		private void SKPZAudit(int nDDZT)
		{
			string strSQL="";
			int nMasterCode;
			if(!int.TryParse(txtMasterCode.Text, out nMasterCode)) nMasterCode=0;
			if(nDDZT==0) strSQL=" exec sp_acSKPZ_UnAudit "+ nMasterCode.ToString() +"  ";
			if(nDDZT==1) strSQL=" exec sp_acSKPZ_Audit  "+ nMasterCode.ToString()+"  ";

			PublicAccess paOpenClass=new PublicAccess();			
			paOpenClass.SQLExecute(strSQL);

			myDataGridBind(VoucherGrid.CurrentPageIndex,0);
		}

		#endregion 

		private void btnCheck_Click(object sender, System.EventArgs e)
		{	
			// Approval needs at least one offset line.
			if(dgdDetail.Items.Count ==0)
			{
				new MainProc().ShowMessage(this,"无冲帐项目，不可做核准操作！");
				return;
			}
			// Compares the selected row's sixth and seventh cells as decimals and rejects a
			// difference above 0.1 in either direction. For example, 100.00 against 100.05 passes,
			// but 100.00 against 100.20 is rejected.
			if(decimal.Parse(VoucherGrid.SelectedItem.Cells[5].Text)  - decimal.Parse(VoucherGrid.SelectedItem.Cells[6].Text) >0.1m
				||decimal.Parse(VoucherGrid.SelectedItem.Cells[6].Text)   - decimal.Parse(VoucherGrid.SelectedItem.Cells[5].Text)>0.1m)
			{
				new MainProc().ShowMessage(this,"收款金额与冲帐金额不符，不可做核准操作！");
				return;
			}
			SKPZAudit(1);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			SKPZAudit(0);		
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
		/// Detail paging uses the voucher ID stored in txtMasterCode, not the grid's current
		/// selection.
		/// </summary>
		private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindDetail(e.NewPageIndex,0, int.Parse(txtMasterCode.Text));		
		}

		/// <summary>
		/// Deletes every detail line whose chkSelect box in the second cell is checked, taking the
		/// line ID from the first cell. Each row's errors are swallowed so the loop continues, then
		/// the master grid is rebound at the same page and row so its totals refresh.
		/// </summary>
		private void btnQCYCXM_Click(object sender, System.EventArgs e)
		{
			// In this method the variable holds a detail line ID, not the voucher ID.
			int nMasterCode=0;

			if (VoucherGrid.Items.Count==0)			 return;
			if (VoucherGrid.SelectedItem==null)		 return;

			CheckBox box1=null;
			for(int i=0;i<dgdDetail.Items.Count;i++)
			{
				try
				{
					box1=(CheckBox)dgdDetail.Items[i].Cells[1].FindControl("chkSelect");
					if (box1!=null && box1.Checked)
					{
						nMasterCode=int.Parse(dgdDetail.Items[i].Cells[0].Text);
						new DataAccess.DB.acSKPZMXDB().DeleteRecord(nMasterCode);
					}
				}
				catch{}
			}
			myDataGridBind(VoucherGrid.CurrentPageIndex,VoucherGrid.SelectedIndex);
			// myDataGridBind has already bound the details; this call binds them again at page 0
			// for the voucher in txtMasterCode.
			myDataGridBindDetail(0,0,int.Parse(txtMasterCode.Text));
		
		}

    }
}
