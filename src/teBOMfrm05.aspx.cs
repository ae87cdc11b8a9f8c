/*
 * Searches BOM header rows from v_teBOMZB with checkbox-enabled filters and shows them in dgd,
 * with the selected header's v_teBOMLJ rows in dgdDetail. myDataGridBind stores the selected
 * header's ID in txtMasterCode and then rebinds the detail grid, which reads that ID. The same
 * stored ID drives a report window, a file view and the UCteCPCB1 control, which btnJGCB shows and
 * fills using the header's sCPBH. User text reaches SQL through SqlText and alert scripts through
 * ScriptText.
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
	public class teBOMfrm05 :PageBase
	{
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		/// <summary>
		/// Carries the selected header ID as text between postbacks, and btnJGCB treats "0" as no
		/// selection.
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
		/// Read only by the ckbLJ header filter on this page.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtLJ;
		protected System.Web.UI.WebControls.Button btnJGCB;
		protected System.Web.UI.WebControls.DataGrid dgd;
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
		/// btnJGCB_Click makes this control visible and binds it for the selected header.
		/// </summary>
		public UCteCPCB UCteCPCB1;


		private void Page_Load(object sender, System.EventArgs e)
		{ 
			if(!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				// The first bind runs with the product filter on and a fixed text, and the filter
				// controls are then cleared while the grid keeps that result.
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
			this.btnViewFile.Click += new System.EventHandler(this.btnViewFile_Click);
			this.btnJGCB.Click += new System.EventHandler(this.btnJGCB_Click);
			this.btnPrintBOM.Click += new System.EventHandler(this.btnPrintBOM_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal (a'b becomes a''b), and
		/// returns null as null.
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
			// where 0 = 0 lets each checked filter append an "and" clause.
			string sSql1=@"	SELECT nBOMZDID, sCPBH, sCPJC, sKHJC, sSJRY, dtSJRQ, sSHRY, sSHRQ, sBBH,
       nBOMZT, sYHID, dtXTSJ, nZDBB,ZWSM,sBZ,sSFHB FROM v_teBOMZB  where 0 = 0 ";

			if(ckb3.Checked)	sSql1=sSql1+ " and sKHJC like '%"+SqlText(txt3.Text)+"%'";
		
			if(ckb4.Checked)	sSql1+=" and ( sCPBH like '"+SqlText(txt4.Text) +"%' or  sCPJC like '"+SqlText(txt4.Text) +"%' )";

			// Matches sZJBH or sYLJC by prefix, and sYLMC is not searched here.
			if(ckbLJ.Checked)	sSql1+=" and nBOMZDID in (select nBOMZDID from v_teBOMLJ where sZJBH like '"+SqlText(txtLJ.Text)+"%' or  sYLJC like '"+SqlText(txtLJ.Text)+"%') ";

			// Index 0 filters nBOMZT = 0 and index 1 filters nBOMZT = 1, while any other index
			// adds no status filter.
			switch(rblStatus.SelectedIndex)
			{
				case 0:sSql1+=" and nBOMZT = 0 ";break;
				case 1:sSql1+=" and nBOMZT = 1 ";break;
			}

			if(ckbCheckDate.Checked) sSql1=sSql1+" and sSHRQ='"+SqlText(txtCheckDate.Text)+"' ";
			if(ckbSHRY.Checked)sSql1=sSql1+" and sSHRY='"+SqlText(txtSHRY.Text)+ "'";
			if(ckbSJRY.Checked)sSql1=sSql1+" and sSJRY='"+SqlText(txtSJRY.Text)+ "'";
			if(ckbSJRQ.Checked)sSql1=sSql1+" and dtSJRQ='"+SqlText(txtSJRQ.Text)+ "'";

			sSql1+=" order by sCPBH ,sBBH ";
				
			DataTable dt=new PublicAccess().PublicSearchDataTable(sSql1);
			dgd.DataSource=dt;

			// Falls back to page 0 when the requested page is past the last one.
			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;
			else
				dgd.CurrentPageIndex=0;
			
			// On a bind failure the grid is reset to page 0 and bound once more.
			try
			{
				dgd.DataBind();
			}
			catch 
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();			
			}

			// Requested row if present, else the first row. With no rows, the selection is left
			// unchanged.
			if(dgd.Items.Count>nRowIndex)
				dgd.SelectedIndex=nRowIndex;
			else
				if(dgd.Items.Count>0)
				dgd.SelectedIndex=0;


			// Stays "0" for an empty grid, else takes the selected row's first cell, which must be
			// integer text.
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
			// Throws on non-integer text, and with "0" it queries nBOMZDID=0.
			int nParentID=int.Parse(txtMasterCode.Text);

			// No component filter applies here, so every row of the header is listed, ordered by
			// sZJBH.
			string strSelect = @" SELECT nBOMLJID, sZJBH, dlDWYH, nSHL, sYLSM, nZJLB, nBOMZDID, sYHID, dtXTSJ,
       sYLJC, sYLMC, sKCDW, sYLGG, sYLLB, sZZCS, sWLY,sGXMC,sSFHB  FROM v_teBOMLJ where nBOMZDID="+nParentID+"  order by sZJBH   " ;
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
		}
		
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The detail bind reads only txtMasterCode, so the chosen ID is copied there first.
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
			if (dgd.Items.Count==0) return;


			if (this.dgd.SelectedItem==null) return;			//检查选择有效性
			
			int nBomMasterID=int.Parse(dgd.SelectedItem.Cells[0].Text);		//主表ID


			// Page number and line count must parse as integers, but their raw text is what goes
			// into the URL.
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
			    // Opens rptBomNew.aspx in the report window with the header ID, page number and
			    // line count.
			    strJava=strJava+ "	window.open ('rptBomNew.aspx?nBOMZDID="+nBomMasterID+"&nPageNo="+txtPageNo.Text+"&nLineNumber="+this.txtLines.Text+"', 'report','') </script>";

			Response.Write(strJava);
		}
		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindDetail(e.NewPageIndex,0);
		}

		private void btnJGCB_Click(object sender, System.EventArgs e)
		{
			// Returns when no header is selected, and the ID is parsed twice, so it must be
			// integer text.
			if (int.Parse(txtMasterCode.Text)==0) return;
			// Loads the header record only to get its sCPBH for the control.
			DataAccess.Stru.teBOMZBDetail teBOMZBInfo=new BomHeaderDatabase().GetteBOMZBInfo( int.Parse(txtMasterCode.Text));
			this.UCteCPCB1.Visible=true;
			// Makes the control visible before binding it at page 0, row 0, with the header's
			// sCPBH and two fixed arguments.
			UCteCPCB1.myDataGridBindBOMZD(0,0,teBOMZBInfo.sCPBH,2,0);

		}

		private void btnViewFile_Click(object sender, System.EventArgs e)
		{
			MainProc mainProc=new MainProc();
			// Passes the response and the integer in txtMasterCode to MainProc.OpenCPJGT.
			mainProc.OpenCPJGT(Response,int.Parse(txtMasterCode.Text));
		}

	}
}
