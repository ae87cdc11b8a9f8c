/*
 * Searches v_stYCLHS rows whose sTLBM belongs to a department of the session's leader group, and
 * narrows the list by material code prefix, record number fragment, date, department and salesman.
 * Search, paging and the initial load all go through myDataGridBind. The Delete button runs the
 * stored procedure sp_stYCLHS_GZ once for each row whose chkSelect box is checked on the current
 * page, then relists from page 0. The select-all box sets those row checkboxes.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess.DB;
	using System.Configuration;

	/// <summary>
	///	MaterialRecordSearchPage 的摘要说明。
	/// </summary>
	public class MaterialRecordSearchPage : PageBase
	{


		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;	//列表名称

		protected System.Web.UI.WebControls.DataGrid RecordGrid;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button btnSearch;

		protected System.Web.UI.WebControls.TextBox txtCCRQ;
		protected System.Web.UI.WebControls.TextBox txtLLDBH;
		protected System.Web.UI.WebControls.DropDownList DeptDropDown;
		protected System.Web.UI.WebControls.CheckBox DeptCheckBox;
		protected System.Web.UI.WebControls.DropDownList SalesmanDropDown;
		protected System.Web.UI.WebControls.CheckBox SalesmanCheckBox;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.TextBox MaterialCodeBox;
        protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
        protected System.Web.UI.WebControls.Label lblCaption;

		#region   页面加载
		/// <summary>
		/// On the first request it sets the delete confirmation text, loads the captions, defaults
		/// the date filter to today, fills both dropdowns and binds page 0.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页面的用户代码
			if (!Page.IsPostBack)
			{
				// The appSettings key "LangaueVer" must hold an integer; 2 selects the English
				// confirmation, any other value the Chinese one.
				if (Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)	
					btnDelete.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				else
					btnDelete.Attributes["OnClick"]="javascript:return confirm('确认？');";
				
				//初始化多国语言
				LanguageChange lc=new LanguageChange();
				lc.WriteControlText(this);
				lc.ReadControlText(this);
				// The date filter starts at today in the culture's short date format, so the first
				// list shows only rows dated today.
				txtCCRQ.Text = System.DateTime.Today.ToString("d");
				new DataTools().myBindWLY(SalesmanDropDown);
                new MainProc().DeptBind(DeptDropDown, -1, " and DeptType=1 ");
				//填充列表
				myDataGridBind(0,0);
			}
		}
		#endregion

		#region  Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);

		}


		#region  页面初始化，定义事件
		private void InitializeComponent()
		{
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.MaterialCodeBox.TextChanged += new System.EventHandler(this.txtYLBH_TextChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.RecordGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#endregion

		#region 填充列表
		/// <summary>
		/// Each filter is added only when its box is non-blank or its checkbox is checked, and
		/// single quotes are doubled in every value.
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string s, sql;
            // A leader ID of 0 makes "0 = 0" true, so departments of every group are included.
            s = " where sTLBM in (select Deptcode from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString() +
             " or " + Session["nLeaderID"].ToString() + " = 0 ))";
			sql=" SELECT nYCLHSID, sYCLHSDH, sYCLHSRY, dtYCLHSRQ, sSCTLDH, sTLBM, sHCBH,       nTLDID, sYCLBH, dlHSSL, sYHID, dtXTSJ, nYCLHSZT, sHSBZ, sYLJC, sKCDW,sWLYMC,       ZWSM FROM v_stYCLHS "
                  + s;

			// Matches as a prefix on either column; for example "AB" gives sYCLBH like 'AB%' or
			// sYLJC like 'AB%'.
			if (MaterialCodeBox.Text.Trim().Length>0)
				sql=sql + " and  ( sYCLBH like '" + MaterialCodeBox.Text.Replace("'", "''") + "%' or  sYLJC like '" + MaterialCodeBox.Text.Replace("'", "''") + "%' ) ";
			// Record number text matches anywhere in sYCLHSDH because it is wrapped in % on both
			// sides.
			if (txtLLDBH.Text.Trim().Length>0)
				sql=sql + " and sYCLHSDH like '%" + txtLLDBH.Text.Replace("'", "''") + "%'";				
			// The date text is compared for equality with dtYCLHSRQ, so its format must be one the
			// database can convert.
			if (txtCCRQ.Text.Trim().Length>0)
				sql=sql + " and dtYCLHSRQ = '" + txtCCRQ.Text.Replace("'", "''") + "'";			
			if (DeptCheckBox.Checked)
				sql=sql + " and sTLBM = '" + DeptDropDown.SelectedItem.Value.Replace("'", "''") + "'";
			if (SalesmanCheckBox.Checked)
				sql=sql + " and sWLY = '" + SalesmanDropDown.SelectedItem.Value.Replace("'", "''") + "'";
			
			sql += " order by sYCLHSDH, sYCLBH   ";

			PublicAccess myData=new PublicAccess();
			DataTable dt=myData.PublicSearchDataTable(sql);

			RecordGrid.DataSource =dt;
			// A page number that is not below PageCount is replaced by 0, and a bind that throws
			// is retried on page 0.
			if (RecordGrid.PageCount>nPageIndex)
				RecordGrid.CurrentPageIndex=nPageIndex;
			else
				RecordGrid.CurrentPageIndex=0;
			try
			{
				RecordGrid.DataBind();
			}
			catch
			{
				RecordGrid.CurrentPageIndex=0;
				RecordGrid.DataBind();
			}
			// Selects row nRowIndex, or the first row when the page is shorter; when the page is
			// empty no selection is set here.
			if (RecordGrid.Items.Count>nRowIndex) 
				RecordGrid.SelectedIndex=nRowIndex;
			else if (RecordGrid.Items.Count>0)
				RecordGrid.SelectedIndex=0;
		}
		#endregion

		#region  列表操作
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		#endregion


		#region  查询按钮
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}
		#endregion

		#region  //受理
		private void btnSL_Click(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region  //删除
		/// <summary>
		/// Reads the ID from the first cell of each checked row and runs sp_stYCLHS_GZ with it;
		/// Items holds only the rows of the current page.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
		 
			int nResult=0;
			int nYCLHSID,nCount;
			System.Web.UI.WebControls.CheckBox myCheckBox = null;
			string sSql;
			nCount=RecordGrid.Items.Count;
			for (int i = 0; i < nCount; i++)
			{
				// An error on one row is swallowed so the remaining checked rows are still
				// processed.
				try
				{
					myCheckBox=(System.Web.UI.WebControls.CheckBox)(RecordGrid.Items[i].Cells[1].FindControl("chkSelect"));
					if ((myCheckBox!=null)&&(myCheckBox.Checked))
					{
						nYCLHSID=int.Parse(RecordGrid.Items[i].Cells[0].Text);
						sSql=" exec sp_stYCLHS_GZ " + nYCLHSID.ToString();
						new PublicAccess().SQLExecute(sSql);
					}
				}
				catch
				{}
			}

			// Relists from page 0 with the current filters after all rows are processed.
			myDataGridBind(0,0);
		}
		#endregion

		#region //窗体控件变化
		private void txtYLBH_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Gives every row checkbox on the current page the select-all box's state.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
       bool bChecked=ckbSelectAll.Checked;
			for (int i = 0; i < RecordGrid.Items.Count; i++)
					((System.Web.UI.WebControls.CheckBox)(RecordGrid.Items[i].Cells[1].FindControl("chkSelect"))).Checked=bChecked;

		}

		#endregion

	}
}
