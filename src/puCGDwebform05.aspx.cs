/*
 * Edits purchase orders listed from v_puCGD01, with a grid of lines filtered by an order-number
 * prefix and an optional material keyword. Selecting a grid row loads that record into the edit
 * fields through WebTools, keyed by the table name held in txtTableName. The shared button list
 * drives insert, update, save, cancel and a delete button relabelled as cancel, and txtStatus
 * carries the Insert or Update mode from one postback to the save. txtPageIndex and txtItemIndex
 * keep the grid position across postbacks, so each rebind after a save, cancel or delete reselects
 * the same row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Configuration;
using System.Configuration ;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Stru;
using DataAccess.DB ;

namespace Web2004
{
	/// <summary>
	/// Edit fields share their names with columns, and WebTools reads and fills them by the table
	/// name in txtTableName.
	/// </summary>
	public class PurchaseOrderEditPage : PageBase
	{

		public UCButtonList myUCButtonList ;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;

		//自定义的用户控件
		public MaterialPickerControl ucMaterialSelector;
		public SupplierArchiveControl ucSupplierSelector;
		public MaterialPurchasePicker ucMaterialPriceSelector;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox sCGDH;
		protected System.Web.UI.WebControls.TextBox nCGDID;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox dtCGDRQ;
		protected System.Web.UI.WebControls.TextBox sGYSBH;
		protected System.Web.UI.WebControls.Label 采购员;
		protected System.Web.UI.WebControls.TextBox sSHDZ;
		protected System.Web.UI.WebControls.TextBox nCGDHH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox nCGSL;
		protected System.Web.UI.WebControls.TextBox dlCGDJ;
		protected System.Web.UI.WebControls.TextBox dtJHRQ;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox sCGDBZ;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nCGDZT;
		protected System.Web.UI.WebControls.TextBox sGFWLBH;
		protected System.Web.UI.WebControls.TextBox sGYSJQHF;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox txtCGDH;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox sYCLBH;
		protected System.Web.UI.WebControls.CheckBox ckbDetailFlag;
		protected System.Web.UI.WebControls.DropDownList nFGSID;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox sCGY;
		protected System.Web.UI.WebControls.TextBox sCGDLX;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.Label txtStatus;


		//处理主表
		private void Page_Load(object sender, System.EventArgs e)
		{
			//下面是防止ibtDelete出现删除次序提示
			if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				myUCButtonList.ibtDelete.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
			else
				myUCButtonList.ibtDelete.Attributes["OnClick"] = "javascript:return confirm('确认取消？');";
			// On first load the company list is filled and the form is locked before the grid
			// binds at the stored page and row.
			if(!this.Page.IsPostBack)
			{
				//多国语言处理
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				myBindFGS(nFGSID) ;

				SetEnabled(false); 
				//---得到数据同时显示
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text) ,0);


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

			// The button list handlers are attached during init, so they are in place before
			// postback click events are raised.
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
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.sYCLBH.TextChanged += new System.EventHandler(this.sYCLBH_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		//***********************************以下是DataGrid1的函数**********************************
		#region Functions for DataGrid
		//***********************************以下是DataGrid1的函数**********************************
		private void myDataGridBind(int nPageIndex , int nRowIndex ,int nOrderby)
		{
			// Restricts rows to the session's nLeaderID, or lets every row through when that value
			// is 0.
			string FGSConditionStr = " and ( nFGSID =" +  Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";
			// The order number in txtCGDH matches as a prefix, so an empty box lists every order.
			string strSearch =
				" SELECT   nCGDID, sGYSJC,dtCGDRQ,sCGDH, sGYSBH,  sCGY, sSHDZ, nCGDHH, sYCLBH, sYLJC,  nCGSL, dlCGDJ, dtJHRQ, sYHID, nCGDZT, ZWSM,sSKBZ,dlCGJE,sCGDW,nFGSID,nSHSL FROM v_puCGD01 where  sCGDH like '" + SafeSql(txtCGDH.Text) +"%' " + FGSConditionStr;

			// The material keyword matches either column as a prefix.
			if (txtYLBH.Text != "")
			{
				strSearch = strSearch + " and ( sYCLBH like '" + SafeSql(txtYLBH.Text) +"%' or sYLJC like '"
					+ SafeSql(txtYLBH.Text)+"%'  )";
			}
			// A nOrderby of 0 lists by order number descending and then by line number; any other
			// value lists by nCGDID descending.
			if (nOrderby == 0 ) strSearch =strSearch + "order by sCGDH desc , nCGDHH ";
			else strSearch = strSearch + " order by nCGDID desc "; 

			DataTable dt = new PublicAccess().PublicSearchDataTable(strSearch) ;

			dgd.DataSource = dt ;
			//处理多变一时，删除数据后页数改变

			if (dgd.PageCount > nPageIndex ) dgd.CurrentPageIndex = nPageIndex;
			else dgd.CurrentPageIndex = 0;
			// DataGrid throws when CurrentPageIndex is past the last page, so the bind is retried
			// from page 0.
			try{dgd.DataBind();}catch{dgd.CurrentPageIndex =0  ; dgd.DataBind();}


			//设置当前行号
			int nID =0;
			// When the requested row does not exist the selection is cleared and nID stays 0, and
			// rGetDetail(0) is what fills the form.
			if (dgd.Items.Count >nRowIndex)   
			{
				dgd.SelectedIndex = nRowIndex ;
				nID  = int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else dgd.SelectedIndex = -1;

			//取出当前记录
			this.rGetDetail(nID);

			// After each bind the insert button is hidden, the delete button is relabelled as
			// cancel, and the form is locked.
			myUCButtonList.ibtInsert.Visible = false ;
			myUCButtonList.ibtDelete.Visible = true ;//删除改为取消
			this.myUCButtonList.ibtDelete.Text ="取消";
			this.SetEnabled(false); 
		}

		/// <summary>
		/// Null becomes an empty string, and each single quote is doubled for a SQL string literal.
		/// </summary>
		private static string SafeSql(string s)
		{
			return s == null ? "" : s.Replace("'", "''");
		}
		
		#endregion //of Functions for DataGrid1


		#region Function Used By Buttons

		/// <summary>
		/// Locks or unlocks the edit fields through WebTools for the current table.
		/// </summary>
		private void SetEnabled(bool b) 
		{
			new WebTools(txtTableName.Text, this).SetPanelStatus(b);
		}

		/// <summary>
		/// Fills the edit fields with the record whose id is nID through WebTools.
		/// </summary>
		private void rGetDetail(int nID) 
		{

  
			new WebTools(txtTableName.Text, this).InvokeDBGetDetail(nID);
		}

		#endregion


		//按钮按下的函数
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// With the detail flag ticked, the header fields are kept and only line fields are
			// cleared, with id and line number set to 0, so a new line can be added to the shown
			// order.
			if (ckbDetailFlag.Checked == true)
			{
				//明细 Flag 已经选中
				nCGDID.Text = "0";
				sYCLBH.Text = "";  
				nCGDHH.Text="0";
				dlCGDJ.Text = ""; 
				nCGSL.Text = "";
				sCGDBZ.Text="";          
				dtXTSJ.Text = DateTime.Today.ToString("d")  ;  
				nCGDZT.Text="0";
				sGFWLBH.Text="";  
				sGYSJQHF.Text=""; 
				sYCLBH.Enabled = true ;
				nCGDHH.Enabled = true ; 
				dlCGDJ.Enabled = true ; 
				nCGSL.Enabled = true ;
				dtJHRQ.Enabled = true ;
				sCGDBZ.Enabled = true ;
			}
			else
			{
				// Without the flag, the whole form is reloaded for id 0 and unlocked.
				this.rGetDetail(0);
				this.SetEnabled(true); 
			}
			// ibtSave_Click reads this mode to choose insert or update.
			txtStatus.Text = "Insert" ;
		}

		/// <summary>
		/// Logs the action, then runs sp_puCGD_QX with the selected row's id, then rebinds at the
		/// stored page and row. Nothing happens when no row is selected.
		/// </summary>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			//记录写入日志
			if (dgd.Items.Count==0 || dgd.SelectedItem == null) return;
			int nID      = int.Parse(dgd.SelectedItem.Cells[0].Text);
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text, nID.ToString(), "采购单取消");

			string sql = " exec sp_puCGD_QX " + nID.ToString();
			new PublicAccess().SQLExecute(sql);
			this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text) ,0);
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled(true); 
			// Any mode other than Insert makes the next save call UpdateRecord.
			txtStatus.Text = "Update" ;
		}
	

		/// <summary>
		/// A return of -1 from WebTools means the save failed, and ibtListSaveAndCancel is called
		/// after it.
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{			
			//下面调用类，完成相关表的操作
			int ReturnResult =0 ;
			if (ReturnResult ==-1 )   myUCButtonList.ibtListSaveAndCancel();//出错后恢复

			//修改时的存盘
			if (txtStatus.Text != "Insert")
			{
				ReturnResult = new WebTools(txtTableName.Text, this).InvokeDBMethod("UpdateRecord");
				if (ReturnResult ==-1 )   myUCButtonList.ibtListSaveAndCancel();//出错后恢复
				else 
				{
					// After an update the search box is set to the saved order number, so the
					// rebind lists that order.
					txtCGDH.Text = sCGDH.Text ;
					this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text) ,0);
				}
			}
			else
			{	
				//如果该采购订单未建立，新增一个采购订单
				if (sCGDH.Text.Trim().Length==0) ckbDetailFlag.Checked = true ;

				sYHID.Text = Session["nUserID"].ToString();
				// On success the return value is used as the new record's id to look up its order
				// number.
				ReturnResult = new WebTools(txtTableName.Text, this).InvokeDBMethod("InsertRecord");
				if (ReturnResult ==-1 )   
				{
					myUCButtonList.ibtListSaveAndCancel();//出错后恢复
					if (sCGDH.Text.Trim().Length==0) ckbDetailFlag.Checked = false ;
				}
				else 
				{

					//取出主控制栏信息
					puCGDDetail aCGD = new puCGDDB().GetpuCGDInfo(ReturnResult);
					txtCGDH.Text = aCGD.sCGDH  ;
					// nOrderby 1 with row 0 lists the highest nCGDID first and selects that row.
					this.myDataGridBind(int.Parse(txtPageIndex.Text),0 ,1);

				}
			}
		}
 

		/// <summary>
		/// Rebinding reloads the stored row into the form, which drops any unsaved edits.
		/// </summary>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled(false); 
			this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text) ,0);

		}

		/// <summary>
		/// Loads the clicked record read-only and stores the page and row so later rebinds return
		/// to it.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID      = int.Parse(dgd.SelectedItem.Cells[0].Text);
			this.rGetDetail(nID);
			this.SetEnabled(false);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

		/// <summary>
		/// The position is stored after binding, so a page that fell back to 0, or a selection of
		/// -1 on an empty page, is what gets stored.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{			
			myDataGridBind(e.NewPageIndex , 0 ,0);		
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();			
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0 ,0);
		}

		private void sYCLBH_TextChanged(object sender, System.EventArgs e)
		{
		}

	}
	}
