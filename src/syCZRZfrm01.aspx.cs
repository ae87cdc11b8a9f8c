/*
 * Shows a filterable, paged, read-only list of operation log entries from the v_syczrz view, with
 * the selected entry's text in TextBox4. Each checked checkbox adds one filter condition taken
 * from its paired text box. On first load the date filter is switched on for today. Search, paging
 * and the first load all go through myDataGridBind, which queries, positions the grid and loads
 * the detail, while row selection calls rGetDetail directly.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess ;
using DataAccess.DB ;
using DataAccess.Stru ;

namespace Web2004
{
	public class syCZRZfrm01 : PageBase
	{
		protected System.Web.UI.WebControls.CheckBox ckb1;
		protected System.Web.UI.WebControls.TextBox txt1;
		protected System.Web.UI.WebControls.CheckBox ckb2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txt2;
		protected System.Web.UI.WebControls.TextBox txt3;

		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.CheckBox ckb5;
		protected System.Web.UI.WebControls.TextBox txt5;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox txt7;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox txt4;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				LanguageChange objProcess = new LanguageChange();
				objProcess.WriteControlText(this);
				objProcess.ReadControlText(this);

				#region Something
				ckb2.Checked = true ;
				// Both ends of the date range default to today in the server's short date format,
				// so the first list holds only today's entries.
				txt2.Text = System.DateTime.Today.ToString("d");
				txt7.Text = System.DateTime.Today.ToString("d");
				#endregion

				myDataGridBind(0,0);
			}
		}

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
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#region myDataGridBind -查找

		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string strSQL = " select nCZRZID, sYHID,dtXTSJ,sTableName , sCZRZ  ,sCZLB,  UserCode , Name" ;
			// The condition nCZRZID>0 starts the WHERE clause, so every optional filter can simply
			// append "and".
			strSQL += " from v_syczrz where  nCZRZID>0 " ;
			if (ckb1.Checked)
			{
				// Single quotes are doubled to keep the typed text inside the SQL string literal.
				// The trailing % makes like match values that begin with that text.
				strSQL += " and sTableName  like  '" + txt1.Text.Replace("'", "''") + "%' " ; 
			}
			if (ckb2.Checked)
			{
				strSQL += " and dtXTSJ >= '" + txt2.Text.Replace("'", "''") + "' " ; 
				// The upper bound is midnight after the day in txt7 and is exclusive, so the whole
				// end day is counted. For example, from and to both set to today selects today
				// 00:00 up to, but not including, tomorrow 00:00.
				strSQL += " and dtXTSJ < dateadd(dd, 1, '" + txt7.Text.Replace("'", "''") + "') " ; 
			}
			if (ckb3.Checked)
			{
				strSQL += " and UserCode = '" + txt3.Text.Replace("'", "''") + "' " ; 
			}
			if (ckb4.Checked)
			{
				strSQL += " and Name  like  '" + txt4.Text.Replace("'", "''") + "%'" ; 
			}
			if (ckb5.Checked)
			{
				strSQL += " and sCZLB= '" + txt5.Text.Replace("'", "''") + "'  " ; 
			}
			strSQL += " order by nCZRZID " ; 
			
			PublicAccess objPA = new PublicAccess() ;
			DataTable dt = objPA.PublicSearchDataTable(strSQL);
			dgd.DataSource = dt ;
            if (dgd.PageCount > nPageIndex )
                dgd.CurrentPageIndex =  nPageIndex  ;
            else
                dgd.CurrentPageIndex =  0 ;
            try
            {
                dgd.DataBind() ;
            }
            catch
            {
                dgd.CurrentPageIndex =  0 ;
                dgd.DataBind();
            }
			// If the requested row is past the end of the page, selection falls back to the first
			// row.
			if (dgd.Items.Count > nRowIndex )
				dgd.SelectedIndex = nRowIndex  ; 
			else if (dgd.Items.Count > 0 ) 
				dgd.SelectedIndex = 0 ;
			  
			
			int sID = 0 ;
			// This check repeats the one above without the fallback. When row 0 was chosen as a
			// fallback, sID stays 0 and the detail is looked up for ID 0.
			if (dgd.Items.Count > nRowIndex )
			{
				dgd.SelectedIndex = nRowIndex  ; 
				sID =  int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text)  ; 
			}

			rGetDetail(sID) ; 
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
		    // Set CurrentPageIndex to the page the user clicked.
		    myDataGridBind(e.NewPageIndex,0);
		}
		private void btnSearch_Click(object sender, System.EventArgs e) 
		{
		    myDataGridBind(0,0); 
		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int ID =  int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text);
			rGetDetail(ID) ; 
		}
		private void rGetDetail(int nID)
		{
			string strSQL = "select  sCZRZ   from v_syczrz    where  nCZRZID=" + nID.ToString() ;
			
			PublicAccess objPA = new PublicAccess() ;
			DataTable dt = objPA.PublicSearchDataTable(strSQL);
			// When no entry matches, TextBox4 keeps the text it already had.
			if (dt.Rows.Count > 0)
				TextBox4.Text = dt.Rows[0][0].ToString().Trim() ; 
		
			
		}

		#endregion	
	}
}
