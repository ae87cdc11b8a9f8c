/*
 * Lists v_stSHDCC rows with nSHDID above 0 in a paged DataGrid, filtered by order, document, date
 * and user boxes. It deletes checked rows through stSHDCCDB and opens the UCsmSHDforstCPCC1
 * control for new entries. First load sets the confirm text from "LangaueVer", applies
 * LanguageChange, defaults the date to today and the user to Session["sUserName"], then binds page
 * 0. Every event ends in myDataGridBind, which rebuilds the query from the current boxes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// stCPCCfrm01 的摘要说明。
	/// </summary>
	public class stCPCCfrm01 : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Button btnSL;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtSHDBH;
		protected System.Web.UI.WebControls.TextBox txtDDBH;
		protected System.Web.UI.WebControls.TextBox txtCCRQ;
		protected System.Web.UI.WebControls.TextBox txtCCRY;
		protected System.Web.UI.WebControls.Label lblCaption;
		public UCsmSHDforstCPCC UCsmSHDforstCPCC1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(this.Page.IsPostBack==false)
			{
				// Unlike the sibling receipt page, this sets the attribute unconditionally. A
				// value of 2 selects the English prompt.
				if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				{btnDelete.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";}
				else
				{btnDelete.Attributes["OnClick"]="javascript:return confirm('确认删除？');";}


				LanguageChange cC=new LanguageChange();  //  控件缺省值定义

				cC.WriteControlText(this);        //  修改控件缺省值
				LanguageChange cR=new LanguageChange();
				cR.ReadControlText(this);              //  保存 原始缺省值



				txtCCRQ.Text=System.DateTime.Today.ToString("d");
				// Session["sUserName"] must exist. Because this box is prefilled, the first bind
				// shows only this user's rows for today.
				txtCCRY.Text= Session["sUserName"].ToString();				
			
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
			this.btnSL.Click += new System.EventHandler(this.btnSL_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Appends each non-blank filter to the fixed "where nSHDID&gt;0" clause, then binds with
		/// the same page and row clamping as the receipt page.
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string mysql = " SELECT nSHDCCID, dtCCRQ, nSHDID, nCCSL, sCPBH, sHCBH, sYHID, dtXTSJ, nSHDCCZT,      sSHDBH, sCPJC, sCPMC, sCPDW, sKHBH, sKHJC, sDDBH ,ZWSM ";
			
			mysql=mysql + " FROM v_stSHDCC where nSHDID>0 ";

			if(txtDDBH.Text.Trim().Length>0)
				mysql = mysql + " and sDDBH like '%"+txtDDBH.Text.Replace("'","''")+"%'";

			if(txtSHDBH.Text.Trim().Length>0)
				mysql = mysql + " and sSHDBH like '%"+txtSHDBH.Text.Replace("'","''")+"%'";

			if(txtCCRQ.Text.Trim().Length>0)
				mysql = mysql + " and dtCCRQ = '"+txtCCRQ.Text.Replace("'","''")+"'";

			// The user filter is an exact match on sYHID, unlike the substring filters on the
			// order and document numbers.
			if(txtCCRY.Text.Trim().Length>0)
				mysql = mysql + " and sYHID = '"+txtCCRY.Text.Replace("'","''")+"'";


			mysql = mysql + " order by dtCCRQ, sCPBH ";
			
			System.Data.DataTable myDT = new PublicAccess().PublicSearchDataTable(mysql);
			dgd.DataSource = myDT;

			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex=0;

			// A failed bind is retried once on page 0, and a second failure propagates.
			try
			{
				dgd.DataBind();
			}
			catch
			{	
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();		
			}

			if(dgd.Items.Count>nRowIndex)
				dgd.SelectedIndex = nRowIndex;
			else
				if(dgd.Items.Count>0)
					dgd.SelectedIndex = 0;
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

	
		private void btnSL_Click(object sender, System.EventArgs e)
		{
			// The length check does not trim, so spaces pass. On an empty box the alert script is
			// written into the response and the control stays hidden.
			if(this.txtCCRY.Text.Length==0)
			{
				string noModalScript = "<script language= javascript>alert('请输入有效的出仓人员');</script>";
				Page.Response.Write(noModalScript);
				return;
			}
			
			// The user name is handed to the control before it is shown.
			UCsmSHDforstCPCC1.SetInitData(this.txtCCRY.Text);
			UCsmSHDforstCPCC1.Visible = true;
		}

		/// <summary>
		/// Same checked-row loop as the receipt page, using stSHDCCDB.DeleteRecord. A parse or
		/// delete failure on one row is swallowed and the remaining rows still run.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			int nKeyID=0;
			CheckBox ChkConfirm = null;
			
			for(int i=0;i<dgd.Items.Count;i++)
			{
				try
				{
					ChkConfirm = ((System.Web.UI.WebControls.CheckBox)((dgd.Items[i].Cells[1]).FindControl("chkSelect")));
					
					if(ChkConfirm != null)
					{if (ChkConfirm.Checked)
					 {
						nKeyID = int.Parse(dgd.Items[i].Cells[0].Text);
						stSHDCCDB myDB=new stSHDCCDB();
						myDB.DeleteRecord(nKeyID);
					 }
					}	
				}
				catch{}
			}
			
			// Rebinds at page 0 whether or not any row was deleted.
			myDataGridBind(0, 0);
		
		}
	}
}
