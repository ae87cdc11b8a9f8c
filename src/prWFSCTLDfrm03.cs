/*
 * Shows requisition headers from one of three views chosen by rblStatus, filtered by code prefix,
 * date and work order prefix, with the lines of the selected header in a second grid and a print
 * link for it. Every list rebind goes through myDataGridBind, which selects a row, writes its code
 * into txtMasterCode and then rebinds the lines, so the lines always belong to the selected
 * header. The print button reads the same code. There are no approval actions on this page.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DataAccess.DB;

namespace Web2004 {
	/// <summary>
	/// Summary description for prWFSCTLDfrm03.
	/// </summary>
	public class prWFSCTLDfrm03 : PageBase  {
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox ckb1;
		protected System.Web.UI.WebControls.TextBox txt1;
		protected System.Web.UI.WebControls.CheckBox ckb2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Holds the selected header code across postbacks for the detail query and the print link;
		/// 无 means no header is selected.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox txt2;
		protected System.Web.UI.WebControls.TextBox txt3;
		protected System.Web.UI.WebControls.Button btnPrintTLD;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Label lblDetailCaption;

		private void Page_Load(object sender, System.EventArgs e) {
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack) {
				LanguageChange myLanguageChg = new LanguageChange();
				myLanguageChg.WriteControlText(this);
				myLanguageChg.ReadControlText(this);
				// The first load shows only headers whose dtTLRQ equals today's date in the
				// server's short date format.
				ckb2.Checked=true;
				txt2.Text = System.DateTime.Today.ToString("d");
				myDataGridBind(0, 0);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnPrintTLD.Click += new System.EventHandler(this.btnPrintTLD_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebuilds the header list, selects the requested row or row 0, and then rebinds the lines
		/// for that header.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex) {

			string sViewName="v_prWFSCTLD";
			// Indexes 0, 1 and 2 pick the three views; any other index, such as -1 when nothing is
			// selected, keeps v_prWFSCTLD.
			switch(rblStatus.SelectedIndex) {
				case 0:
					sViewName="v_prWFSCTLD";
					break;
				case 1:
					sViewName="v_prWFSCTLD01";
					break;
				case 2:
					sViewName="v_prWFSCTLD02";
					break;
			}
			// Each checked filter appends an and-clause after 1=1; code filters are prefix
			// matches, the date is an exact match, and single quotes are doubled.
			string SQLStr = " SELECT distinct sWFSCTLDBH,  dtTLRQ, sTLRY, sWFGZDBH " +
				" FROM  "+sViewName+"  where 1=1 ";
                
			if (ckb1.Checked  ) 
				SQLStr+=" and sWFSCTLDBH like '"+txt1.Text.Replace("'","''")+"%' ";
         
			if (ckb2.Checked  ) 
				SQLStr+=" and dtTLRQ = '"+txt2.Text.Replace("'","''")+"' ";
			
			if (ckb3.Checked  )
				SQLStr+= " and sWFGZDBH  like  '" + txt3.Text.Replace("'","''") + "%' ";
				
			SQLStr+=" order by sWFSCTLDBH ";

			PublicAccess myPubAccess = new PublicAccess();
			DataTable myDataTable = myPubAccess.PublicSearchDataTable(SQLStr);

			dgd.DataSource =myDataTable;  

			// A requested page beyond PageCount falls back to page 0, and a bind that throws is
			// retried at page 0.
			if ( dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex =nPageIndex;
			else
				dgd.CurrentPageIndex =0;

			try {
				dgd.DataBind();
			} catch {
				dgd.CurrentPageIndex =0;
				dgd.DataBind();
			}
            
			// Row nRowIndex is selected if the page has it, otherwise row 0; an empty page leaves
			// SelectedIndex unchanged.
			if (dgd.Items.Count>nRowIndex)
				dgd.SelectedIndex =nRowIndex;
			else if (dgd.Items.Count>0)
				dgd.SelectedIndex =0;
			
			// 无 stands for no selection and is what the detail query then searches for.
			txtMasterCode.Text="无";
			if (dgd.Items.Count>0)
				if (dgd.SelectedItem==null)
					txtMasterCode.Text="无";
				else
					txtMasterCode.Text=dgd.SelectedItem.Cells[0].Text;
			myDataGridBindDetail(0, 0);                                             
		}
        
		/// <summary>
		/// Binds the lines whose sWFSCTLDBH equals txtMasterCode, using the same page fallback and
		/// row choice as the header grid.
		/// </summary>
		private void myDataGridBindDetail(int nPageIndex, int nRowIndex) {
			string sMasterCode=txtMasterCode.Text;
			string sViewName="v_prWFSCTLD";
			// Same view choice as myDataGridBind, so the lines come from the view that produced
			// the header.
			switch(rblStatus.SelectedIndex) {
				case 0:
					sViewName="v_prWFSCTLD";
					break;
				case 1:
					sViewName="v_prWFSCTLD01";
					break;
				case 2:
					sViewName="v_prWFSCTLD02";
					break;
			}
			string SQLStr = " SELECT nWFSCTLDID, sWFSCTLDBH, dtTLRQ, sTLRY, sTLBZ, sYLBH, dlTLSL, dlYTSL, " +
				" sYHID, dtXTSJ, nWFSCTLDZT, sWFGZDBH, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, " +
				" sWLY, sKCDW, ZWSM FROM "+sViewName+" where sWFSCTLDBH='" + sMasterCode.Replace("'","''")+"' "+
				" order by sYLBH ";

			PublicAccess myPubAccess = new PublicAccess();
			DataTable myDataTable = myPubAccess.PublicSearchDataTable(SQLStr);

			dgdDetail.DataSource =myDataTable;  

			if ( dgdDetail.PageCount>nPageIndex)
				dgdDetail.CurrentPageIndex =nPageIndex;
			else
				dgdDetail.CurrentPageIndex =0;

			try {
				dgdDetail.DataBind();
			} catch {
				dgdDetail.CurrentPageIndex =0;
				dgdDetail.DataBind();
			}
            
			if (dgdDetail.Items.Count>nRowIndex)
				dgdDetail.SelectedIndex =nRowIndex;
			else if (dgdDetail.Items.Count>0)
				dgdDetail.SelectedIndex =0;
			// Printing is only enabled on status index 1.
			btnPrintTLD.Enabled=(rblStatus.SelectedIndex==1); 
		}
		
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Uses the first cell of the chosen row as the new master code and shows its lines
			// from page 0.
			txtMasterCode.Text=dgd.SelectedItem.Cells[0].Text;
			myDataGridBindDetail(0, 0);
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			myDataGridBind(e.NewPageIndex, 0); 
		}
		//查询
		private void btnSearch_Click(object sender, System.EventArgs e) {
			myDataGridBind(0, 0);
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e) {
			myDataGridBind(0, 0);
		}

		/// <summary>
		/// 报表打印
		/// </summary>
		private void btnPrintTLD_Click(object sender, System.EventArgs e) {
			// Without a code nothing happens; a non-integer page number or line count produces an
			// alert with the escaped input instead of the report window.
			if (txtMasterCode.Text.Trim().Length==0) return;
			try {
				int.Parse(txtPageNo.Text);
			} catch {
				string sAlert = "<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNo.Text)+"');</script>";
				Response.Write(sAlert);
				return;
			}         
            
			try {
				int.Parse(txtLines.Text);
			} catch {
				string sAlert = "<script language= javascript>alert('Invalid Lines："+ScriptText(txtLines.Text)+"');</script>";
				Response.Write(sAlert);
				return;
			}         
            
            
            
			// Writes a script that opens rptBLD.aspx in the window named report; each value is
			// escaped by ScriptText, and the code is URL-encoded before that.
			string sScript = "<script language='JavaScript'>";
			sScript +="\twindow.open ('rptBLD.aspx?sBLDBH="+ ScriptText(HttpUtility.UrlEncode(txtMasterCode.Text)) + 
				"&nPageNo="+ ScriptText(txtPageNo.Text)+ 
				"&nLineNumber="+ ScriptText(txtLines.Text) + "', 'report','') </script>";
                
            
			Response.Write(sScript);
		
              
		}

		private static string ScriptText(string s) {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in s) {
				if (char.IsLetterOrDigit(c) || c == ' ' || c == '.' || c == '-' || c == '_')
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Changes only the page of the lines; the header selection stays.
		/// </summary>
		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
			myDataGridBindDetail(e.NewPageIndex, 0);         
		}
	}
}
