/*
 * Lists v_stYCLZC rows whose nZCZT is 0, filtered by the search text boxes, in a pageable grid
 * with a checkbox per row. The delete button runs the stored procedure sp_stYCLZC_GZ once for each
 * checked row on the current page, then rebinds from the start. The select-all box sets every row
 * checkbox on the current page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
	public class ItemStockSearchPage : PageBase
	{
		//common usage start
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Button btnDelete;
		//common usage end
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtZCRQ;
		protected System.Web.UI.WebControls.TextBox txtMDHCBH;
		protected System.Web.UI.WebControls.TextBox txtLYHCBH;
		protected System.Web.UI.WebControls.TextBox txtZCRY;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.TextBox txtZCPH;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblCaption;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!this.Page.IsPostBack)
			{
				// The LangaueVer app setting must exist and parse as an integer. A value of 2
				// gives the English confirm text and any other value the other text; the confirm
				// returning false stops the postback.
				if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
					btnDelete.Attributes["OnClick"]= "javascript:return confirm('Are you sure ？');";
				else
		        	btnDelete.Attributes["OnClick"]= "javascript:return confirm('确认？');";
		
				
				//add for language version start
				LanguageChange myLanguage=new LanguageChange();
				myLanguage.WriteControlText(this);
				myLanguage.ReadControlText(this);
				// The date filter starts as today in the current culture's short date pattern, so
				// the first list shows only rows whose dtZCRQ equals that text.
				txtZCRQ.Text = System.DateTime.Today.ToString("d");
				myDataGridBind(0,0);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			this.txtLYHCBH.TextChanged += new System.EventHandler(this.txtCCPH_TextChanged);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Doubles each single quote so the value stays inside its quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil.
		/// </summary>
		private string SqlText(string sValue)
		{
			return sValue.Replace("'", "''");
		}

		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			// The base query already has a where clause, so every filter below can start with
			// "and".
			String abc = @"   SELECT nYCLZCID, sZCDH, sZCRY, dtZCRQ, sYHID, dtXTSJ, nZCZT, ZWSM, sLYHCBH,       sMDHCBH, sYLJC, sYCLBH, dlZCSL, sZCBZ, sKCDW, sYLGG, sYLLB, sZZCS,sZCPH,       sWLY FROM v_stYCLZC where nZCZT=0  ";

			// Trim is used only to test for an empty box; the untrimmed text goes into the query.
			// sZCPH and sZCRY match anywhere in the value.
			if(txtZCPH.Text.Trim().Length > 0) {
				abc = abc +	" and sZCPH like '%" + SqlText(txtZCPH.Text) + "%'" ;
			}

			if(txtZCRY.Text.Trim().Length > 0) {
				abc = abc +	" and sZCRY like '%" + SqlText(txtZCRY.Text) + "%'" ;
			}

			if(txtZCRQ.Text.Trim().Length > 0) {
				// The date, sLYHCBH and sMDHCBH filters need an exact match, with the date
				// compared as the typed text.
				abc = abc +	" and dtZCRQ = '" + SqlText(txtZCRQ.Text) + "'" ;
			}
			
			if(txtLYHCBH.Text.Trim().Length > 0) {
				abc = abc +	" and sLYHCBH = '" + SqlText(txtLYHCBH.Text) + "'" ;
			}
			
			if(txtMDHCBH.Text.Trim().Length > 0) {
				abc = abc +	" and sMDHCBH = '" + SqlText(txtMDHCBH.Text) + "'" ;
			}

			DataTable myDataFrame;
			if(txtYLBH.Text.Trim().Length > 0)
			{
				// Prefix match on either sYCLBH or sYLJC, e.g. "AB" becomes like 'AB%' on both
				// columns.
				abc =  abc + " and  ( sYCLBH like '" + SqlText(txtYLBH.Text) 
					+ "%' or  sYLJC like '"  + SqlText(txtYLBH.Text) 
					+ "%' ) "  ;
			}

			abc = abc + " order by dtZCRQ, sYCLBH " ;

			myDataFrame = new PublicAccess().PublicSearchDataTable(abc);

			ResultGrid.DataSource = myDataFrame;
			if(ResultGrid.PageCount > nPageIndex)
				ResultGrid.CurrentPageIndex = nPageIndex;
			else
				ResultGrid.CurrentPageIndex = 0;

			try
			{
				ResultGrid.DataBind();
			}
			catch
			{
				ResultGrid.CurrentPageIndex = 0;
				ResultGrid.DataBind();
			}
			
			// If the requested row is past the end, row 0 is selected instead; an empty grid
			// leaves the selection unchanged.
			if (ResultGrid.Items.Count > nRowIndex )
				ResultGrid.SelectedIndex = nRowIndex;
			else
				if (ResultGrid.Items.Count > 0)
					ResultGrid.SelectedIndex = 0;
		}

		#region event
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		private void btnSL_Click(object sender, System.EventArgs e)
		{
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
            int i = 0;
            CheckBox myBox = null;
            string ab="";
            // Only the items on the currently shown page are visited. Each row needs a chkSelect
            // checkbox in cell 1 and the record id in cell 0.
            for (i = 0; i < ResultGrid.Items.Count; i++)
            {
                try
                {
                    myBox = (CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
                    if (myBox != null)
                    {
                        if (myBox.Checked == true)
                        {
                            int nYCLZCID = Int32.Parse(ResultGrid.Items[i].Cells[0].Text);
                            // The procedure is run once per checked row, each call separately.
                            ab = " exec sp_stYCLZC_GZ " + nYCLZCID.ToString();
                            new PublicAccess().SQLExecute(ab);
                        }
                    }
                }
                catch
                {
                }
            }
			// Rebinds from page 0, row 0, which also drops rows that no longer have nZCZT 0.
			myDataGridBind(0,0);
		}
		#endregion

		private void txtCCPH_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Copies the select-all state to each row checkbox on the current page only.
			bool bx = ckbSelectAll.Checked;

		    for (int i = 0; i < ResultGrid.Items.Count; i++)
				((CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect")).Checked = bx;
		}
	}
}
