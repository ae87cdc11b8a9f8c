/*
 * Lists receipt rows from the v_stCGDSL view for the session's nLeaderID and lets the user move
 * checked rows to another nSLDZT status. Page_Load attaches confirm prompts and binds once on
 * first load. Every other handler ends in myDataGridBind, which rebuilds the whole query from the
 * current filter boxes and status choice, so the grid always reflects control state at postback
 * time. btnSLGZ_Click writes status 4 and btnCancel_Click writes status 24, one row at a time, and
 * both then rebind at page 0. Grid rows are read by position: cell 0 holds the id and cell 1 the
 * chkSelect checkbox.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.VisualBasic;
using DataAccess;
using DataAccess.DB;

namespace Web2004
{
	public class PurchaseReceiptForm : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtSLDH;
		protected System.Web.UI.WebControls.TextBox txtGYSSHDH;
		protected System.Web.UI.WebControls.TextBox txtSLRQ;
		protected System.Web.UI.WebControls.Button btnSLGZ;
		protected System.Web.UI.WebControls.TextBox txtCGDH;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtYCLBH;
		protected System.Web.UI.WebControls.Label lblCaption;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		 if(!Page.IsPostBack)
			{
				// LangaueVer must be present and numeric or int.Parse throws; the value 2 picks
				// the English prompt and any other number the other-language one. Returning the
				// confirm result from OnClick lets a Cancel answer stop the postback.
				if(int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)    
					btnSLGZ.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";    
				else
					btnSLGZ.Attributes["OnClick"]="javascript:return confirm('确认？');";    

				if(int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)    
					btnCancel.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";    
				else
					btnCancel.Attributes["OnClick"]="javascript:return confirm('确认退回？');";    

				LanguageChange languageChange=new LanguageChange();
				languageChange.WriteControlText(this);
				languageChange.ReadControlText(this);

				// Seeding today's short date means the first bind, and any later search unless the
				// box is cleared, keeps only rows whose dtSLRQ equals that date.
				txtSLRQ.Text = System.DateTime.Today.ToString("d");   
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
			base.OnInit(e);

			CALDETEC_PageInit(this);			 
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnSLGZ.Click += new System.EventHandler(this.btnSLGZ_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        #region myDataGridBind
        public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sqlWhere ;
			// With nLeaderID 3 this reads "nFGSID = 3 or 3 = 0", keeping that one value; with 0
			// the second term is always true and every puCGD01 row qualifies. Rows with nCGDID 0
			// pass whatever the session holds.
			sqlWhere = " where ( nCGDID = 0 or nCGDID in (select nCGDID from puCGD01 where ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 )) ) " ;
			
            string sql = " SELECT nYCLSLID, nCGDID, sSLRY, sSLDH, sGYSSHDH, dtSLRQ, sYHID, dtXTSJ, sHCBH, sYCLBH, nSLSL, sSLDW, sSLBZ, nSLDZT, sGYSJC, sCGDH, sGYSBH, dtCGDRQ,sSFHB,       sCGY, nCGDHH, nCGSL, dlCGDJ, dlCGJE, dtJHRQ, sYLJC, sYLMC, sCGDW, sKCDW,       ZWSM FROM v_stCGDSL " + sqlWhere;

			// Index 0 keeps status 0 and index 1 status 4; any other index, including -1 when
			// nothing is selected, adds no status filter.
			switch(rblStatus.SelectedIndex )
			{
				case 0:
					sql = sql + " and ( nSLDZT = 0  ) " ;
					break;
				case 1:
					sql = sql + " and nSLDZT = 4 " ;
					break;
			}

			// Each text filter is a substring match; doubling single quotes keeps the typed value
			// inside the SQL string literal, so ab'c is sent as 'ab''c'.
			if(txtCGDH.Text.Trim().Length>0) sql = sql + " and sCGDH like '%" + txtCGDH.Text.Replace("'", "''") + "%'" ;
			if(txtYCLBH.Text.Trim().Length>0) sql = sql + " and ( sYCLBH like '%" + txtYCLBH.Text.Replace("'", "''")  + "%' or sYLJC like '%" + txtYCLBH.Text.Replace("'", "''")  + "%' )" ;
			if(txtGYSSHDH.Text.Trim().Length>0) sql = sql + " and sGYSSHDH like '%" + txtGYSSHDH.Text.Replace("'", "''") + "%'" ;
			if(txtSLDH.Text.Trim().Length>0) sql = sql + " and sSLDH like '%" + txtSLDH.Text.Replace("'", "''") + "%'" ;
			if(txtSLRQ.Text.Trim().Length>0) sql = sql + " and dtSLRQ = '" + txtSLRQ.Text.Replace("'", "''") + "'" ;

			sql = sql + " order by dtSLRQ, sYCLBH " ; 
			
			PublicAccess pa = new PublicAccess();
			DataTable dt;
			dt = pa.PublicSearchDataTable(sql);
			
			dgd.DataSource = dt;
			// Example: with 2 pages and nPageIndex 5 the grid shows page 0. The catch retries at
			// page 0 if binding still throws on the chosen index.
			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
			   dgd.CurrentPageIndex = 0 ;
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0 ; 
				dgd.DataBind();
			}

			// With 3 rows and nRowIndex 5 the first row is selected; an empty grid keeps its
			// existing selection.
			if(dgd.Items.Count > nRowIndex)
				dgd.SelectedIndex = nRowIndex ;
			else if(dgd.Items.Count >0)
				dgd.SelectedIndex = 0 ;
		}
		#endregion

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
		  myDataGridBind(e.NewPageIndex, 0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
		  myDataGridBind(0, 0);
		}

		/// <summary>
		/// Each checked row gets its own update statement; a row whose id cell doesn't parse or
		/// whose update throws is passed over and the loop goes on.
		/// </summary>
		private void btnSLGZ_Click(object sender, System.EventArgs e)
		{
			int nYCLSLID = 0 ;
			CheckBox ChkBox = null ;
			string sql = "";
			for (int i=0; i<dgd.Items.Count; i++) 
			{
				try
				{
					ChkBox =(CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
					if (ChkBox!=null && ChkBox.Checked == true)
					{
						nYCLSLID = int.Parse(dgd.Items[i].Cells[0].Text);
						sql = " update stYCLSL set nSLDZT = 4 where nYCLSLID = " + nYCLSLID.ToString() ;
						PublicAccess pa = new PublicAccess();
						pa.SQLExecute(sql);
					}
				}
				catch
				{}
			}
			// Rebinding at page 0 clears the checkboxes; under the status-0 filter the rows just
			// set to 4 drop out of view.
			myDataGridBind(0, 0);
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			int nYCLSLID = 0 ;
			CheckBox ChkBox = null ;
			string sql = "";
			for (int i=0; i<dgd.Items.Count; i++) 
			{
				try
				{
					ChkBox =(CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
					if (ChkBox!=null && ChkBox.Checked == true)
					{
						nYCLSLID = int.Parse(dgd.Items[i].Cells[0].Text);
						sql = " update stYCLSL set nSLDZT = 24 where nYCLSLID = " + nYCLSLID.ToString() ;
						PublicAccess pa = new PublicAccess();
						pa.SQLExecute(sql);
					}
				}
				catch
				{}
			}
		    myDataGridBind(0, 0);
		}

		/// <summary>
		/// Only rows on the current page are touched, and each must contain chkSelect because the
		/// cast result is used without a null check.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			bool ckSelect = ckbSelectAll.Checked ;
			for (int i=0; i<dgd.Items.Count; i++) 
			{
				((CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect")).Checked = ckSelect;
			}
		}
	}
}
