/*
 * Shows rows of the v_puCGD03_forReport view in a paged grid, lets the user type a new sGFWLBH
 * value for checked rows and write it to puCGD03, and opens a report window for the selected row.
 * myDataGridBind is the hub: it builds the query from the checked filters and the session's
 * nLeaderID, binds OrderGrid, restores the page and row, copies the selected row's cell 0 into
 * txtMasterCode and fills each row's txtDH box from cell 3. Search, the ckbSelectAll checkbox,
 * paging and UpdateDH all end by calling it. Messages go to the browser as script blocks written
 * with Response.Write, with user text passed through JsText.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration ;
using DataAccess.DB; 
namespace Web2004
{
	/// <summary> 
	/// 货前确认  
	/// </summary>
	public class PurchaseOrderListPage : PageBase
	{
		#region 定义变量 			
		protected System.Web.UI.WebControls.CheckBox OrderNoFilterCheck;
		protected System.Web.UI.WebControls.TextBox OrderNoFilterBox;
		protected System.Web.UI.WebControls.CheckBox OrderDateFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox SupplierCodeFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ServiceCodeFilterCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox OrderDateFromBox;
		protected System.Web.UI.WebControls.TextBox SupplierCodeFilterBox;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid OrderGrid;
		protected System.Web.UI.WebControls.CheckBox ItemFilterCheck;
		protected System.Web.UI.WebControls.TextBox ItemFilterBox;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.CheckBox UpdateTimeFilterCheck;
		protected System.Web.UI.WebControls.TextBox UpdateTimeFromBox;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.TextBox Textbox4;
		protected System.Web.UI.WebControls.TextBox Textbox5;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnDY;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox ServiceCodeFilterBox;
		#endregion 定义变量 
		#region Page_Load 
		/// <summary>
		/// Runs setup only on the first request; on postbacks the grid keeps its state and each
		/// event handler rebinds for itself.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.IsPostBack) 
			{
				// A LangaueVer value of 2 selects the English prompt; a missing or non-numeric
				// setting throws here.
				if( int.Parse( System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2) //英文
					btnUpdate.Attributes["OnClick"]= "javascript:return confirm('Are you sure ？');";
				else  //非英文
					btnUpdate.Attributes["OnClick"]= "javascript:return confirm('确认？');";

				LanguageChange myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
				myDataGridBind( 0 , 0 ) ;
			}
		}
		#endregion Page_Load 
		#region OnInit
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit( this )  ;
		}

		#endregion 

		#region Web 窗体设计器生成的代码
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnDY.Click += new System.EventHandler(this.btnDY_Click);
			this.OrderGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.OrderGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
 
		#endregion 
		#region SqlText 
		/// <summary>
		/// Doubles single quotes so a value stays inside a quoted SQL literal, e.g. O'Neil becomes
		/// O''Neil; null gives an empty string.
		/// </summary>
		private static string SqlText( string s )
		{
			if ( s == null )
				return "" ;
			return s.Replace( "'" , "''" ) ;
		}
		#endregion 
		#region JsText 
		private static string JsText( string s )
		{
			if ( s == null )
				return "" ;
			System.Text.StringBuilder sb = new System.Text.StringBuilder( s.Length ) ;
			foreach ( char c in s )
			{
				// The c < 128 test matters because char.IsLetterOrDigit is also true for many
				// non-ASCII characters; the two separators are escaped because they end a line
				// inside a script string.
				if ( ( c < 128 && !char.IsLetterOrDigit( c ) && c != ' ' ) || c == '\u2028' || c == '\u2029' )
					sb.Append( "\\u" + ((int)c).ToString( "x4" ) ) ;
				else
					sb.Append( c ) ;
			}
			return sb.ToString() ;
		}
		#endregion 
		#region myDataGridBind 
		private void myDataGridBind( int nPageIndex , int nRowIndex  )
		{
			string sTableName = "v_puCGD03_forReport"; 
	 
			string sql= 
				" SELECT sBGSM, sCGDW, nFGSID, sSHRY, sGYSCZ, sGYSLXDH, sGYSLXR, sGYSDZ, " ;
			sql = sql  + 
				"       sJSFSMC, sGYSMC, sZZCS, sYLGG, sKCDW, sSKBZ, sYLMC, sYLJC, ZWSM, sGYSJQHF, sGFWLBH, sCGDLX, nCGDZT, sYHID, dtXTSJ, sCGDBZ, dtJHRQ, dlCGJE,  ";
			sql = sql  + 
				"       dlCGDJ, nCGSL, sYCLBH, nCGDHH, sSHDZ, sCGY, dtCGDRQ, sGYSBH, sCGDH,  ";
			sql = sql  + 
				"       nCGDID, sGYSJC FROM  " + sTableName + " where 1=1 " ;
			// A nLeaderID of 0 turns off the nFGSID restriction: with 5 the text reads nFGSID =5
			// or 5 = 0, so only rows for 5 match; with 0 the test 0 = 0 admits every row. The
			// session value must be present.
			string sFGSID = " and ( nFGSID =" +  Session["nLeaderID"].ToString() + 
				" or " +   Session["nLeaderID"].ToString() + " = 0 ) " ; 
			sql = sql + sFGSID;
 
			if ( OrderNoFilterCheck.Checked ) 
			{
				// Prefix match: ABC matches every sCGDH starting with ABC.
				sql = sql + " and sCGDH  like  '" + SqlText( OrderNoFilterBox.Text ) + "%' " ; 
			}
			if ( OrderDateFilterCheck.Checked )
			{
				// Inclusive range from OrderDateFromBox to Textbox5; both bounds are sent as
				// string literals for the server to convert.
				sql = sql + " and dtCGDRQ >= '" + SqlText( OrderDateFromBox.Text ) + "' and dtCGDRQ <= '" + SqlText( Textbox5.Text ) + "'" ; 
			}
			if ( SupplierCodeFilterCheck.Checked  )
			{
				sql = sql + " and sGYSBH = '"  + SqlText( SupplierCodeFilterBox.Text ) + "' " ; 
			}
			if ( ServiceCodeFilterCheck.Checked  )
			{
				sql = sql + " and sGFWLBH = '"  + SqlText( ServiceCodeFilterBox.Text ) + "' " ; 
			}
			if ( ItemFilterCheck.Checked  )
			{
				// The same prefix is matched against either column, so a row matches if either one
				// starts with it.
				sql = sql + " and ( sYCLBH like  '"  + SqlText( ItemFilterBox.Text ) +
					"%' or  sYLJC like  '"  + SqlText( ItemFilterBox.Text ) + "%'  ) " ; 
			}
			if ( UpdateTimeFilterCheck.Checked )
			{
				sql = sql + " and dtXTSJ >= '" + SqlText( UpdateTimeFromBox.Text ) + "' and  dtXTSJ <= '" + SqlText( Textbox4.Text ) + "' " ; 
			}
			// When ckbSelectAll is checked, it narrows the list to rows whose sGFWLBH is empty.
			if ( ckbSelectAll.Checked  )
			{
				sql = sql + " and sGFWLBH = '' "  ; 
			}
			// A fixed order keeps the lines of one sCGDH together and keeps page and row indexes
			// pointing at the same rows between postbacks.
			sql = sql + " order by sCGDH, nCGDHH ,dtXTSJ " ; 

			PublicAccess myPublicAccess = new  PublicAccess();
			System.Data.DataTable  myDataTable = myPublicAccess.PublicSearchDataTable( sql ) ; 

			OrderGrid.DataSource = myDataTable ; 

			// A requested page that is not below PageCount falls back to page 0.
			if ( OrderGrid.PageCount > nPageIndex )
				OrderGrid.CurrentPageIndex = nPageIndex; 
			else
				OrderGrid.CurrentPageIndex = 0;  

			// DataBind throws when the current page index is out of range for the new data, so the
			// bind is retried from page 0.
			try
			{
				OrderGrid.DataBind();
			} 
			catch
			{
				OrderGrid.CurrentPageIndex = 0;
				OrderGrid.DataBind();
			}

			// Selects the requested row, or the first row if there are fewer rows; an empty grid
			// keeps its selection unchanged.
			if ( OrderGrid.Items.Count > nRowIndex )   
				OrderGrid.SelectedIndex = nRowIndex; 
			else if (  OrderGrid.Items.Count > 0 )
				OrderGrid.SelectedIndex = 0; 

			this.txtMasterCode.Text = "0";
			// The else belongs to the inner if, so when rows exist, txtMasterCode gets the
			// selected row's cell 0, or 0 if nothing is selected.
			if ( OrderGrid.Items.Count > 0 )
				if ( OrderGrid.SelectedItem == null )
				this.txtMasterCode.Text = "0";
			else
				this.txtMasterCode.Text = OrderGrid.SelectedItem.Cells[0].Text;
			System.Web.UI.WebControls.TextBox txtADDDH=null;
			// Each row's editable txtDH box in cell 2 is seeded from cell 3; the grid renders an
			// empty value as &nbsp;, which is cleared so it is not saved back as text.
			for ( int N = 0; N < OrderGrid.Items.Count; N++)
			{
				txtADDDH=(System.Web.UI.WebControls.TextBox) OrderGrid.Items[N].Cells[2].FindControl("txtDH");
				if ( txtADDDH != null )
				txtADDDH.Text = OrderGrid.Items[N].Cells[3].Text.Trim();
				if (txtADDDH.Text =="&nbsp;" )
					txtADDDH.Text ="";
			}
		}
		#endregion 
		#region dgd_SelectedIndexChanged 
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.txtMasterCode.Text = OrderGrid.SelectedItem.Cells[0].Text;
		}
		#endregion 

		#region dgd_PageIndexChanged 
		private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// A page change always selects the first row of the new page.
			myDataGridBind( e.NewPageIndex , 0 ) ;
		}
		#endregion
		#region UpdateDH
		/// <summary>
		/// For each row whose chkSelect box is checked, parses cell 0 as nCGDID and sets
		/// puCGD03.sGFWLBH to that row's txtDH text, one statement per row. An exception on one row
		/// sets bFailed and the loop goes on with the rest, so a single alert covers all failures.
		/// The rebind then reloads stored values on the same page.
		/// </summary>
		private void UpdateDH()
		{
			string sql="";
			CheckBox check1 = null;
			int nCGDID=0;
			System.Web.UI.WebControls.TextBox txtDH =null;
			string sDH ="";
			bool bFailed = false;
			for ( int N = 0; N < OrderGrid.Items.Count; N++)
			{
				try
				{
					check1=(System.Web.UI.WebControls.CheckBox) OrderGrid.Items[N].Cells[1].FindControl("chkSelect");
					if ( check1 != null )
					{
						if( check1.Checked)
						{
							nCGDID = int.Parse(OrderGrid.Items[N].Cells[0].Text );
							txtDH =(System.Web.UI.WebControls.TextBox) OrderGrid.Items[N].Cells[2].FindControl("txtDH");
							if ( txtDH != null )
								sDH= txtDH.Text;
							sql=" update puCGD03 set sGFWLBH='" + SqlText( sDH ) + "' where nCGDID =" + nCGDID.ToString();
							PublicAccess myPublicAccess =new PublicAccess();
							myPublicAccess.SQLExecute(sql);
						}
					}
				}
				catch
				{
					bFailed = true;
				}
			}
			if ( bFailed )
				Response.Write( "<script language= javascript>alert('Update failed');</script>" );
			this.myDataGridBind( OrderGrid.CurrentPageIndex , 0 ) ; 
		}

		#endregion

		#region btnSearch_Click 
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind( 0 , 0 ) ; 
		}
		#endregion 

		#region rblStatus_SelectedIndexChanged
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind( 0 , 0 ) ; 
		}
		#endregion 

		#region  btnDC_Click
		/// <summary>
		/// The export file name joins year, month and day without zero padding, so month 1 day 12
		/// and month 11 day 2 both end in 112.
		/// </summary>
		private void btnDC_Click(object sender, System.EventArgs e)
		{
			string sql= "";	 
			System.Data.DataTable  myDataTable = new PublicAccess().PublicSearchDataTable( sql ) ; 
			if ( myDataTable.Rows.Count > 0 )
				ExportExcel.exportToExcel( this.Response,  this.Server, myDataTable, "MPS" +  DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString() );  
		}
			#endregion
		#region  ckbSelectAll_CheckedChanged
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Any change to the checkbox toggles the empty-sGFWLBH filter, so the list is reloaded
			// from page 0.
			myDataGridBind( 0 , 0 ) ; 
		}
		#endregion
		#region btnUpdate_Click
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			UpdateDH() ; 
		}

		#endregion
		#region btnDY_Click 
		//打印要货单
		private void btnDY_Click(object sender, System.EventArgs e)
		{
			// Printing needs a selected row, because its cells supply the report parameters.
			if ( OrderGrid.Items.Count == 0) return ;
			if ( OrderGrid.SelectedItem  == null ) return ;

			int nPageNo = 0 ; 
			try
			{
				// Both fields must parse as integers; a bad value shows an alert with the escaped
				// input and stops. Only the page number is then range-checked, and it must be at
				// least 1.
				nPageNo = int.Parse( this.txtPageNo.Text)  ;
			}
			catch
			{
				string sclientscript = "<script language= javascript>alert('" + "Invalid PageNO："+ JsText( this.txtPageNo.Text ) + "');</script>"  ; 
				Response.Write(sclientscript);
				return;
			}

			int nLines = 0 ; 
			try
			{
				nLines = int.Parse( this.txtLines.Text)  ;
			}
			catch
			{
				string sclientscript = "<script language= javascript>alert('" + "Invalid Lines："+ JsText( this.txtLines.Text ) + "');</script>"  ; 
				Response.Write(sclientscript);
				return;
			}

			if ( nPageNo < 1 )
			{
				string sclientscript = "<script language= javascript>alert('" + "Invalid PageNO："+ JsText( this.txtPageNo.Text ) + "');</script>"  ; 
				Response.Write(sclientscript);
				return;
			}
 
			// Cell 4 feeds sGYSBH and cell 3 feeds sGFWLBH. JsText escapes them for the script
			// string, and the browser decodes the escapes back to the original characters before
			// window.open builds the URL.
			string GYSBH = OrderGrid.SelectedItem.Cells[4].Text.Trim();
			string GFWLBH = OrderGrid.SelectedItem.Cells[3].Text.Trim();
			// The date range stays empty and the type is fixed at 0 for this report call.
			string  strDateFM = "" ; 
			string  strDateTO = "" ; 
			int myTYPE=0; 

			// The window name report makes repeated prints reuse the same browser window.
			string js="<script language='JavaScript'>" +
				"	window.open ('../Report/rptPurchaseOrderRevised.aspx?sGFWLBH=" + JsText( GFWLBH ) + "&sGYSBH=" + JsText( GYSBH ) + 
				"&sDateFM=" + strDateFM + "&sDateTO=" + strDateTO + "&nType=" + myTYPE + "&nPageNo=" + JsText( this.txtPageNo.Text ) + "&nLines=" + JsText( this.txtLines.Text ) + 
				"&nLeaderID=" + Session["nLeaderID"].ToString() + 
				"', 'report','') </script>";
			Response.Write(js);
		}
		#endregion btnDY_Click 
	}
}
