/*
 * Lists, edits and exports packing records from the v_prSCBZ view, limited to rows whose sGZDH
 * belongs to the session's nLeaderID unit. myDataGridBind builds the filter from the search
 * checkboxes and txtDate, shows the nBZSL total, binds the paged grid, selects a row and passes
 * its ID to rGetDetail, which fills the detail text boxes. txtID carries the current record ID
 * across postbacks, with 0 meaning a new record. The button list's insert, update, save, cancel
 * and delete handlers read txtID and then rebind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;
namespace Web2004
{
	/// <summary>
	/// prSCBZfrm01 的摘要说明。
	/// </summary>
	public class prSCBZfrm01 : PageBase
	{
		#region prSCBZfrm01 类的构造函数
		#endregion

		#region prSCBZfrm01 类的成员变量

		/// <summary>
		/// 权限控制栏
		/// </summary>
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.TextBox txtSql;
		protected System.Web.UI.WebControls.Label Label3;
		/// <summary>
		/// Holds the ID of the record shown in the detail form between postbacks; 0 marks a new,
		/// unsaved record, which ibtSave_Click sends to InsertRecord instead of UpdateRecord.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox PKG_DATE;
		protected System.Web.UI.WebControls.TextBox PKG_MAN;
		protected System.Web.UI.WebControls.TextBox PKG_QTY;
		protected System.Web.UI.WebControls.TextBox CT_PERQTY;
		protected System.Web.UI.WebControls.TextBox CT_NUM;
		protected System.Web.UI.WebControls.TextBox PKG_1;
		protected System.Web.UI.WebControls.TextBox PKG_QAMAN;
		protected System.Web.UI.WebControls.TextBox PKG_MEM;
		protected System.Web.UI.WebControls.TextBox PKG_2;
		protected System.Web.UI.WebControls.TextBox PKG_3;
		protected System.Web.UI.WebControls.TextBox CT_TYPE;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.TextBox txtSOCode;
		protected System.Web.UI.WebControls.TextBox txtPartNo;
		protected System.Web.UI.WebControls.TextBox txtJobCode;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.TextBox txtCustomerPO;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.CheckBox CheckBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox3;
		protected System.Web.UI.WebControls.CheckBox CheckBox4;
		protected System.Web.UI.WebControls.Label lblCount;
		protected System.Web.UI.WebControls.CheckBox chkAll;
		protected System.Web.UI.WebControls.TextBox SOCODE;
		protected System.Web.UI.WebControls.TextBox PARTNO;
		protected System.Web.UI.WebControls.TextBox STOREUNIT;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.LinkButton lbtnGZDH;
		public System.Web.UI.WebControls.TextBox JOCODE;
		/// <summary>
		/// Keeps the nGZDID of the work item in JOCODE so that save can store it; filled by
		/// rGetDetail and setsGZDBH.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtGZDID;
		public OrderPickerControl UCprGZD1;
		#endregion

		#region prSCBZfrm01 类的私有函数
		private void InitializeComponent()
		{    
			this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.JOCODE.TextChanged += new System.EventHandler(this.JOCODE_TextChanged);
			this.lbtnGZDH.Click += new System.EventHandler(this.lbtnGZDH_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		/// <summary>
		/// Rebinds from the first page and selects the first row, so every search or filter change
		/// starts at the top of the result.
		/// </summary>
		private void PageRefresh()
		{
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Runs two queries with the same filters: a SUM of nBZSL for lblCount, then the row query
		/// for the grid. It selects row nRowIndex of page nPageIndex when those exist, loads that
		/// record into the detail form and leaves the form read-only.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sWhere ;
			string sSql;
			DataTable dtSource;
			int nID;
			
			//权限控制部门条件
			sWhere = " and sGZDH in (select sGZDBH from prGZD01 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "  + Session["nLeaderID"].ToString() + " = 0 )) ";


			sSql = "SELECT  sum(nBZSL)"
				+ " FROM  v_prSCBZ where 1=1 " + sWhere ;
		
			// Each checked search box adds a LIKE condition with its text wrapped in %, and single
			// quotes are doubled inside the SQL literal.
			if(CheckBox1.Checked == true)
				sSql = sSql + " and sDDBH like '%" + txtSOCode.Text.Replace("'", "''") + "%'" ;

			if(CheckBox2.Checked == true)
				sSql = sSql + " and sKHDH like '%" + txtCustomerPO.Text.Replace("'", "''") + "%' " ;

			if(CheckBox3.Checked == true)
				sSql = sSql + " and ( sCPBH like '%" + txtPartNo.Text.Replace("'", "''") + "%' or sCPJC like '%" + txtPartNo.Text.Replace("'", "''") + "%' ) ";

			if(CheckBox4.Checked == true)
				sSql = sSql + " and sGZDH like '%" + txtJobCode.Text.Replace("'", "''") + "%'" ;
			
			// The date filter is added only when txtDate parses as a date; any other text throws,
			// the empty catch swallows it and no date condition is added.
			try{
				DateTime.Parse(txtDate.Text);
				sSql = sSql + " and dtBZRQ = '" + txtDate.Text + "'";
			}catch{};

			
			//未包装
			if(chkAll.Checked == true)
				myUCButtonList.Visible = false;
			else
			{
				sSql += " and nBZZT =0 " ;
				myUCButtonList.Visible = true ;
			}

			dtSource = new PublicAccess().PublicSearchDataTable(sSql);

			this.lblCount.Text = "包装数量合计：0";
			// When no row matches, SUM returns NULL, its text is empty, decimal.Parse throws and
			// the label keeps the 0 set just above; "n0" prints the total without decimals.
			if(dtSource.Rows.Count >0)
			{
				try
				{
					this.lblCount.Text = "包装数量合计：" + decimal.Parse(dtSource.Rows[0][0].ToString().Trim()).ToString("n0");
				}
				catch{}
			}

			sSql =	"SELECT nSCBZID, dtBZRQ, nBZSL, nDXSL, sBZXX, nBZXS, nSRYID, dtXTSJ, sYHID, "
				+		"      nGZDID, nBZZT, sQARY, sQARQ, sDDBH, sGZDH, sCPBH, sCPDW, sBZLB, sPKG_1, "
				+		"      sPKG_2, sPKG_3, sPKG_4, sBZRY, sBZBZ, nDDID,  sKHDH, sCPJC, "
				+		"      sKHJC FROM v_prSCBZ where 1=1" + sWhere ;
		
			if(chkAll.Checked == true)
				myUCButtonList.Visible = false; 
			else
			{
				sSql += " and nBZZT=0 ";
				myUCButtonList.Visible = true; 
			}	
			if(CheckBox1.Checked == true)
				sSql = sSql + " and sDDBH like '%" + txtSOCode.Text.Replace("'", "''") + "%'";

			if(CheckBox2.Checked == true)
				sSql = sSql + " and sKHDH like '%" + txtCustomerPO.Text.Replace("'", "''") + "%' " ;

			if(CheckBox3.Checked == true)
				sSql = sSql + " and ( sCPBH like '%" + txtPartNo.Text.Replace("'", "''") + "%' or sCPJC like '%" + txtPartNo.Text.Replace("'", "''") + "%' ) ";

			if(CheckBox4.Checked == true)
				sSql = sSql + " and sGZDH like '%" + txtJobCode.Text.Replace("'", "''") + "%'" ;
			
			try{
				DateTime.Parse(txtDate.Text);
				sSql = sSql + " and dtBZRQ = '" + txtDate.Text + "'";
			}catch{};

			// The row query repeats the filters of the SUM query, so the grid and lblCount cover
			// the same rows.
			sSql += " order by dtBZRQ desc , sCPBH";

			dtSource = new PublicAccess().PublicSearchDataTable(sSql);
			dgd.DataSource = dtSource ;
			// Computes the page count by rounding up: 25 rows at PageSize 10 give (25 + 9) / 10 =
			// 3 pages, so a requested index of 3 falls back to page 0.
			if((dtSource.Rows.Count+dgd.PageSize-1)/dgd.PageSize > nPageIndex)
				dgd.CurrentPageIndex = nPageIndex ;
			else
				dgd.CurrentPageIndex = 0 ;	
			dgd.DataBind();


			// 选中光条 
			nID = 0 ;
			// On an empty page nID stays 0 and rGetDetail clears the form instead of loading a
			// record.
			if(dgd.Items.Count >nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex ;
				// The first cell of the selected grid row is read as the record ID.
				nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			}

			rGetDetail(nID);	
			SetEnabled(false);
		}


		/// <summary>
		/// Switches all detail fields between read-only and editable together.
		/// </summary>
		private void SetEnabled(bool b)
		{
			PKG_DATE.Enabled = b ;
			PKG_MAN.Enabled = b ;
			SOCODE.Enabled = b;
			PARTNO.Enabled = b; 
			PKG_QTY.Enabled = b ;
			CT_PERQTY.Enabled = b; 
			CT_NUM.Enabled = b ; 
			PKG_1.Enabled = b;
			PKG_QAMAN.Enabled = b ;
			PKG_MEM.Enabled = b ;
			PKG_2.Enabled = b ; 
			PKG_3.Enabled = b ; 
			CT_TYPE.Enabled = b; 
			STOREUNIT.Enabled = b; 
			JOCODE.Enabled = b;
		}

		/// <summary>
		/// Clears the detail fields and stores nID in txtID; only for nID above 0 does it load that
		/// record. PKG_DATE and txtGZDID are not cleared, so with 0 they keep their earlier values.
		/// </summary>
		private void rGetDetail(int nID)
		{
			PKG_MAN.Text = "";
			SOCODE.Text = "";
			PARTNO.Text = "";
			PKG_QTY.Text = "" ;
			CT_PERQTY.Text = "" ;
			CT_NUM.Text = "";
			PKG_1.Text = "";
			PKG_QAMAN.Text = "";
			PKG_MEM.Text = "";
			PKG_2.Text = "";
			PKG_3.Text = "";
			CT_TYPE.Text = "";
			STOREUNIT.Text = "";
			JOCODE.Text = ""; 
			txtID.Text = nID.ToString() ;
			if(nID > 0)
			{
				prSCBZDetail myprSCBZDetail =  new prSCBZDB().GetprSCBZInfo(nID) ;
				PKG_DATE.Text = myprSCBZDetail.dtBZRQ.ToString("d") ;
				PKG_MAN.Text = myprSCBZDetail.sBZRY ;
				SOCODE.Text = myprSCBZDetail.sDDBH;
				PARTNO.Text = myprSCBZDetail.sCPBH; 
				PKG_QTY.Text = myprSCBZDetail.nBZSL.ToString() ;
				CT_PERQTY.Text = myprSCBZDetail.nDXSL.ToString() ;
				CT_NUM.Text = myprSCBZDetail.nBZXS.ToString() ;
				PKG_1.Text = myprSCBZDetail.sPKG_1 ;
				PKG_QAMAN.Text = myprSCBZDetail.sQARY ;
				PKG_MEM.Text = myprSCBZDetail.sBZBZ ;
				PKG_2.Text = myprSCBZDetail.sPKG_2 ;
				PKG_3.Text = myprSCBZDetail.sPKG_3;
				CT_TYPE.Text = myprSCBZDetail.sBZXX ;
				STOREUNIT.Text = myprSCBZDetail.sCPDW; 
				JOCODE.Text = myprSCBZDetail.sGZDH; 
				txtGZDID.Text = myprSCBZDetail.nGZDID.ToString(); 
			}
		}
		#endregion

		#region prSCBZfrm01 类的事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request: applies the control texts, defaults both dates to
			// today in short date format, so the first listing is limited to today's dtBZRQ, and
			// binds the grid.
			if(this.Page.IsPostBack==false)
			{	
				new LanguageChange().WriteControlText(this );
				new LanguageChange().ReadControlText(this );
				PKG_DATE.Text = DateTime.Today.ToString("d");
				txtDate.Text = DateTime.Today.ToString("d");
				PageRefresh();

			}
			
		}

		#region OnInit
		/// <summary>
		/// InitializeComponent attaches the control events, and the button list handlers are
		/// attached here as well, so all are in place before postback events are raised.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			// 用户权限检查
			CALDETEC_PageInit(this);
			
			myUCButtonList.ibtInsert.Click +=new EventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click +=new EventHandler(ibtSave_Click);
			myUCButtonList.ibtDelete.Click +=new EventHandler(ibtDelete_Click);
			myUCButtonList.ibtCancel.Click +=new EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click +=new EventHandler(ibtUpdate_Click);
		}
		#endregion 

		#region ibtInsert_Click
		/// <summary>
		/// Prepares an empty editable form; txtID 0 makes the next save an insert, and the three
		/// PKG fields start with "/".
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			txtID.Text="0";
			rGetDetail(0);
			SetEnabled(true);
			PKG_2.Text = "/";
			PKG_3.Text = "/";
			PKG_1.Text = "/";
		}
		#endregion 

		#region ibtDelete_Click
		/// <summary>
		/// Deletes the record in txtID and goes back to the first row of the first page.
		/// </summary>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			new prSCBZDB().DeleteRecord(int.Parse(txtID.Text)) ;
			myDataGridBind(0,0);
		}
		#endregion 

		#region ibtUpdate_Click
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
		}
		#endregion 

		#region ibtSave_Click
		/// <summary>
		/// Saves only when JOCODE names a prGZD01 row with nGZDZT = 1; otherwise an alert script is
		/// written and nothing is stored.
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			string sSql;//检查工作单是否存在
			sSql=" "
				+" select  sGZDBH  from prGZD01 where " 
				+" ( nGZDZT=1 )  and "
				+"sGZDBH  ='"+this.JOCODE.Text.Trim().Replace("'", "''")+"'";
			DataTable dtGZD = new PublicAccess().PublicSearchDataTable(sSql) ;
			if(dtGZD.Rows.Count==0)
			{
				string strScript = "<script language= javascript>alert('工作单号不存在，或该工作单已完成 ! ');</script>" ;
				Response.Write(strScript) ;
			}
			else
			{
				// For a new record txtID is 0, and the fetched object is used as a blank to fill;
				// int.Parse below throws if a quantity box holds non-integer text.
				prSCBZDetail myprSCBZDetail = new prSCBZDB().GetprSCBZInfo(int.Parse(txtID.Text)) ;
				myprSCBZDetail.dtBZRQ = DateTime.Parse(PKG_DATE.Text)  ;
				myprSCBZDetail.sBZRY = PKG_MAN.Text ;
				myprSCBZDetail.sDDBH =SOCODE.Text;
				myprSCBZDetail.sCPBH = PARTNO.Text; 
				myprSCBZDetail.nBZSL = int.Parse(PKG_QTY.Text) ;
				myprSCBZDetail.nDXSL = int.Parse(CT_PERQTY.Text) ;
				myprSCBZDetail.nBZXS = int.Parse(CT_NUM.Text) ;
				myprSCBZDetail.sPKG_1 = PKG_1.Text;
				myprSCBZDetail.sPKG_2 = PKG_2.Text; 
				myprSCBZDetail.sPKG_3 = PKG_3.Text;
				myprSCBZDetail.sQARY = PKG_QAMAN.Text ;
				myprSCBZDetail.sBZBZ = PKG_MEM.Text ;
				myprSCBZDetail.sBZXX = CT_TYPE.Text;
				myprSCBZDetail.sCPDW = STOREUNIT.Text;
				myprSCBZDetail.sGZDH = JOCODE.Text; 
				myprSCBZDetail.nGZDID = int.Parse(txtGZDID.Text); 
				myprSCBZDetail.sYHID = Session["sUserName"].ToString();
				myprSCBZDetail.dtXTSJ = DateTime.Now; 

				int nReturn=0;

				if(int.Parse(txtID.Text)==0)
				{
					nReturn = new prSCBZDB().InsertRecord(myprSCBZDetail) ;
					// InsertRecord returning -10004 or -10005 stops the save: a message is shown,
					// the button list is set by ibtListSaveAndCancel and the form stays as
					// entered.
					if(nReturn==-10005||nReturn==-10004)
					{
						new MainProc().ShowMessage(this,"包装数量超过工单量！");
						myUCButtonList.ibtListSaveAndCancel() ;
						return;
					}
	
					try
					{
						// After an insert the current page is rebound with its first row selected;
						// a failing rebind writes an alert and skips ibtListRefresh.
						myDataGridBind(dgd.CurrentPageIndex, 0);
					}
					catch
					{
						string strScript = "<script language= javascript>alert('资料录入不正确 ! ');</script>" ;
						Response.Write(strScript) ;
						return;
						
					}

				}
				else
				{
					new prSCBZDB().UpdateRecord(myprSCBZDetail) ;
					try
					{
						// After an update the same page and row stay selected, so the edited
						// record is reloaded into the form.
						myDataGridBind(dgd.CurrentPageIndex, dgd.SelectedIndex);
					}
					catch
					{
						string strScript = "<script language= javascript>alert('资料录入不正确 ! ');</script>" ;
						Response.Write(strScript) ;
						return;
					}
				}
				
				
				
				myUCButtonList.ibtListRefresh();
			}
		}
		#endregion 

		#region ibtCancel_Click
		/// <summary>
		/// Restores the saved values of an existing record; for a new record the typed text stays
		/// but the form is made read-only.
		/// </summary>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			if (int.Parse(txtID.Text) > 0)
				rGetDetail(int.Parse(txtID.Text));

			SetEnabled(false);
		}
		#endregion 

		#region dgd_SelectedIndexChanged
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
		}
		#endregion 

		#region dgd_PageIndexChanged
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			
			myDataGridBind(e.NewPageIndex,0);

		}
		#endregion 
		#region	JOCODE_TextChanged
		/// <summary>
		/// Raised on postback when JOCODE's text changed; looks that number up and fills the
		/// related fields.
		/// </summary>
		private void JOCODE_TextChanged(object sender, System.EventArgs e)
		{	
			setsGZDBH(JOCODE.Text); 
		}


		#endregion

		#region btnSearch_Click
		private void btnSearch_Click(object sender, System.EventArgs e)
		{

			PageRefresh();
		}
		#endregion

		#region btnExport_Click
		/// <summary>
		/// Uses the grid's filters with a smaller column list and streams the result as an Excel
		/// file, only when at least one row matches.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			string sSql;
			sSql =		" SELECT sGZDH,sCPBH, sCPJC,dtBZRQ, nBZSL,nBZXS, nDXSL, sBZXX,"
				+		"    sQARY, sQARQ, sPKG_1, sPKG_2, sPKG_3, sKHJC FROM v_prSCBZ where 1=1"
				+		" and sGZDH in (select sGZDBH from prGZD01 where ( nSYDW =" + Session["nLeaderID"].ToString() + " or "  + Session["nLeaderID"].ToString() + " = 0 )) ";

			if(chkAll.Checked == false)
			{
				sSql += " and nBZZT =0 ";
				myUCButtonList.Visible = true; 
			}
			else
				myUCButtonList.Visible = false; 
			if(CheckBox1.Checked == true)
				sSql = sSql + " and sDDBH like '%" + txtSOCode.Text.Replace("'", "''") + "%'";

			if(CheckBox2.Checked == true)
				sSql = sSql + " and sKHDH like '%" + txtCustomerPO.Text.Replace("'", "''") + "%' " ;

			if(CheckBox3.Checked == true)
				sSql = sSql + " and ( sCPBH like '%" + txtPartNo.Text.Replace("'", "''") + "%' or sCPJC like '%" + txtPartNo.Text.Replace("'", "''") + "%' ) ";

			if(CheckBox4.Checked == true)
				sSql = sSql + " and sGZDH like '%" + txtJobCode.Text.Replace("'", "''") + "%'" ;
			
			try{
				DateTime.Parse(txtDate.Text);
				sSql = sSql + " and dtBZRQ = '" + txtDate.Text + "'";
			}catch{};

			sSql += " order by dtBZRQ desc , sCPBH ";

			PublicAccess access = new PublicAccess();
			DataTable dtSource = access.PublicSearchDataTable( sSql );
			if (dtSource.Rows.Count>0)
				ExportExcel.exportToExcel(Response , Server , dtSource , "PACKAGE"+DateTime.Today.Year +DateTime.Today.Month+DateTime.Today.Day )	 ;
		}
		#endregion

		#region lbtnGZDH_Click
		private void lbtnGZDH_Click(object sender, System.EventArgs e)
		{
			this.UCprGZD1.Visible =true;
			// Shows the picker control and binds it with the current JOCODE text.
			this.UCprGZD1.myDataGridBind(0,0,this.JOCODE.Text,2);
		}
		#endregion
		#region setsGZDBH 
		//用于工作单页面返回要求的值
		public void setsGZDBH(string sResult)
		{

			// Copies the number, sDDBH, sCPBH, unit and nGZDID from the prGZD01 record found by
			// sResult into the detail fields.
			prGZDDetail myprGZDDetail =  new WorkOrderDb().GetprGZDInfoBysGZDBH(sResult ) ;
			
			this.JOCODE.Text = myprGZDDetail.sGZDBH ;
				
			this.SOCODE.Text = myprGZDDetail.sDDBH ;
				
			this.PARTNO.Text = myprGZDDetail.sCPBH ;
				
			this.STOREUNIT.Text = myprGZDDetail.sDW;

			this.txtGZDID.Text =  myprGZDDetail.nGZDID.ToString() ;
		}
		#endregion
		#region chkAll_CheckedChanged
		/// <summary>
		/// Rebinds at once so the nBZZT filter and button list visibility follow the checkbox.
		/// </summary>
		private void chkAll_CheckedChanged(object sender, System.EventArgs e)
		{
			PageRefresh();
		}


		#endregion
		#endregion
	}

}
