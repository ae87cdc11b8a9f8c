/*
 * Lists v_paYSZK rows with an empty sFPBH, filtered by optional code boxes and an exact receipt
 * date, and deletes the rows the user has checked. Search, paging and delete all end in
 * myDataGridBind, which rebuilds the SQL from the current box values on each call. A separate
 * button passes the remark text to the embedded UCsmSHDforYSZK1 control and shows it with its
 * first page bound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;
using DataAccess.DB;

namespace Web2004
{
	public class AdvanceReceiptDeletePage : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox CustomerCodeTextBox;
		protected System.Web.UI.WebControls.TextBox ReceiverCodeTextBox;
		protected System.Web.UI.WebControls.TextBox ReceiptDateTextBox;
		protected System.Web.UI.WebControls.TextBox RemarkTextBox;

		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Button OpenReceiverButton;
		protected System.Web.UI.WebControls.TextBox ClientCodeTextBox;

		public UCsmSHDforYSZK UCsmSHDforYSZK1;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;

		/// <summary>
		/// Only the first request sets the delete prompt, sets the captions and binds page 0; the
		/// language setting must parse as an integer, and the value 2 selects the English prompt.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				if(Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
					this.btnDelete.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				else
					this.btnDelete.Attributes["OnClick"]="javascript:return confirm('确认删除？');";


				LanguageChange lg = new LanguageChange();
				lg.WriteControlText(this);
				lg.ReadControlText(this);

				myDataGridBind(0,0);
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
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.OpenReceiverButton.Click += new System.EventHandler(this.btnSHDYSZK_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Unlike the audit page, there is no status choice: the query always reads dbo.v_paYSZK,
		/// and the single date box must match dtYSRQ exactly.
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string strSQL=@"SELECT ZWSM, nYSZKID, sSKDXBH, sSKDXMC, dtYSRQ, dlYSJE, sSKBZ, nSHDID,sKHDDBH,sCPJC,
       sSHDBH, sFPBH, sYSZKBZ, nYSZKZT, dlSKJE, dlYSJY, sYHID, dtXTSJ,
       nSKPZID,dlYSDJ,dlSL FROM dbo.v_paYSZK where sFPBH='' ";
			
			// Each filter applies only when its trimmed text is non-empty; the untrimmed text is
			// wrapped in % wildcards with single quotes doubled.
			if(ReceiverCodeTextBox.Text.Trim().Length>0)
				strSQL=strSQL+" and sSHDBH like '%"+ReceiverCodeTextBox.Text.Replace("'","''")+"%'";

			if(CustomerCodeTextBox.Text.Trim().Length>0)
				strSQL=strSQL+" and sSKDXBH like '%"+CustomerCodeTextBox.Text.Replace("'","''")+"%'";

			if(ClientCodeTextBox.Text.Trim().Length>0)
				strSQL=strSQL+" and sKHDDBH like '%"+ClientCodeTextBox.Text.Replace("'","''")+"%'";

			if(ReceiptDateTextBox.Text.Trim().Length>0)
				strSQL=strSQL+ " and dtYSRQ = '"+ReceiptDateTextBox.Text.Replace("'","''")+"'";
			
			strSQL=strSQL+ " order by  sSKDXBH,sCPJC,dtYSRQ ";


             PublicAccess pa=new PublicAccess();
			DataTable dt=pa.PublicSearchDataTable(strSQL);
			ResultGrid.DataSource=dt;
			// Keeps the requested page only if it is below PageCount, and if DataBind still
			// throws, it retries at page 0.
			if(ResultGrid.PageCount>nPageIndex)
				ResultGrid.CurrentPageIndex=nPageIndex;
			else
				ResultGrid.CurrentPageIndex=0;
			try
			{
			    ResultGrid.DataBind();
			}
			catch
			{
				ResultGrid.CurrentPageIndex=0;
				ResultGrid.DataBind();
			};
						
			// An empty result leaves the selection as it was; otherwise an out-of-range nRowIndex
			// falls back to row 0.
			if(ResultGrid.Items.Count>nRowIndex)
				ResultGrid.SelectedIndex=nRowIndex;
			else if(ResultGrid.Items.Count>0)
				ResultGrid.SelectedIndex=0;
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Scans only the rows on the grid page now shown and deletes each checked row through a
		/// new ReceivableDatabase instance, without a transaction across rows.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			//逐行检查ResultGrid中的复选框
			int nID = 0;
			CheckBox cb = null;


			for(int i=0;i<ResultGrid.Items.Count;i++)
			{
				try
				{
					//创建该行对象
					TableRow row = ResultGrid.Items[i];
					cb = ((CheckBox)row.Cells[1].FindControl("chkSelect"));
					if(cb!=null)
						if (cb.Checked == true)
						{
                            // Cell 0 must hold the numeric ID; a parse error or a failed delete is
                            // swallowed by the catch below, and the loop moves on.
                            nID=int.Parse(row.Cells[0].Text);
							ReceivableDatabase op=new ReceivableDatabase();
							op.DeleteRecord(nID);
						}

				}
				catch{}
			}
			// Rebinds to page 0 so the deleted rows drop out of the list.
			myDataGridBind(0,0);
		}

		/// <summary>
		/// setInitData is called before Visible and myDataGridBind, so the control's first bind
		/// already uses the remark text.
		/// </summary>
		private void btnSHDYSZK_Click(object sender, System.EventArgs e)
		{
			UCsmSHDforYSZK1.setInitData(RemarkTextBox.Text);
			UCsmSHDforYSZK1.Visible=true;
			UCsmSHDforYSZK1.myDataGridBind(0,0);
		}

		/// <summary>
		/// FindControl on a cell searches the whole row, so Cells[0] reaches the same chkSelect
		/// that btnDelete_Click finds through Cells[1]; only enabled boxes are changed, and only on
		/// the current page.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
				
			for(int i=0;i<ResultGrid.Items.Count;i++)
			{
				CheckBox cb;
				cb= (CheckBox)ResultGrid.Items[i].Cells[0].FindControl("chkSelect");
				if(cb.Enabled)
				(((CheckBox)(ResultGrid.Items[i].Cells[0].FindControl("chkSelect")))).Checked=ckbSelectAll.Checked;
			}

		}



	}
}
