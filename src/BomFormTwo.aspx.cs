/*
 * Drives a maintenance page for records of the view v_teBOMZB. A filtered, paged grid (dgd) lists
 * the records. Selecting a row loads that record into the edit panel through WebTools, keyed by
 * txtTableName, and the UCButtonList buttons insert, update, save, delete or cancel against it.
 * The text boxes txtPageIndex and txtItemIndex carry the grid page and row across postbacks. Most
 * actions end by calling myDataGridBind with them, so the grid, the panel and the button states
 * are rebuilt together. Side actions copy the selected record, open a line-item control for it,
 * look up sCPBH, and upload or open an image whose stored name is kept in sCPJGT.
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

	public class BomFormTwo : PageBase
	{
 
		#region 界面控件声明
		/// <summary>
		/// OnInit subscribes to the inner buttons of myUCButtonList, so that control has to be
		/// instantiated before OnInit runs.
		/// </summary>
		public UCButtonList myUCButtonList;
		public BomItemControl UCteBOMLJDY1;
		public ProductSearchControl UCteCPDA1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		/// <summary>
		/// Holds "Insert" or "Update"; ibtSave_Click inserts only when the text is exactly "Insert"
		/// and updates on anything else.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;
		/// <summary>
		/// txtItemIndex and txtPageIndex keep the selected grid row and page between requests;
		/// Page_Load and several handlers run int.Parse on their text, so it must stay an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		/// <summary>
		/// Its text is the key for every WebTools call (panel state, detail loading, saving,
		/// deleting) and is also written to the delete log.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName; 
		protected System.Web.UI.WebControls.Button btnDYWLQD;

		protected System.Web.UI.WebControls.TextBox sCPBH;
		protected System.Web.UI.WebControls.Label label1;
		
		protected System.Web.UI.WebControls.TextBox nBOMZDID;
		protected System.Web.UI.WebControls.TextBox sKHJC;
		protected System.Web.UI.WebControls.TextBox sSJRY;
		protected System.Web.UI.WebControls.TextBox sSHRY;
		protected System.Web.UI.WebControls.TextBox dtSJRQ;
		protected System.Web.UI.WebControls.TextBox sSHRQ;
		protected System.Web.UI.WebControls.TextBox sBBH;
		
		protected System.Web.UI.WebControls.TextBox nBOMZT;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nZDBB;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.LinkButton lbtnCPBH;
		protected System.Web.UI.WebControls.CheckBox ckbLJ;
		protected System.Web.UI.WebControls.TextBox txtLJ;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox txt3;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox txt4;
		protected System.Web.UI.WebControls.Button btnSearch;

		protected System.Web.UI.WebControls.TextBox sBZ;

		protected System.Web.UI.WebControls.Button btnBOMCOPY; 
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label Label2;
    
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlZT;
		protected System.Web.UI.WebControls.TextBox txtCheckDate;
		protected System.Web.UI.WebControls.TextBox txtSHRY;
		protected System.Web.UI.WebControls.CheckBox ckbSHRY;
		protected System.Web.UI.WebControls.CheckBox ckbCheckDate;
		protected System.Web.UI.WebControls.TextBox txtSJRY;
		protected System.Web.UI.WebControls.TextBox txtSJRQ;
		protected System.Web.UI.WebControls.CheckBox ckbSJRQ;
		protected System.Web.UI.WebControls.CheckBox ckbSJRY;

		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.HtmlControls.HtmlInputFile myFile;
		protected System.Web.UI.WebControls.Button btnUploadFile;
		protected System.Web.UI.WebControls.Button btnViewFile;
		/// <summary>
		/// Receives the stored file name after an upload, and btnViewFile_Click passes it on.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox sCPJGT;
		#endregion
 
		#region 页面初始化方法和事件声明

		private void Page_Load(object sender, System.EventArgs e)
		{

			// Runs on every request, postbacks included; a LangaueVer setting of 2 selects the
			// English confirm text and any other integer the Chinese one, while a missing or
			// non-integer value throws.
			if ( int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
			  btnBOMCOPY.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');"  ; 
			else
			  btnBOMCOPY.Attributes["OnClick"] = "javascript:return confirm('确认复制BOM单？');"  ; 

			// 在此处放置用户代码以初始化页面
			if (! this.Page.IsPostBack)
			{
				
				// First request only: both LanguageChange passes run before the first bind, and
				// the edit panel starts locked.
				new LanguageChange().WriteControlText( this );
				new LanguageChange().ReadControlText(this);

				SetEnabled(false);
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text) );
			}

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Order: the grid and button handlers are attached first, then base init and
			// CALDETEC_PageInit run, then the user control's inner buttons are wired to this
			// page's handlers.
			base.OnInit(e);

			CALDETEC_PageInit(this);

			myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDYWLQD.Click += new System.EventHandler(this.btnDYWLQD_Click);
			this.btnBOMCOPY.Click += new System.EventHandler(this.btnBOMCOPY_Click);
            this.sCPBH.TextChanged += new System.EventHandler(this.sCPBH_TextChanged);
			this.lbtnCPBH.Click += new System.EventHandler(this.lbtnCPBH_Click);
			this.btnUploadFile.Click += new System.EventHandler(this.btnUploadFile_Click);
			this.btnViewFile.Click += new System.EventHandler(this.btnViewFile_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#endregion



		#region 页面控制方法声明和事件
		/// <summary>
		/// Builds the search SQL from the checked filters, binds dgd at the requested page and row,
		/// loads the selected record into the panel, and sets button visibility from that row's
		/// status. Single quotes in each filter text are doubled so the text stays inside its SQL
		/// literal.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			// The base condition 0 = 0 lets every optional filter be appended as " and ..."
			// without tracking which filter comes first.
			string sSQL = "\tSELECT nBOMZDID, sCPBH, sCPJC, sKHJC, sSJRY, dtSJRQ, sSHRY, sSHRQ, sBBH,       nBOMZT, sYHID, dtXTSJ, nZDBB,ZWSM,sSFHB FROM dbo.v_teBOMZB  where 0 = 0 ";

			if (ckb3.Checked)
				sSQL = sSQL + " and sKHJC = '" + txt3.Text.Replace("'", "''") + "'";
			// Prefix match on either column, and the parentheses keep the OR inside this filter.
			// Example: txt4 "AB" adds sCPBH like 'AB%' or sCPJC like 'AB%'.
			if (ckb4.Checked)
				sSQL = sSQL + " and ( sCPBH like '" + txt4.Text.Replace("'", "''")
					+ "%' or  sCPJC like '" + txt4.Text.Replace("'", "''") + "%' )";

			// Keeps records that have at least one v_teBOMLJ row whose sZJBH or sYLJC starts with
			// txtLJ.
			if (ckbLJ.Checked)
				sSQL = sSQL + " and nBOMZDID in (select nBOMZDID from v_teBOMLJ where sZJBH like '" + txtLJ.Text.Replace("'", "''")
					+ "%' or  sYLJC like '" + txtLJ.Text.Replace("'", "''") + "%') ";


			// Dropdown index 0 or 1 is used directly as the nBOMZT value; a higher index adds no
			// status filter.
			if (ddlZT.SelectedIndex <= 1)
				sSQL = sSQL + " and nBOMZT = " + ddlZT.SelectedIndex.ToString() ;

			if (ckbCheckDate.Checked)
               sSQL = sSQL + " and sSHRQ='" + txtCheckDate.Text.Replace("'", "''") +"' ";

			if (ckbSHRY.Checked)
				sSQL = sSQL + " and sSHRY='" + txtSHRY.Text.Replace("'", "''") +"'" ;

			if (ckbSJRY.Checked)
				sSQL = sSQL + " and sSJRY='" + txtSJRY.Text.Replace("'", "''") +"'" ;

			if (ckbSJRQ.Checked)
				sSQL = sSQL + " and dtSJRQ='" + txtSJRQ.Text.Replace("'", "''") +"'" ;


			sSQL = sSQL + " order by sCPBH ,sBBH " ;

			DataTable aDataTable = new PublicAccess().PublicSearchDataTable(sSQL);

			dgd.DataSource = aDataTable;

			// Clamps the requested page: with PageCount 3, page 5 becomes 0, while page 2 is kept.
			if (dgd.PageCount > nPageIndex )
			    dgd.CurrentPageIndex = nPageIndex ;
			    else dgd.CurrentPageIndex = 0 ;

			// If binding throws, it retries once from the first page.
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}

			// A row index beyond the rows on this page clears the selection rather than picking
			// another row. Otherwise the first cell is parsed as the record id and that record is
			// loaded into the panel.
			if (dgd.Items.Count > nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex;

                int nID = int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text);
			    rGetDetail(nID);
			}
			else
				dgd.SelectedIndex = -1;
			ddlZT.Visible = true ;

			// Status is read from cell 10 of the selected row. With no selection or unparsable
			// text, the exception is swallowed and intZT stays 0, so the buttons stay available.
			// Example: cell text "1" hides the button list and disables btnDYWLQD.
			int intZT =0;
			try
			{
                intZT = int.Parse(((TableRow)dgd.SelectedItem).Cells[10].Text);
			}catch
			{
			}
            myUCButtonList.Visible = (intZT==0);
            btnDYWLQD.Enabled  = (intZT==0);

			// Leaves the panel read-only after every rebind, including those that follow save and
			// cancel.
			SetEnabled(false);
        }


		/// <summary>
		/// Toggles the WebTools panel for txtTableName and the upload button together, so uploading
		/// is possible only while editing.
		/// </summary>
		private void SetEnabled(bool b) 
		{
			new WebTools(txtTableName.Text, this).SetPanelStatus(b);
            btnUploadFile.Enabled = b;
		}

		/// <summary>
		/// Loads record nID into the panel controls via WebTools; ibtInsert_Click passes 0.
		/// </summary>
		private void rGetDetail(int nID)
		{
			new WebTools(txtTableName.Text, this).InvokeDBGetDetail(nID);
		}
		#endregion

		#region 页面Click事件
		/// <summary>
		/// 增加按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// Loads id 0 before unlocking the panel, then pre-fills sBBH with "1.0" and sSJRY with
			// the session user name, which must be set or ToString throws.
			rGetDetail(0);
			SetEnabled(true);
			txtStatus.Text = "Insert";
            sBBH.Text ="1.0";
            sSJRY.Text=Session["sUserName"].ToString() ;
		}
		/// <summary>
		/// 删除按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing happens when the grid is empty or no row is selected.
			if (dgd.Items.Count == 0 || dgd.SelectedItem == null)
				return;

			int nID = int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text );
			// The log entry is written before the delete and carries the user id, table name and
			// record id.
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString() , txtTableName.Text ,nID .ToString(),"删除前的值" );
			new WebTools(txtTableName.Text, this).InvokeDBDelete(nID);

			// If the deleted row was the last on its page, the saved row index can exceed the row
			// count, and the rebind then clears the selection.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text)); 
		}
   
		/// <summary>
		/// 修改按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			// Only unlocks the panel and sets the mode; the write happens in ibtSave_Click.
			SetEnabled(true);
			txtStatus.Text = "Update";
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nResult = 0;
			if (txtStatus.Text != "Insert")
			    nResult = new WebTools(txtTableName.Text, this).InvokeDBMethod("UpdateRecord");
			else
			{
                // Before an insert, a TextBox named sYHID found on the page receives the session
                // user id; other control types are skipped, and a failure here is ignored.
                if(MyFindControl(this ,"sYHID") !=null)
                    switch (MyFindControl(this,"sYHID").GetType().ToString () )
                    {
                        case "System.Web.UI.WebControls.TextBox":
                            try
                            {
                                ((TextBox)MyFindControl(this,"sYHID")).Text      = Session["nUserID"].ToString();
                            }
                            catch
                            {}
                              break;
                    }

			    nResult = new WebTools(txtTableName.Text, this).InvokeDBMethod("InsertRecord");
			}

            // Either of these result codes shows the duplicate version message and calls
            // ibtListSaveAndCancel instead of rebinding, so the panel is not reloaded over the
            // entered values.
            if (nResult == -10005 || nResult == -10004 )
            {
                new MainProc().ShowMessage(this, "版本号重复，请重新定义版本号！");
                myUCButtonList.ibtListSaveAndCancel();
            }
            else
			    myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
		}


		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// Locks the panel and rebinds, which reloads the saved row into the panel when that
			// row still exists.
			SetEnabled(false);
            myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));    
		}


		/// <summary>
		/// Select Data gridup 's row ,so show the detail info in PAnel
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the clicked record, then stores its page and row so later rebinds return to
			// it.
			int nID = int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString() ;
			txtItemIndex.Text = dgd.SelectedIndex.ToString() ;


			// Same status rule as in myDataGridBind: a missing or unparsable cell 10 counts as 0.
			int intZT =0;
			try
			{
				intZT = int.Parse(((TableRow)dgd.SelectedItem).Cells[10].Text);
			}catch
			{
			}
            myUCButtonList.Visible = (intZT==0);
            btnDYWLQD.Enabled  = (intZT==0);
		}


		/// <summary>
		/// Select Data grid's other page
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Binds the new page with its first row, then stores what the grid actually settled
			// on, since myDataGridBind may fall back to page 0 or clear the selection (stored as
			// -1).
			myDataGridBind(e.NewPageIndex,0);

			txtPageIndex.Text = dgd.CurrentPageIndex.ToString() ;
			txtItemIndex.Text = dgd.SelectedIndex.ToString() ;

		}


		private void btnDYWLQD_Click(object sender, System.EventArgs e)
		{
			// nID stays 0 when no row is selected, and the handler then returns without showing
			// the control.
			int nID = 0 ;
			try
			{
			   nID = int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text);
			}catch
			{
				
			}
			if (nID==0) return;

			// Hides the status dropdown while the line-item control is shown; setVisible lets
			// other code show it again.
			ddlZT.Visible = false;

			UCteBOMLJDY1.Visible = true;
			UCteBOMLJDY1.myDataGridBind (0,0,nID);
		}


		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			txtPageIndex.Text = "0";
			txtItemIndex.Text = "0";
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text) );
		}


		private void lbtnCPBH_Click(object sender, System.EventArgs e)
		{
			
			// Opens the search control seeded with the current sCPBH text.
			UCteCPDA1.Visible = true;
			UCteCPDA1.myDataGridBind (0, 0, sCPBH .Text,2);

		}
		/// <summary>
		/// Resolves sResult to a sCPBH and fills sKHJC from teCPDA.sField1; sCPBH_TextChanged calls
		/// it, and it is public for other callers.
		/// </summary>
		public void setsCPBH (String  sResult) 
		{
            string sSQL;

            // SQL AND binds tighter than OR, so sCPLB <> 'RH' limits only the sCPJC match. A null
            // sResult is treated as empty text.
            sSQL = " select * from v_CP_YL where sCPBH ='" + (sResult ?? "").Replace("'", "''")
                       + "' or sCPJC ='" + (sResult ?? "").Replace("'", "''") + "' and sCPLB <> 'RH' " ;
			DataTable aDataTable = new PublicAccess().PublicSearchDataTable(sSQL);
			
			// Only the first matching row is used. With no match, sCPBH is cleared while sKHJC
			// keeps its old value.
			if (aDataTable.Rows.Count > 0 )
			{
                sCPBH.Text = aDataTable.Rows[0]["sCPBH"].ToString().Trim();
				sSQL = " select sField1 from teCPDA where sCPBH='" + sCPBH.Text.Replace("'", "''") + "'" ;
			    aDataTable = new PublicAccess().PublicSearchDataTable(  sSQL );
			    {
                    if (aDataTable.Rows.Count > 0 )
                    sKHJC.Text = aDataTable.Rows[0]["sField1"].ToString().Trim();
                }
            }
            else
                sCPBH.Text = "";
		}

		private void btnBOMCOPY_Click(object sender, System.EventArgs e)
		{
			string sYHID;


			// The variable named sYHID holds the session user name, and that name is what CopyBOM
			// receives.
			sYHID = Session["sUserName"].ToString() ;

			int nID = 0 ;
			try
			{
				nID = int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text);
			}catch
			{

			}
			// No selected row means no copy; the client-side confirm attached in Page_Load runs
			// before this postback.
			if (nID==0) return;

            // 先生成新记录
			new BomHeaderDatabase().CopyBOM ( nID ,sYHID);

			// The grid is not rebound here, so the copy appears in the list only at the next bind.
			new MainProc().ShowMessage (this,"复制成功，请到ＢＯＭ单制定功能处进行版本定义！");
		}

		#endregion

        /// <summary>
        /// Raised on a postback after the box's text changed; resolves the entered text through
        /// setsCPBH.
        /// </summary>
        private void sCPBH_TextChanged(object sender, System.EventArgs e)
        {
            setsCPBH(sCPBH.Text);
        }

        public void setVisible(bool b)
        {
            this.ddlZT.Visible = b;
        }

        private void btnUploadFile_Click(object sender, System.EventArgs e)
        {
            //文件上传
            //存储目录
            string sRealPhotoPath = Server.MapPath (Session["RootPath"] + "/IMAGES") ;
            if (!System.IO.Directory.Exists(sRealPhotoPath))
            {
                try
                {
                    System.IO.Directory.CreateDirectory(sRealPhotoPath);
                }
                catch (System.IO.IOException ex)
                {
                    throw ex;
                }
            }
            try
            {
                // An empty file name or an empty upload each write a script alert into the
                // response instead of saving.
                if (myFile.PostedFile != null)
                {
                    //取出上传的文件名
                    string sFileName = myFile.PostedFile.FileName;
                    if (sFileName.Trim().Length == 0)
                    {
                        string strtmp = "<script language= javascript>alert('请选择上传的文件 ! ');</script>";
                        Response.Write(strtmp);
                    }
                    else if (myFile.PostedFile.ContentLength == 0)
                    {
                        string strtmp = "<script language= javascript>alert('上传文件无效，请检查上传文件路径 ! ');</script>";
                        Response.Write(strtmp);
                    }
                    else
                    {
                        //获取文件后缀名
                        int nDotIndex = sFileName.LastIndexOf("."); 
                        // The extension runs from the last dot and keeps its case; it is
                        // lowercased only for the check against the allowed image list. A name
                        // without a dot gets an empty extension and is rejected.
                        string sFileType = nDotIndex >= 0 ? sFileName.Substring(nDotIndex) : ""; 
                        if (Array.IndexOf(new string[] { ".jpg", ".jpeg", ".gif", ".png", ".bmp", ".tif", ".tiff", ".svg" }, sFileType.ToLowerInvariant()) < 0)
                        {
                            new MainProc().ShowMessage(this, "上传文件类型无效！");
                            return;
                        }
                        // Stored name is the session user id plus the current file time plus the
                        // original extension. Example: user 12 uploading "a.PNG" saves
                        // 12<filetime>.PNG under IMAGES, and that name goes into sCPJGT.
                        string sInputFileName = Session["nUserID"].ToString() +  System.DateTime.Now.ToFileTime();
                        myFile.PostedFile.SaveAs(sRealPhotoPath + "/" + sInputFileName + sFileType);
                        sCPJGT.Text = sInputFileName + sFileType;
                        new MainProc().ShowMessage(this, "上传成功！");
                       
                    }
                }
            }
            catch (System.IO.IOException ex)
            {
                // Backslashes in the message are doubled so they survive inside the JavaScript
                // string literal.
                System.Web.HttpContext.Current.Response.Write("<script language=javascript>alert('存储文件时出错！\\n" + ex.Message.Replace(@"\",@"\\") + "');</script>");
            }
        }

        private void btnViewFile_Click(object sender, System.EventArgs e)
        {
            // Passes the stored file name, not a record id, to OpenCPJGT.
            new MainProc().OpenCPJGT(Response, sCPJGT.Text);
        }
	}
}
