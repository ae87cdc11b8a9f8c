/*
 * Maintenance page for the table named in txtTableName, with a paged DataGrid of its rows ordered
 * by sWLLBBH and a detail panel driven by the myUCButtonList buttons. WebTools sets up the grid
 * and panel on each request that finds dictionary info, and data is bound on the first request and
 * again after each action. The page and row indices travel in txtPageIndex and txtItemIndex, and
 * txtStatus holds the mode that ibtSave_Click reads on a later postback.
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

	using DataAccess.Stru;
	using DataAccess.DB;

	/// <summary>
	///		teWLLBfrm01 的摘要说明。
	/// </summary>
	public class teWLLBfrm01 : PageBase
	{
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label txtStatus;
	
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			// 
			// teWLLBfrm01
			// 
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
			// Without dictionary info for the table, nothing is set up or bound.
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
			myWebTools.InitDataGrid(dgd);
			myWebTools.InitPanel(tbDetail);

			//初始化
			if(!this.Page.IsPostBack)
			{
				// Language setup and the first bind happen only on the first request, and later
				// binds come from the handlers.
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
			// The designer wiring runs just before this, and the button handlers below are
			// attached during init so they exist before postback events are raised.
			base.OnInit(e);
			CALDETEC_PageInit(this);
			myUCButtonList.ibtInsert.Click += new EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new EventHandler(this.ibtUpdate_Click);
		}
		#endregion

		#region 函数
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sSQL="";
			sSQL=new DataDictionaryDB().GetSelectSQL(txtTableName.Text," order by sWLLBBH");			
			DataTable myDataTable;
			myDataTable=new PublicAccess().PublicSearchDataTable(sSQL);
			dgd.DataSource=myDataTable;	
			
			// A stored page index below PageCount is kept, and otherwise page 0 is used; with
			// nPageIndex 4 and PageCount 3, page 0 is shown.
			if(dgd.PageCount > nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex = 0;
			// If binding still throws, for example on a page index the new result cannot reach, it
			// is retried on page 0.
			try
			{
				dgd.DataBind();				
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();	
			}
			// The first cell of a row holds its integer ID, and when the page has no row at
			// nRowIndex nothing is selected and detail is loaded for ID 0.
			int nID=0;
			if(dgd.Items.Count > nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex;
				nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			}	
			else
				dgd.SelectedIndex=-1;
			rGetDetail(nID);
			
			// The panel ends locked, so callers that want editing enable it after this call.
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
			// The rebind comes first because it reloads the selected row and locks the panel, so
			// loading ID 0 and unlocking must follow it.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			rGetDetail(0);
			SetEnabled(true);
			txtStatus.Text = "Insert";
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Session["nUserID"] must be set, or the log call throws before the delete.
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
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			SetEnabled(true);
			txtStatus.Text = "Update";
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nReturnValue=0;
			if (nReturnValue==-1) myUCButtonList.ibtListSaveAndCancel();

			// Any status other than "Insert", including an empty one, saves as an update.
			if(txtStatus.Text!="Insert")
			{
				WebTools myWebTools=new WebTools(txtTableName.Text,this);
				nReturnValue=myWebTools.InvokeDBMethod("UpdateRecord");
				if (nReturnValue==-1) myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				//登录用户。
				System.Web.UI.Control objCon;
				// On insert, the sYHID text box, when found as a plain TextBox, gets the session
				// user; a missing session value is swallowed and leaves the box unchanged.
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
				WebTools myWebTools=new WebTools(txtTableName.Text,this);
				nReturnValue=myWebTools.InvokeDBMethod("InsertRecord");
				if (nReturnValue==-1) myUCButtonList.ibtListSaveAndCancel();
			}					
			// A -1 result skips the rebind.
			if (nReturnValue!=-1)
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID=0;
			nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			// The clicked page and row are stored before rebinding, so the rebind reselects the
			// same row.
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Shows the new page with row 0 selected, then records the page actually shown, which
			// is 0 if the fallback was taken.
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

		#endregion
		
		
	}
}
