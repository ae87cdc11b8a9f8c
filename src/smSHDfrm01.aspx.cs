/*
 * Lists records from the v_smSHD view in a paged DataGrid and edits the selected one in form
 * fields. Every grid refresh goes through myDataGridBind, which builds the query, filters by the
 * session's nLeaderID, restores the stored page and row, loads that record into the form through
 * WebTools, and locks the form. The hidden boxes txtPageIndex, txtItemIndex and txtSHDH carry the
 * grid position and the search text between postbacks, so a refresh after saving, deleting or
 * cancelling lands on the same row. The button handlers switch between viewing and editing by
 * enabling fields and buttons, then write through WebTools or smSHDDB and rebind.
 */
namespace Web2004

{/// <summary>
	/// Sales4S1Frm1 送货单
	/// </summary>

	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Microsoft.VisualBasic ;
    using System.Data.SqlClient;

	public class smSHDfrm01 : Web2004.PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		/// <summary>
		/// Passed to every WebTools call, so the generic panel locking, detail loading and record
		/// updates depend on its value.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// Read with int.Parse on every rebind, so this box and txtItemIndex must always hold
		/// integer text; the selection and paging handlers keep them current.
		/// </summary>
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
		/// <summary>
		/// Search text for the sSHDBH filter; myDataGridBind also writes its own argument back
		/// here.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSHDH;
		public UCsmXSDDforprSHD UCsmXSDDforprSHD1;
		protected System.Web.UI.WebControls.LinkButton lbtnKHDA;
		protected System.Web.UI.WebControls.Label txtStatus;
		protected System.Web.UI.WebControls.TextBox nSHDID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nXSDDID;
		protected System.Web.UI.WebControls.TextBox nSHDZT;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnAddDetail;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.CheckBox ckbAutoSHDBH;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.TextBox nSFYKFP;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.DropDownList sYSFS;
		public CustomerArchiveControl UCacKHDA1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack ) //第一次调用本页面
			{
				// int.Parse throws if the LangaueVer setting is missing or not a number. Returning
				// false from confirm stops the delete postback on the client.
				if (int.Parse(System.Configuration.ConfigurationSettings .AppSettings ["LangaueVer"].ToString()) ==2)
					btnDelete.Attributes ["OnClick"]= "javascript:return confirm('Are you sure ？');";
				else
					btnDelete.Attributes ["OnClick"]= "javascript:return confirm('确认删除？');";
				//语言转换
				(new LanguageChange()).WriteControlText(this);
				(new LanguageChange()).ReadControlText(this);

				SetEnabled(false);
				// On first load the grid opens at the stored page and row, using the prefix search
				// on txtSHDH.
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0,txtSHDH.Text);
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is attached before the Load event
			// fires.
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnAddDetail.Click += new System.EventHandler(this.btnAddDetail_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.ckbAutoSHDBH.CheckedChanged += new System.EventHandler(this.ckbAutoSHDBH_CheckedChanged);
			this.sKHBH.TextChanged += new System.EventHandler(this.sKHBH_TextChanged);
			this.lbtnKHDA.Click += new System.EventHandler(this.lbtnKHDA_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlQuote(string s)
		{
			// Doubles each single quote so the text can sit inside a '...' SQL literal, for
			// example a'b becomes a''b; null becomes an empty string.
			return s == null ? "" : s.Replace("'", "''");
		}

		/// <summary>
		/// 根据Session 得到 PageIndex ,ItemIndex, 查询关键字 , SHDBH ,得到datagrid
		/// </summary>
		/// <param name="nPageIndex"></param>
		/// <param name="nRowIndex"></param>
		/// <param name="nOrderby"></param>
		/// <param name="sSHDBH"></param>
		public void myDataGridBind(int nPageIndex,int nRowIndex,int nOrderby,string sSHDBH )
		{
			txtSHDH.Text = sSHDBH ;
			string  sql;
			string sWHERE ;
			// Keeps rows whose nSYDW equals the session nLeaderID, or every row when nLeaderID is
			// 0, because "0 = 0" is then true. With nLeaderID 5 this gives "and ( nSYDW =5 or 5 =
			// 0 )". The value is inserted unquoted, so it must be numeric text.
			sWHERE = " and ( nSYDW =" +  Session["nLeaderID"].ToString () + 
				" or " + Session["nLeaderID"].ToString () +  " = 0 ) " ;

			sql =" SELECT nSHDID, sSHDBH, dtSHRQ, sKHBH, sSHDZ, nXSDDID, sCPBH, nSHSL, dlBZDXZL, " +
				"      nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, nSHDZT, sYHID, dtXTSJ, sKHJC, sKHMC, " +
				"      sCPJC, sCPMC, ZWSM, sNBDDBH, sKHDDBH, sCPDW, nSFYKFP, dlDGDJ, dlSHDJE," +
				"       FPZWSM,sYSFS FROM v_smSHD " ;

			// nOrderby 0 does a prefix search ordered by number, so an empty txtSHDH gives like
			// '%' and lists every row. Any other value matches the number exactly, newest nSHDID
			// first.
			if (nOrderby == 0 )
			// 当前送货单号模糊查询
				sql = sql  + 
					" where sSHDBH like '" + SqlQuote(txtSHDH.Text) + "%'" +  sWHERE + 
				   " order by sSHDBH  " ;
			else
			// 指定送货单， 
				sql = sql + 
				" where sSHDBH = '" + SqlQuote(txtSHDH.Text) + "'"   + sWHERE  + 	 " order by nSHDID desc "  ;


			DataTable dtb = new DataAccess.DB.PublicAccess().PublicSearchDataTable (sql);  
			dgd.DataSource  = dtb ;
			// A stored page at or past PageCount falls back to page 0. DataBind can still throw
			// when the page index does not fit the new rows, and the catch then rebinds from page
			// 0.
			if (dgd.PageCount > nPageIndex ) dgd.CurrentPageIndex = nPageIndex  ;
				else dgd.CurrentPageIndex = 0  ;
			try 
			{
				dgd.DataBind ();
			}
			catch
			{
				dgd.CurrentPageIndex = 0  ;
				dgd.DataBind ();
			}

			int nID = 0;
			// If the stored row index is past the rows on this page, the selection is cleared and
			// detail is requested for ID 0. Cell 0 is parsed as the record ID, so the grid's first
			// column must show nSHDID as plain integer text.
			if (dgd.Items.Count > nRowIndex )
			{
				dgd.SelectedIndex = nRowIndex ;
				nID  =int.Parse ((dgd.SelectedItem.Cells[0].Text)); 
			}
			else
				dgd.SelectedIndex=-1;
			rGetDetail (nID );
			// The form is locked after every refresh. Update is only offered when the grid has
			// rows.
			SetEnabled(false);


			//  Button 
			btnAdd.Enabled = true ;
			btnUpdate.Enabled = dgd.Items.Count > 0 ;
			// Brings back sYSFS, which btnAddDetail hides while the detail control is open.
			sYSFS.Visible = true ;
		}
 
		/// <summary>
		/// 设置各控件的访问状态 X
		/// </summary>
		/// <param name="b"></param>
		private void SetEnabled(bool b)
		{
			 // Each call builds a new WebTools from txtTableName and this page.
			 new WebTools(txtTableName .Text ,  this).SetPanelStatus(b) ;
		}
 
		/// <summary>
		/// 根据ID 显示在各文本框中 X
		/// </summary>
		/// <param name="nID">送货单ID</param>
		private void rGetDetail(int nID)
		{
			 new WebTools(txtTableName .Text ,  this).InvokeDBGetDetail(nID) ;
		}

		#region 按扭事件
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			rGetDetail(0);
			SetEnabled(true);
			txtStatus.Text = "Insert";
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if (dgd.Items.Count ==0 || dgd.SelectedItem ==null) return ;
			int nID =  int.Parse ((dgd.SelectedItem.Cells[0].Text)); 
			new DataAccess.DB.DataDictionaryDB().WriteLog (Session["nUserID"].ToString () , txtTableName.Text  , nID.ToString () , "删除前的值") ;
			 new WebTools(txtTableName .Text ,  this).InvokeDBDelete(nID) ;
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0,txtSHDH.Text);

		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text = "Update";
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nRes =0 ;
			dlBZZL.Text = (decimal.Parse(nBZXS.Text) * decimal.Parse(dlBZZL.Text )).ToString("n2");
			dlBZJZ.Text = (decimal.Parse(nBZXS.Text) * decimal.Parse(dlBZJZ.Text )).ToString("n2");

			if (txtStatus.Text != "Insert")
			{
				 nRes = new WebTools(txtTableName .Text ,  this).InvokeDBMethod("UpdateRecord")  ;
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0,txtSHDH.Text);
			}
			else
			{
				if (ckbAutoSHDBH.Checked == false && sSHDBH.Text.Trim().Length == 0 )
				{
					new MainProc().ShowMessage (this,"请输入送货单号！") ;
					return ;
				}
				sYHID.Text = Session["nUserID"].ToString ().ToString () ;
				nRes = new WebTools(txtTableName .Text ,  this).InvokeDBMethod("InsertRecord")  ;
				myDataGridBind(int.Parse(txtPageIndex.Text),0,1,txtSHDH.Text);
			}
			ckbAutoSHDBH.Checked = true ;
			sSHDBH.ReadOnly = true  ;
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0,txtSHDH.Text);
		}

		/// <summary>
		/// Stores the page and row of the selection, so later rebinds in Save, Delete and Cancel
		/// reselect the same row.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID =  int.Parse ((dgd.SelectedItem.Cells[0].Text)); 
			rGetDetail (nID); 
			SetEnabled(false);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString() ;
			txtItemIndex.Text  = dgd.SelectedIndex.ToString() ;  
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// A new page always starts at row 0, and the resulting position is stored for later
			// rebinds.
			myDataGridBind(e.NewPageIndex ,0,0,txtSHDH.Text);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString() ;
			txtItemIndex.Text  = dgd.SelectedIndex.ToString() ;  


		}
 

		private void btnSearch_Click(object sender, System.EventArgs e)
		{ 
			// A search restarts at page 0, row 0, as a prefix match on the typed number.
			myDataGridBind(0,0,0,txtSHDH.Text);
		}  

		private void btnAddDetail_Click(object sender, System.EventArgs e)
		{
			// Nothing happens without a customer code. The header values and the chosen sYSFS
			// value are handed to the detail control, and sYSFS stays hidden until the next
			// rebind.
			if (sKHBH.Text.Trim().Length ==0 )  return ;
			UCsmXSDDforprSHD1 .setInitData(sSHDBH.Text,sSHDZ.Text,dtSHRQ.Text,sKHBH.Text ,sYSFS.SelectedItem .Value );
			UCsmXSDDforprSHD1.Visible = true ;
			sYSFS.Visible = false ;
		} 

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// Requests detail for ID 0 and unlocks the form. Add and Update stay disabled until
			// Cancel or a rebind turns them back on.
			rGetDetail (0);
			SetEnabled(true);
			btnAdd.Enabled = false  ;

			btnUpdate.Enabled = false  ;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Reloads the selected record, or ID 0 when nothing is selected, then restores the
			// viewing button set with Save off.
			if (dgd.SelectedItem == null) rGetDetail(0 );
			else
				rGetDetail (int.Parse ((dgd.SelectedItem.Cells[0].Text)));
			
			SetEnabled(false);

			btnAdd.Enabled = true  ;
			btnAddDetail.Enabled = true  ;
			btnDelete.Enabled = dgd.Items.Count > 0 ;
			btnUpdate.Enabled = dgd.Items.Count > 0 ;
			btnSave.Enabled = false ;
		} 
		private void lbtnKHDA_Click(object sender, System.EventArgs e)
		{ 
			UCacKHDA1.Visible = true;
			// Opens the customer archive control bound to the current customer code.
			UCacKHDA1.myDataGridBind(0,0,sKHBH.Text ,2); 
		}
		#endregion
		public void setsKHBH(string sKHBH)
		{
			
			this.sKHBH.Text = sKHBH ;
			DataAccess.Stru.acKHDADetail st = new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(sKHBH);
			// The address box is filled with the customer's contact and address joined by a
			// newline. The number box becomes read-only when the customer's nSHDBH is 0.
			this.sSHDZ.Text = st.sKHLXR + "\n" + st.sKHDZ;
			this.sSHDBH.ReadOnly  = st.nSHDBH ==0 ;
		}
 
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Returns when no row is selected. After the delete the grid rebinds at the stored
			// position; if the deleted row was the last one on the page, the stored index now lies
			// past the rows and the selection is cleared.
			if (dgd.Items.Count ==0 || dgd.SelectedItem == null) return ;
			int nID =  int.Parse ((dgd.SelectedItem.Cells[0].Text)); 
			new DataAccess.DB.smSHDDB().DeleteRecord (nID  );
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0,txtSHDH.Text);
		}

		private void sKHBH_TextChanged(object sender, System.EventArgs e)
		{
			// A changed customer code reloads the address and the read-only state of the number
			// box.
			setsKHBH(sKHBH.Text);
 
		}

		private void ckbAutoSHDBH_CheckedChanged(object sender, System.EventArgs e)
		{
			
		}

		/*
		 *  栏位进行编辑
		 */
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{  
			// Only these eight fields are unlocked, and all other fields stay read-only. The
			// buttons switch to a Save-only state.
			nSHSL.Enabled = true;// 送货数量
			dlBZDXZL.Enabled= true;// 包装单只重量
			nBZXS.Enabled = true; // 包装系数
			dlBZJZ.Enabled= true;// 包装件重量
			dlBZZL.Enabled= true;// 包装总重量
			sBZXX.Enabled= true;// 包装箱型
			sBZXH.Enabled= true;// 包装箱号
			sYSFS.Enabled = true;    // 运输方式
  
			btnAdd.Enabled = false  ;
			btnAddDetail.Enabled = false  ;
			btnDelete.Enabled = false ;
			btnUpdate.Enabled = false ; 
			btnSave.Enabled = true ;

		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			int nRes = 0;
			
			// Writes the form through UpdateRecord, restores the viewing buttons, and rebinds at
			// the stored page and row so the edited record is shown again.
			nRes = new WebTools(txtTableName .Text ,  this).InvokeDBMethod("UpdateRecord")  ;
			btnAdd.Enabled = true  ;
			btnAddDetail.Enabled = true  ;
			btnDelete.Enabled = dgd.Items.Count > 0 ;
			btnUpdate.Enabled = dgd.Items.Count > 0 ; 
			btnSave.Enabled = false ;
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0,txtSHDH.Text);

		}
  

	}
}
