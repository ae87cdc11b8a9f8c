/*
 * Maintains stock-count records whose category is 1, on a page that pairs a filtered, paged grid
 * with a detail panel driven by a toolbar user control. Grid filters come from checkbox and value
 * pairs and are concatenated into SQL against v_stWLPDB, while the detail panel is loaded, locked
 * and saved through WebTools using the table name held in txtTableName. The first column of each
 * grid row carries the record id, which links grid selection, deletion and detail loading. Other
 * buttons export to Excel, open a report window, run stored procedures that initialise or
 * recalculate stock, and use a material picker whose result comes back through setsYCLBH.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;
using System.Configuration;

namespace Web2004
{
	public class stWLPDfrm01 : System.Web.UI.Page
	{
		/// <summary>
		/// Toolbar user control; its insert, save, delete, cancel and update buttons are wired to
		/// this page's handlers in OnInit.
		/// </summary>
		public UCButtonList myUCButtonList;

		//控件
		protected System.Web.UI.WebControls.Label Label1;
		/// <summary>
		/// Cell 0 of each grid item is parsed as the record id (nPDBID) by the grid, delete and
		/// selection handlers.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;

		protected System.Web.UI.WebControls.TextBox TextBox4;
		protected System.Web.UI.WebControls.TextBox TextBox7;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.CheckBox CheckBox2;
		protected System.Web.UI.WebControls.TextBox TextBox8;
		protected System.Web.UI.WebControls.TextBox TextBox9;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.TextBox txtPartNO;

		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.CheckBox CheckBox3;
		protected System.Web.UI.WebControls.CheckBox CheckBox4;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtPageNO;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtYear;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.DropDownList ddlClass;
		protected System.Web.UI.WebControls.DropDownList ddlMaterialerCode;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnExport;
		protected System.Web.UI.WebControls.Button btnPrint;
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// A LangaueVer setting of 2 selects the English confirm prompt for btnAdjuestInit, and any
		/// other number selects the Chinese one; int.Parse throws if the setting is missing or not
		/// numeric.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				this.btnAdjuestInit.Attributes["OnClick"]= "javascript:return confirm('Are you sure ？');";
			else
				this.btnAdjuestInit.Attributes["OnClick"]= "javascript:return confirm('确认初始化库存记录？');";

			InitializeComponent();
			base.OnInit(e);

			//specify user control
			myUCButtonList.ibtInsert.Click +=new System.EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click +=new System.EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click +=new System.EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click +=new System.EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click +=new System.EventHandler(this.ibtUpdate_Click);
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
		/// Holds the id of the record in the detail panel; 0 marks a new record, which sends
		/// ibtSave_Click down the insert path.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox nPDBID;
		protected System.Web.UI.WebControls.TextBox sSHRY;
		protected System.Web.UI.WebControls.TextBox sSHRQ;
		/// <summary>
		/// Its text is the table name that every WebTools instance on this page is built with.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.DropDownList sHCBH;
		protected System.Web.UI.WebControls.Button btnAdjuestInit;
		protected System.Web.UI.WebControls.CheckBox ckbHCBH;
		protected System.Web.UI.WebControls.DropDownList ddlHCBH;
		/// <summary>
		/// Material picker shown by lbtnWYBH_Click; the chosen code is expected back through
		/// setsYCLBH.
		/// </summary>
		public MaterialPickerControl UCteYCLDA1;

		//SQL 字符串转义
		private static string SqlText(string s)
		{
			if (s == null) return "";
			return s.Replace("'", "''");
		}

		//脚本字符串转义
		private static string ScriptText(string s)
		{
			if (s == null) return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char c in s)
			{
				switch (c)
				{
					case '\\': sb.Append("\\\\"); break;
					case '\'': sb.Append("\\'"); break;
					case '"': sb.Append("\\\""); break;
					case '<': sb.Append("\\x3c"); break;
					case '>': sb.Append("\\x3e"); break;
					case '\r': sb.Append("\\r"); break;
					case '\n': sb.Append("\\n"); break;
					case '\u2028': sb.Append("\\u2028"); break;
					case '\u2029': sb.Append("\\u2029"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				LanguageChange myLanguage=new LanguageChange();
				myLanguage.WriteControlText(this);
				myLanguage.ReadControlText(this);

				// Limits warehouses to types 1 and 2 in departments whose nFGSID equals the
				// session's nLeaderID; a nLeaderID of 0 makes the second test true and admits
				// every department.
				string strWH= " where ( nHCLB=1 or nHCLB=2 ) and sSSBMBH in (select deptcode  from a_dept where  ( nFGSID ="+Session["nLeaderID"].ToString()+" or "+Session["nLeaderID"].ToString()+" = 0 ))";
				new MainProc().myBindDropDownList(sHCBH,"stHCDA","sHCMC","sHCBH",strWH);
				new MainProc().myBindDropDownList(ddlHCBH,"stHCDA","sHCMC","sHCBH",strWH);
				// The placeholder at index 0 is what btnPDJS_Click checks for to detect that no
				// warehouse has been chosen.
				ddlHCBH.Items.Insert(0,new System.Web.UI.WebControls.ListItem("--请选择仓库--","--请选择仓库--"));
				SetEnabled(false);
				CheckBox2.Checked=true;
				// The short date text in the current culture is compared as a string with dtPDRQ
				// when the CheckBox2 date filter is on, which is checked by default just above.
				this.txtDate.Text = DateTime.Today.ToString("d");
				myBindDdlWareHouse();
				this.PageRefresh();	

				// The confirm prompt is attached only on the first load, and only when the button
				// has no OnClick attribute yet.
				if(this.btnPDJS.Attributes["OnClick"]==null)
					this.btnPDJS.Attributes["OnClick"]= "javascript:return confirm('请确认盘点资料是否输入完成，此计算将本更改库存数量，是否开始计算？')";	
			}

		}

		/// <summary>
		/// Fills the material clerk and material category lists from stWLY and teWLLB; a category
		/// is shown as its code followed by its name in brackets.
		/// </summary>
		private void myBindDdlWareHouse()
		{
			System.Data.DataTable dt;
			string sReportBH;

			sReportBH = "   select rtrim(sWLYBH) as sWLYBH , rtrim(sWLYMC)   as sWLYMC from  stWLY order by sWLYBH";
			dt  = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sReportBH);
			ddlMaterialerCode.Items.Clear();
			ddlMaterialerCode.DataSource = dt;						//数据源
			ddlMaterialerCode.DataValueField  ="sWLYBH";			//值
			ddlMaterialerCode.DataTextField   ="sWLYMC";			//名称
			ddlMaterialerCode.DataBind();


			sReportBH = "   select rtrim(sWLLBBH) as sWLLBBH,rtrim(sWLLBBH)+'('+rtrim(sWLLBMC)+')' as sWLLBMC  from  teWLLB order by sWLLBBH";
			dt  = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sReportBH);
			ddlClass.Items.Clear();
			ddlClass.DataSource = dt;						//数据源
			ddlClass.DataValueField  ="sWLLBBH";			//值
			ddlClass.DataTextField   ="sWLLBMC";			//名称
			ddlClass.DataBind();

		}


		private void PageRefresh()
		{
			//刷新，重新取数，重绑Grid
			this.myDataGridBind (0,0);
		}

		/// <summary>
		/// Each checked filter appends one AND clause to the base query, with its text passed
		/// through SqlText. The grid is then bound, the requested row is selected and the detail
		/// panel loaded for it, and editing is locked again.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sSQLText;
			sSQLText = " SELECT nPDBID, sWLBH, sHCBH, sYHID, dtXTSJ, dlPDSL, dtPDRQ, nWLLB, dlKCSL,       sWLY, sSHRY, sSHRQ, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, sKCDW,       sWLYMC FROM dbo.v_stWLPDB where nWLLB=1  ";
			if (CheckBox1.Checked)
			{
				sSQLText =sSQLText +" and (sWLBH like '"+SqlText(txtPartNO.Text)+"%' or sYLJC like '"+SqlText(txtPartNO.Text)+"%' )";
			}
			if (CheckBox2.Checked)
			{
				sSQLText =sSQLText +" and dtPDRQ  ='"+SqlText(txtDate.Text)+"'" ;
			}

			if (CheckBox3.Checked)
			{
				sSQLText =sSQLText +" and sWLYBH='"+SqlText(ddlMaterialerCode.SelectedItem.Value)+"'" ;
			}
			if (CheckBox4.Checked)
			{
				sSQLText =sSQLText +" and sYLLB  ='"+SqlText(ddlClass.SelectedItem.Value)+"'";
			}
			if (this.ckbHCBH.Checked)
			{
				sSQLText =sSQLText +" and sHCBH  ='"+SqlText(this.ddlHCBH.SelectedItem.Value)+"'";
			}

			sSQLText += " order by sWLBH desc ";

			System.Data.DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQLText);

			//设定自动刷新页
			dgd.DataSource = dt;
			// Ceiling division gives the page count; with 45 rows and PageSize 20, (45+19)/20 is
			// 3, so index 2 is kept while index 3 falls back to page 0.
			if((dt.Rows.Count+dgd.PageSize-1)/dgd.PageSize > nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex = 0;			
			dgd.DataBind();

			//获取nID,显示详细
			int nID = 0;
			// When the page has fewer items than nRowIndex, nothing is selected and nID stays 0
			// for rGetDetail.
			if(dgd.Items.Count >  nRowIndex)
			{
				dgd.SelectedIndex= nRowIndex;			
				nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			this.rGetDetail(nID);			
			this.SetEnabled(false);
		}


		private void SetEnabled(bool b) 
		{

			// WebTools is rebuilt on each call from the table name and this page, so no instance
			// is kept between requests.
			WebTools myWebTools = new WebTools(this.txtTableName.Text,this);
			myWebTools.SetPanelStatus(b);
		}

		private void rGetDetail(int nID)
		{

			WebTools myWebTools = new WebTools(this.txtTableName.Text,this);
			myWebTools.InvokeDBGetDetail(nID);
		}
		//toolbar	


		private void ibtInsert_Click(object sender, System.EventArgs e)
		{				
			//编辑新记录
			this.sWLBH.Text = "";
			// Resetting nPDBID to 0 makes the next save insert rather than update.
			this.dlPDSL.Text = "0";
			this.nPDBID.Text = "0";

			this.SetEnabled(true);
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// An empty grid leaves nothing to delete; otherwise the selected item's first cell
			// supplies the id.
			if (this.dgd.Items.Count==0) return;

			int nID = int.Parse(this.dgd.SelectedItem.Cells[0].Text);
			DataDictionaryDB mydb=new DataDictionaryDB();
			// The log entry is written before the delete so it refers to the record while it still
			// exists.
			mydb.WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");

			WebTools myWebTools = new WebTools(this.txtTableName.Text,this);
			myWebTools.InvokeDBDelete(nID);

			// After a delete the grid returns to its first page and first row.
			this.myDataGridBind (0,0);	
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled(true);
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nID = -1;
			string sSQL="";

			// Category 1 is set before either path, which matches the nWLLB=1 filter used by the
			// grid query.
			nWLLB.Text="1";
			if(int.Parse(this.nPDBID.Text)>0)		//如果已经存在
			{
				WebTools myWebTools = new WebTools(this.txtTableName.Text,this);
				nID = myWebTools.InvokeDBMethod("UpdateRecord");
				// An update rebinds the current page and keeps the same row selected.
				this.myDataGridBind (this.dgd.CurrentPageIndex,this.dgd.SelectedIndex);	
			}
			else									//新建,插入记录
			{	
				// For a new record, an existing row with the same warehouse, material code,
				// material clerk and count date blocks the insert and shows an alert.
				sSQL =" select * from v_stWLPDB  where sHCBH='"+SqlText(sHCBH.SelectedItem.Value)+"'"+
					" and sWLBH='"+SqlText(sWLBH.Text)+"'"+
					"  and sWLY='"+SqlText(sWLY.Text)+"'"+
					"  and dtPDRQ='"+SqlText(dtPDRQ.Text)+"'";
				System.Data.DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);
				if(dt.Rows.Count>0)
				{
					string st="<script language= javascript>alert('盘点物料出现重复！');</script>";
					Response.Write(st);
					return;
				}
				// The current user id is stored only on insert; updates leave sYHID as loaded.
				sYHID.Text = Session["nUserID"].ToString ();	//用户ID
				WebTools myWebTools = new WebTools(this.txtTableName.Text,this); 
				nID = myWebTools.InvokeDBMethod("InsertRecord");	//根据输入情况访问数据库
				// After an insert the current page is rebound and its first row selected.
				this.myDataGridBind (this.dgd.CurrentPageIndex,0);	

			}

			myUCButtonList.ibtListRefresh();
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{	//取消
			// Reloads the stored values of the current record, dropping unsaved edits; int.Parse
			// throws if nPDBID is empty.
			this.rGetDetail(int.Parse(this.nPDBID.Text));
			this.SetEnabled(false);
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//获取nID;
			int nID = 0;			
			nID = int.Parse(this.dgd.SelectedItem.Cells[0].Text);
				
			this.rGetDetail(nID);			
			this.SetEnabled(false);

		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.myDataGridBind (e.NewPageIndex,0);			
		}

		/// <summary>
		/// Opens the stock-count report in a window named report. The page number must parse to at
		/// least 1, and a material clerk filter (CheckBox3) is required; the warehouse is passed
		/// only when ckbHCBH is checked and otherwise stays empty.
		/// </summary>
		private void Button1_Click(object sender, System.EventArgs e)
		{

			int nPageNo= 0;
			#region
			try
			{
				nPageNo =int.Parse(txtPageNO.Text);
			}
			catch
			{
				string strResult="<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNO.Text)+"');</script>";
				Response.Write(strResult);
				return;
			}
			if (nPageNo<1) 
			{
				string strResult="<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNO.Text)+"');</script>";
				Response.Write(strResult);
				return;
			}

				if (!CheckBox3.Checked)
				{
					string strResult="<script language= javascript>alert('请设定好 物料员 ！');</script>";
					Response.Write(strResult);
				}
				else
				{

					string str_HCBH;
					str_HCBH ="";
					if(this.ckbHCBH.Checked)
						str_HCBH = this.ddlHCBH.SelectedItem.Value;

					#region *根据条件预览*
					string strClientScript;
					string  strCondition;
				
					strCondition = "?sHCBH="+str_HCBH+"&sMaterialerCode="+ddlMaterialerCode.SelectedItem.Value.Trim();

					// txtLines is copied into the query string as typed, without the integer check
					// that btnPrint_Click applies.
					strCondition = strCondition +"&nPageNo="+nPageNo.ToString()+"&nLineNumber="+txtLines.Text;

					strCondition = strCondition +"&sMaterialer="+ddlMaterialerCode.SelectedItem.Text.Trim();

					strClientScript = "<script language='JavaScript'>";
					// The whole URL is run through ScriptText because it sits inside a
					// single-quoted JavaScript string.
					strClientScript = strClientScript + "	window.open ('rptStockAdjuest.aspx"+ScriptText(strCondition)+"', 'report') </script>";
			

					Response.Write(strClientScript);
					#endregion 
				}
			#endregion 
		}

		/// <summary>
		/// Exports current stock for the selected material clerk from v_stYCLKC, narrowed to one
		/// warehouse when ckbHCBH is checked and ordered by warehouse and then material code; an
		/// empty result produces no file.
		/// </summary>
		private void Button3_Click(object sender, System.EventArgs e)
		{
			//导出盘点单

				if (!CheckBox3.Checked)
				{
					string strResult="<script language= javascript>alert('请设定好 物料员！');</script>";
					Response.Write(strResult);
				}
				else
				{
					string strSQL = "select sYCLBH , sYLJC , sZZCS , sKCDW , dlKCSL,sHCBH from " +
						"v_stYCLKC where  sWLY='"+SqlText(ddlMaterialerCode.SelectedItem.Value)+"' ";
					if (this.ckbHCBH.Checked)
					{
						strSQL += " and sHCBH= '"+SqlText(this.ddlHCBH.SelectedItem.Value)+"' ";
					}
					strSQL +=" order by sHCBH, sYCLBH ";

					System.Data.DataTable dtPD  = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);
					// Year, month and day are joined without zero padding, so month 3 and day 5
					// give 35 after the year.
					if(dtPD.Rows.Count>0)
						ExportExcel.exportToExcel(Response,Server,dtPD,"StockAdjustInit"+DateTime.Today.Year.ToString()+DateTime.Today.Month.ToString()+DateTime.Today.Day.ToString());

				}
			

		}

		/// <summary>
		/// Runs the stock-count initialisation procedure once the OnInit confirm is accepted, then
		/// alerts completion.
		/// </summary>
		private void btnAdjuestInit_Click(object sender, System.EventArgs e)
		{
			string strSQL="";
			strSQL=" exec spTB_StockAdjuest_Init  ";
			
			new DataAccess.DB.PublicAccess().SQLExecute(strSQL);

			string strResult="<script language= javascript>alert('初始化完毕！');</script>";
			Response.Write(strResult);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.PageRefresh();
		}

		/// <summary>
		/// Applies the CheckBox1 to CheckBox4 filters in the same form as myDataGridBind and
		/// exports the rows to Excel only when at least one is found.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			string sSQLText;
			sSQLText = " SELECT nPDBID, sWLBH, sHCBH, sYHID, dtXTSJ, dlPDSL, dtPDRQ, nWLLB, dlKCSL,       sWLY, sSHRY, sSHRQ, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, sKCDW,       sWLYMC FROM dbo.v_stWLPDB where nWLLB=1  ";


			if (this.CheckBox1.Checked)
			{
				sSQLText =sSQLText +" and (sWLBH like '"+SqlText(this.txtPartNO.Text)+"%' or sYLJC like '"+SqlText(this.txtPartNO.Text)+"%' )";
			}
			if (this.CheckBox2.Checked)
			{
				sSQLText =sSQLText +" and dtPDRQ  ='"+SqlText(this.txtDate.Text)+"'" ;
			}

			if (CheckBox3.Checked)
			{
				sSQLText =sSQLText +" and sWLYBH='"+SqlText(ddlMaterialerCode.SelectedItem.Value)+"'" ;
			}
			if (this.CheckBox4.Checked)
			{
				sSQLText =sSQLText +" and sYLLB  ='"+SqlText(ddlClass.SelectedItem.Value)+"'";
			}
			sSQLText += " order by sWLBH desc ";

			System.Data.DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQLText);
			if(dt.Rows.Count>0)
				ExportExcel.exportToExcel(Response,Server,dt,"StockAdjust"+DateTime.Today.Year.ToString()+DateTime.Today.Month.ToString()+DateTime.Today.Day.ToString());

		}

		/// <summary>
		/// Checks in turn that the page number parses and is at least 1, that the line count
		/// parses, and that the material clerk filter is on, alerting and stopping at the first
		/// check that fails.
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{

			int nPageNo= 0;
			#region
			try
			{
				nPageNo =int.Parse(txtPageNO.Text);
			}
			catch
			{
				string strResult="<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNO.Text)+"');</script>";
				Response.Write(strResult);
				return;
			}
			if (nPageNo<1) 
			{
				string strResult="<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNO.Text)+"');</script>";
				Response.Write(strResult);
				return;
			}
			int nsLineNumber= 0;
			try
			{
				nsLineNumber =int.Parse(txtLines.Text);
			}
			catch
			{
				string strResult="<script language= javascript>alert('Invalid Lines："+ScriptText(txtLines.Text)+"');</script>";
				Response.Write(strResult);
				return;
			}

				if (!CheckBox3.Checked)
				{
					string strResult="<script language= javascript>alert('请设定好 物料员！');</script>";
					Response.Write(strResult);
				}
			#endregion 

		}

		private void lbtnKSSR_Click(object sender, System.EventArgs e)
		{
			new MainProc().OpenKStockAdjuest(this,1);     
		}

		/// <summary>
		/// Requires a real warehouse (not the index 0 placeholder) and a txtYear value that
		/// DateTime.Parse accepts. It then runs sp_stWLPDJS with that text, the literal 1 and the
		/// trimmed warehouse code, and alerts when done.
		/// </summary>
		private void btnPDJS_Click(object sender, System.EventArgs e)
		{
			string strResult="";
			if (this.ddlHCBH.SelectedIndex==0)
			{
				strResult="<script language= javascript>alert('请选择仓库');</script>";
				Response.Write(strResult);
			}
			else
			{
			
				try
				{
					// The parsed value is discarded; only the exception is used, to reject the
					// input before the procedure runs.
					DateTime.Parse(txtYear.Text);		// test Field value｀s Date Data Format
				}
				catch
				{
					strResult="<script language= javascript>alert('Invalid Date："+ScriptText(txtYear.Text)+"');</script>";
					Response.Write(strResult);
					return;
				}
			
				string strSQL = "exec sp_stWLPDJS '"+SqlText(txtYear.Text)+"',1,'"+SqlText(this.ddlHCBH.SelectedItem.Value.Trim())+"'";
							
				new DataAccess.DB.PublicAccess().SQLExecute(strSQL);
				strResult="<script language= javascript>alert('计算完毕！');</script>";
				Response.Write(strResult);
			}
		}

		private void sWLBH_TextChanged(object sender, System.EventArgs e)
		{

		}

		private void sHCBH_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Shows the picker bound to the current material code text and hides both filter lists
		/// while it is open; setsYCLBH shows them again.
		/// </summary>
		private void lbtnWYBH_Click(object sender, System.EventArgs e)
		{
			UCteYCLDA1.Visible = true;

			this.UCteYCLDA1.myDataGridBind (0,0,this.sWLBH.Text,6);
			ddlClass.Visible = false;
			ddlMaterialerCode.Visible = false;
		}

		/// <summary>
		/// Looks the returned value up in teYLDA as either a material code or a short name and
		/// writes the first match's trimmed code into sWLBH. With no match the field keeps its
		/// text, and the filter lists are made visible again either way.
		/// </summary>
		public void setsYCLBH(string sResult)
		{
			string strSQL="";
			strSQL =" select * from teYLDA where sYLBH ='"+SqlText(sResult)+"' or sYLJC ='"+SqlText(sResult)+"' ";

			System.Data.DataTable dt;
			dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);

			if(dt.Rows.Count>0)
				this.sWLBH.Text = dt.Rows[0]["sYLBH"].ToString().Trim();

			ddlMaterialerCode.Visible = true;
			ddlClass.Visible = true;
		}


	}
}
