/*
 * Lists order headers from one of two views chosen by rblStatus, shows the lines of the selected
 * header in a second grid, and lets the user audit or un-audit that header through stored
 * procedures, open a print window, or export matching rows to Excel. myDataGridBind builds the
 * filtered header query from the checkbox and text box pairs, selects a row, copies its first cell
 * into txtMasterCode and then calls myDataGridBindDetail. myDataGridBindDetail reads txtMasterCode
 * and repeats the same view choice and ckb4 filter. txtMasterCode is the state shared across
 * postbacks: audit, print and detail binding all act on the code it holds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient ;
using DataAccess.DB;
using DataAccess.Stru;
namespace Web2004
{
	/// <summary>
	/// 采购订单单据界面
	/// </summary>
	public class PurchaseOrderAuditPage : PageBase
	{
		#region
		/// <summary>
		/// Header grid; the first cell of its selected row is the code copied into txtMasterCode.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		/// <summary>
		/// Each checkbox switches on the filter from its text box: ckb1 with txt1 is a code prefix,
		/// ckb2 with txt2 an exact dtCGDRQ, ckb3 with txt3 an exact sgysbh, and ckb4 with txt4 a
		/// prefix on sYCLBH or sYLJC.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckb1;
		protected System.Web.UI.WebControls.TextBox txt1;
		protected System.Web.UI.WebControls.CheckBox ckb2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		/// <summary>
		/// Index 0 reads v_puCGD and enables btnCheck; index 1 reads v_puCGD01 and enables
		/// btnCancel and btnPrintCGD; only btnDC also maps index 2, to v_puCGD02.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Holds the header code used by detail binding, CGDAudit and the print link; it is set to
		/// 无 when no header row is selected.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox txt2;
		protected System.Web.UI.WebControls.TextBox txt3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		/// <summary>
		/// Parsed as an int by btnPrintCGD_Click together with txtPageNo and passed to the report
		/// window.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button btnPrintCGD;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.TextBox txt4;
		#endregion
		#region 页面事件
		private void Page_Load(object sender, System.EventArgs e)
		{

			// Runs only on the first request; on postbacks the controls keep their state, so the
			// default date filter and the first bind are not repeated.
			if(!Page.IsPostBack)
			{
				 
				//如果是英文版
				if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"]) == 2)
				{
					// Returning the confirm result from the client click cancels the postback when
					// the user declines, so CGDAudit never runs.
					btnCheck.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
					btnCancel.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				}
					//如果是简体中文版
				else
				{
					btnCheck.Attributes["OnClick"]="javascript:return confirm('确认核准？');";
					btnCancel.Attributes["OnClick"]="javascript:return confirm('确认取消核准？');";
				}

				
				LanguageChange languagechange = new LanguageChange();
				languagechange.WriteControlText(this);  //控制显示 
				languagechange.ReadControlText(this);  //获取字典表文本
	



				// The default filter lists only headers dated today, written in the culture's
				// short date format "d".
				ckb2.Checked = true ;
				txt2.Text = System.DateTime.Today.ToString("d");

	
				myDataGridBind(0,0);

			}
		}

		protected override void OnInit(EventArgs e)
		{

			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);

		}

		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnPrintCGD.Click += new System.EventHandler(this.btnPrintCGD_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
        
		}
		#endregion

	

		#region 自定义方法
		/// <summary>
		/// SQL字符串中的单引号转义
		/// </summary>
		/// <param name="sValue"></param>
		private static string SqlText(string sValue)
		{
			// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
			// ab'c becomes ab''c; null becomes an empty string.
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		/// <summary>
		/// 脚本字符串中的字符转义
		/// </summary>
		/// <param name="sValue"></param>
		private static string ScriptText(string sValue)
		{
			if(sValue == null) return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(char c in sValue)
			{
				if(c < 128 && char.IsLetterOrDigit(c)) sb.Append(c);
				else sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{

			// The same choice is made in myDataGridBindDetail; the two must agree so the lines
			// come from the view the header list was read from.
			string sViewName = "v_puCGD";
			if(rblStatus.SelectedIndex == 0 ) 
				sViewName ="v_puCGD";
			else		
				sViewName = "v_puCGD01";


			// With a session nLeaderID of 3 this reads "nFGSID =3 or 3 = 0" and keeps only nFGSID
			// 3; with 0 the second test is true and every nFGSID passes.
			string sFGSWhere = " and ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) " ;
			// "1=1" lets each optional filter below begin with "and"; the group by at the end
			// folds the lines of each header into one grid row with dlCGJE summed.
			string strSQL = @" SELECT sGYSJC, sCGDH, dtCGDRQ, sCGY, sSHDZ, sSKBZ ,sum(dlCGJE) as dlCGJE FROM " + sViewName + " where 1=1 " + sFGSWhere ;
			
			// like with a trailing % is a prefix match: txt1 "P01" keeps every code that starts
			// with P01.
			if(ckb1.Checked) strSQL += @" and sCGDH  like  '" + SqlText(txt1.Text) + @"%' " ; 
			if(ckb2.Checked) strSQL += @" and dtCGDRQ = '" + SqlText(txt2.Text)  + @"' " ; 
			if(ckb3.Checked) strSQL += @" and sgysbh = '" + SqlText(txt3.Text)  + @"' " ; 
			if(ckb4.Checked) strSQL += @" and ( sYCLBH like  '" + SqlText(txt4.Text) + @"%' or  sYLJC like  '" + SqlText(txt4.Text) + @"%'  ) " ; 
			
			strSQL += @"  group by sGYSJC, sCGDH, dtCGDRQ, sCGY, sSHDZ, sSKBZ order by sCGDH desc ";

			System.Data.DataTable myTable = new PublicAccess().PublicSearchDataTable( strSQL );
			
			dgd.DataSource = myTable;
			// The requested page index is kept only when the grid reports that many pages; if
			// DataBind still throws, the catch rebinds from page 0.
			if(( this.dgd.PageCount > nPageIndex )) dgd.CurrentPageIndex = nPageIndex; else dgd.CurrentPageIndex =0;
			
			try
			{
				dgd.DataBind();
			}
			catch 
			{
				dgd.CurrentPageIndex = 0 ;
				dgd.DataBind();
			}
			
			// Selects the requested row when the page has it, otherwise the first row; with no
			// rows the selection is not touched and txtMasterCode keeps 无.
			if(dgd.Items.Count >nRowIndex) dgd.SelectedIndex =nRowIndex; 
			else if(dgd.Items.Count >0 )  dgd.SelectedIndex =0;


			txtMasterCode.Text = "无";
			if(dgd.Items.Count > 0)
				if(dgd.SelectedItem == null) txtMasterCode.Text = "无";
				else txtMasterCode.Text =  dgd.SelectedItem.Cells[0].Text;


			//重新绑定明细
			myDataGridBindDetail(0,0);
		

			//如果是待审核状态，则可以审核
			btnCheck.Enabled = (rblStatus.SelectedIndex ==0) ; 

			//如果是已审核，则可以反审
			btnCancel.Enabled = (rblStatus.SelectedIndex ==1) ; 

			//如果是已审核，则可以打印订单
			btnPrintCGD.Enabled = ( rblStatus.SelectedIndex ==1 ) ;


			
		}
		private void myDataGridBindDetail(int nPageIndex,int nRowIndex)
		{


			// Relies on txtMasterCode having been set by myDataGridBind or
			// dgd_SelectedIndexChanged first; with the placeholder 无 the query looks for that
			// literal code.
			string sMasterCode = txtMasterCode.Text  ;
			string sViewName = "v_puCGD";
			if(rblStatus.SelectedIndex == 0 ) 
				sViewName ="v_puCGD";
			else		
				sViewName = "v_puCGD01";

			

			// Only the header code and the ckb4 prefix filter narrow these lines; the nFGSID, date
			// and sgysbh filters are not applied here.
			string sdetailSQL = @" SELECT sGYSJC, nCGDID, sCGDH, sGYSBH, dtCGDRQ, sCGY, sSHDZ, nCGDHH, sYCLBH, sYLJC,  nCGSL, dlCGDJ, dtJHRQ, 
			sYHID, nCGDZT, ZWSM,sSKBZ,dlCGJE,sCGDW,nSHSL,sSFHB FROM  " + sViewName + @" where  sCGDH = '" + SqlText(sMasterCode) + @"'";
			 

			if(ckb4.Checked) sdetailSQL += @" and ( sYCLBH like  '" + SqlText(txt4.Text) + @"%' or  sYLJC like  '" + SqlText(txt4.Text) + @"%'  ) " ; 
			
			sdetailSQL += @" order by nCGDHH ";

			System.Data.DataTable myTable = new PublicAccess().PublicSearchDataTable( sdetailSQL );
			dgdDetail.DataSource = myTable;
			// Same paging fallback as the header grid: keep the page if it exists, else page 0,
			// and page 0 again if DataBind throws.
			if(( this.dgdDetail.PageCount > nPageIndex )) dgdDetail.CurrentPageIndex = nPageIndex; else dgdDetail.CurrentPageIndex =0;
			
			try
			{
				dgdDetail.DataBind();
			}
			catch 
			{
				dgdDetail.CurrentPageIndex = 0 ;
				dgdDetail.DataBind();
			}
			
			if(dgdDetail.Items.Count >nRowIndex) dgdDetail.SelectedIndex =nRowIndex; 
			else if(dgdDetail.Items.Count >0 )  dgdDetail.SelectedIndex =0;

		}


		/// <summary>
		/// 审核\反审采购订单
		/// </summary>
		/// <param name="nCGDZT">采购单状态0=反审,1=审核</param>
		private void CGDAudit(int nCGDZT)
		{
 
			


			string SQL="";
			// 0 runs sp_puCGD_UnAudit and 1 runs sp_puCGD_Audit, each given the code in
			// txtMasterCode and the session sUserName, both quote-escaped.
			if(nCGDZT == 0)
			{
				//反审操作
				SQL = @" exec sp_puCGD_UnAudit '" + SqlText(this.txtMasterCode.Text) + @"','" + SqlText(Session["sUserName"].ToString()) + @"' " ;
				
			}
			if(nCGDZT ==1)
			{
				//审核操作
				 SQL = @" exec sp_puCGD_Audit '" + SqlText(this.txtMasterCode.Text) + @"','" + SqlText(Session["sUserName"].ToString()) + @"' ";
				
			}
			new PublicAccess().SQLExecute(SQL);
			
			//单据条件检索恢复
			ckb1.Checked = true ; 
			// Together with the next line this lists codes starting with the one just processed
			// and switches rblStatus to the view that now holds it, 1 after audit and 0 after
			// un-audit, so the header stays in the rebuilt list.
			txt1.Text =  txtMasterCode.Text ; 
			this.rblStatus.SelectedIndex=nCGDZT;
			
			
			//重新绑定
			myDataGridBind(dgd.CurrentPageIndex,0);
        
		}

		#endregion

		#region
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{ 
			// The first cell of the selected row is the header code; the detail grid restarts at
			// page 0.
			this.txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text ;
			myDataGridBindDetail(0,0);
		}

		/// <summary>
		/// datagrid的换页
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinding the whole list also selects row 0 of the new page and reloads its lines.
			myDataGridBind(e.NewPageIndex,0);
		} 

		
		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			// 1 is the audit path of CGDAudit; btnCancel_Click passes 0.
			CGDAudit(1);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			CGDAudit(0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A status change switches views and button states, so the list is rebuilt from page
			// 0.
			myDataGridBind(0,0);
		}

		

		private void btnPrintCGD_Click(object sender, System.EventArgs e)
		{
			int nPageNo=0;
			try
			{
				// A non-numeric page number writes an alert script into the response and stops;
				// the entered text goes through ScriptText before entering the alert string.
				nPageNo = int.Parse(txtPageNo.Text );
			}
			catch
			{
				string spopup ="<script language= javascript>"+
					"alert('Invalid PageNO："+ScriptText(txtPageNo.Text)+"');"+
					"</script>";
     
				Response.Write(spopup);
				return ;
			}

			int nLines=0;
			try
			{
				// Same handling for the line count, which has no range check beyond parsing.
				nLines = int.Parse(txtLines.Text);
			}
			catch
			{
				string spopup1 ="<script language= javascript>"+
					"alert('Invalid Lines："+ScriptText(txtLines.Text)+"');"+
					"</script>";
     
				Response.Write(spopup1);
				return ;
			}


			// Page numbers below 1 are refused with the same alert.
			if(nPageNo < 1)
			{
			 
				string spopup ="<script language= javascript>"+
					"alert('Invalid PageNO："+ScriptText(txtPageNo.Text) +"');"+
					"</script>";
     
				Response.Write(spopup);
			}
			else
			{
				// Only an empty code stops here; the placeholder 无 is not empty and passes.
				if(txtMasterCode.Text.Length ==0 ) return ;

				
				string sClientScript="<script language='JavaScript'>";
				// Opens the report page in a window named report, passing code, page number, line
				// count and session nLeaderID as query values, each through ScriptText.
				sClientScript += "\twindow.open ('../Report/rptPurchaseOrder.aspx?sCGDH=" + ScriptText(txtMasterCode.Text) 
					+ "&nPageNo=" + ScriptText(txtPageNo.Text) +"&nLines=" + ScriptText(txtLines.Text) 
					+ "&nLeaderID=" + ScriptText(Session["nLeaderID"].ToString())+ "', 'report',"
					+ "'') </script>";  
				
				
				Response.Write(sClientScript);

				ckb1.Checked = false ;
			}
		}

		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindDetail(e.NewPageIndex,0);
		}

		

		private void btnDC_Click(object sender, System.EventArgs e)
		{
			// Any index outside 0 to 2 keeps v_puCGD.
			string sViewName = "v_puCGD";
			switch (rblStatus.SelectedIndex)
			{
				case 0 :
					sViewName ="v_puCGD";
					break;
				case 1:
					sViewName = "v_puCGD01";
					break ;
				case 2:
					sViewName = "v_puCGD02";
					break ;

			}

			string sFGSWhere = " and ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) " ;
			// Returns the ungrouped lines of all matching headers, ordered by code then nCGDHH,
			// with the same nFGSID and checkbox filters as myDataGridBind.
			string strSQL = @" SELECT sCGDH, sGYSBH, sGYSJC, dtCGDRQ, sCGY, nCGDHH, sYCLBH, sYLJC, nCGSL,       
								dlCGDJ, dlCGJE, dtJHRQ, sCGDBZ, sCGDLX, sSKBZ, sCGDW 
								FROM   " + sViewName + " where 1=1 " + sFGSWhere  ;
			
			if(ckb1.Checked) strSQL += @" and sCGDH  like  '" + SqlText(txt1.Text) + @"%' " ; 
			if(ckb2.Checked) strSQL += @" and dtCGDRQ = '" + SqlText(txt2.Text)  + @"' " ; 
			if(ckb3.Checked) strSQL += @" and sgysbh = '" + SqlText(txt3.Text)  + @"' " ; 
			if(ckb4.Checked) strSQL += @" and ( sYCLBH like  '" + SqlText(txt4.Text) + @"%' or  sYLJC like  '" + SqlText(txt4.Text) + @"%'  ) " ; 
			
			strSQL += @"   order by sCGDH , nCGDHH ";

			System.Data.DataTable myTable = new PublicAccess().PublicSearchDataTable( strSQL );

			// Nothing is written when no rows match; the file name is XSDD plus year, month and
			// day without zero padding, so month 3 and day 2 add "32" after the year.
			if(myTable.Rows.Count > 0 ) 
				ExportExcel.exportToExcel(Response,Server,myTable,"XSDD" + System.DateTime.Today.Year.ToString() + 
					System.DateTime.Today.Month.ToString() + System.DateTime.Today.Day.ToString());
		}


		#endregion

	}
}
