/*
 * Enters and reviews stock-count rows for products, which are the rows of v_stWLPDB_CP with
 * nWLLB=2. The grid can be filtered by code or short name, by count date and by warehouse, and the
 * detail panel is loaded and saved through WebTools for the table named in txtTableName. Before
 * inserting, the page checks for a duplicate row. It can also export counts or current stock to
 * Excel, open a stock report window, and run stored procedures that initialise stock records or
 * calculate counts for one warehouse. Alerts and report windows are sent as script blocks through
 * Response.Write, with user text escaped by JsText.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	/// <summary>
	/// 页面
	/// </summary>
	public class StockCountPage : System.Web.UI.Page
	{
		/// <summary>
		/// Its five buttons are wired to the insert, save, delete, cancel and update handlers in
		/// OnInit.
		/// </summary>
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox TextBox7;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.CheckBox CheckBox2;
		protected System.Web.UI.WebControls.TextBox TextBox8;
		protected System.Web.UI.WebControls.TextBox TextBox9;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox txtPartNO;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtPageNO;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtYear;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.Button btnPrint;
		protected System.Web.UI.WebControls.Button btnPDJS;
		protected System.Web.UI.WebControls.TextBox sWLBH;
		protected System.Web.UI.WebControls.LinkButton lbtnWYBH;
		protected System.Web.UI.WebControls.TextBox dlPDSL;
		protected System.Web.UI.WebControls.TextBox dtPDRQ;
		protected System.Web.UI.WebControls.LinkButton lbtnKSSR;
		protected System.Web.UI.WebControls.TextBox sWLY;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nWLLB;
		protected System.Web.UI.WebControls.TextBox dlKCSL;
		/// <summary>
		/// Holds the ID of the record in the panel. Save treats a value above 0 as an update, and
		/// cancel reloads by it, so it must hold integer text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox nPDBID;
		protected System.Web.UI.WebControls.TextBox sSHRY;
		protected System.Web.UI.WebControls.TextBox sSHRQ;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		/// <summary>
		/// Warehouse chosen for the detail row; the duplicate check reads its value. It has no
		/// placeholder entry.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList sHCBH;
		protected System.Web.UI.WebControls.Button btnAdjuestInit;
		protected System.Web.UI.WebControls.CheckBox ckbHCBH;
		/// <summary>
		/// Warehouse filter for the grid, exports and calculation. Index 0 is a placeholder, and
		/// btnPDJS_Click rejects it.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlHCBH;
		public ProductSearchControl UCteCPDA1;

		/// <summary>
		/// 页面加载时的操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)// 首次访问页面
			{
				//初始化
				LanguageChange TheTools = new LanguageChange();
				TheTools.WriteControlText(this);
				TheTools.ReadControlText(this);


				string sql;
				// Limits the lists to warehouses with nHCLB 3 or 4 in departments under the
				// session's nLeaderID. With nLeaderID 5 the clause reads "nFGSID =5 or 5 = 0",
				// which matches only 5; with 0 the clause "0 = 0" admits every department. The
				// session value must be present.
				sql=" where ( nHCLB=3 or nHCLB=4 ) and sSSBMBH in (select deptcode  from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))";
				new MainProc().myBindDropDownList(sHCBH,"stHCDA","sHCMC","sHCBH",sql);
				new MainProc().myBindDropDownList(ddlHCBH,"stHCDA","sHCMC","sHCBH",sql);
				ddlHCBH.Items.Insert(0,new ListItem("--请选择仓库--","--请选择仓库--"));
				
				// PageRefresh binds page 0, row 0 and locks the panel again through
				// myDataGridBind.
				SetEnabled(false);
				myBindDdlWareHouse();
				PageRefresh();
				// The confirm prompt is added only once. Returning false from it stops the
				// postback, so the calculation does not run.
				if (btnPDJS.Attributes["OnClick"]==null) btnPDJS.Attributes["OnClick"]="javascript:return confirm('请确认盘点资料是否输入完成，此计算将本更改库存数量，是否开始计算？')";
				
			}
		}
		private void myBindDdlWareHouse()
		{
		}
		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{

			
			// AppSettings "LangaueVer" must exist and parse as an integer: 2 selects the English
			// prompt, and any other value selects the Chinese one.
			if (Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				btnAdjuestInit.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
			else
				btnAdjuestInit.Attributes["OnClick"] = "javascript:return confirm('确认初始化库存记录？');";
			//
			// CODEGEN: 该调用是ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			myUCButtonList.ibtInsert.Click +=new System.EventHandler(ibtInsert_Click);//插入按钮
			myUCButtonList.ibtSave.Click +=new System.EventHandler(ibtSave_Click);//保存按钮
			myUCButtonList.ibtDelete.Click +=new System.EventHandler(ibtDelete_Click);//删除按钮
			myUCButtonList.ibtCancel.Click +=new System.EventHandler(ibtCancel_Click);//取消按钮
			myUCButtonList.ibtUpdate.Click +=new System.EventHandler(ibtUpdate_Click);//更新按钮

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnAdjuestInit.Click += new System.EventHandler(this.btnAdjuestInit_Click);
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.btnPDJS.Click += new System.EventHandler(this.btnPDJS_Click);
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.sWLBH.TextChanged += new System.EventHandler(this.sWLBH_TextChanged);
			this.lbtnWYBH.Click += new System.EventHandler(this.lbtnWYBH_Click);
			this.sHCBH.SelectedIndexChanged += new System.EventHandler(this.sHCBH_SelectedIndexChanged);
			this.lbtnKSSR.Click += new System.EventHandler(this.lbtnKSSR_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="s">原始字符串</param>
		private static string SqlText(string s)
		{
			if (s == null) return "";
			return s.Replace("'","''");
		}

		/// <summary>
		/// 转换为JavaScript字符串中的文本
		/// </summary>
		/// <param name="s">原始字符串</param>
		private static string JsText(string s)
		{
			if (s == null) return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in s)
			{
				if (Char.IsLetterOrDigit(c) || c == ' ') sb.Append(c);
				else sb.Append("\\u" + ((int)c).ToString("x4"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// 刷新页面数据
		/// </summary>
		private void PageRefresh()
		{
			myDataGridBind(0,0);
		}

		/// <summary>
		/// 绑定DATAGRID; 并且同时解绑定DETAIL的内容
		/// </summary>
		/// <param name="nPageIndex">显示第几页</param>
		/// <param name="nRowIndex">在此页中的第几行</param>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			// nWLLB=2 limits the grid to product count rows; ibtSave_Click sets nWLLB to 2 so
			// saved rows stay in this view.
			string sql	= @" SELECT nPDBID, sWLBH, sHCBH, sYHID, dtXTSJ, dlPDSL, dtPDRQ, nWLLB, dlKCSL,
       sWLY, sSHRY, sSHRQ, sCPJC 
  FROM dbo.v_stWLPDB_CP where nWLLB=2  ";
			string sWhere="";
			
			if (this.CheckBox1.Checked) 
			{
				// The code filter is a prefix match on either the code or the short name.
				sWhere = sql + " and (sWLBH like '" + SqlText(this.txtPartNO.Text) + "%' or sCPJC like '"+ SqlText(this.txtPartNO.Text) +"%' )";
				sql= sWhere;
			}
			if (this.CheckBox2.Checked) sql +=  " and dtPDRQ  ='" + SqlText(txtDate.Text) +"'";

			if (this.ckbHCBH.Checked) sql += " and sHCBH  ='" + SqlText(ddlHCBH.SelectedItem.Value) +"'";
			sql += " order by sWLBH desc ";
			PublicAccess da = new PublicAccess();
			DataTable dt = da.PublicSearchDataTable(sql);
			dgd.DataSource = dt;
			// The page count is computed from the row count, rounding up. With 45 rows and a
			// PageSize of 20, (45+19)/20 gives 3 pages, so a requested index of 3 falls back to 0.
			if ((dt.Rows.Count+dgd.PageSize-1)/dgd.PageSize > nPageIndex) dgd.CurrentPageIndex = nPageIndex;
			else dgd.CurrentPageIndex = 0;
			dgd.DataBind();

			int nID = 0;
			// When the row index is beyond the page's items, SelectedIndex is left unchanged and
			// the detail is loaded for ID 0.
			if (dgd.Items.Count>nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex;
				nID =Int32.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			rGetDetail(nID); //解绑定DETAIL的内容
			SetEnabled(false);
		}

 
		/// <summary>
		/// 设置TEXTBOX等可输入控件是否可输入
		/// </summary>
		/// <param name="b">TRUE  可以输入</param>
		private void SetEnabled(bool b)
		{
			WebTools TheTools = new WebTools(txtTableName.Text,this);
			TheTools.SetPanelStatus(b);
		}

		/// <summary>
		/// 反解析出具体某项物体的详细信息
		/// </summary>
		/// <param name="nID">具体某项物体的ID</param>
		private void rGetDetail(int nID)
		{				
			WebTools TheTools = new WebTools(txtTableName.Text,this);
			TheTools.InvokeDBGetDetail(nID);//根据ID绑定DETAIL
		}

		/// <summary>
		/// 插入按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			sWLBH.Text = "";
			dlPDSL.Text ="0";
			// Setting the ID to "0" makes ibtSave_Click take the insert path.
			nPDBID.Text = "0";
			SetEnabled(true);   
		}

		/// <summary>
		/// 删除按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if (dgd.Items.Count==0) return;
			int nID = Int32.Parse(dgd.SelectedItem.Cells[0].Text);
			DataDictionaryDB dbTools = new DataDictionaryDB();
			// Logs the row before deleting it, then rebinds from page 0, row 0. Session["nUserID"]
			// must be set.
			dbTools.WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");
			WebTools TheTools = new WebTools(txtTableName.Text,this);
			TheTools.InvokeDBDelete(nID);
			myDataGridBind(0,0);
		}
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
		}

		/// <summary>
		/// 保存按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int iResult = -1;
			string sql;
			nWLLB.Text ="2";

			// A positive ID updates the existing record and keeps the grid position; otherwise the
			// row is inserted after a duplicate check.
			if (Int32.Parse(nPDBID.Text) > 0)//判断是修改保存还是？新增保存
			{
				WebTools TheTools = new WebTools(txtTableName.Text,this);
				iResult=TheTools.InvokeDBMethod("UpdateRecord");
				myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);
			}
			else
			{
				// A row counts as a duplicate when warehouse, product code, sWLY and count date
				// all match. In that case the method alerts and returns before the insert and the
				// button-list refresh.
				sql=" select * from v_stWLPDB_CP  where sHCBH='" + SqlText(sHCBH.SelectedItem.Value) + "' and sWLBH='" + SqlText(sWLBH.Text) + "'  and sWLY='" + SqlText(sWLY.Text) +"'  and dtPDRQ='"+ SqlText(dtPDRQ.Text) +"'";
				PublicAccess da = new PublicAccess();
				DataTable dt = da.PublicSearchDataTable(sql);
			
				if (dt.Rows.Count >0)
				{
					string InjectScript ;
					InjectScript = "<script language= javascript>alert('盘点物料出现重复！');</script>";
					Response.Write(InjectScript );
					return;

				}
				// The inserting user is taken from the session before WebTools reads the panel.
				sYHID.Text = Session["nUserID"].ToString();
				WebTools TheTools = new WebTools(txtTableName.Text,this);
				iResult=TheTools.InvokeDBMethod("InsertRecord");
				myDataGridBind(dgd.CurrentPageIndex,0);
			}
			myUCButtonList.ibtListRefresh();

		}

		/// <summary>
		/// 取消按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// Reloads the detail for the ID held in nPDBID, then locks the panel.
			rGetDetail(Int32.Parse(nPDBID.Text));
			SetEnabled(false);
		}
 

		/// <summary>
		/// 当DGD的某一行被选中时的操作
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID = Int32.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			int n = 0;
			try
			{
				// The page number must parse and be at least 1; otherwise the entered text is
				// shown in an alert, escaped by JsText.
				n = Int32.Parse(txtPageNO.Text);
			}
			catch
			{
				string InjectScript;
				InjectScript = "<script language= javascript>alert('Invalid PageNO：" + JsText(txtPageNO.Text) + "');</script>";
				Response.Write(InjectScript );
				return;
			}
			if (n<1)
			{
				string InjectScript;
				InjectScript = "<script language= javascript>alert('Invalid PageNO：" + JsText(txtPageNO.Text) + "');</script>";
				Response.Write(InjectScript );
				return ;
			}

			string sCPBH;
			sCPBH = "";
			// The warehouse code is sent only when the warehouse filter is ticked; otherwise it is
			// empty.
			if (this.ckbHCBH.Checked) sCPBH = ddlHCBH.SelectedItem.Value;
			string sWhere1;
			sWhere1 = "?sHCBH=" + HttpUtility.UrlEncode(sCPBH)  + "&nPageNo=" + n.ToString()  + "&nLineNumber="  + HttpUtility.UrlEncode(txtLines.Text);
			string sRptScript;
			sRptScript = "<script language='JavaScript'>";
			sRptScript +="	window.open ('rptStockAdjuestInit_CP.aspx" + JsText(sWhere1) + "', 'report') </script>";
			Response.Write(sRptScript);
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			string sql;
			// Exports current product stock, filtered by warehouse when ticked, and only when rows
			// exist.
			sql = "select sCPBH , sCPJC , sKCDW , nKCSL,sHCBH from v_stCPKC     ";
			if (this.ckbHCBH.Checked) sql = sql + " where sHCBH= '" + SqlText(ddlHCBH.SelectedItem.Value) +  "' ";
			sql = sql + " order by sHCBH, sCPBH " ;
			PublicAccess da = new PublicAccess();
			DataTable dt = da.PublicSearchDataTable(sql);
			// The file name ends with year, month and day joined without zero padding, so month 3
			// adds one digit and month 11 adds two.
			if(dt.Rows.Count >0)
				ExportExcel.exportToExcel(Response, Server,dt,"StockAdjustInit" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString());
		}

		private void btnAdjuestInit_Click(object sender, System.EventArgs e)
		{
			// The stored procedure takes no parameters; the confirm prompt set in OnInit runs
			// before this postback.
			string strSQL = " exec spTB_StockAdjuest_Init  ";
			PublicAccess da = new PublicAccess();
			da.SQLExecute(strSQL);
			string InjectScript ;
			InjectScript = "<script language= javascript>alert('初始化完毕！');</script>";
			Response.Write(InjectScript );
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			PageRefresh();
		}

		private void btnExport_Click(object sender, System.EventArgs e)
		{
			string sql;
			// Uses the same filters and order as the grid query, but lists sCPJC as the third
			// column.
			sql = @" SELECT nPDBID, sWLBH, sCPJC, sHCBH, sYHID, dtXTSJ, dlPDSL, dtPDRQ, nWLLB, dlKCSL,
       sWLY, sSHRY, sSHRQ
  FROM dbo.v_stWLPDB_CP where nWLLB=2  ";
			if (this.CheckBox1.Checked) 
				sql = sql + " and (sWLBH like '" + SqlText(this.txtPartNO.Text) + "%' or sCPJC like '"+ SqlText(this.txtPartNO.Text) +"%' )";
			if (this.CheckBox2.Checked) 
				sql =  sql + " and dtPDRQ  ='" + SqlText(txtDate.Text) +"'";
			if (this.ckbHCBH.Checked) sql += " and sHCBH  ='" + SqlText(ddlHCBH.SelectedItem.Value) +"'";
			sql = sql + " order by sWLBH desc ";
			PublicAccess da = new PublicAccess();
			DataTable dt = da.PublicSearchDataTable(sql);
			if(dt.Rows.Count >0) ExportExcel.exportToExcel(Response, Server, dt,"StockAdjust" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString());
		}

		private void btnPrint_Click(object sender, System.EventArgs e)
		{
			int n = 0;
			try
			{
				n = Int32.Parse(txtPageNO.Text);
			}
			catch
			{
				string InjectScript;
				InjectScript = "<script language= javascript>alert('Invalid PageNO：" + JsText(txtPageNO.Text) + "');</script>";
				Response.Write(InjectScript );
				return;
			}
			// Repeats the page-number checks of Button1_Click and also requires txtLines to parse
			// as an integer.
			if ( n < 1)
			{
				string InjectScript;
				InjectScript = "<script language= javascript>alert('Invalid PageNO：" + JsText(txtPageNO.Text) + "');</script>";
				Response.Write(InjectScript );
				return;
			}
			else
			{
				try
				{
					Int32.Parse(txtLines.Text);;
				}
				catch
				{
					string InjectScript;
					InjectScript = "<script language= javascript>alert('Invalid Lines：" + JsText(txtLines.Text) + "');</script>";
					Response.Write(InjectScript );
					return;
				}
			}
		}

		private void lbtnKSSR_Click(object sender, System.EventArgs e)
		{
			new MainProc().OpenKStockAdjuest(this,2);
		}

		private void btnPDJS_Click(object sender, System.EventArgs e)
		{

			string InjectScript ;
			// Index 0 is the placeholder entry inserted in Page_Load, so a real warehouse must be
			// chosen.
			if (ddlHCBH.SelectedIndex == 0)
			{
				InjectScript = "<script language= javascript>alert('请选择仓库');</script>";
				Response.Write(InjectScript ); 
				return;
			}

			try
			{
				// Despite its name, txtYear must parse as a DateTime, and its text is passed as-is
				// as the procedure's first argument.
				DateTime.Parse(txtYear.Text);
			}
			catch
			{
				InjectScript = "<script language= javascript>alert('Invalid Date：" + JsText(txtYear.Text) + "');</script>";
				Response.Write(InjectScript );
				return;
			}
		
			string sql;
			// The procedure receives the date text, the value 2 and the trimmed warehouse code,
			// each quote-escaped by SqlText.
			sql ="exec sp_stWLPDJS '" + SqlText(this.txtYear.Text) + "',2,'" + SqlText(ddlHCBH.SelectedItem.Value.Trim()) + "'";
			PublicAccess da = new PublicAccess();
			da.SQLExecute(sql);
			InjectScript = "<script language= javascript>alert('计算完毕！');</script>";
			Response.Write(InjectScript );
	
		}

		private void sWLBH_TextChanged(object sender, System.EventArgs e)
		{

		}

		private void sHCBH_SelectedIndexChanged(object sender, System.EventArgs e)
		{
						
		}

		private void lbtnWYBH_Click(object sender, System.EventArgs e)
		{
			// Shows the product search control, bound to the code typed in sWLBH, and hides the
			// warehouse filter; setsCPBH makes the filter visible again.
			UCteCPDA1.Visible =true;
			UCteCPDA1.myDataGridBind(0,0,sWLBH.Text,7);
			ddlHCBH.Visible = false;
		}
		public void setsCPBH(string sResult)
		{
			string sql;
			// Matches the result against either the product code or the short name. On a match,
			// the first row's trimmed code is written to sWLBH; with no match, sWLBH keeps its
			// text.
			sql=" select * from teCPDA where sCPBH ='" + SqlText(sResult) + "' or sCPJC ='" + SqlText(sResult) + "' ";
			PublicAccess da = new PublicAccess();
			DataTable dt = da.PublicSearchDataTable(sql);
			if (dt.Rows.Count >0)
				sWLBH.Text = dt.Rows[0]["sCPBH"].ToString().Trim();
			ddlHCBH.Visible = true;
		}
	}
}
