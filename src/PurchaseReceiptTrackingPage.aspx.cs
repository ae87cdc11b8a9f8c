/*
 * Lists v_stCGDSL rows that have either an nCGDID of 0 or an nSLDZT of 4, under the session leader
 * filter and the search boxes, and runs per-row actions on rows whose chkSelect box is ticked.
 * Follow-up runs sp_stYCLSL_GZ for each such row, cancel sets nSLDZT to 24, and the select-all box
 * copies its state to the checkboxes on the page. Each action rebinds from page 0, so a row whose
 * new state no longer matches the query drops out of the list.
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
	public class PurchaseReceiptTrackingPage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		/// <summary>
		/// Each item carries the nYCLSLID text in cell 0 and the chkSelect checkbox in cell 1; the
		/// follow-up, cancel and select-all handlers all read these positions.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid ReceiptTrackingGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtSLDH;
		protected System.Web.UI.WebControls.TextBox SupplierDeliveryNoTextBox;
		protected System.Web.UI.WebControls.TextBox ReceiptDateTextBox;
		protected System.Web.UI.WebControls.Button FollowUpButton;
		protected System.Web.UI.WebControls.TextBox PurchaseOrderNoTextBox;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox MaterialCodeTextBox;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Label lblCaption;

	
		#region Web 窗体设计器生成的代码
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Defaults apply only on the first request; on later postbacks the typed filters stay
			// and the handlers rebind the grid.
			if(!this.Page.IsPostBack)
			{			
				// A setting of 2 gives the English follow-up prompt and any other number the
				// Chinese one; the confirm result decides whether the click posts back at all.
				if(Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
				{
					FollowUpButton.Attributes["OnClick"] = @"javascript:return confirm('Are you sure ？')";
				}
				else
				{
					FollowUpButton.Attributes["OnClick"] = "javascript:return confirm('确认？')";
				}

				//初始化页面中的抬头和明细标题语言
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);	
	
				// The filter defaults to today's short date, so the first load shows only rows
				// whose dtSLRQ matches today.
				ReceiptDateTextBox.Text = System.DateTime.Today.ToString("d");
				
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
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.FollowUpButton.Click += new System.EventHandler(this.btnSLGZ_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.ReceiptTrackingGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

				
		/// <summary>
		/// Builds the query from the base conditions plus a clause for each non-empty box, loads
		/// it, binds it, and restores the requested page and row when they still exist.
		/// </summary>
		public void myDataGridBind( int nPageIndex,int nRowIndex)
		{			
			string strSQL;
			string ssWHERE;
			System.Data.DataTable mytable = new System.Data.DataTable();

			// Rows with nCGDID 0 pass without the leader check; other rows need an order whose
			// nFGSID equals the session leader id, or a leader id of 0, which makes "0 = 0" true
			// for all rows.
			ssWHERE = " and  ( nCGDID=0 or nCGDID in (select nCGDID from puCGD01 where ( nFGSID =" + Session["nLeaderID"].ToString() +
				" or " + Session["nLeaderID"].ToString() + " = 0 )) ) " ;

			strSQL=	" SELECT nYCLSLID, nCGDID, sSLRY, sSLDH, sGYSSHDH, dtSLRQ, sYHID, dtXTSJ, sHCBH, sYCLBH, nSLSL, sSLDW, sSLBZ, nSLDZT, sGYSJC, sCGDH, sGYSBH, dtCGDRQ, " +
				"      sCGY, nCGDHH, nCGSL, dlCGDJ, dlCGJE, dtJHRQ, sYLJC, sYLMC, sCGDW, sKCDW,sSFHB, " +
				"      ZWSM FROM v_stCGDSL where ( nCGDID=0 or nSLDZT=4 ) " + ssWHERE ;
			// Order, delivery and receipt numbers match anywhere in the value, with single quotes
			// doubled so they stay inside the literal.
			if(this.PurchaseOrderNoTextBox.Text.Trim().Length > 0)
				strSQL = strSQL  + " and sCGDH like '%" + PurchaseOrderNoTextBox.Text.Replace("'", "''") + "%'"; 
			if(SupplierDeliveryNoTextBox.Text.Trim().Length > 0)
				strSQL = strSQL  + " and sGYSSHDH like '%" + SupplierDeliveryNoTextBox.Text.Replace("'", "''") + "%'"; 
			if(txtSLDH.Text.Trim().Length > 0)
				strSQL = strSQL  + " and sSLDH like '%" + txtSLDH.Text.Replace("'", "''") + "%'"; 
			if(ReceiptDateTextBox.Text.Trim().Length > 0)
				strSQL = strSQL  + " and dtSLRQ = '" + ReceiptDateTextBox.Text.Replace("'", "''") + "'"; 
			
			// Untrimmed check: a box holding only spaces still adds this prefix match on sYCLBH or
			// sYLJC.
			if(this.MaterialCodeTextBox.Text.Length >0) 
			{
				strSQL = strSQL  + " and ( sYCLBH like  '" + this.MaterialCodeTextBox.Text.Replace("'", "''") + "%' or "   + 
					" sYLJC like  '" + this.MaterialCodeTextBox.Text.Replace("'", "''") + "%'  ) ";			
			}	
			
			strSQL = strSQL  + " order by dtSLRQ, sYCLBH ";			
			
			mytable = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);
			ReceiptTrackingGrid.DataSource = mytable;			
	
			// A page index past the page count becomes 0; if binding still throws, it is retried
			// at page 0.
			if(ReceiptTrackingGrid.PageCount > nPageIndex)
				ReceiptTrackingGrid.CurrentPageIndex = nPageIndex;
			else
				ReceiptTrackingGrid.CurrentPageIndex = 0;
			
			try
			{
				ReceiptTrackingGrid.DataBind();
			}
			catch
			{
				ReceiptTrackingGrid.CurrentPageIndex = 0;
				ReceiptTrackingGrid.DataBind();
			}

			// A row index past the item count selects row 0; an empty grid keeps its old
			// selection.
			if(ReceiptTrackingGrid.Items.Count > nRowIndex)
				ReceiptTrackingGrid.SelectedIndex = nRowIndex;
			else if (ReceiptTrackingGrid.Items.Count > 0)
				ReceiptTrackingGrid.SelectedIndex = 0;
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

		/// <summary>
		/// Runs the procedure once per ticked row. A row that fails to parse or execute is caught
		/// and skipped, and the loop continues with the rest.
		/// </summary>
		private void btnSLGZ_Click(object sender, System.EventArgs e)
		{
			int intYCLSLID = 0;
			CheckBox ck = null;
			string strSQL = "";
			
			for(int i = 0;i <ReceiptTrackingGrid.Items.Count;i++)
			{
				try
				{
					ck = (CheckBox)ReceiptTrackingGrid.Items[i].Cells[1].FindControl("chkSelect");
					if (ck != null)
					{
						if (ck.Checked == true)
						{
							intYCLSLID = Int32.Parse(ReceiptTrackingGrid.Items[i].Cells[0].Text);

							strSQL = " exec sp_stYCLSL_GZ " +intYCLSLID.ToString();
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

		/// <summary>
		/// Only the items of the current grid page are changed, because Items holds just the bound
		/// page.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			bool blnChecked = ckbSelectAll.Checked;
			for(int i = 0; i < ReceiptTrackingGrid.Items.Count; i++)
			{
				((CheckBox)ReceiptTrackingGrid.Items[i].Cells[1].FindControl("chkSelect")).Checked = blnChecked;
			}
		}

		/// <summary>
		/// Setting nSLDZT to 24 removes a row with nCGDID above 0 from this list after the rebind;
		/// rows with nCGDID 0 stay because the query accepts them regardless of state.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			int intYCLSLID = 0;
			CheckBox ck = null;
			string strSQL = "";
			
			for(int i = 0;i <ReceiptTrackingGrid.Items.Count;i++)
			{
				try
				{
					ck = (CheckBox)ReceiptTrackingGrid.Items[i].Cells[1].FindControl("chkSelect");
					if (ck != null)
					{
						if (ck.Checked == true)
						{
							intYCLSLID = Int32.Parse(ReceiptTrackingGrid.Items[i].Cells[0].Text);

							strSQL = " update stYCLSL set nSLDZT = 24 where nYCLSLID = " +intYCLSLID.ToString();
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
