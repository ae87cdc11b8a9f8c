/*
 * Drives a list-and-detail maintenance page whose grid, detail panel and search table are built by
 * WebTools from the data dictionary entry named in txtTableName. Page_Load rebuilds those controls
 * on every request before events run, and returns early when the table has no dictionary entry.
 * Most handlers end in myDataGridBind, which lists the filtered rows, selects the row given by
 * txtPageIndex and txtItemIndex, and loads that row's detail. The UCButtonList buttons switch the
 * panel between viewing, Insert and Update, and Save picks InsertRecord or UpdateRecord from
 * txtStatus. Two further buttons export the list to Excel and open a report window for the vendor
 * code shown in the panel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


using DataAccess.Stru;
using DataAccess.DB;



namespace Web2004
{
	public class acGYSDAform01 : PageBase
	{
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgd; //列表
		protected System.Web.UI.WebControls.Table tbDetail; //详细容器
		protected System.Web.UI.WebControls.Label lblDetailCaption; //明细标题
		protected System.Web.UI.WebControls.TextBox txtTableName; //主表名
		protected System.Web.UI.WebControls.Table tbInVisable; //隐藏容器
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
		protected System.Web.UI.WebControls.Label lblCaption; //列表标题
		protected System.Web.UI.WebControls.TextBox txtWhere;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.Button btnDY;
		protected System.Web.UI.WebControls.Label txtStatus; //当前操作 Insert 和Update	

		private void Page_Load(object sender, System.EventArgs e)
		{
			string TableName= txtTableName.Text;
			DataDictionaryDB dd=new DataDictionaryDB();
			DataDictionaryDetail tableinfo=dd.GetTableInfo(TableName);
			// Without dictionary data nothing below runs, so the captions, grid, panel and search
			// table stay unbuilt.
			if (tableinfo == null) return ; //无配置信息则退出
			this.lblCaption.Text=tableinfo.sObjectCaptionCn + "--列表";
			this.lblDetailCaption.Text=tableinfo.sObjectCaptionCn + "--明细";

			// The grid columns, detail fields and search fields are created in code. They must be
			// rebuilt on each request, postbacks included, so their posted values and events are
			// restored.
			WebTools	myWebTools=new WebTools(txtTableName.Text,this);
			myWebTools.InitDataGrid(this.dgd); //初始列表
			myWebTools.InitPanel(this.tbDetail ); //初始皤
			myWebTools.InitSearchTable(this.tbSearch); //初始查询容器		


			if (!Page.IsPostBack) 
			{
				new LanguageChange().WriteControlText(this);								// 写多语言属性（后从表中动态选出填充控件的Text)
				new LanguageChange().ReadControlText(this);									// 写资料属性（后从资料表中动态选出填充控件的Attributes)  
				
				// The first load starts from the page and row held in txtPageIndex and
				// txtItemIndex, which must contain integers for int.Parse.
				myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text)); //显示列表		
				SetEnabled(false); //设定页面标签、明细、列表按钮状态	
			}				

		}
		protected override void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);//做权限校验，和设置页面浏览时选样式
			this.myUCButtonList.ibtInsert.Click  += new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click  += new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click  += new System.EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click  += new System.EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click  += new System.EventHandler(this.ibtUpdate_Click);
		}

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.btnDY.Click += new System.EventHandler(this.btnDY_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			
			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			// sGetSearchSQL produces the WHERE part from the search inputs. GetSelectSQL combines
			// that WHERE part with the table name into the full query.
			string strSearch=myWebTools.sGetSearchSQL(this.tbSearch); //取得查询的Where部分
			strSearch=strSearch + " order by sGYSBH " ; //加排序

			DataDictionaryDB dd=new DataDictionaryDB();
			string SQLSelect = dd.GetSelectSQL(txtTableName.Text,strSearch);			
						
			PublicAccess pa=new PublicAccess();			
			DataTable dt;//存放要查询的数据集
			dt = pa.PublicSearchDataTable(SQLSelect);

			this.dgd.DataSource = dt; 
			// PageCount comes from the previous binding, so a shorter result is caught when
			// DataBind throws and the catch rebinds at page 0.
			if ( dgd.PageCount > nPageIndex) 
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex = 0;
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}
			
			// A requested row past the end of the page selects nothing and leaves nID at 0, which
			// is the same id ibtInsert_Click passes to rGetDetail. Otherwise cell 0 of the chosen
			// row is read as the record id.
			int nID=0;
			if (dgd.Items.Count > nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex;
				nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			rGetDetail(nID);
			// Every rebind returns the panel to read-only, so Insert and Update call
			// SetEnabled(true) after binding.
			SetEnabled(false);
		}
		private void SetEnabled(bool b)
		{			
			WebTools	myWebTools=new WebTools(txtTableName.Text,this);	
			myWebTools.SetPanelStatus(b);
		}
		//得到明细
		private void rGetDetail(int nID)
		{
            new WebTools(txtTableName.Text, this).InvokeDBGetDetail(nID);
		}
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// After the list is rebound, the detail is loaded for id 0 and the panel is opened.
			// txtStatus then tells Save to insert.
			myDataGridBind(int.Parse(this.txtPageIndex.Text ),int.Parse(this.txtItemIndex.Text )); //再次显示列表	
			rGetDetail(0);
			SetEnabled(true);
			txtStatus.Text = "Insert";		
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// The handler returns when no selected row is in range. The log entry, labelled as the
			// values before deletion, is written with the session user id before the record is
			// removed.
			if(dgd.Items.Count == 0 || dgd.SelectedIndex < 0 || dgd.SelectedIndex >= dgd.Items.Count) return;
			int nID=int.Parse(dgd.SelectedItem.Cells[0].Text);

			// 写删除前的实体历史记录
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");	
            new WebTools(txtTableName.Text, this).InvokeDBDelete(nID);
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text)); //再次显示列表	
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(int.Parse(this.txtPageIndex.Text ),int.Parse(this.txtItemIndex.Text )); //再次显示列表	
			SetEnabled(true);
			txtStatus.Text = "Update";		
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nID=0;
			if(nID == -1) myUCButtonList.ibtListSaveAndCancel();//退出

			// Any status other than "Insert", including an empty one, is saved as an update. A
			// result of -1 calls ibtListSaveAndCancel instead of rebinding the list.
			if(txtStatus.Text != "Insert" )
			{
				nID= new WebTools(txtTableName.Text,this).InvokeDBMethod("UpdateRecord"); 								
				if(nID == -1) myUCButtonList.ibtListSaveAndCancel();//退出	
			}
			else
			{//增加新纪录时要做的动作，例如给日期等一些默认值				
				// 写入人编
				Control myControl = MyFindControl(this,"sYHID");
				if( myControl != null )
				{					
					// The type name must be exactly TextBox, so a subclass is left unchanged. A
					// missing session user leaves the field as it was, because the exception is
					// swallowed.
					switch(myControl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox) myControl).Text= Session["nUserID"].ToString();
							}
							catch
							{																	
							}
							break;
					}                    				
				}

				nID = new WebTools(txtTableName.Text,this).InvokeDBMethod("InsertRecord"); 								
				if(nID == -1) myUCButtonList.ibtListSaveAndCancel();//退出	
			}

			if(nID != -1)
				myDataGridBind(int.Parse(this.txtPageIndex.Text ),int.Parse(this.txtItemIndex.Text )); //再次显示列表	
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{			
			SetEnabled(false);
			myDataGridBind(int.Parse(this.txtPageIndex.Text ),int.Parse(this.txtItemIndex.Text )); //再次显示列表	
		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{					 						
			// The grid's page and row are stored before the rebind, so the same row is reselected
			// and later handlers restore it.
			int nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			this.txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			this.txtItemIndex.Text = dgd.SelectedIndex.ToString();
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text)); //再次显示列表	
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The indexes are stored after binding, so if the page was clamped back to 0, page 0
			// is what gets saved.
			myDataGridBind( e.NewPageIndex,0);
			this.txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			this.txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search always starts at the first page and row.
			this.txtPageIndex.Text = "0";
			this.txtItemIndex.Text = "0";
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text)); //再次显示列表		
		}


		private void btnDY_Click(object sender, System.EventArgs e)
		{	
			string strVendorCode="";			
			// Reads the vendor code from the panel's txtsGYSBH box; any other control type leaves
			// the code empty.
			Control  myControl=MyFindControl(this,"txtsGYSBH");										
			if( myControl != null )
						{					
							switch(myControl.GetType().ToString())
							{
								case "System.Web.UI.WebControls.TextBox":
									try
									{
										strVendorCode= ((TextBox) myControl).Text ;
									}
									catch
									{																	
									}
									break;
							}                  
						}
			string RepeInfo="";
			RepeInfo="<script language='JavaScript'>";
			// UrlEncode formats the code for the query string, and replacing ' with %27 keeps it
			// from ending the quoted JavaScript string. The script is written straight into the
			// response and opens rptVendor.aspx in a window named report.
			RepeInfo=RepeInfo+"\twindow.open ('rptVendor.aspx?sVendorCode=" + HttpUtility.UrlEncode(strVendorCode).Replace("'", "%27") + "', 'report','') </script>";
			Response.Write(RepeInfo);  
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text)); //再次显示列表	
		}
	
		private void btnDC_Click(object sender, System.EventArgs e)
		{           
            
            WebTools	myWebTools=new WebTools(txtTableName.Text,this);
            string strSearch=myWebTools.sGetSearchSQL(this.tbSearch); //取得查询的Where部分
            strSearch = strSearch + " order by sGYSBH " ; //加排序

            // The export has its own column list from v_acGYSDA but uses the grid's WHERE and
            // ordering. It therefore covers every matching row rather than one page.
            string strSelect = "SELECT sGYSBH, sGYSJC, sGYSMC, sGYSDZ, sGYSLXR, sGYSLXDH, sGYSCZ,        sSKBZ, sJSFSMC  FROM v_acGYSDA " + strSearch; 			
			PublicAccess pa=new PublicAccess();			
			DataTable dt ;//存放要查询的数据集
		
			dt = pa.PublicSearchDataTable(strSelect);	
			
			


			// Nothing is exported for an empty result. Year, month and day are joined without
			// padding, so month 3 and day 5 end the name in ...35.
			if( dt.Rows.Count > 0 ) 
            ExportExcel.exportToExcel(Response, this.Server,dt,"GYS"+System.DateTime.Today.Year.ToString()+System.DateTime.Today.Month.ToString()+System.DateTime.Today.Day.ToString());
       
            myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text)); //再次显示列表				
        }

               
	} ///end class
}
