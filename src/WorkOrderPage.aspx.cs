/*
 * Lists records from v_prWFGZD or v_prWFGZD01 in MasterGrid, chosen by rblStatus and limited by
 * the session value nLeaderID and by optional filters that are each switched on by a checkbox. The
 * id of the selected row is kept as text in txtMasterCode and drives two further queries. One
 * fills WorkshopDropDown with distinct sGXBH/sGCMC pairs, and the other fills DetailGrid from a
 * v_prWFTLD view. A full search runs myDataGridBind, then myddlBind, then myDataGridBindTLD.
 * Changes to the dropdown and DetailGrid paging rerun only the detail query, using txtMasterCode.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web2004 
{
	public class WorkOrderPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid MasterGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox OrderNoCheck;
		protected System.Web.UI.WebControls.TextBox OrderNoBox;
		protected System.Web.UI.WebControls.CheckBox DateCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ItemNameCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		/// <summary>
		/// Id of the selected master row, or "0" when there are no rows; parsed with int.Parse by
		/// the detail handlers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox DateBox;
		protected System.Web.UI.WebControls.CheckBox OrderNoPrefixCheck;
		protected System.Web.UI.WebControls.TextBox OrderNoPrefixBox;
		protected System.Web.UI.WebControls.DataGrid DetailGrid;
		protected System.Web.UI.WebControls.CheckBox CodePrefixCheck;
		protected System.Web.UI.WebControls.TextBox CodePrefixBox;
		protected System.Web.UI.WebControls.Button btnPrintTLD;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.CheckBox WorkshopCheck;
		protected System.Web.UI.WebControls.DropDownList WorkshopDropDown;
		protected System.Web.UI.WebControls.TextBox ItemNameBox;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				// The first load starts with the date filter on and set to today's short date, so
				// the list shows only rows whose dtWFSCRQ matches that text.
				this.DateCheck.Checked=true;
				this.DateBox.Text = DateTime.Today.ToString("d");


				this.myDataGridBind(0,0);
			}
		}

		#region Web Form Designer generated code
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
			this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnPrintTLD.Click += new System.EventHandler(this.btnPrintTLD_Click);
			this.WorkshopDropDown.SelectedIndexChanged += new System.EventHandler(this.ddlGC_SelectedIndexChanged);
			this.DetailGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private static string SqlEscape(string s)
		{
			if (s == null) return "";
			return s.Replace("'", "''");
		}

		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			String viewname="v_prWFGZD";
			// Index 0 reads v_prWFGZD; any other index, including -1, reads v_prWFGZD01.
			if (rblStatus.SelectedIndex==0)	viewname = "v_prWFGZD";
			else viewname = "v_prWFGZD01";

			String sql = "SELECT nWFGZDID, sWFGZDBH, nMPSID, nDDID, nWFLB, sDDBH, sGZDH, sCPBH,       sCPJC, sCPMC, sCPDW, nWFSCSL, dtWFSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ,       nWFGZDZT, ZWSM, nBOMZDID, sYHID, dtXTSJ, sWFSCDW, sWFGZDBZ, dlGGDJ,       dlCLDJ, dlQTFY,dlHJJE, sJSBZ,nFGSID FROM  "+viewname;
			//=====Data Conditions============
			String tj =  " where ( nFGSID ="+Session["nLeaderID"].ToString()+" or "+Session["nLeaderID"].ToString()+" = 0 ) " ;
			//=====Grid Master Conditions============
			sql=sql+tj+" and nMPSID = 0 ";
			// Each checked filter adds an AND clause with a trailing %, so it matches as a prefix;
			// for example, "A1" gives sWFGZDBH like 'A1%'.
			if(CodePrefixCheck.Checked) 
			{  //===工作单号==
				sql=sql+" and sWFGZDBH  like  '"+SqlEscape(CodePrefixBox.Text) +"%' ";
			}
			if(OrderNoCheck.Checked) 
			{  //===订单编号 
				sql=sql+" and sDDBH  like  '"+SqlEscape(OrderNoBox.Text) +"%' ";
			}
			if(DateCheck.Checked) 
			{
				sql=sql+" and dtWFSCRQ = '"+SqlEscape(DateBox.Text) +"' ";
			}
			if(ItemNameCheck.Checked) 
			{  //==object common code ==
				// The item text matches as a prefix of either sCPBH or sCPJC.
				sql=sql+" and ( sCPBH like  '"+SqlEscape(ItemNameBox.Text) +"%' or  sCPJC like  '"+SqlEscape(ItemNameBox.Text) +"%'  ) ";
			}
			// Filters the same column as CodePrefixCheck, so with both checked a row must match
			// both prefixes.
			if(OrderNoPrefixCheck.Checked) 
			{  //===工作单号
				sql=sql+" and sWFGZDBH  like  '"+SqlEscape(OrderNoPrefixBox.Text) +"%' ";
			}
			sql+="  order by sWFGZDBH " ;

			DataTable dt=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
			MasterGrid.DataSource=dt;

			// Falls back to page 0 when the requested page is out of range, and retries on page 0
			// if DataBind throws.
			if (MasterGrid.PageCount>nPageIndex) MasterGrid.CurrentPageIndex=nPageIndex; else MasterGrid.CurrentPageIndex=0;

			try{MasterGrid.DataBind();}
			catch{MasterGrid.CurrentPageIndex=0;MasterGrid.DataBind();}
			// Selects the requested row, or else the first row; with no rows, txtMasterCode stays
			// "0" and the detail queries look for nWFGZDID = 0.
			if (MasterGrid.Items.Count>nRowIndex) MasterGrid.SelectedIndex=nRowIndex;
			else if (MasterGrid.Items.Count>0)  MasterGrid.SelectedIndex=0;
			txtMasterCode.Text="0";
			if(MasterGrid.Items.Count > 0 ) 
				if (MasterGrid.SelectedItem==null) txtMasterCode.Text="0";
				else txtMasterCode.Text=MasterGrid.SelectedItem.Cells[0].Text;
	
			// The dropdown is bound before the detail grid because myDataGridBindTLD reads its
			// selected value for the optional filter.
			myddlBind(int.Parse(txtMasterCode.Text));
			// Printing is enabled only while the second status option is selected.
			btnPrintTLD.Enabled= rblStatus.SelectedIndex==1;
			myDataGridBindTLD(0,0,int.Parse(txtMasterCode.Text));
		}
		private void myddlBind(int nWFGZDID)
		{
			//=====显示过程
			String viewTLD="v_prWFTLD01";

			// An index of -1 or above 2 keeps the default v_prWFTLD01; index 2 reads v_prWFTLD02
			// here, while myDataGridBindTLD reads v_prWFTLD01 for it.
			switch (rblStatus.SelectedIndex)
			{
				case 0:
					viewTLD="v_prWFTLD";
					break;
				case 1:
					viewTLD="v_prWFTLD01";
					break;
				case 2:
					viewTLD="v_prWFTLD02";
					break;
			}

			String SQL=" select distinct sGXBH , sGCMC  FROM "+viewTLD
				+" where nWFGZDID = "+ nWFGZDID.ToString() ;

			DataTable dt=new DataAccess.DB.PublicAccess().PublicSearchDataTable(SQL);

			// Old entries from the previously selected row are cleared before the new pairs are
			// bound.
			WorkshopDropDown.Items.Clear();

			WorkshopDropDown.DataSource = dt;
			WorkshopDropDown.DataTextField="sGCMC";
			WorkshopDropDown.DataValueField= "sGXBH";
			WorkshopDropDown.DataBind();
		}

		public void myDataGridBindTLD(int nPageIndex, int nRowIndex, int nWFGZDID)
		{
			//=====显示过程
			String viewTLD="v_prWFTLD";
			// Index 0 reads v_prWFTLD; every other index reads v_prWFTLD01.
			if (rblStatus.SelectedIndex==0)	viewTLD="v_prWFTLD";
			else viewTLD="v_prWFTLD01";


			String sql = " SELECT nWFTLDID, nWFGZDID, sYLBH, sYLJC, sKCDW, dlBLSL, dlYLSL, sDW, sYLSM,       dlBZYL, sGXBH, sGCMC  FROM "+ viewTLD ;


			//=====Grid Master Conditions============
			sql=sql+" where nWFGZDID = "+ nWFGZDID.ToString();

			//=====Grid Master Conditions============
			if (WorkshopCheck.Checked && WorkshopDropDown.Items.Count> 0 ) 
			{  
				// Applied only when WorkshopCheck is on and the dropdown has items, in which case
				// SelectedItem is the chosen entry or, by default, the first one.
				sql=sql+" and sGXBH='"+SqlEscape(WorkshopDropDown.SelectedItem.Value)+"' ";
			}

			sql +=" order by sYLBH "  ;

			DataTable dt=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
			DetailGrid.DataSource=dt;

			// Same page clamp and page-0 retry as the master grid.
			if (DetailGrid.PageCount>nPageIndex) DetailGrid.CurrentPageIndex=nPageIndex; else DetailGrid.CurrentPageIndex=0;

			try{DetailGrid.DataBind();}
			catch{DetailGrid.CurrentPageIndex=0;DetailGrid.DataBind();}
		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds the dropdown and shows the selected row's details from page 0.
			txtMasterCode.Text  = MasterGrid.SelectedItem.Cells[0].Text;
			myddlBind(int.Parse(txtMasterCode.Text));
			myDataGridBindTLD(0,0,int.Parse(txtMasterCode.Text));
			myddlBind(int.Parse(txtMasterCode.Text));
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Turning the master page selects row 0 and reloads the dropdown and details for it.
			this.myDataGridBind(e.NewPageIndex,0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0,0);
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A status change switches the master and detail views and restarts at page 0.
			this.myDataGridBind(0,0);
		}

		private void btnPrintTLD_Click(object sender, System.EventArgs e)
		{
			// Both txtPageNo and txtLines must parse as integers; otherwise an alert script
			// containing the JavaScript-encoded text is written to the response and the handler
			// returns.
			if(txtMasterCode.Text.Trim().Length==0) return;
			int pnPageNO;
			int pnLines;

			try
			{
				pnPageNO = int.Parse(txtPageNo.Text);
			}
			catch 
			{		
				string msg="<script language= javascript>alert('Invalid PageNO："+HttpUtility.JavaScriptStringEncode(txtPageNo.Text)+"');</script>";
				Response.Write(msg);
				return ;
			}
			try
			{
				pnLines = int.Parse(txtLines.Text);
			}
			catch 
			{		
				string msg="<script language= javascript>alert('Invalid Lines："+HttpUtility.JavaScriptStringEncode(txtLines.Text)+"');</script>";
				Response.Write(msg);
				return ;
			}
		}

		private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Detail paging reuses the stored master id and the current dropdown filter.
			myDataGridBindTLD(e.NewPageIndex,0,int.Parse(txtMasterCode.Text));
		}

		private void ddlGC_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A new dropdown choice restarts the detail grid at page 0.
			myDataGridBindTLD(0,0,int.Parse(txtMasterCode.Text));

		}

	}
}
