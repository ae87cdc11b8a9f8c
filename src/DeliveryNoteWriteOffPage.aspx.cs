/*
 * Runs the same search as the delivery-note search page, but always over v_smSHD01, and adds a
 * button that marks ticked detail lines. btnMXHX_Click sets nSFYKFP from 17 to 23 in smshd01 for
 * each ticked line on the current detail page, one statement per line, and then rebinds the
 * detail. The master and detail binds share txtMasterCode the same way: each master rebind sets
 * the key and rebinds the detail from its first page.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.Web.UI.WebControls;
	using DataAccess;
	using DataAccess.DB;

	public class DeliveryNoteWriteOffPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox ckb1;
		protected System.Web.UI.WebControls.TextBox txt1;
		protected System.Web.UI.WebControls.CheckBox ckb2;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox txt2;
		protected System.Web.UI.WebControls.TextBox txt3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.CheckBox ckb5;
		protected System.Web.UI.WebControls.TextBox txt5;
		protected System.Web.UI.WebControls.CheckBox ckb6;
		protected System.Web.UI.WebControls.TextBox txt6;
		protected System.Web.UI.WebControls.Button btnMXHX;
		protected System.Web.UI.WebControls.CheckBox ckb7;
		protected System.Web.UI.WebControls.DropDownList sYSFS;
		protected System.Web.UI.WebControls.TextBox txt4;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
                // The mark button asks for confirmation in English when LangaueVer is 2 and in
                // Chinese otherwise; cancelling the prompt stops the postback.
                if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2 )
                    btnMXHX.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";		
                else
                    btnMXHX.Attributes["OnClick"] = "javascript:return confirm('确认核销发票状态？');";		
				LanguageChange lc = new LanguageChange();
				lc.WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				// The first search is limited to today's date in the server's short date format.
				ckb2.Checked=true;
				txt2.Text=System.DateTime.Today.ToString("d");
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
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnMXHX.Click += new System.EventHandler(this.btnMXHX_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private static string SqlEscape(string s)
		{
			if (s == null) return "";
			return s.Replace("'","''");
		}

		private void myDataGridBind(int nPageIndex,int nRowIndex )
		{
			// This page always reads v_smSHD01; there is no status choice here.
			string sViewName = "v_smSHD01";
			string s1,s2;
			DataTable dt;
			s1 = " and ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";
			// where 1=1 lets optional criteria append with and; the nLeaderID test matches every
			// row when the session value is 0.
			s2 = " SELECT distinct sSHDBH, dtSHRQ, sKHBH, sKHJC, ZWSM,sYSFS FROM " + sViewName + " where 1=1 " +s1;

			if (ckb1.Checked) s2=s2+" and sNBDDBH  like  '" + SqlEscape(txt1.Text) +"%' " ;
			if (ckb2.Checked) s2=s2+" and dtSHRQ = '" + SqlEscape(txt2.Text) +"' " ;
			if (ckb3.Checked) s2=s2+" and sKHBH = '" + SqlEscape(txt3.Text) +"' " ;
			if (ckb4.Checked) s2=s2+" and sSHDBH  like  '" + SqlEscape(txt4.Text) +"%' " ;
			if (ckb5.Checked) s2=s2+" and sKHDDBH like  '" + SqlEscape(txt5.Text) +"%' " ;
			// txt6 is matched as a prefix of either sCPBH or sCPJC.
			if (ckb6.Checked) s2=s2+" and ( sCPBH like  '" + SqlEscape(txt6.Text) +"%' or sCPJC like  '" + SqlEscape(txt6.Text) +"%' ) " ;
			if (ckb7.Checked) s2=s2+" and sYSFS = '" + SqlEscape(sYSFS.SelectedItem.Value) +"' " ;
			s2+= "  order by dtSHRQ,sSHDBH ";
			dt = new PublicAccess().PublicSearchDataTable(s2);
			dgd.DataSource = dt; 
			if (dgd.PageCount > nPageIndex) dgd.CurrentPageIndex = nPageIndex;
			else dgd.CurrentPageIndex = 0;
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}
			
			// A row beyond the page falls back to the first row; an empty page leaves the
			// selection unchanged.
			if (dgd.Items.Count > nRowIndex) dgd.SelectedIndex=nRowIndex;
			else if (dgd.Items.Count > 0) dgd.SelectedIndex=0;

			// With no rows the key stays at this fixed text, which the detail query then uses as
			// its sSHDBH.
			txtMasterCode.Text="无";
			if (dgd.Items.Count > 0)
			{
				if (dgd.SelectedItem == null) txtMasterCode.Text="无";
				else txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text;
			}
			myDataGridBindDetail(0,0);
		}

		private void myDataGridBindDetail(int nPageIndex,int nRowIndex)
		{
			string sSHDBH = txtMasterCode.Text;
			// Unlike the search page, the view is fixed and the detail columns do not include
			// sSFHB.
			string sViewName = "v_smSHD01";

			string s;
			DataTable dt;
			s=" SELECT nSHDID, sCPBH,sCPJC, nSHSL,sCPDW, dlBZDXZL, "+
				"       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH,        sCPMC ,FPZWSM , sNBDDBH, sKHDDBH from  "+sViewName+
				" where  sSHDBH = '"+SqlEscape(sSHDBH)+"' order by nSHDID ";
			dt = new PublicAccess().PublicSearchDataTable(s);
			dgdDetail.DataSource = dt; 
			if (dgdDetail.PageCount > nPageIndex) dgdDetail.CurrentPageIndex = nPageIndex;
			else dgdDetail.CurrentPageIndex = 0;
			try
			{
				dgdDetail.DataBind();
			}
			catch
			{
				dgdDetail.CurrentPageIndex = 0;
				dgdDetail.DataBind();
			}
			if (dgdDetail.Items.Count > nRowIndex) dgdDetail.SelectedIndex=nRowIndex;
			else if (dgdDetail.Items.Count > 0) dgdDetail.SelectedIndex=0;
		}


		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtMasterCode.Text = dgd.SelectedItem.Cells[0].Text;
			myDataGridBindDetail(0,0);
				
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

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

		private void Button1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void btnMXHX_Click(object sender, System.EventArgs e)
		{
			int nID=0;
			// A master row must be selected; otherwise nothing is changed.
			if		(dgd.Items.Count == 0)return;
			if		(dgd.SelectedItem == null)	return;
			CheckBox cb=null;
			string sSQL="";
			// Items holds only the current detail page, so ticked lines on other pages are not
			// reached.
			for (int i =0 ; i < dgdDetail.Items.Count; i++)
			{
				try
				{
					// The tick box is the control named chkSelect in the second cell; the line id
					// is read from the first cell.
					cb=(CheckBox)dgdDetail.Items[i].Cells[1].FindControl("chkSelect");
					if (cb != null && cb.Checked)
					{
						nID=int.Parse(dgdDetail.Items[i].Cells[0].Text);
						// The extra nSFYKFP=17 test means only lines still at 17 change; lines at
						// 23 or in any other state are left alone, so repeating the action has no
						// further effect.
						sSQL=" update  smshd01 set nSFYKFP=23 where nshdid ="+nID.ToString()+" and nSFYKFP=17 ";
						new PublicAccess().SQLExecute(sSQL);
					}

				}
				catch (Exception ee)
				{
					// The first failure shows the error in a browser alert and stops the loop;
					// updates already run for earlier lines stay in the database.
					Response.Write("<script language= javascript>alert('操作数据库错误：" + ee.Message.ToString() + "');</script>");
					break;
				}

			}

			// Rebinds the detail at the same page and selection so the updated lines are shown
			// again.
			myDataGridBindDetail(dgdDetail.CurrentPageIndex,dgdDetail.SelectedIndex);
		}


	}
}
