/*
 * Shows delivery-note lines from v_smSHD01 whose nsfykfp is 17 in a paged grid, and edits the
 * selected line in a detail panel that WebTools fills, locks and saves using the table name held
 * in txtTableName. myDataGridBind is the common refresh. It builds the query, binds dgd, restores
 * the page and row kept in the txtPageIndex and txtItemIndex boxes, loads that row's detail and
 * locks the panel again. The selection and paging handlers write those two boxes and every rebind
 * reads them, so they must always hold integer text. Editing runs btnUpdate first, then btnSave or
 * btnCancel.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess.DB;

	public class DeliveryNoteEditPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox sKHBH;
		protected System.Web.UI.WebControls.Label 采购员;
		protected System.Web.UI.WebControls.TextBox sSHDZ;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox sCPBH;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox sSHDBH;
		protected System.Web.UI.WebControls.TextBox dtSHRQ;
		protected System.Web.UI.WebControls.TextBox nSHSL;
		protected System.Web.UI.WebControls.TextBox dlBZDXZL;
		protected System.Web.UI.WebControls.TextBox nBZXS;
		protected System.Web.UI.WebControls.TextBox dlBZJZ;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox dlBZZL;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox sBZXX;
		protected System.Web.UI.WebControls.TextBox sBZXH;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox txtSHDH;
		protected System.Web.UI.WebControls.Label txtStatus;
		protected System.Web.UI.WebControls.TextBox nSHDID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nXSDDID;
		protected System.Web.UI.WebControls.TextBox nSHDZT;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.DropDownList sYSFS;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox nSFYKFP;

		/// <summary>
		/// Captured in OnInit and written back into txtTableName on every load; WebTools receives
		/// that box's text for every detail, lock, delete and save call.
		/// </summary>
		private string sTableName;

		/// <summary>
		/// On every request the table name is reasserted. Only on the first request does it set the
		/// delete prompt, run the LanguageChange calls, lock the panel and do the first bind.
		/// OnInit runs before posted values are loaded, so sTableName holds the markup value, and a
		/// posted change to txtTableName does not survive the request.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.txtTableName.Text = sTableName;
			if (!this.Page.IsPostBack)
			{
				// The prompt is added only when the markup has not already given the button an
				// OnClick attribute; returning false from confirm stops the postback.
				if (((System.Web.UI.WebControls.WebControl)this.btnDelete).Attributes["OnClick"] == null)
				{
					// A LangaueVer setting of 2 picks the English prompt and any other number
					// picks the Chinese one; a missing or non-numeric setting makes this line
					// throw.
					if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2 )
						((System.Web.UI.WebControls.WebControl)this.btnDelete).Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";		
					else
						((System.Web.UI.WebControls.WebControl)this.btnDelete).Attributes["OnClick"]="javascript:return confirm('确认删除？');";		
				}
				LanguageChange lc = new LanguageChange();
				lc.WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				this.SetEnabled(false);
				// The first bind uses prefix matching (nOrderby 0) on this text. The box is then
				// cleared, so later searches and refreshes start with an empty prefix, which
				// matches every sSHDBH.
				txtSHDH.Text="aaaaa";
				myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text),0,txtSHDH.Text);			
				txtSHDH.Text="";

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
			sTableName = this.txtTableName.Text;
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.sKHBH.TextChanged += new System.EventHandler(this.sKHBH_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Neil
		/// becomes O''Neil; null becomes an empty string, which after an appended % matches every
		/// value.
		/// </summary>
		private static string SqlEscape(string s)
		{
			if (s == null) return "";
			return s.Replace("'","''");
		}

		/// <summary>
		/// nOrderby=0 模糊查询
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex,int nOrderby,string sSHDBH)
		{
			// Writes the filter back into the search box because later handlers pass txtSHDH.Text
			// again to repeat the same search.
			txtSHDH.Text=sSHDBH;
			string s1;
			// Keeps rows whose nSYDW equals Session nLeaderID, unless that value is 0, which makes
			// 0 = 0 true for every row; with nLeaderID 5 the text reads nSYDW =5 or 5 = 0. A
			// missing session value throws here.
			s1 = " and ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";

			string s="";
			// Only rows whose nsfykfp is 17 are listed; the write-off page changes nSFYKFP from 17
			// to 23 on the lines it marks.
			s=" SELECT nSHDID, sSHDBH, dtSHRQ, sKHBH, sSHDZ, nXSDDID, sCPBH, nSHSL, dlBZDXZL,       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, nSHDZT, sYHID, dtXTSJ, sKHJC, sKHMC,       sCPJC, sCPMC, ZWSM, sNBDDBH, sKHDDBH, sCPDW, nSFYKFP, dlDGDJ, dlSHDJE,       FPZWSM,sYSFS FROM v_smSHD01  where nsfykfp = 17  ";
			// nOrderby 0 matches any sSHDBH starting with the text (SH01 finds SH0123), in sSHDBH
			// order; any other value needs an exact match and lists the highest nSHDID first.
			if (nOrderby==0)
				s+=" and sSHDBH like '"+SqlEscape(txtSHDH.Text)+"%'"+s1+" order by sSHDBH  ";
			else
				s+=" and sSHDBH = '"+SqlEscape(txtSHDH.Text)+"'"+s1+" order by nSHDID desc ";

			DataTable dt;
			dt= new PublicAccess().PublicSearchDataTable(s);
			dgd.DataSource = dt; 
			// Falls back to page 0 when the requested page is beyond the grid's page count; if
			// binding still fails, for example because the new data has fewer pages, the catch
			// retries on page 0.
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
			
			// nID stays 0 when the requested row does not exist on this page, and 0 is passed to
			// rGetDetail unchanged.
			int nID=0;
			if (dgd.Items.Count > nRowIndex)
			{
				dgd.SelectedIndex=nRowIndex;
				// Cells[0] is read as the record id, so the grid's first column must show nSHDID
				// as integer text.
				nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
				dgd.SelectedIndex=-1;
			
			this.rGetDetail(nID);
			this.SetEnabled(false);
			// The lock above also ends any edit left open; Update is offered only when the page
			// has rows.
			this.btnUpdate.Enabled=dgd.Items.Count>0;
		}

		private void SetEnabled(bool b)
		{
			new WebTools(this.txtTableName.Text,this).SetPanelStatus(b);
		}

		private void rGetDetail(int nID)
		{
			new WebTools(this.txtTableName.Text,this).InvokeDBGetDetail(nID);
		}

		/// <summary>
		/// Loads detail for id 0, unlocks the panel and sets the status that ibtSave_Click checks.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			rGetDetail(0);
			SetEnabled(true);
			this.txtStatus.Text = "Insert";

		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if (dgd.Items.Count == 0 || dgd.SelectedItem == null) return;
			int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
            // The log entry is written before the delete, while the record still exists.
            new DataAccess.DB.DataDictionaryDB().WriteLog(Session["nUserID"].ToString(), this.txtTableName.Text, nID.ToString(), "删除前的值");
			new WebTools(this.txtTableName.Text,this).InvokeDBDelete(nID);
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text),0,txtSHDH.Text);		
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			this.txtStatus.Text = "Update";
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nID=0;

			// Both totals are scaled by nBZXS from the values currently in the boxes, e.g. nBZXS 3
			// and dlBZZL 2.5 give 7.50. The n2 format can add group separators, and a non-numeric
			// box throws.
			dlBZZL.Text=(decimal.Parse(nBZXS.Text)*decimal.Parse(dlBZZL.Text)).ToString("n2");
			dlBZJZ.Text=(decimal.Parse(nBZXS.Text)*decimal.Parse(dlBZJZ.Text)).ToString("n2");

			// Only a status other than Insert saves through UpdateRecord and rebinds.
			if (this.txtStatus.Text!="Insert")
			{
				nID = new WebTools(this.txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
				myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text),0,txtSHDH.Text);
			}
			sSHDBH.ReadOnly=true;
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text),0,txtSHDH.Text);
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Records the current page and row so later rebinds return to this line.
			int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}


		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
				// Opens the new page on its first row and stores the resulting position.
				myDataGridBind(e.NewPageIndex,0,0,txtSHDH.Text);		
				txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
				txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
				// Starts from page 0, row 0, with prefix matching on the search box.
				myDataGridBind(0,0,0,txtSHDH.Text);					
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Without a selected row, detail is loaded for id 0. Otherwise it is reloaded for the
			// selected id, which drops unsaved edits.
			if (dgd.SelectedItem==null)	rGetDetail(0);
			else rGetDetail( int.Parse(dgd.SelectedItem.Cells[0].Text));
			SetEnabled(false);
			btnDelete.Enabled=dgd.Items.Count>0;
			btnUpdate.Enabled=dgd.Items.Count>0;
			btnSave.Enabled=false;
		}

		/// <summary>
		/// Looks up the customer by sKHBH and writes its sKHLXR and sKHDZ into sSHDZ on two lines.
		/// </summary>
		public void  setsKHBH(string sKHBH)
		{
			this.sKHBH.Text=sKHBH;
			DataAccess.Stru.acKHDADetail  obj= new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(sKHBH);
			this.sSHDZ.Text=obj.sKHLXR +"\n"+obj.sKHDZ;
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing happens without a selected row. The delete goes straight to smSHD01DB, then
			// the grid is rebound at the stored position.
			if (dgd.Items.Count == 0 || dgd.SelectedItem == null) return;
			int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			new DataAccess.DB.smSHD01DB().DeleteRecord(nID);

			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text),0,txtSHDH.Text);		

		}

		private void sKHBH_TextChanged(object sender, System.EventArgs e)
		{
			setsKHBH(sKHBH.Text);
		}

		private void ckbAutoSHDBH_CheckedChanged(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Unlocks only these eight fields, so the rest of the panel stays read-only. Delete and
		/// Update stay off until Save or Cancel turns them back on.
		/// </summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			nSHSL.Enabled=true;
			dlBZDXZL.Enabled=true;
			nBZXS.Enabled=true;
			dlBZJZ.Enabled=true;
			dlBZZL.Enabled=true;
			sBZXX.Enabled=true;
			sBZXH.Enabled=true;
			sYSFS.Enabled=true;
			btnDelete.Enabled=false;
			btnUpdate.Enabled=false;
			btnSave.Enabled=true;


		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			int nID=0;
			// Saves through WebTools UpdateRecord, then rebinds at the stored position, which also
			// locks the panel again.
			nID = new WebTools(this.txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
			btnDelete.Enabled=dgd.Items.Count>0;
			btnUpdate.Enabled=dgd.Items.Count>0;
			btnSave.Enabled=false;

			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text),0,txtSHDH.Text);

		}

	}
}
