/*
 * Lists receipt rows from v_stCGDSL that have a positive nCGDID and an nSLDZT of 0 or 24, narrowed
 * by the filter boxes and by Session["nLeaderID"], and acts on the rows ticked in the grid. A
 * ticked row is found through the chkSelect box in cell 1, and its id is read from the text of
 * cell 0. Delete logs and then removes each ticked row, while the confirm button sets nSLDZT to 0
 * on it. btnSL checks the header boxes and passes their values to DetailControl, which then binds
 * its own grid. Every row action ends with myDataGridBind(0,0), so the list is reloaded from the
 * database at page 0.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace Web2004
{
	public class PurchaseReceiptPage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		/// <summary>
		/// Cell 0 of each item holds the nYCLSLID text and cell 1 holds the chkSelect checkbox; the
		/// delete and confirm handlers depend on both positions.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid ReceiptDataGrid;
		protected System.Web.UI.WebControls.Button btnSL;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtSLDH;
		protected System.Web.UI.WebControls.TextBox SupplierDeliveryNoTextBox;
		protected System.Web.UI.WebControls.TextBox ReceiptDateTextBox;
		protected System.Web.UI.WebControls.TextBox txtSLRY;
		protected System.Web.UI.WebControls.TextBox ReceiptRemarkTextBox;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox MaterialCodeTextBox;

		protected System.Web.UI.WebControls.Button ConfirmPurchaseButton;
		/// <summary>
		/// Detail control that btnSL_Click fills with the header values and then makes visible.
		/// </summary>
		public  UCpuCGDSL DetailControl;
		#region Web 窗体设计器生成的代码
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Defaults are set only on the first request, so later postbacks keep the filters the
			// user typed.
			if(!this.Page.IsPostBack)
			{			
				// A LangaueVer of 2 gives the English prompt and any other number gives the
				// Chinese one; a missing or non-numeric setting makes this line throw.
				if(Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
				{
					// Returning the confirm result cancels the postback when the user declines, so
					// btnDelete_Click does not run.
					btnDelete.Attributes["OnClick"] = @"javascript:return confirm('Are you sure ？');";
				}
				else
				{
					btnDelete.Attributes["OnClick"] = "javascript:return confirm('确认删除？');";
				}

				//初始化页面中的抬头和明细标题语言
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);	
	
				// The date uses the server culture's short format, and myDataGridBind filters on
				// dtSLRQ equal to this text, so the first load lists only today's receipts.
				ReceiptDateTextBox.Text = System.DateTime.Today.ToString("d");
				txtSLRY.Text = Session["sUserName"].ToString();
				
				myDataGridBind(0,0);
			}
		}
		/// <summary>
		/// 初始化设计器
		/// </summary>
		protected override void OnInit(EventArgs e)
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
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnSL.Click += new System.EventHandler(this.btnSL_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.ConfirmPurchaseButton.Click += new System.EventHandler(this.btnCGQR_Click);
			this.ReceiptDataGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

				
		/// <summary>
		/// Builds the query from fixed conditions plus one clause per non-empty filter box, loads
		/// it through PublicSearchDataTable, and binds it while trying to keep the requested page
		/// and row.
		/// </summary>
		public void myDataGridBind( int nPageIndex,int nRowIndex)
		{			
			string strSQL;
			string ssWHERE;
			System.Data.DataTable mytable = new System.Data.DataTable();

			// Limits rows to orders whose nFGSID equals the session leader id, unless that id is
			// 0. For example, an id of 5 yields "nFGSID =5 or 5 = 0", which matches only 5, while
			// an id of 0 yields "0 = 0", which matches every row.
			ssWHERE = " and nCGDID in (select nCGDID from puCGD01 where ( nFGSID =" + Session["nLeaderID"].ToString() +
				" or " + Session["nLeaderID"].ToString() + " = 0 )) " ;

			strSQL=	" SELECT nYCLSLID, nCGDID, sSLRY, sSLDH, sGYSSHDH, dtSLRQ, sYHID, dtXTSJ, sHCBH, sYCLBH, nSLSL, sSLDW, sSLBZ, nSLDZT, sGYSJC, sCGDH, sGYSBH, dtCGDRQ, " +
				"      sCGY, nCGDHH, nCGSL, dlCGDJ, dlCGJE, dtJHRQ, sYLJC, sYLMC, sCGDW, sKCDW,sSFHB, " +
				"      ZWSM FROM v_stCGDSL where nCGDID > 0  and ( nSLDZT=0 or nSLDZT=24 ) " + ssWHERE ;
			
			// Doubling each single quote keeps a typed quote inside the SQL literal; delivery and
			// receipt numbers match anywhere in the value.
			if(SupplierDeliveryNoTextBox.Text.Trim().Length > 0)
				strSQL = strSQL  + " and sGYSSHDH like '%" + SupplierDeliveryNoTextBox.Text.Replace("'", "''") + "%'"; 
			if(txtSLDH.Text.Trim().Length > 0)
				strSQL = strSQL  + " and sSLDH like '%" + txtSLDH.Text.Replace("'", "''") + "%'"; 
			// The date is compared as the exact text typed, not parsed here.
			if(ReceiptDateTextBox.Text.Trim().Length > 0)
				strSQL = strSQL  + " and dtSLRQ = '" + ReceiptDateTextBox.Text.Replace("'", "''") + "'"; 
			
			// The code matches as a prefix of either sYCLBH or sYLJC; this length check does not
			// trim, so a box of spaces still adds the clause.
			if(this.MaterialCodeTextBox.Text.Length >0) 
			{
				strSQL = strSQL  + " and ( sYCLBH like  '" + this.MaterialCodeTextBox.Text.Replace("'", "''") + "%' or "   + 
					" sYLJC like  '" + this.MaterialCodeTextBox.Text.Replace("'", "''") + "%'  ) ";			
			}	
			
			strSQL = strSQL  + " order by dtSLRQ,sSLDH, sYCLBH ";			
			
			mytable = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);
			ReceiptDataGrid.DataSource = mytable;			
	
			// A requested page beyond the grid's page count falls back to page 0; for example,
			// page 3 with two pages goes to page 0.
			if(ReceiptDataGrid.PageCount > nPageIndex)
				ReceiptDataGrid.CurrentPageIndex = nPageIndex;
			else
				ReceiptDataGrid.CurrentPageIndex = 0;
			
			// If binding throws at the chosen page, the grid is bound again at page 0.
			try
			{
				ReceiptDataGrid.DataBind();
			}
			catch
			{
				ReceiptDataGrid.CurrentPageIndex = 0;
				ReceiptDataGrid.DataBind();
			}

			// If nRowIndex is 5 and there are 3 items, row 0 is selected; with no items,
			// SelectedIndex is left unchanged.
			if(ReceiptDataGrid.Items.Count > nRowIndex)
				ReceiptDataGrid.SelectedIndex = nRowIndex;
			else if (ReceiptDataGrid.Items.Count > 0)
				ReceiptDataGrid.SelectedIndex = 0;
		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			//得到新页数
			this.myDataGridBind(e.NewPageIndex,0);	
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		private void btnSL_Click(object sender, System.EventArgs e)
		{
			// All three boxes must be non-empty. The alert script is written into the response,
			// and return skips the detail setup.
			if (txtSLRY.Text.Length == 0 || ReceiptDateTextBox.Text.Length == 0 || SupplierDeliveryNoTextBox.Text.Length == 0)
			{
				String strInfo;
				strInfo = "<script language= javascript>alert('请输入有效的收料人员，收料日期，供应商送货单号！');</script>";
				Response.Write (strInfo);		
				return;
			}

			try
			{
				// The parsed value is discarded; the parse only rejects text that the server
				// culture cannot read as a date.
				DateTime.Parse(this.ReceiptDateTextBox.Text);
			}
			catch
			{
				String strInfo;
				strInfo = "<script language= javascript>alert('请输入有效的收料日期！');</script>";
				Response.Write (strInfo);	
				return;
			}

			this.DetailControl.setDataInit(txtSLDH.Text,this.ReceiptDateTextBox.Text,SupplierDeliveryNoTextBox.Text,txtSLRY.Text,ReceiptRemarkTextBox.Text);
			
			this.DetailControl.Visible = true;
			DetailControl.myDataGridBind(0,0);
			
		}
		/// <summary>
		/// An exception on one row is caught and that row is skipped; rows handled before it stay
		/// deleted.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			int intYCLSLID = 0;
			CheckBox ck = null;
			for(int i = 0;i <ReceiptDataGrid.Items.Count;i++)
			{
				try
				{
					ck = (CheckBox)ReceiptDataGrid.Items[i].Cells[1].FindControl("chkSelect");
					if (ck != null)
					{
						if (ck.Checked == true)
						{
							intYCLSLID = Int32.Parse(ReceiptDataGrid.Items[i].Cells[0].Text);
							// The log entry is written before DeleteRecord, so a row is logged
							// even when its delete then throws.
							new DataAccess.DB.DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),"stYCLSL",intYCLSLID.ToString(),"删除前的值");
							new DataAccess.DB.stYCLSLDB().DeleteRecord(intYCLSLID);
						}
					}
				}
				catch
				{
					
				}
			}
			this.myDataGridBind(0,0);
		}

		/// <summary>
		/// Sets nSLDZT to 0 on each ticked row; a row at 24 stays in this list, since the query
		/// accepts both 0 and 24.
		/// </summary>
		private void btnCGQR_Click(object sender, System.EventArgs e)
		{
			int intYCLSLID = 0;
			CheckBox ck = null;
			string strSQL = "";
			
			for(int i = 0;i <ReceiptDataGrid.Items.Count;i++)
			{
				try
				{
					ck = (CheckBox)ReceiptDataGrid.Items[i].Cells[1].FindControl("chkSelect");
					if (ck != null)
					{
						if (ck.Checked == true)
						{
							intYCLSLID = Int32.Parse(ReceiptDataGrid.Items[i].Cells[0].Text);

							strSQL = " update stYCLSL set nSLDZT = 0 where nYCLSLID = " +intYCLSLID.ToString();
							new DataAccess.DB.PublicAccess().SQLExecute(strSQL);
						}
					}
				}
				catch
				{
					
				}
			}

			this.myDataGridBind(0,0);
		}

	}
}
