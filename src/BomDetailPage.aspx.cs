/*
 * Shows bill-of-materials headers whose nBOMZT is 1 in the master grid dgd, the component rows of
 * the selected header in dgdDetail, and the mapping rows of the selected component in dgdYLDY.
 * Binding cascades downward: myDataGridBind filters headers from the search checkboxes and stores
 * the selected header id in txtMasterCode, then calls myDataGridBindDetail, which calls
 * myDataGridBinddgdYLDY. txtMasterCode is the state shared by every lower bind and button handler,
 * and each of them parses it as an integer. Grid events rebind only their own level and the levels
 * below it.
 */
using System;

using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public class BomDetailPage : PageBase 
	{
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		/// <summary>
		/// Holds the selected master row's first cell as text, or "0" when no row is selected, so
		/// the detail queries then filter on header id 0.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.Button btnJGCB; 
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtLJ; 
		protected System.Web.UI.WebControls.CheckBox ckbLJ;
		protected System.Web.UI.WebControls.TextBox txt4; 
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox txt3; 
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.DataGrid dgd; 

		protected System.Web.UI.WebControls.DataGrid dgdYLDY;

		protected System.Web.UI.WebControls.DataGrid dgdDetail;

		protected System.Web.UI.WebControls.TextBox txtCheckDate;
		protected System.Web.UI.WebControls.CheckBox ckbCheckDate;
		protected System.Web.UI.WebControls.TextBox txtSJRY; 

		protected System.Web.UI.WebControls.TextBox txtSJRQ;
		protected System.Web.UI.WebControls.TextBox txtSHRY; 
		protected System.Web.UI.WebControls.CheckBox ckbSHRY;
		protected System.Web.UI.WebControls.CheckBox ckbSJRQ;
		protected System.Web.UI.WebControls.CheckBox ckbSJRY;
		protected System.Web.UI.WebControls.Button btnViewFile;
		/// <summary>
		/// Dialog that btnJGCB_Click makes visible and fills with the current header and component
		/// values.
		/// </summary>
		public BomMaterialDialog UCtYLDYSD1;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// First request only: apply the language texts, then bind once with the product filter
			// temporarily switched on.
			if (!this.Page.IsPostBack)
			{
				LanguageChange myLanguageChange = new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);

			
				// The product-prefix filter is active with this text only for the initial bind and
				// is reset at 65. The first grid is therefore limited to rows whose sCPBH or sCPJC
				// starts with it, while the search box is left empty and unchecked for the user.
				ckb4.Checked=true;
				txt4.Text="aaaaaa";
			
			
				myDataGridBind(0, 0);

				ckb4.Checked=false;
				txt4.Text="";
				
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//修改本行代码请两侧同时修改权限管理功能，或使用共同的修改程序
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///设计器支持所需的方法 - 不要使用代码编辑器修改
		///此函数的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnViewFile.Click += new System.EventHandler(this.btnViewFile_Click);
			this.btnJGCB.Click += new System.EventHandler(this.btnJGCB_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.dgdDetail.SelectedIndexChanged += new System.EventHandler(this.dgdDetail_SelectedIndexChanged);

			this.dgdYLDY.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdYLDY_PageIndexChanged);
			this.dgdYLDY.SelectedIndexChanged += new System.EventHandler(this.dgdYLDY_SelectedIndexChanged);

			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal, for example
		/// O'Neil becomes O''Neil; null yields an empty string.
		/// </summary>
		private string SqlText(string s)
		{
			if (s==null)
				return "";
			return s.Replace("'","''");
		}

		/// <summary>
		/// Builds the header query from the checked search boxes, binds it at the requested page
		/// and row with fallbacks to page 0 and row 0, records the header id, and cascades into the
		/// detail grids.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{


			// The constant condition 0 = 0 lets every optional clause below begin with "and"
			// regardless of which boxes are checked.
			string mySql=
				@"	SELECT nBOMZDID, sCPBH, sCPJC, sKHJC, sSJRY, dtSJRQ, sSHRY, sSHRQ, sBBH,       nBOMZT, sYHID, dtXTSJ, nZDBB,ZWSM,sBZ,sSFHB FROM v_teBOMZB  where 0 = 0 ";
			if(ckb3.Checked) 
				mySql=mySql + " and sKHJC like '%"+SqlText(txt3.Text)+"%'";
			if(ckb4.Checked) 
				mySql=mySql +" and ( sCPBH like '"+SqlText(txt4.Text)+"%' or  sCPJC like '"+SqlText(txt4.Text)+"%' )";
			// Keeps headers that have at least one component whose sZJBH or sYLJC starts with the
			// entered text.
			if(ckbLJ.Checked) 
				mySql=mySql +" and nBOMZDID in (select nBOMZDID from v_teBOMLJ where sZJBH like '"+SqlText(txtLJ.Text)+"%' or  sYLJC like '"+SqlText(txtLJ.Text)+"%') ";
			
			// This status condition is applied on every search, whatever the checkboxes say.
			mySql=mySql + " and nBOMZT = 1 ";

			// These four filters compare the entered text for exact equality, unlike the prefix
			// and substring filters above.
			if(ckbCheckDate.Checked) 
				mySql=mySql+ " and sSHRQ='"+SqlText(txtCheckDate.Text)+"' ";
			if(ckbSHRY.Checked)
				mySql=mySql+" and sSHRY='"+SqlText(txtSHRY.Text)+"'";
			if(ckbSJRY.Checked)
				mySql=mySql+" and sSJRY='"+SqlText(txtSJRY.Text)+"'";
			if(ckbSJRQ.Checked)
				mySql=mySql+" and dtSJRQ='"+SqlText(txtSJRQ.Text)+"'";

			mySql=mySql + " order by sCPBH ,sBBH ";


			
			System.Data.DataTable myDataTable=new PublicAccess().PublicSearchDataTable(mySql);

			dgd.DataSource=myDataTable;
			// PageCount comes from the new data source; for example, with 3 pages and nPageIndex 5
			// the grid falls back to page 0.
			if (dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;		
			else dgd.CurrentPageIndex=0;
			// If DataBind still throws, for example because the page index is out of range, it is
			// retried once on the first page.
			try
			{				
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex=0;				
				dgd.DataBind();
			}

			// For example, with 4 items and nRowIndex 6, row 0 is selected; with no items,
			// SelectedIndex is left as it was.
			if (dgd.Items.Count>nRowIndex) 
				dgd.SelectedIndex=nRowIndex;			
			else  if (dgd.Items.Count>0) dgd.SelectedIndex=0;

			// Reset first so an empty result stores "0". The first cell of the selected row must
			// hold the numeric header id, because the lower binds parse it with int.Parse.
			txtMasterCode.Text="0";
			if(dgd.Items.Count>0)
				if(dgd.SelectedItem==null)
					txtMasterCode.Text="0";
				else
					txtMasterCode.Text=dgd.SelectedItem.Cells[0].Text ;
		
			// The detail grid always restarts at page 0, row 0, so it follows the newly selected
			// header.
			myDataGridBindDetail(0,0);
		}
		private void myDataGridBindDetail(int nPageIndex, int nRowIndex)
		{
			// Throws FormatException if txtMasterCode does not hold an integer.
			int masterCode=int.Parse(txtMasterCode.Text);			
			string mySql=
				@" SELECT nBOMLJID, sZJBH, dlDWYH, nSHL, sYLSM, nZJLB, nBOMZDID, sYHID, dtXTSJ,       sYLJC, sYLMC, sKCDW, sYLGG, sYLLB, sZZCS, sWLY,sGXMC,sSFHB  FROM v_teBOMLJ where nBOMZDID="+masterCode.ToString()+"  order by sZJBH   ";			
			
			System.Data.DataTable myDataTable=new PublicAccess().PublicSearchDataTable(mySql);

			dgdDetail.DataSource=myDataTable;
			if (dgdDetail.PageCount>nPageIndex)
				dgdDetail.CurrentPageIndex=nPageIndex;		
			else dgdDetail.CurrentPageIndex=0;
			try
			{				
				dgdDetail.DataBind();
			}
			catch
			{
				dgdDetail.CurrentPageIndex=0;				
				dgdDetail.DataBind();
			}

			if (dgdDetail.Items.Count>nRowIndex) 							
				dgdDetail.SelectedIndex=nRowIndex;			
			else if(dgdDetail.Items.Count>0)
				dgdDetail.SelectedIndex=0;

			// Cascades so the mapping grid matches the component selected above.
			myDataGridBinddgdYLDY(0,0);
			
		}


		 /// <summary>
		 /// Picks the component id from the selected detail row, falling back to the first row.
		 /// When SelectedItem is null, the resulting exception is swallowed and the fallback is
		 /// kept; an empty value becomes "0".
		 /// </summary>
		 public void myDataGridBinddgdYLDY(int nPageIndex, int nRowIndex)
		{
			string lCode="";	
			if(dgdDetail.Items.Count>0)
				lCode=dgdDetail.Items[0].Cells[0].Text;
			try{
				lCode=dgdDetail.SelectedItem.Cells[0].Text;
			}
			catch{}
			if(lCode.Trim().Length==0)
				lCode="0";
			int masterCode=int.Parse(txtMasterCode.Text);
			int detailCode=int.Parse(lCode);


			// Rows are filtered by both the header id and the component id, so both must parse as
			// integers.
			string mySql=
				" SELECT sYYLBH, nYLDYID, sDYLBH, sYLJC, nBOMZDID, sYHID, dtXTSJ, sDYBZ,       dlDWYL, sYLMC, sYLGG, sYLLB, sZZCS, sKCDW FROM dbo.v_teYLDY where nBOMZDID="+masterCode.ToString()+" and nBOMLJID="+detailCode.ToString()+" order by sDYLBH   ";
			System.Data.DataTable myDataTable=new PublicAccess().PublicSearchDataTable(mySql);

			dgdYLDY.DataSource=myDataTable;
			if (dgdYLDY.PageCount>nPageIndex)
				dgdYLDY.CurrentPageIndex=nPageIndex;		
			else dgdYLDY.CurrentPageIndex=0;
			try
			{				
				dgdYLDY.DataBind();
			}
			catch
			{
				dgdYLDY.CurrentPageIndex=0;				
				dgdYLDY.DataBind();
			}

			if (dgdYLDY.Items.Count>nRowIndex) 
				dgdYLDY.SelectedIndex=nRowIndex;			
			else if(dgdYLDY.Items.Count>0) 
				dgdYLDY.SelectedIndex=0;
			

		}
		
		/// <summary>
		/// Stores the clicked header's id, then reloads components and mappings from their first
		/// pages.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtMasterCode.Text=dgd.SelectedItem.Cells[0].Text ;
			myDataGridBindDetail(0,0);
		}

		/// <summary>
		/// Rebinds the header grid at the new page and selects its first row, which cascades to
		/// both lower grids.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		/// <summary>
		/// A new search always starts at the first page and first row.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{			
			myDataGridBind(0,0);
		}
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);		
		}

       

		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindDetail(e.NewPageIndex,0);
		}

		/// <summary>
		/// Collects cell 1 of the component row as lBarCode and cell 0 as iZJLB, using the selected
		/// row or else the first row. It then opens the dialog for the current header. The value 1
		/// is passed through as given.
		/// </summary>
		private void btnJGCB_Click(object sender, System.EventArgs e)
		{
			string lBarCode="";
			
			int iZJLB=0;
			if(dgdDetail.Items.Count>0)
				lBarCode=dgdDetail.Items[0].Cells[1].Text;
			try{
				lBarCode=dgdDetail.SelectedItem.Cells[1].Text;
			}
			catch{}

			if(dgdDetail.Items.Count>0)
				iZJLB=int.Parse(dgdDetail.Items[0].Cells[0].Text);
			try{
				iZJLB=int.Parse(dgdDetail.SelectedItem.Cells[0].Text);
			}
			catch{}
			int masterCode=int.Parse(txtMasterCode.Text);
			UCtYLDYSD1.Visible=true;
			UCtYLDYSD1.myDataGridBind(0,0,masterCode,lBarCode,1,iZJLB);

		}

		/// <summary>
		/// Only the mapping grid depends on the selected component, so only it is rebound.
		/// </summary>
		private void dgdDetail_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBinddgdYLDY(0,0);
		}

		/// <summary>
		/// Keeps the mapping grid's new page and selects its first row.
		/// </summary>
		private void dgdYLDY_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBinddgdYLDY(e.NewPageIndex,0);
		}

		private void dgdYLDY_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// Passes the Response and the current header id to MainProc.OpenCPJGT; int.Parse throws if
		/// txtMasterCode is not numeric.
		/// </summary>
		private void btnViewFile_Click(object sender, System.EventArgs e)
		{
		
	
			MainProc pi=new MainProc();
			pi.OpenCPJGT(Response,int.Parse(txtMasterCode.Text));
			
					
			
		}


	}
}
