/*
 * Drives an approval page for v_teBOMZB records. A filtered, paged master grid (dgd) sits above a
 * detail grid (dgdDetail) showing the v_teBOMLJ rows of the selected record. txtMasterCode carries
 * the selected id: myDataGridBind and dgd_SelectedIndexChanged set it from cell 0, and the detail
 * bind, check, cancel and view handlers read it. btnCheck_Click sets nBOMZT to 1 and
 * btnCancel_Click sets it to 0, each stamping the session user name and today's date, and both
 * rebind at the current page and row. Every master bind ends with a detail bind from the first
 * page.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;
	using DataAccess.DB;
	using Licence;

	public class teBOMfrm03 : PageBase
	{
		#region 界面控件声明
 
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		/// <summary>
		/// Id of the selected master record as text, "0" when there is none; each reader parses it
		/// with int.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox txt3;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox txt4;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.CheckBox ckbLJ;
		protected System.Web.UI.WebControls.TextBox txtLJ;
		
		protected System.Web.UI.WebControls.TextBox txtCheckDate;
		protected System.Web.UI.WebControls.CheckBox ckbCheckDate;
		protected System.Web.UI.WebControls.CheckBox ckbSHRY;
		protected System.Web.UI.WebControls.CheckBox ckbSJRQ;
		protected System.Web.UI.WebControls.TextBox txtSJRQ;
		protected System.Web.UI.WebControls.TextBox txtSJRY;
		protected System.Web.UI.WebControls.CheckBox ckbSJRY;
		protected System.Web.UI.WebControls.TextBox txtSHRY;
		protected System.Web.UI.WebControls.Button btnViewFile;

		protected System.Web.UI.WebControls.DataGrid dgd;
		#endregion
 
		#region 页面初始化方法和事件声明

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			if (! this.Page.IsPostBack)
			{
				// Confirm prompts are attached only on the first request; LangaueVer 2 picks the
				// English text.
				if ( int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
				{
					btnCheck.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');"  ; 
					btnCancel.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');"  ; 
				}
				else
				{
					btnCheck.Attributes["OnClick"] = "javascript:return confirm('确认核准？');"  ; 
					btnCancel.Attributes["OnClick"] = "javascript:return confirm('确认取消核准？');"  ; 
				}

				new LanguageChange().WriteControlText( this );
				new LanguageChange().ReadControlText(this);

				// The first bind runs with the sCPBH/sCPJC prefix filter set to "aaaaaa", so the
				// initial list holds only matching rows; the checkbox and text are then cleared,
				// leaving the search controls blank.
				this.ckb4.Checked=true;
				this.txt4.Text="aaaaaa";
				myDataGridBind(0,0 );
				this.ckb4.Checked=false;
				this.txt4.Text="";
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
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnViewFile.Click += new System.EventHandler(this.btnViewFile_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			Load += new System.EventHandler(Page_Load);
		}
		#endregion
		#endregion


		#region 页面控制方法声明和事件
		/// <summary>
		/// Same filter scheme as the maintenance page, except that ckb3 matches sKHJC anywhere in
		/// the text and the status filter comes from rblStatus.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sSQL = "\tSELECT nBOMZDID, sCPBH, sCPJC, sKHJC, sSJRY, dtSJRQ, sSHRY, sSHRQ, sBBH,       nBOMZT, sYHID, dtXTSJ, nZDBB,ZWSM,sBZ,sSFHB  FROM v_teBOMZB  where 0 = 0 ";

			if (ckb3.Checked)
				sSQL = sSQL + " and sKHJC like '%" + txt3.Text.Replace("'", "''") + "%'";
			if (ckb4.Checked)
				sSQL = sSQL + " and ( sCPBH like '" + txt4.Text.Replace("'", "''")
					+ "%' or  sCPJC like '" + txt4.Text.Replace("'", "''") + "%' )";

			if (ckbLJ.Checked)
			sSQL = sSQL + " and nBOMZDID in (select nBOMZDID from v_teBOMLJ where sZJBH like '" + txtLJ.Text.Replace("'", "''")
			+ "%' or  sYLJC like '" + txtLJ.Text.Replace("'", "''") + "%') ";

			// rblStatus index 0 or 1 filters nBOMZT to that value; any other index, including no
			// selection, shows every status.
			switch (rblStatus.SelectedIndex)
			{
				case 0 :
				sSQL+= " and nBOMZT = 0 ";
				break;
				case 1 : 
				sSQL+= " and nBOMZT = 1 ";
				break;
			}
			if (ckbCheckDate.Checked)
				sSQL = sSQL + " and sSHRQ='" + txtCheckDate.Text.Replace("'", "''") +"' ";

			if (ckbSHRY.Checked)
				sSQL = sSQL + " and sSHRY='" + txtSHRY.Text.Replace("'", "''") +"'" ;

			if (ckbSJRY.Checked)
				sSQL = sSQL + " and sSJRY='" + txtSJRY.Text.Replace("'", "''") +"'" ;

			if (ckbSJRQ.Checked)
				sSQL = sSQL + " and dtSJRQ='" + txtSJRQ.Text.Replace("'", "''") +"'" ;

			sSQL += "order by sCPBH ,sBBH ";

			DataTable aDataTable = new PublicAccess().PublicSearchDataTable(sSQL);

			dgd.DataSource = aDataTable;

			// An out-of-range page falls back to 0, and a failed bind is retried from page 0.
			if (dgd.PageCount > nPageIndex )
				dgd.CurrentPageIndex = nPageIndex ;
			else dgd.CurrentPageIndex = 0 ;

			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}

			// An out-of-range row falls back to row 0. Example: after approving row 4 with the
			// unapproved filter on, if the page ends up with 4 rows, index 4 is out of range and
			// row 0 is selected.
			if (dgd.Items.Count > nRowIndex)
				dgd.SelectedIndex = nRowIndex;
			else if (dgd.Items.Count > 0)
				dgd.SelectedIndex = 0;

			txtMasterCode.Text = "0";
			// nType stays -1 with no rows, which disables both buttons; cell 10 value 0 enables
			// only btnCheck, and 1 enables only btnCancel.
			int nType= -1;
			if (dgd.Items.Count > 0)
				if (dgd.SelectedItem == null)
					txtMasterCode.Text = "0";
				else
				{
					txtMasterCode.Text = ((TableRow)dgd.SelectedItem).Cells[0].Text;
					nType = int.Parse(((TableRow)dgd.SelectedItem).Cells[10].Text);
				}

			btnCheck.Enabled = (nType==0);
			btnCancel.Enabled = (nType==1);

			myDataGridBindDetail(0, 0)  ;
		}

		/// <summary>
		/// Lists v_teBOMLJ rows whose nBOMZDID equals txtMasterCode, ordered by sZJBH, with the
		/// same page clamp, bind retry and row fallback as the master grid.
		/// </summary>
		private void myDataGridBindDetail(int nPageIndex,int nRowIndex)
		{
			// The text must parse as an integer or this throws; "0" is queried like any other id.
			int nID = int.Parse(txtMasterCode.Text) ;
			string sSQL = " SELECT nBOMLJID, sZJBH, dlDWYH, nSHL, sYLSM, nZJLB, nBOMZDID, sYHID, dtXTSJ,       sYLJC, sYLMC, sKCDW, sYLGG, sYLLB, sZZCS, sWLY,sGXMC,sSFHB  FROM v_teBOMLJ where nBOMZDID=" + nID + "  order by sZJBH   ";

			DataTable aDataTable = new PublicAccess().PublicSearchDataTable(sSQL);

			dgdDetail.DataSource = aDataTable;

			if (dgdDetail.PageCount > nPageIndex )
				dgdDetail.CurrentPageIndex = nPageIndex ;
			else dgdDetail.CurrentPageIndex = 0 ;

			try
			{
				dgdDetail.DataBind();
			}
			catch
			{
				dgdDetail.CurrentPageIndex = 0;
				dgdDetail.DataBind();
			}

			if (dgdDetail.Items.Count > nRowIndex)
				dgdDetail.SelectedIndex = nRowIndex;
			else if (dgdDetail.Items.Count > 0)
				dgdDetail.SelectedIndex = 0;
		}

		#endregion

		#region 页面Click事件

		/// <summary>
		/// Select Data gridup 's row ,so show the detail info in PAnel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtMasterCode.Text = ((TableRow)dgd.SelectedItem).Cells[0].Text;

			// Recomputes the button state for the clicked row with the myDataGridBind rule, then
			// reloads details from page 0.
			int nType = -1;
			if (dgd.Items.Count > 0)
				if (dgd.SelectedItem == null)
					txtMasterCode.Text = "0";
				else
				{
					txtMasterCode.Text = ((TableRow)dgd.SelectedItem).Cells[0].Text;
					nType = int.Parse(((TableRow)dgd.SelectedItem).Cells[10].Text);
				}

			btnCheck.Enabled = (nType==0);
			btnCancel.Enabled = (nType==1);
			myDataGridBindDetail(0, 0)  ;
		}


		/// <summary>
		/// Select Data grid's other page
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinding the master also resets the details to their first page.
			myDataGridBind(e.NewPageIndex,0);

		}


		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Changing the status filter returns to the first page and row.
		/// </summary>
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0 ,0);
		}

		private void btnCheck_Click(object sender, System.EventArgs e)
		{

			// Stamps the session user name and today's date, formatted with the current culture's
			// short date pattern "d", and sets nBOMZT to 1.
			string sSQL =" update  teBOMZB set sSHRY = '" + Session["sUserName"].ToString().Replace("'", "''")
				+ "' , sSHRQ = '" + System.DateTime.Today.ToString("d")
				+ "', nBOMZT = 1 where nBOMZDID =  " + int.Parse(txtMasterCode.Text) ;
			new PublicAccess().SQLExecute(sSQL);
			// Rebinds at the same page and row, so the selection stays put when the record still
			// matches the filters.
			myDataGridBind(dgd.CurrentPageIndex , dgd.SelectedIndex);

		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{

			// Cancelling overwrites sSHRY and sSHRQ with the cancelling user and date instead of
			// clearing them, and sets nBOMZT to 0.
			string sSQL =" update  teBOMZB set sSHRY = '" + Session["sUserName"].ToString().Replace("'", "''")
				+ "' , sSHRQ = '" + System.DateTime.Today.ToString("d")
				+ "',  nBOMZT = 0  where nBOMZDID =  " + int.Parse(txtMasterCode.Text) ;
			new PublicAccess().SQLExecute(sSQL);
			myDataGridBind(dgd.CurrentPageIndex , dgd.SelectedIndex);

		}

		/// <summary>
		/// Select Data grid's other page
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Only the detail grid changes page; the master selection in txtMasterCode is kept.
			myDataGridBindDetail(e.NewPageIndex,0);

		}

		private void btnViewFile_Click(object sender, System.EventArgs e)
		{
			// Passes the record id, not a file name, to OpenCPJGT.
			new MainProc().OpenCPJGT(Response , int.Parse (txtMasterCode.Text)  );

		}
	}
}
