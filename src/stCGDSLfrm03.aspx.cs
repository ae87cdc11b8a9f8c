/*
 * Lists receipt rows from one of three database views, chosen by rblStatus, in a paged DataGrid,
 * filtered by the text boxes and by Session["nLeaderID"], and deletes checked rows through a
 * stored procedure. On first load it sets the delete confirmation text from the "LangaueVer"
 * setting, applies LanguageChange to the controls, puts today's date in txtSLRQ and binds page 0.
 * Search, status change, paging and delete all end in myDataGridBind. That method rebuilds the
 * whole query from the current control values on every call, so the grid always reflects the
 * filters as they stand on that post back.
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
using DataAccess;

namespace Web2004
{
	/// <summary>
	/// stCGDSLfrm03 的摘要说明。
	/// </summary>
	public class stCGDSLfrm03 : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtSLDH;
		protected System.Web.UI.WebControls.TextBox txtGYSSHDH;
		protected System.Web.UI.WebControls.TextBox txtSLRQ;
		protected System.Web.UI.WebControls.TextBox txtCGDH;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label lblCaption;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(this.Page.IsPostBack==false)
			{
				// The script is set only when no OnClick attribute exists yet. A "LangaueVer"
				// value of 2 gives the English prompt and any other number the Chinese one; a
				// missing or non-numeric setting makes int.Parse throw.
				if(btnDelete.Attributes["OnClick"]==null)
					if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
					{btnDelete.Attributes["OnClick"]="javascript:return confirm('Are you sure ？')";}
					else
					{btnDelete.Attributes["OnClick"]="javascript:return confirm('确认？')";}

				LanguageChange cC=new LanguageChange();  //  控件缺省值定义

				cC.WriteControlText(this);        //  修改控件缺省值
				LanguageChange cR=new LanguageChange();
				cR.ReadControlText(this);              //  保存 原始缺省值


				txtSLRQ.Text=System.DateTime.Today.ToString("d");
				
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
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// Builds the SELECT, binds it, then clamps the requested page and row. For example,
		/// nRowIndex 6 against 4 items selects row 0, and an empty result leaves SelectedIndex
		/// unchanged.
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
            string SQLstr = "v_stCGDSL";
            string SQLWhere;
            string mysql;
            System.Data.DataTable myDT;

            // Every case below replaces this clause, so it survives only when SelectedIndex is -1,
            // with SQLstr left at "v_stCGDSL". A session value of 0 makes "0 = 0" true and lifts
            // the nFGSID restriction.
            SQLWhere = " where nCGDID in (select nCGDID from puCGD01 where ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString()+" = 0 )) ";
            switch (rblStatus.SelectedIndex)
            {
                case 0:
                    SQLstr = "v_stCGDSL";
                    // Unlike the default clause, each case also admits rows whose nCGDID is 0.
                    SQLWhere = " where (nCGDID=0 or nCGDID in (select nCGDID from puCGD01 where ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))) ";
                    break;

                case 1:
                    SQLstr = "v_stCGDSL01";
                    SQLWhere = " where (nCGDID=0 or nCGDID in (select nCGDID from puCGD01 where ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))) ";
                    break;

                case 2:
                    SQLstr = "v_stCGDSL02";
                    // Index 2 checks membership in puCGD02 rather than puCGD01.
                    SQLWhere = " where (nCGDID=0 or nCGDID in (select nCGDID from puCGD02 where ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))) ";
                    break;
            }

                mysql = " SELECT nYCLSLID, nCGDID, sSLRY, sSLDH, sGYSSHDH, dtSLRQ, sYHID, dtXTSJ, sHCBH, sYCLBH, nSLSL, sSLDW, sSLBZ, nSLDZT, sGYSJC, sCGDH, sGYSBH, dtCGDRQ, " +
                "      sCGY, nCGDHH, nCGSL, dlCGDJ, dlCGJE, dtJHRQ, sYLJC, sYLMC, sCGDW, sKCDW,sSFHB, " +
                "      ZWSM,sWLYBH,sWLYMC ";

				// For indexes 0 to 2 the query gains a dtIQC column: an empty string for 0, and a
				// copy of dtXTSJ for 1 and 2.
				switch (rblStatus.SelectedIndex)
				{
					case 0:
						mysql = mysql + " ,'' as  dtIQC ";
						break;

					case 1:
						mysql = mysql + " ,dtXTSJ as  dtIQC ";
						break;
						
					case 2:
						mysql = mysql + " ,dtXTSJ as  dtIQC ";
						break;
				}

            // SQLWhere always begins with " where ", so each filter below can simply append " and
            // ...".
            mysql = mysql + " FROM  " + SQLstr + SQLWhere;
			
			// Text filters are substring matches with single quotes doubled. The date filter is an
			// exact match.
			if(txtCGDH.Text.Trim().Length>0)
				mysql = mysql + " and sCGDH like '%"+txtCGDH.Text.Replace("'","''")+"%'";

			if(txtGYSSHDH.Text.Trim().Length>0)
				mysql = mysql + " and sGYSSHDH like '%"+txtGYSSHDH.Text.Replace("'","''")+"%'";

			if(txtSLDH.Text.Trim().Length>0)
				mysql = mysql + " and sSLDH like '%"+txtSLDH.Text.Replace("'","''")+"%'";

			if(txtSLRQ.Text.Trim().Length>0)
				mysql = mysql + " and dtSLRQ = '"+txtSLRQ.Text.Replace("'","''")+"'";
				
			// This prefix match on sYCLBH or sYLJC is the only filter not trimmed, so a box
			// holding only spaces still adds a condition.
			if(txtYLBH.Text.Length>0)
				mysql=mysql + " and ( sYCLBH like  '"+ txtYLBH.Text.Replace("'","''")+"%' or  sYLJC like  '"+ txtYLBH.Text.Replace("'","''")+"%'  ) ";


			mysql = mysql + " order by dtSLRQ, sYCLBH ";
			
			myDT = new PublicAccess().PublicSearchDataTable(mysql);
			dgd.DataSource = myDT;

			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex=0;

			// If binding throws, for instance because the page index does not fit the new data,
			// binding is retried once on page 0. A second failure propagates.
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
			// Paging keeps the current filters and selects the first row of the new page.
			myDataGridBind(e.NewPageIndex,0);
		}



		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}





		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The view and the dtIQC column change with the status, so binding restarts at page 0.
			myDataGridBind(0,0);
		}
	
		/// <summary>
		/// Deletes each checked row on the current page only. Cell 0 must hold the integer key and
		/// cell 1 a CheckBox with id "chkSelect". A row whose key fails to parse, or whose call
		/// throws, is skipped silently, so a partial delete is possible, and the grid is rebound at
		/// page 0 either way.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			int nKeyID=0;
			CheckBox ChkConfirm = null;
			string mysql;

			for(int i=0;i<dgd.Items.Count;i++)
			{
				try
				{
					ChkConfirm = ((System.Web.UI.WebControls.CheckBox)((dgd.Items[i].Cells[1]).FindControl("chkSelect")));
					
					if(ChkConfirm != null)
					{if (ChkConfirm.Checked)
					 {
						nKeyID = int.Parse(dgd.Items[i].Cells[0].Text);
                        mysql = " exec sp_stYCLSL01_Delete " + nKeyID.ToString();
                        new PublicAccess().SQLExecute(mysql);
					 }
					}	
				}
				catch{}
			}
			
			myDataGridBind(0, 0);
		}

	}
}
