/*
 * Lists records from v_prWFGZD or v_prWFGZD01, chosen by the rblStatus index, with optional prefix
 * and date filters and the same nLeaderID and nMPSID limits as the editing page. The selected
 * master row's id is kept in txtMasterCode, which drives a process dropdown and a second grid of
 * detail rows from the matching v_prWFTLD view. Audit and unaudit buttons run stored procedures on
 * that id, then re-query with the list narrowed to that record. An export button rebinds the whole
 * list without paging and sends it to Excel.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;
using Licence;

namespace Web2004
{
	/// <summary>
	/// prWFGZDfrm03 的摘要说明。
	/// </summary>
	public class prWFGZDfrm03 : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox ckb1;
		protected System.Web.UI.WebControls.TextBox txt1;
		protected System.Web.UI.WebControls.CheckBox ckb2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox txt2;
		protected System.Web.UI.WebControls.CheckBox ckb5;
		protected System.Web.UI.WebControls.TextBox txt5;
		protected System.Web.UI.WebControls.DataGrid dgdTLD;
		protected System.Web.UI.WebControls.CheckBox ckb6;
		protected System.Web.UI.WebControls.TextBox txt6;
		protected System.Web.UI.WebControls.Button btnPrintTLD;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.Button btnYLXX;
		protected System.Web.UI.WebControls.CheckBox ckbGC;
		protected System.Web.UI.WebControls.DropDownList ddlGC;
		protected System.Web.UI.WebControls.TextBox txt4;
	
		#region Web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化控件的用户代码

			if (!Page.IsPostBack)
			{

				//confirm 对话框弹出
				if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				{
					// LangaueVer 2 gives English confirm prompts and any other number gives
					// Chinese ones. Returning the confirm result from the client click stops the
					// postback when the user declines.
					this.btnCheck.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
					this.btnCancel.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
				}
				else
				{
					this.btnCheck.Attributes["OnClick"] = "javascript:return confirm('确认核准？');";
					this.btnCancel.Attributes["OnClick"] = "javascript:return confirm('确认取消核准？');";
				}
				//设置语言
				LanguageChange LanguageChange1 = new LanguageChange();
                LanguageChange1.WriteControlText(this);
				LanguageChange1.ReadControlText(this);

				// The first list is filtered to today's date through the dtWFSCRQ filter, so only
				// records dated today appear until the user changes the filters.
				this.ckb2.Checked =true;
				this.txt2.Text =System.DateTime.Today.ToString("d")  ;
				this.myDataGridBind(0,0);
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            this.CALDETEC_PageInit(this);

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnPrintTLD.Click += new System.EventHandler(this.btnPrintTLD_Click);
			this.ddlGC.SelectedIndexChanged += new System.EventHandler(this.ddlGC_SelectedIndexChanged);
			this.dgdTLD.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 自定义函数

		#region 绑定DataGrid
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			String SqlText ="v_prWFGZD";
			// Index 0 reads v_prWFGZD; every other index, including 2, reads v_prWFGZD01.
			if(this.rblStatus.SelectedIndex ==0 )
				SqlText ="v_prWFGZD";
			else
				SqlText ="v_prWFGZD01";

			string TableView ="SELECT nWFGZDID, sWFGZDBH, nMPSID, nDDID, nWFLB, sDDBH, sGZDH, sCPBH,       sCPJC, sCPMC, sCPDW, nWFSCSL, dtWFSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ,       nWFGZDZT, ZWSM, nBOMZDID, sYHID, dtXTSJ, sWFSCDW, sWFGZDBZ, dlGGDJ,       dlCLDJ, dlQTFY,dlHJJE, sJSBZ,nFGSID,sWFSCDWMC FROM  "+SqlText;
			
			string swhere = " where ( nFGSID =" +Session["nLeaderID"].ToString() + " or "+Session["nLeaderID"].ToString()+" = 0 ) ";
			TableView = TableView + swhere +" and nMPSID = 0 ";
			
			// Each checked box adds one condition, with single quotes doubled. The LIKE filters
			// match prefixes, so "A1" in txt6 becomes sGZDH like 'A1%'. The date filter compares
			// dtWFSCRQ to the text exactly as typed, and the product filter matches either sCPBH
			// or sCPJC.
			if(this.ckb6 .Checked )
				TableView = TableView +" and sGZDH  like  '" +this.txt6.Text.Replace("'", "''") + "%' ";
			if(this.ckb1 .Checked )
				TableView = TableView +" and sDDBH  like  '" +this.txt1.Text.Replace("'", "''") + "%' ";
			if(this.ckb2.Checked )
				TableView = TableView +" and dtWFSCRQ = '" +this.txt2.Text.Replace("'", "''")+ "' ";
			if(this.ckb4.Checked )
				TableView = TableView +" and ( sCPBH like  '" +this.txt4.Text.Replace("'", "''")+ "%' or  sCPJC like  '" +this.txt4.Text.Replace("'", "''")+ "%'  ) ";
			if(this.ckb5.Checked )
				TableView = TableView +" and sWFGZDBH  like  '" +this.txt5.Text.Replace("'", "''")+ "%' ";

			TableView = TableView + "  order by sWFGZDBH ";
            
			PublicAccess PublicAccess1 = new PublicAccess();
			DataTable dt1 = PublicAccess1.PublicSearchDataTable(TableView);
			this.dgd.DataSource = dt1;

			// An out-of-range page, or a bind that throws, ends on page 0.
			if(this.dgd.PageCount > nPageIndex)
				this.dgd.CurrentPageIndex = nPageIndex;
			else
				this.dgd.CurrentPageIndex = 0;

			try
			{
				this.dgd.DataBind();
			}
			catch
			{
				this.dgd.CurrentPageIndex = 0;
				this.dgd.DataBind();
			}

			// The requested row is selected if the page has it, else the first row if there is
			// one. txtMasterCode gets that row's id, or "0" when the list is empty.
			if (this.dgd.Items.Count >nRowIndex)
				this.dgd.SelectedIndex = nRowIndex;
			else if(this.dgd.Items.Count >0)
				this.dgd.SelectedIndex = 0;

			this.txtMasterCode.Text ="0"; 
			if(this.dgd.Items.Count>0)
				if(this.dgd.SelectedItem==null)
					this.txtMasterCode.Text ="0";
				else
					this.txtMasterCode.Text =this.dgd.SelectedItem.Cells[0].Text;


			// The dropdown is bound before the detail grid because the grid's process filter reads
			// ddlGC's selection. Audit is enabled only at index 0, and cancel and print only at
			// index 1, so index 2 leaves all three disabled.
			this.myddlBind(int.Parse(this.txtMasterCode.Text));
			this.myDataGridBindTLD(0,0,int.Parse(this.txtMasterCode.Text));
			this.btnCheck.Enabled =(this.rblStatus.SelectedIndex  == 0) ;
			this.btnCancel.Enabled = (this.rblStatus.SelectedIndex  == 1) ;
			this.btnPrintTLD.Enabled = (this.rblStatus.SelectedIndex  == 1) ;
		}


		private void myddlBind(int nWFGZDID)
		{
			String SqlText ="v_prWFTLD01";
			// Each of the three status indexes has its own view; the initial v_prWFTLD01 stays if
			// no item is selected.
			switch(this.rblStatus.SelectedIndex)
			{
				case 0:
					SqlText ="v_prWFTLD";
					break;

				case 1:
					SqlText ="v_prWFTLD01";
					break;

				case 2:
					SqlText ="v_prWFTLD02";
					break;

			}

			// Gives one entry per distinct process, showing sGCMC with sGXBH as its value; old
			// items are cleared before binding.
			string TableView =" select distinct sGXBH , sGCMC  FROM " + SqlText  ;			
			TableView = TableView + " where nWFGZDID = "  + nWFGZDID.ToString() ;
			
	
			PublicAccess PublicAccess1 = new PublicAccess();
			DataTable dt1 = PublicAccess1.PublicSearchDataTable(TableView);

			this.ddlGC.Items.Clear();
			this.ddlGC.DataSource = dt1;
			this.ddlGC.DataTextField = "sGCMC";
			this.ddlGC.DataValueField = "sGXBH";
			this.ddlGC.DataBind();
		}




		public void myDataGridBindTLD(int nPageIndex,int nRowIndex,int nWFGZDID)
		{
			String SqlText ="v_prWFTLD";
			// Only two views are used here: index 0 reads v_prWFTLD and any other index reads
			// v_prWFTLD01, while myddlBind uses v_prWFTLD02 for index 2.
			if(this.rblStatus.SelectedIndex ==0 )
				SqlText ="v_prWFTLD";
			else
				SqlText ="v_prWFTLD01";


			string TableView =" SELECT nWFTLDID, nWFGZDID, sYLBH, sYLJC, sKCDW, dlBLSL, dlYLSL, sDW, sYLSM,       dlBZYL, sGXBH, sGCMC  FROM " + SqlText  ;
				
		
			TableView = TableView + " where nWFGZDID = "  + nWFGZDID.ToString() ;
			// The process filter applies only when ckbGC is checked and the dropdown has items.
			// Rows are sorted by sYLBH, and paging falls back to page 0 as in myDataGridBind.
			if(this.ckbGC.Checked && this.ddlGC.Items.Count >0)
				TableView = TableView +" and sGXBH='" + this.ddlGC.SelectedItem.Value.Replace("'", "''") + "' ";


			TableView = TableView + " order by sYLBH ";
			PublicAccess PublicAccess1 = new PublicAccess();
			DataTable dt1 = PublicAccess1.PublicSearchDataTable(TableView);
			this.dgdTLD.DataSource = dt1;

			if(this.dgdTLD.PageCount > nPageIndex)
				this.dgdTLD.CurrentPageIndex = nPageIndex;
			else
				this.dgdTLD.CurrentPageIndex = 0;

			try
			{
				this.dgdTLD.DataBind();
			}
			catch
			{
				this.dgdTLD.CurrentPageIndex = 0;
				this.dgdTLD.DataBind();
			}

		}

		#endregion

		#endregion

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The clicked row's id becomes the master code, and the process list and the detail
			// grid are rebuilt for it from page 0.
			this.txtMasterCode.Text =this.dgd.SelectedItem.Cells[0].Text;
			this.myddlBind(int.Parse(this.txtMasterCode.Text));
			this.myDataGridBindTLD(0,0,int.Parse(this.txtMasterCode.Text));
			this.myddlBind(int.Parse(this.txtMasterCode.Text));
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinding at the new page selects its first row, which also reloads the detail grid.
			this.myDataGridBind(e.NewPageIndex,0);
		}	

		private void  WFGZDAudit( int nDDZT)
		{
			// With nDDZT 1 the audit procedure runs, and with 0 the unaudit procedure runs; each
			// gets the master code and the session user name with quotes doubled.
			string sMasterCode = txtMasterCode.Text.Replace("'", "''");
			string sUserName = Session["sUserName"].ToString().Replace("'", "''");
			string TableView ="";
			if(nDDZT ==0)
				TableView =" exec sp_prWFGZD_UnAudit '"+sMasterCode+"','"+sUserName+"' ";

			if(nDDZT ==1)
				TableView =" exec sp_prWFGZD_Audit '"+sMasterCode+"','"+sUserName+"' ";

			
			PublicAccess PublicAccess1 =new PublicAccess();
			PublicAccess1.SQLExecute(TableView);

			//重新Query
            this.ckb5 .Checked =true;
			// The list is then narrowed to this record's sWFGZDBH, read while txtMasterCode still
			// holds its id. The status index is set to nDDZT, so the rebind reads the matching
			// view and enables the buttons for the new state. Other filters, such as the date,
			// stay as they were.
			this.txt5.Text = new DataAccess.DB.prWFGZDDB().GetprWFGZDInfo (int.Parse(this.txtMasterCode.Text)).sWFGZDBH;
			this.rblStatus.SelectedIndex = nDDZT;

			this.myDataGridBind(this.dgd.CurrentPageIndex,0);
		}

		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			this.WFGZDAudit( 1);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.WFGZDAudit( 0);
		}

		/// <summary>
		/// Both a search and a status change rebuild the list from the first page and row.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0,0);
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0,0);
		}


		private void btnPrintTLD_Click(object sender, System.EventArgs e)
		{
			// Nothing happens without a master code. The page number and line count must each
			// parse as integers, and a bad value is echoed back in an alert through
			// ToScriptString. A bad page number stops the method before the line count is checked.
			if(this.txtMasterCode.Text.Trim().Length==0)
				return;
			try
			{
				int.Parse(this.txtPageNo.Text);
			}
			catch
			{
				string strMessage = "<script language= javascript>alert('Invalid PageNO："+ToScriptString(this.txtPageNo.Text)+"');</script>";
				Response.Write(strMessage);

				return;
			}

			try
			{
				int.Parse(this.txtLines.Text);
			}
			catch
			{
				string strMessage = "<script language= javascript>alert('Invalid Lines："+ToScriptString(this.txtLines.Text)+"');</script>";
				Response.Write(strMessage);
			}


		}

		private static string ToScriptString(string s)
		{
			if(s == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach(char c in s)
			{
				if(c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Pages the detail grid for the master id stored in txtMasterCode.
		/// </summary>
		private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{this.myDataGridBindTLD(e.NewPageIndex,0,int.Parse(this.txtMasterCode.Text));
		}

		private void btnYLXX_Click(object sender, System.EventArgs e)
		{
			// Uses the selected row's id, else the first row's, and does nothing when the list is
			// empty.
			int nWFGZDID =0;

			if(this.dgd.SelectedItem!=null)
				nWFGZDID = int.Parse(this.dgd.SelectedItem.Cells[0].Text);
			else if(this.dgd.Items.Count >0)
				nWFGZDID = int.Parse(this.dgd.Items[0].Cells[0].Text);
	
			if(nWFGZDID == 0)
				return;

			new MainProc().OpenGZDYLXX(this,nWFGZDID);
		}

		private void ddlGC_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds the detail grid from page 0; the chosen process filters rows only while
			// ckbGC is checked.
			this.myDataGridBindTLD(0,0,int.Parse(this.txtMasterCode.Text));
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{

			// Paging is switched off so the rebind puts every matching row into the grid before
			// export, under a name made of "KCXX" plus today's short date. Afterwards paging is
			// restored and the list rebound; when nothing matched, paging is only restored.
			this.dgd.AllowPaging = false;
			this.myDataGridBind(0,0);
			if(this.dgd.Items.Count==0)
				this.dgd.AllowPaging = true;
			else
			{
				ExportExcel.exportToExcel(Response, Server, dgd, "KCXX"+System.DateTime.Today.ToString("d"));
				this.dgd.AllowPaging = true;
				this.myDataGridBind(0,0);
			}	
		}

	}
}
