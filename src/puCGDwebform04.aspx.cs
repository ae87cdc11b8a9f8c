/*
 * Searches purchase orders through one of three database views picked by the status radio list,
 * and shows matching order headers in a master grid with the lines of the selected order in a
 * detail grid. Each master rebind copies the selected header's first cell into txtMasterCode and
 * then rebinds the detail grid from that value, so the detail always follows the master selection.
 * Buttons on the page open related pages for the selected detail line, open a printable report in
 * a new window, or export the unsummarised line rows to Excel. Filters are rebuilt from the
 * checkboxes and text boxes on every search, so no search state is kept between postbacks apart
 * from the controls themselves.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB ;
using DataAccess.Stru;
using DataAccess;


    //订单查询功能 

namespace Web2004
{
	public class PurchaseOrderSearchPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox chkOrderNo;
		protected System.Web.UI.WebControls.TextBox txtOrderNo;
		protected System.Web.UI.WebControls.CheckBox chkOrderDate;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox chkSupplierCode;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox chkMaterial;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox txtOrderDate;
		protected System.Web.UI.WebControls.TextBox txtSupplierCode;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Button btnDetail;
		protected System.Web.UI.WebControls.Button btnReceiveData;
		protected System.Web.UI.WebControls.Button btnOtherCGD;
		protected System.Web.UI.WebControls.Button btnPayment;
		protected System.Web.UI.WebControls.Button btnPrintCGD;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.TextBox txtMaterialKeyword;
		

		/// <summary>
		/// Runs setup only on the first request, because postbacks rebuild the grids from their own
		/// event handlers.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				//多国语言处理
				new LanguageChange().WriteControlText(this);
				// Language text is written to and read from the controls before the defaults below
				// are set.
				new LanguageChange().ReadControlText(this);

				// The date filter starts switched on with today's short date, in the server
				// culture's "d" format, so the first grid shows only today's orders.
				chkOrderDate.Checked = true ;
				txtOrderDate.Text = DateTime.Today.ToString("d") ;

				myDataGridBind(0,0);
			}
		}


		/// <summary>
		/// InitializeComponent wires the control events before base.OnInit runs, and the page-base
		/// init call runs after it.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		


		



		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
			this.btnReceiveData.Click += new System.EventHandler(this.btnReceiveData_Click);
			this.btnPayment.Click += new System.EventHandler(this.btnPayment_Click);
			this.btnOtherCGD.Click += new System.EventHandler(this.btnOtherCGD_Click);
			this.btnPrintCGD.Click += new System.EventHandler(this.btnPrintCGD_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebuilds the master grid, then the detail grid. nPageIndex and nRowIndex are requested
		/// positions and fall back to 0 when the result is too short; for example, asking for page
		/// 3 of a 2-page result shows page 0.
		/// </summary>
		private void myDataGridBind(int nPageIndex , int nRowIndex)
		{
			string vTable ="v_puCGD";
			// Index 0, 1 and 2 choose a view; any other index, such as -1 when nothing is
			// selected, keeps the default view.
			switch(rblStatus.SelectedIndex)
			{
				case 0:
					vTable = "v_puCGD";
					break;
				case 1:
					vTable = "v_puCGD01";
					break;
				case 2:
					vTable = "v_puCGD02";
					break;
			}
			
			// Restricts rows to the session's nLeaderID unless that value is 0. With nLeaderID 3
			// the clause is "nFGSID =3 or 3 = 0", so only nFGSID 3 matches; with 0 the second test
			// is "0 = 0" and every row passes.
			string FGSConditionStr = " and ( nFGSID =" +  Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";

			// Grouping on the header columns and summing dlCGJE yields one row per order header,
			// with the total amount of its lines.
			string strSearch = " SELECT sGYSJC, sCGDH, dtCGDRQ, sCGY, sSHDZ, sSKBZ ,sum(dlCGJE) as dlCGJE FROM " + vTable + " where 1=1 " + FGSConditionStr ;
			// Each filter applies only when its checkbox is ticked; order number and material
			// keyword match as prefixes, while date and supplier code must match exactly.
			if(chkOrderNo.Checked == true ) strSearch += " and sCGDH  like  '" + SafeSql(txtOrderNo.Text) + "%' "  ;
			if(chkOrderDate.Checked == true ) strSearch += " and dtCGDRQ = '" + SafeSql(txtOrderDate.Text) + "' "  ;
			if(chkSupplierCode.Checked == true)  strSearch += " and sgysbh = '" + SafeSql(txtSupplierCode.Text) + "' "  ;
			if(chkMaterial.Checked == true)  strSearch += " and ( sYCLBH like  '" + SafeSql(txtMaterialKeyword.Text) + "%' or  sYLJC like  '" + SafeSql(txtMaterialKeyword.Text) + "%'  ) "  ;					

			strSearch += " group by sGYSJC, sCGDH, dtCGDRQ, sCGY, sSHDZ, sSKBZ order by sCGDH desc " ;

			DataTable dt = new PublicAccess().PublicSearchDataTable(strSearch) ;

			dgd.DataSource = dt ;
			//处理多变一时，删除数据后页数改变
			if (dgd.PageCount > nPageIndex ) dgd.CurrentPageIndex = nPageIndex;
			else dgd.CurrentPageIndex = 0;
			// DataGrid throws when CurrentPageIndex is past the last page, so a failed bind is
			// retried from page 0.
			try{dgd.DataBind();}catch{dgd.CurrentPageIndex =0  ; dgd.DataBind();}

			//设置当前行号
			if (dgd.Items.Count >nRowIndex)   dgd.SelectedIndex = nRowIndex ;
			else if (dgd.Items.Count > 0 ) dgd.SelectedIndex = 0 ;
			// The placeholder text is what the detail query will look up when the grid is empty or
			// nothing is selected.
			txtMasterCode.Text ="无" ;
			if (dgd.Items.Count > 0    )
				if (dgd.SelectedItem==null) txtMasterCode.Text ="无";
				else txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text ;

			// The detail grid always restarts at page 0, row 0 after a master rebind.
			myDataGridBindDetail(0,0);

			// Printing is offered only while the second status option is chosen.
			btnPrintCGD.Enabled = (rblStatus.SelectedIndex == 1);
		}

		/// <summary>
		/// Loads every line whose sCGDH equals txtMasterCode from the same view as the master grid.
		/// When the material filter is ticked it also narrows the lines, so the detail shows only
		/// the lines that made the header match.
		/// </summary>
		private void myDataGridBindDetail(int nPageIndex , int nRowIndex)
		{
			string hID = txtMasterCode.Text;
			string vTable ="v_puCGD";
			switch(rblStatus.SelectedIndex)
			{
				case 0:
					vTable = "v_puCGD";
					break;
				case 1:
					vTable = "v_puCGD01";
					break;
				case 2:
					vTable = "v_puCGD02";
					break;
			}
			// SafeSql doubles any single quote so the value stays inside the quoted literal, e.g.
			// O'K becomes O''K.
			string strSearch = " SELECT sGYSJC, nCGDID, sCGDH, sGYSBH, dtCGDRQ, sCGY, sSHDZ, nCGDHH, sYCLBH, sYLJC,  nCGSL, dlCGDJ, dtJHRQ, sYHID, nCGDZT, ZWSM,sSKBZ,dlCGJE,sCGDW,nSHSL,sSFHB FROM  " + vTable + " where  sCGDH = '" + SafeSql(hID) + "'"  ;
			if(chkMaterial.Checked == true)  strSearch += " and ( sYCLBH like  '" + SafeSql(txtMaterialKeyword.Text) + "%' or  sYLJC like  '" + SafeSql(txtMaterialKeyword.Text) + "%'  ) "  ;					
			// Lines are listed in nCGDHH order.
			strSearch += " order by nCGDHH ";
			DataTable dt = new PublicAccess().PublicSearchDataTable(strSearch) ;

			dgdDetail.DataSource = dt ;
			//处理多变一时，删除数据后页数改变
			if (dgdDetail.PageCount > nPageIndex ) dgdDetail.CurrentPageIndex = nPageIndex;
			else dgdDetail.CurrentPageIndex = 0;
			// Same page fallback as the master grid.
			try{dgdDetail.DataBind();}catch{dgdDetail.CurrentPageIndex =0  ; dgdDetail.DataBind();}

			//设置当前行号
			if (dgdDetail.Items.Count >nRowIndex)   dgdDetail.SelectedIndex = nRowIndex ;
			else if (dgdDetail.Items.Count > 0 ) dgdDetail.SelectedIndex = 0 ;


		}

		/// <summary>
		/// Copies the newly selected header's first cell into txtMasterCode and reloads its lines
		/// from page 0.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//下面刷新DataGrid2
			txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text ;
			myDataGridBindDetail(0,0);
		}

		/// <summary>
		/// Rebinding with the new page index also reselects row 0 and reloads the detail grid for
		/// that row.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{			
			myDataGridBind(e.NewPageIndex , 0);					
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
		/// Opens the report page in a new window for the current master code. Page number and line
		/// count must parse as integers; otherwise an alert is written and nothing opens.
		/// </summary>
		private void btnPrintCGD_Click(object sender, System.EventArgs e)
		{
			if (txtMasterCode.Text.Length == 0) return ;

			try{int.Parse(txtPageNo.Text); }
			catch
			{
				// JsString keeps the user's text from ending the single-quoted alert argument.
				string sc1 = "<script language= javascript>alert('Invalid PageNO："+ JsString(txtPageNo.Text) +"');</script>";
				Response.Write(sc1);
				return ;
			}
			try{int.Parse(txtLines.Text);}
			catch
			{
				string sc1 = "<script language= javascript>alert('Invalid Lines："+ JsString(txtLines.Text) +"');</script>";
				Response.Write(sc1);
				return ;
			}


			string sc = "<script language='JavaScript'>";
			// Each value is URL-encoded for the query string, then escaped so it can sit inside
			// the single-quoted window.open argument.
			sc = sc + "\twindow.open ('../Report/rptPurchaseOrder.aspx?sCGDH=" + JsString(HttpUtility.UrlEncode(txtMasterCode.Text))
				+ "&nPageNo=" + JsString(HttpUtility.UrlEncode(txtPageNo.Text)) 
				+ "&nLines=" + JsString(HttpUtility.UrlEncode(txtLines.Text)) 
				+ "&nLeaderID=" + JsString(HttpUtility.UrlEncode(Session["nLeaderID"].ToString())) 
				+ "', 'report','') </script>";
			Response.Write(sc);
		}

		/// <summary>
		/// Takes the id from the first cell of the selected detail row, or of the first detail row
		/// when none is selected. An id of 0 means there is no line, so nothing opens. Non-numeric
		/// cell text makes int.Parse throw.
		/// </summary>
		private void btnDetail_Click(object sender, System.EventArgs e)
		{
			int nID = 0;
			if(dgdDetail.SelectedItem !=null) nID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
			else if(dgdDetail.Items.Count >0 ) nID = int.Parse(dgdDetail.Items[0].Cells[0].Text);
			if ((nID ==0)) return ;

			MainProc MI = new MainProc();
			MI.OpenDetailData(this, "puCGD", nID);		
		}

		/// <summary>
		/// Uses the same id lookup as btnDetail_Click, then opens the page built by OpenCGDSHMX for
		/// that line.
		/// </summary>
		private void btnReceiveData_Click(object sender, System.EventArgs e)
		{
			int nID = 0;
			if(dgdDetail.SelectedItem !=null) nID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
			else if(dgdDetail.Items.Count >0 ) nID = int.Parse(dgdDetail.Items[0].Cells[0].Text);
			if ((nID ==0)) return ;

			new MainProc().OpenCGDSHMX(this,nID);
		}

		/// <summary>
		/// Uses the same id lookup as btnDetail_Click, then opens the page built by OpenCGDYFZK for
		/// that line.
		/// </summary>
		private void btnPayment_Click(object sender, System.EventArgs e)
		{
			int nID = 0;
			if(dgdDetail.SelectedItem !=null) nID = int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
			else if(dgdDetail.Items.Count >0 ) nID = int.Parse(dgdDetail.Items[0].Cells[0].Text);
			if ((nID ==0)) return ;

			new MainProc().OpenCGDYFZK( this ,nID);
		}

		/// <summary>
		/// Only the detail grid moves; the master selection and txtMasterCode are left unchanged.
		/// </summary>
		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindDetail(e.NewPageIndex , 0);	
		}

	

		private void btnOtherCGD_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Exports every matching line, not the grouped headers, using the same view choice and
		/// filters as myDataGridBind. Rows are ordered by order number and then line number.
		/// </summary>
		private void btnDC_Click(object sender, System.EventArgs e)
		{
			string vTable ="v_puCGD";
			switch(rblStatus.SelectedIndex)
			{
				case 0:
					vTable = "v_puCGD";
					break;
				case 1:
					vTable = "v_puCGD01";
					break;
				case 2:
					vTable = "v_puCGD02";
					break;
			}
			
			string FGSConditionStr = " and ( nFGSID =" +  Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";


			string strSearch = " SELECT sCGDH, sGYSBH, sGYSJC, dtCGDRQ, sCGY, nCGDHH, sYCLBH, sYLJC, nCGSL,       dlCGDJ, dlCGJE, dtJHRQ, sCGDBZ, sCGDLX, sSKBZ, sCGDW  FROM   " + vTable + " where 1=1 " + FGSConditionStr ;
			if(chkOrderNo.Checked == true ) strSearch += " and sCGDH  like  '" + SafeSql(txtOrderNo.Text) + "%' "  ;
			if(chkOrderDate.Checked == true ) strSearch += " and dtCGDRQ = '" + SafeSql(txtOrderDate.Text) + "' "  ;
			if(chkSupplierCode.Checked == true)  strSearch += " and sgysbh = '" + SafeSql(txtSupplierCode.Text) + "' "  ;
			if(chkMaterial.Checked == true)  strSearch += " and ( sYCLBH like  '" + SafeSql(txtMaterialKeyword.Text) + "%' or  sYLJC like  '" + SafeSql(txtMaterialKeyword.Text) + "%'  ) "  ;					

			// Ordering by order number and then nCGDHH keeps each order's lines together in the
			// sheet.
			strSearch += "   order by sCGDH , nCGDHH " ;

			DataTable dt = new PublicAccess().PublicSearchDataTable(strSearch) ;
			// Nothing is written when there are no rows. The file name appends year, month and day
			// without zero padding, so a single-digit month or day adds one digit.
			if (dt.Rows.Count >0)   ExportExcel.exportToExcel( Response ,Server, dt , "XSDD" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString() );
		
		}

		/// <summary>
		/// Null becomes an empty string, and each single quote is doubled for use inside a SQL
		/// string literal.
		/// </summary>
		private static string SafeSql(string s)
		{
			return s == null ? "" : s.Replace("'", "''");
		}

		private static string JsString(string s)
		{
			if (s == null) return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.AppendFormat("\\u{0:x4}", (int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
