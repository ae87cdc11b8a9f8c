/*
 * Maintenance page for the table named in txtTableName, whose list is read from the view v_teYLDA,
 * filtered by the search fields in tbSearch and ordered by sYLBH. Page and row indices travel in
 * txtPageIndex and txtItemIndex, written by myDataGridBind itself, and txtStatus holds the edit
 * mode for saving. Row clicks only load detail without rebinding. Saving first checks required
 * fields and stops with a browser alert when one is empty, and the export button binds every
 * matching row with paging off before writing the grid out.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using Microsoft.Web.UI.WebControls;
	using Microsoft.VisualBasic;

	using System.Drawing.Imaging;

	using DataAccess.Stru;
	using DataAccess.DB; 

	/// <summary>
	///		teYLDAfrm01 的摘要说明。
	/// </summary>
	public class teYLDAfrm01 : PageBase
	{
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Table tbSearch;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.Label txtStatus;
	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			// 
			// teYLDAfrm01
			// 
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 页面初始化函数		

		

		private void Page_Load(object sender, System.EventArgs e)
		{	
			//生成窗口标题
			string sTableName;
			sTableName=txtTableName.Text;
			
			DataAccess.Stru.DataDictionaryDetail myDataDictionaryInfo;
			myDataDictionaryInfo=new DataDictionaryDB().GetTableInfo(sTableName);
			if(myDataDictionaryInfo==null)
				return;
			else
			{
				lblCaption.Text=myDataDictionaryInfo.sObjectCaptionCn+"--列表";
				lblDetailCaption.Text=myDataDictionaryInfo.sObjectCaptionCn+"--明细";	
			}
			//生成列表
			WebTools myWebTools;			
			myWebTools=new WebTools(txtTableName.Text,this);
			// WebTools prepares only the detail panel and the search table here, not the grid
			// columns.
			myWebTools.InitPanel(tbDetail);
			myWebTools.InitSearchTable(tbSearch);

			//初始化
			if(!this.Page.IsPostBack)
			{
				// Language setup and the first bind happen only on the first request.
				LanguageChange myLanguageChange;
				myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);			

				//绑定数据
				this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
				SetEnabled(false);
			}
		}
		#endregion

		#region 页面中所用到的控件事件函数

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			// The buttons are wired during init so their clicks are handled on postback.
			myUCButtonList.ibtInsert.Click += new EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new EventHandler(this.ibtUpdate_Click);
		}
		#endregion

		#region 函数
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{						
			// The requested indices are stored first, so later handlers read what this bind was
			// asked for even if the grid falls back to page 0.
			txtPageIndex.Text = nPageIndex.ToString();
			txtItemIndex.Text = nRowIndex.ToString();

			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			// The filter from tbSearch is placed right after the view name, so the order clause
			// has to be appended after it.
			string sSearchSQL=myWebTools.sGetSearchSQL(tbSearch);

			
			sSearchSQL += " order by sYLBH ";
			//改为用视图
			string sSQL="select * from v_teYLDA "+sSearchSQL;
			DataTable myDataTable;
			myDataTable=new PublicAccess().PublicSearchDataTable(sSQL);
			// The detail caption set in Page_Load is replaced by the row total, so 25 rows give
			// "记录合计：25".
			lblDetailCaption.Text="记录合计："+myDataTable.Rows.Count.ToString();
			dgd.DataSource=myDataTable;		

			// Page indices at or beyond PageCount fall back to page 0; a request for page 6 with 4
			// pages shows page 0.
			if(dgd.PageCount > nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex = 0;
			// A bind that still throws is retried once on page 0.
			try
			{
				dgd.DataBind();				
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();	
			}
			int nID=0;
			// If the page has no row at nRowIndex, nothing is selected and detail is loaded for ID
			// 0; otherwise the first cell supplies the integer ID.
			if(dgd.Items.Count > nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex;
				nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			}	
			else
				dgd.SelectedIndex=-1;
			rGetDetail(nID);
			
			SetEnabled(false);	
							
		}		
		
		private void SetEnabled(bool b)
		{
			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			myWebTools.SetPanelStatus(b);
		}

		private void rGetDetail(int nID)
		{
			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			myWebTools.InvokeDBGetDetail(nID);
		}
		#endregion

		#region dgListFrame事件函数

		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// The panel is unlocked and detail cleared to ID 0 with no rebind, and sYLBH is
			// enabled afterwards so this per-field setting is applied last.
			SetEnabled(true);
			txtStatus.Text = "Insert";
			rGetDetail(0);
			//当按钮为新开时，
			Control objCon;
			objCon=this.MyFindControl(this,"sYLBH");
			if (objCon!=null)
			{
				// The match is on the exact type name, so only a plain TextBox is affected.
				switch(objCon.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						try
						{
							((TextBox)objCon).Enabled=true;
						}
						catch
						{}
						break;
				}  
			}
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// A selected row is required, and Session["nUserID"] must be set for the log call.
			if (dgd.Items.Count == 0 || dgd.SelectedItem == null)
				return;
			int nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");	//日志
			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			myWebTools.InvokeDBDelete(nID);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			// Update keeps the loaded record and disables sYLBH, so that field stays fixed while
			// the panel is editable.
			SetEnabled(true);
			txtStatus.Text = "Update";
			//当按钮为修改时，
			Control objCon;
			objCon=this.MyFindControl(this,"sYLBH");
			if (objCon!=null)
			{
				switch(objCon.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						try
						{
							((TextBox)objCon).Enabled=false;
						}
						catch
						{}
						break;
				}  
			}
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nReturnValue=0;
			if (nReturnValue==-1) myUCButtonList.ibtListSaveAndCancel();
			//登录用户。
			Control objCon;

			// The session user goes into sYHID in both modes; a missing session value is
			// swallowed.
			objCon=this.MyFindControl(this,"sYHID");
			if (objCon!=null)
			{
				switch(objCon.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						try
						{
							((TextBox)objCon).Text=Session["nUserID"].ToString();
						}
						catch
						{}
						break;
				}  
			}
			//物料编号
			objCon=this.MyFindControl(this,"sYLBH");
			// Each required field is checked only when its control is found with the expected
			// type. An empty or whitespace-only text, or no selected sSFHB item, calls
			// ibtListSaveAndCancel, writes an alert script to the response and returns before any
			// save.
			if (objCon!=null)
			{
				switch(objCon.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						if(((TextBox)objCon).Text.Trim().Length==0)
						{
							myUCButtonList.ibtListSaveAndCancel();
							string sReturnPage="<script language= javascript>alert('"+"物料编号不可为空!"+"');</script>";
							Response.Write(sReturnPage);
							return;
						}
						break;
				}					
			}	
			
			//物料简称
			objCon=this.MyFindControl(this,"sYLJC");
			if (objCon!=null)
			{
				switch(objCon.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						if(((TextBox)objCon).Text.Trim().Length==0)
						{
							myUCButtonList.ibtListSaveAndCancel();
							string sReturnPage="<script language= javascript>alert('"+"物料简称不可为空!"+"');</script>";
							Response.Write(sReturnPage);
							return;
						}
						break;
				}					
			}	
			
			//设做环保
			objCon=this.MyFindControl(this,"sSFHB");
			if (objCon!=null)
			{
				switch(objCon.GetType().ToString())
				{
					case "System.Web.UI.WebControls.RadioButtonList":
						if(((RadioButtonList)objCon).SelectedItem==null)
						{
							myUCButtonList.ibtListSaveAndCancel();
							string sReturnPage="<script language= javascript>alert('"+"设做环保选项设定！!"+"');</script>";
							Response.Write(sReturnPage);
							return;
						}
						break;
				}					
			}	
			//物料名称
			objCon=this.MyFindControl(this,"sYLMC");
			if (objCon!=null)
			{
				switch(objCon.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						if(((TextBox)objCon).Text.Trim().Length==0)
						{
							myUCButtonList.ibtListSaveAndCancel();
							string sReturnPage="<script language= javascript>alert('"+"物料名称不可为空!"+"');</script>";
							Response.Write(sReturnPage);
							return;
						}
						break;
				}					
			}	

			// Any status other than "Insert" saves as an update.
			if(txtStatus.Text!="Insert")
			{
				WebTools myWebTools=new WebTools(txtTableName.Text,this);
				nReturnValue=myWebTools.InvokeDBMethod("UpdateRecord");
				if (nReturnValue==-1) myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				WebTools myWebTools=new WebTools(txtTableName.Text,this);
				nReturnValue=myWebTools.InvokeDBMethod("InsertRecord");
				if (nReturnValue==-1) myUCButtonList.ibtListSaveAndCancel();		
			}	
			// A result of -10005 or -10004 from either method gives an alert instead of a rebind,
			// and any other result except -1 rebinds and relocks the panel.
			if(nReturnValue==-10005 || nReturnValue==-10004)
			{
				myUCButtonList.ibtListSaveAndCancel();
				string sReturnPage="<script language= javascript>alert('"+"编号或名称重复!"+"');</script>";
				Response.Write(sReturnPage);
			}
			else if (nReturnValue!=-1)
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the detail and the stored indices change here; the grid is not rebound.
			int nID=0;
			nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Shows the new page with row 0 selected and then records the page actually shown.
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search always starts at page 0, row 0.
			txtPageIndex.Text = "0";
			txtItemIndex.Text = "0";			
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));	
		}

		private void btnDC_Click(object sender, System.EventArgs e)
		{
			// Resets to page 0, row 0 and turns paging off, so the bind puts every matching row
			// into the grid for export.
			txtPageIndex.Text = "0";
			txtItemIndex.Text = "0";

			//导出时不要分页
			dgd.AllowPaging=false;
			
			//导出
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			if (dgd.Items.Count == 0)
				return;
			// The name is "YLDA" followed by today's date in the current culture's short date
			// pattern.
			ExportExcel.exportToExcel(Response, Server, dgd, "YLDA"+System.DateTime.Today.ToString("d"));

			// Paging is restored and the grid rebound on page 0 for display.
			dgd.AllowPaging=true;
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));	
		}
		#endregion
	}
}
