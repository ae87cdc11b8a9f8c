/*
 * Lets a user search BOM header rows with checkbox-enabled filters and shows three linked grids.
 * dgd holds the headers, dgdDetail holds the selected header's v_teBOMLJ rows, and dgdYLDY holds
 * v_teYLDY rows for the selected component. Each bind ends by calling the next one down.
 * myDataGridBind writes the selected header ID into txtMasterCode, then the detail bind reads it,
 * and the detail bind then rebinds the third grid. The same filter set drives an Excel export, and
 * the selected header drives a report window and a file view. User text reaches SQL through
 * SqlText and alert scripts through ScriptText.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
	public class teBOMfrm04 :PageBase
	{
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		/// <summary>
		/// Index 0 filters nBOMZT = 0 and index 1 filters nBOMZT = 1. Any other index, including no
		/// selection, adds no status filter.
		/// </summary>
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		/// <summary>
		/// Carries the selected header ID as text between postbacks. The detail bind, the
		/// third-grid bind and the file view read it back with int.Parse, and it is "0" when the
		/// header grid is empty.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox txt3;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox txt4;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Button btnPrintBOM;
		protected System.Web.UI.WebControls.CheckBox ckbLJ;
		/// <summary>
		/// Shared by two filters: ckbLJ keeps headers that have a matching component, and ckbYLBH
		/// narrows the component grid and the joined export with the same text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtLJ;
		protected System.Web.UI.WebControls.Button btnDC;
		/// <summary>
		/// Chooses the export shape in btnDC_Click: checked exports header rows only, and unchecked
		/// exports one row per component from v_teBOMZB_LJ.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckbStatus;
		protected System.Web.UI.WebControls.DataGrid dgdYLDY;
		protected System.Web.UI.WebControls.CheckBox ckbYLBH;
		protected System.Web.UI.WebControls.CheckBox ckbSHRY;
		protected System.Web.UI.WebControls.TextBox txtSJRY;
		protected System.Web.UI.WebControls.TextBox txtSJRQ;
		protected System.Web.UI.WebControls.CheckBox ckbSJRQ;
		protected System.Web.UI.WebControls.CheckBox ckbSJRY;
		protected System.Web.UI.WebControls.TextBox txtCheckDate;
		protected System.Web.UI.WebControls.CheckBox ckbCheckDate;
		protected System.Web.UI.WebControls.TextBox txtSHRY;
		protected System.Web.UI.WebControls.Button btnViewFile;
		protected System.Web.UI.WebControls.DataGrid dgd;


		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if(!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				// The first bind runs with the product filter switched on and a fixed text. The
				// filter is then cleared, so the controls show empty while the grids keep that
				// filtered result.
				this.ckb4.Checked = true;
				this.txt4.Text = "aaaaaa";
				myDataGridBind(0,0);
				this.ckb4.Checked = false;
				this.txt4.Text = "";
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

			// Runs after the designer event wiring and base initialization, and receives the page
			// itself.
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.btnPrintBOM.Click += new System.EventHandler(this.btnPrintBOM_Click);
			this.btnViewFile.Click += new System.EventHandler(this.btnViewFile_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.dgdDetail.SelectedIndexChanged += new System.EventHandler(this.dgdDetail_SelectedIndexChanged);
			this.dgdYLDY.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdYLDY_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles every single quote so the text stays inside a quoted SQL literal, e.g. a'b
		/// becomes a''b, and returns null as null. It leaves % and _ untouched, so they still act
		/// as LIKE wildcards in the filters.
		/// </summary>
		private static string SqlText(string sText)
		{
			if(sText==null) return sText;
			return sText.Replace("'","''");
		}

		private static string ScriptText(string sText)
		{
			if(sText==null) return sText;
			System.Text.StringBuilder sb=new System.Text.StringBuilder(sText.Length);
			foreach(char c in sText)
			{
				if(c<0x20 || c=='\'' || c=='"' || c=='\\' || c=='<' || c=='>' || c=='&' || c=='\u2028' || c=='\u2029')
					sb.Append("\\u"+((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			// Starting from where 0 = 0 lets each checked filter be appended as an "and" clause in
			// any combination.
			string sSql1=@"SELECT nBOMZDID, sCPBH, sCPJC, sKHJC, sSJRY, dtSJRQ, sSHRY, sSHRQ, sBBH,
       nBOMZT, sYHID, dtXTSJ, nZDBB,ZWSM,sBZ,sSFHB FROM v_teBOMZB  where 0 = 0 ";

			// Customer filter is a contains match, while the product filter below is a prefix
			// match on either code or name.
			if(ckb3.Checked)	sSql1=sSql1+ " and sKHJC like '%"+SqlText(txt3.Text)+"%'";
		
			if(ckb4.Checked)	sSql1+=" and ( sCPBH like '"+SqlText(txt4.Text) +"%' or  sCPJC like '"+SqlText(txt4.Text) +"%'  )";

			// Keeps headers owning at least one v_teBOMLJ row whose sZJBH, sYLJC or sYLMC starts
			// with the text.
			if(ckbLJ.Checked)	sSql1+=" and nBOMZDID in (select nBOMZDID from v_teBOMLJ where sZJBH like '"+SqlText(txtLJ.Text)+"%' or  sYLJC like '"+SqlText(txtLJ.Text)+"%' or  sYLMC like '"+SqlText(txtLJ.Text)+"%') ";

			switch(rblStatus.SelectedIndex)
			{
				case 0:sSql1+=" and nBOMZT = 0 ";break;
				case 1:sSql1+=" and nBOMZT = 1 ";break;
			}
			// These four filters are exact matches on the text as typed, including the date
			// compared against dtSJRQ.
			if(ckbCheckDate.Checked) sSql1=sSql1+" and sSHRQ='"+SqlText(txtCheckDate.Text)+"' ";
			if(ckbSHRY.Checked)sSql1=sSql1+" and sSHRY='"+SqlText(txtSHRY.Text)+ "'";
			if(ckbSJRY.Checked)sSql1=sSql1+" and sSJRY='"+SqlText(txtSJRY.Text)+ "'";
			if(ckbSJRQ.Checked)sSql1=sSql1+" and dtSJRQ='"+SqlText(txtSJRQ.Text)+ "'";

			sSql1+=" order by sCPBH ,sBBH ";
				
			DataTable dt=new PublicAccess().PublicSearchDataTable(sSql1);
			dgd.DataSource=dt;

			// Clamps the requested page: with 2 pages, index 1 is kept but index 3 falls back to
			// 0.
			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;
			else
				dgd.CurrentPageIndex=0;
			
			// If binding still throws, the grid is reset to page 0 and bound once more, and a
			// second failure is not caught.
			try
			{
				dgd.DataBind();
			}
			catch 
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();			
			}

			// Selects the requested row when it exists on the shown page, otherwise the first row.
			// With no rows, the selection is left as it was.
			if(dgd.Items.Count>nRowIndex)
				dgd.SelectedIndex=nRowIndex;
			else
				if(dgd.Items.Count>0)
				dgd.SelectedIndex=0;


			// Stays "0" when the grid is empty. Otherwise it takes the first cell of the selected
			// row, which must parse as an integer for the detail bind that follows.
			txtMasterCode.Text="0";
			if(dgd.Items.Count>0)
				if (this.dgd.SelectedItem==null)
				   txtMasterCode.Text="0";
				else
				   txtMasterCode.Text=dgd.SelectedItem.Cells[0].Text;
			myDataGridBindDetail(0,0);

		}
		private void myDataGridBindDetail(int nPageIndex,int nRowIndex)
		{ 
			// Throws if txtMasterCode is not integer text, and with "0" it queries nBOMZDID=0.
			int nParentID=int.Parse(txtMasterCode.Text);

			string strSelect = @" SELECT nBOMLJID, sZJBH, dlDWYH, nSHL, sYLSM, nZJLB, nBOMZDID, sYHID, dtXTSJ,
       sYLJC, sYLMC, sKCDW, sYLGG, sYLLB, sZZCS, sWLY,sGXMC,sSFHB  FROM v_teBOMLJ where nBOMZDID="+nParentID+"" ;
			// Filters with the txtLJ text: a contains match on sZJBH and sYLJC, and a prefix match
			// on sYLMC.
			if(ckbYLBH.Checked)	strSelect=strSelect+" and ( sZJBH like '%"+SqlText(txtLJ.Text) +"%' or  sYLJC like '%"+SqlText(txtLJ.Text) +"%'  or  sYLMC like '"+SqlText(txtLJ.Text)+"%') ";
			strSelect+="  order by sZJBH   " ;
			DataTable dt = new PublicAccess().PublicSearchDataTable(strSelect);
			dgdDetail.DataSource=dt;

			if(dgdDetail.PageCount>nPageIndex)
				dgdDetail.CurrentPageIndex=nPageIndex;
			else
				dgdDetail.CurrentPageIndex=0;
		
			try
			{
				dgdDetail.DataBind();
			}
			catch 
			{
				dgdDetail.CurrentPageIndex=0;
				dgdDetail.DataBind();			
			}

			if(dgdDetail.Items.Count>nRowIndex)
				dgdDetail.SelectedIndex=nRowIndex;
			else
				if(dgdDetail.Items.Count>0)
				dgdDetail.SelectedIndex=0;
			// Rebinds the third grid at page 0 so it follows the component row just selected here.
			myDataGridBinddgdYLDY(0,0);
		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // The detail bind reads only txtMasterCode, so the chosen header's ID must be copied
            // there first.
            txtMasterCode.Text=dgd.SelectedItem.Cells[0].Text;
			myDataGridBindDetail(0,0);
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{myDataGridBind(e.NewPageIndex,0);}
		private void btnSearch_Click(object sender, System.EventArgs e)
		{myDataGridBind(0,0);}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);

		}
		private void btnPrintBOM_Click(object sender, System.EventArgs e)
		{
			// Both guards return without a message when nothing is selected to print.
			if (dgd.Items.Count==0) return;

			if (this.dgd.SelectedItem==null) return;			//检查选择有效性

			int nBomMasterID=int.Parse(dgd.SelectedItem.Cells[0].Text);		//主表ID

			// Page number and line count are only checked to parse as integers. The parsed values
			// are discarded, and the raw text goes into the URL.
			try{ int.Parse(txtPageNo.Text);		}
			catch
			{   string strJavaSet = "<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNo.Text)+"');</script>";
				Response.Write(strJavaSet);
				return  ;
			}

			try{ int.Parse(txtLines.Text);		}
			catch
			{   string strJavaSet = "<script language= javascript>alert('Invalid Lines："+ScriptText(txtLines.Text)+"');</script>";
				Response.Write(strJavaSet);
				return  ;
			}
			//open a new web page 
			String strJava = "<script language='JavaScript'>";
			    // Opens rptBomNew.aspx in a window named report, passing the header ID, page
			    // number and line count as query parameters.
			    strJava=strJava+ "	window.open ('rptBomNew.aspx?nBOMZDID="+nBomMasterID+"&nPageNo="+txtPageNo.Text+"&nLineNumber="+txtLines.Text+"', 'report','') </script>";

			Response.Write(strJava);
		}
		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindDetail(e.NewPageIndex,0);
		}
		/// <summary>
		/// Takes the component ID from the selected component row's first cell, or from the first
		/// row when nothing is selected. It falls back to "0" when the grid is empty or the cell is
		/// blank.
		/// </summary>
		public void myDataGridBinddgdYLDY(int nPageIndex,int nRowIndex)
		{ 
			string strCPDetailBH="";
			if(dgdDetail.Items.Count>0)
				strCPDetailBH=dgdDetail.Items[0].Cells[0].Text;
			// SelectedItem is null with no selection, and the empty catch then keeps the first-row
			// value.
			try
			{   strCPDetailBH=dgdDetail.SelectedItem.Cells[0].Text;}
			catch{}
			if(strCPDetailBH.Trim().Length==0)
				strCPDetailBH="0";

			int nParentID=int.Parse(txtMasterCode.Text);
			// The component ID is spliced in unquoted, so it must be numeric text, and the header
			// ID from txtMasterCode also limits the rows.
			string strSelect = @" SELECT sYYLBH, nYLDYID, sDYLBH, sYLJC, nBOMZDID, sYHID, dtXTSJ, sDYBZ,
       dlDWYL, sYLMC, sYLGG, sYLLB, sZZCS, sKCDW FROM dbo.v_teYLDY where nBOMZDID="+nParentID+" and  nBOMLJID="+strCPDetailBH+
				" order by sDYLBH   " ;
			DataTable dt = new PublicAccess().PublicSearchDataTable(strSelect);
			dgdYLDY.DataSource=dt;

			// Same page clamp, single retry and row selection as the other two grids.
			if(dgdYLDY.PageCount>nPageIndex)
				dgdYLDY.CurrentPageIndex=nPageIndex;
			else
				dgdYLDY.CurrentPageIndex=0;
		
			try
			{
				dgdYLDY.DataBind();
			}
			catch 
			{
				dgdYLDY.CurrentPageIndex=0;
				dgdYLDY.DataBind();			
			}

			if(dgdYLDY.Items.Count>nRowIndex)
				dgdYLDY.SelectedIndex=nRowIndex;
			else
				if(dgdYLDY.Items.Count>0)
				dgdYLDY.SelectedIndex=0;
		}

		private void btnDC_Click(object sender, System.EventArgs e)
		{
			// With ckbStatus checked, the export has one row per header, with sCPJC prefixed by a
			// fixed label.
			string strSelect="	SELECT sCPBH, sCPJC='品名='+rtrim(sCPJC), sKHJC, sSJRY, dtSJRQ, sSHRY, sSHRQ, sBBH,     ZWSM,sBZ FROM v_teBOMZB  where 0 = 0 ";
			  if(ckbStatus.Checked==false)
			  {
				 // Unchecked switches to v_teBOMZB_LJ and adds component columns, and only in this
				 // branch does ckbYLBH narrow the rows.
				 strSelect="	SELECT sCPBH, sCPJC='品名='+rtrim(sCPJC),  sKHJC, sSJRY, dtSJRQ, sSHRY, sSHRQ, sBBH,     sYLBH,  sYLJC, sZZCS, dlDWYH , sKCDW,sSFHB,sBZ   FROM v_teBOMZB_LJ  where 0 = 0 ";

				 if(ckbYLBH.Checked)	strSelect=strSelect+" and ( sYLBH like '%"+SqlText(txtLJ.Text) +"%' or  sYLJC like '%"+SqlText(txtLJ.Text) +"%'  or  sYLMC like '"+SqlText(txtLJ.Text)+"%') ";
			  }

			// The customer filter here uses the same contains match as the grid search.
			if(ckb3.Checked)	strSelect=strSelect+" and sKHJC like '%"+SqlText(txt3.Text)+"%'";
			// The remaining clauses are the same ones myDataGridBind uses, so the export follows
			// the header grid's filters.
			if(ckb4.Checked)	strSelect+=" and ( sCPBH like '"+SqlText(txt4.Text) +"%' or  sCPJC like '"+SqlText(txt4.Text) +"%' )";
			if(ckbLJ.Checked)	strSelect+=" and nBOMZDID in (select nBOMZDID from v_teBOMLJ where sZJBH like '"+SqlText(txtLJ.Text)+"%' or  sYLJC like '"+SqlText(txtLJ.Text)+"%' or  sYLMC like '"+SqlText(txtLJ.Text)+"%') ";


			switch(rblStatus.SelectedIndex)
			{
				case 0:strSelect+=" and nBOMZT = 0 ";break;
				case 1:strSelect+=" and nBOMZT = 1 ";break;
			}
			if(ckbCheckDate.Checked) strSelect=strSelect+" and sSHRQ='"+SqlText(txtCheckDate.Text)+"' ";
			if(ckbSHRY.Checked)strSelect=strSelect+" and sSHRY='"+SqlText(txtSHRY.Text)+ "'";
			if(ckbSJRY.Checked)strSelect=strSelect+" and sSJRY='"+SqlText(txtSJRY.Text)+ "'";
			if(ckbSJRQ.Checked)strSelect=strSelect+" and dtSJRQ='"+SqlText(txtSJRQ.Text)+ "'";

			strSelect+=" order by sCPBH ,sBBH ";
			
			DataTable dt=new PublicAccess().PublicSearchDataTable(strSelect);
			// Nothing is written when the query returns no rows. The file name appends year, month
			// and day without zero padding, so single-digit months and days give shorter names.
			if(dt.Rows.Count>0)
				ExportExcel.exportToExcel(Response,Server,dt, "SOSendStatistics"+DateTime.Today.Year.ToString()+DateTime.Today.Month.ToString()+DateTime.Today.Day.ToString());
			

		}


		private void dgdDetail_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selecting a component rebinds only the third grid, at page 0, row 0.
			myDataGridBinddgdYLDY(0,0);
		}
		private void dgdYLDY_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBinddgdYLDY(e.NewPageIndex,0);
		}
	
		private void btnViewFile_Click(object sender, System.EventArgs e)
		{
			// Passes the response and the integer in txtMasterCode to MainProc.OpenCPJGT, and
			// throws if the box is not integer text.
			MainProc mainProc=new MainProc();
			mainProc.OpenCPJGT(Response,int.Parse(txtMasterCode.Text));
		}


	}
}
