/*
 * Generic list-and-detail editor for the table named in txtTableName. On every request, WebTools
 * builds the grid, detail panel and search table from that table's dictionary entry, and the
 * button-list control drives insert, update, save, delete and cancel. The current page and row are
 * kept in txtPageIndex and txtItemIndex across postbacks. Most handlers end in myDataGridBind,
 * which rebinds, reloads the selected row's detail and locks the panel. txtStatus records whether
 * Save inserts or updates.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess.DB;
using DataAccess.Stru ;
using DataAccess;

namespace Web2004
{
	/// <summary>
	/// stHCDAfrm01 的摘要说明。
	/// </summary>
	public class  stHCDAfrm01 : PageBase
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
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label txtStatus;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string strTableName=txtTableName.Text ;			
			// This runs on postbacks too, before the control event handlers; when GetTableInfo
			// finds no entry the method returns and nothing is built or bound.
			DataDictionaryDetail  odd=new DataDictionaryDB().GetTableInfo(strTableName);
			if(odd==null)
				return;

			lblCaption.Text=odd.sObjectCaptionCn+"--列表";
			lblDetailCaption.Text=odd.sObjectCaptionCn+"--明细";

			WebTools objWebTools=new WebTools(txtTableName.Text ,this);
			objWebTools.InitDataGrid(dgd);
			objWebTools.InitPanel(tbDetail);
			objWebTools.InitSearchTable(tbSearch);
			
			if(!this.Page.IsPostBack)
			{
				//语言	 	
				LanguageChange mlanguage = new LanguageChange();
				mlanguage.WriteControlText(this);
				mlanguage.ReadControlText(this);

				
				
                // txtPageIndex and txtItemIndex must hold integers, since int.Parse throws
                // otherwise.
                this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
				this.SetEnabled(false);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			
			base.OnInit(e);
			this.CALDETEC_PageInit(this);

			this.myUCButtonList .ibtInsert .Click +=new EventHandler(ibtInsert_Click);
			this.myUCButtonList .ibtSave.Click +=new EventHandler(ibtSave_Click);
			this.myUCButtonList .ibtDelete .Click +=new EventHandler(ibtDelete_Click);
			this.myUCButtonList .ibtCancel.Click +=new EventHandler(ibtCancel_Click );
			
			this.myUCButtonList .ibtUpdate .Click +=new EventHandler(ibtUpdate_Click);
			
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 重绑
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			WebTools objWebTools=new WebTools(txtTableName.Text ,this);

			string SqlWhere=objWebTools.sGetSearchSQL(tbSearch);
			//加附加条件
			SqlWhere=SqlWhere+" order by sHCBH ";
			string SqlCommand=new DataDictionaryDB().GetSelectSQL(txtTableName.Text,SqlWhere);		

			DataTable dt=new PublicAccess().PublicSearchDataTable(SqlCommand);
			dgd.DataSource =dt;
			// PageCount still comes from the previous binding; if the requested page no longer
			// exists, DataBind throws and the catch retries on page 0.
			if(dgd.PageCount >nPageIndex)
				dgd.CurrentPageIndex =nPageIndex;
			else
				dgd.CurrentPageIndex=0;
			
			try{dgd.DataBind();}catch
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();

			}
			// With no row at nRowIndex the selection is cleared and nID stays 0, so rGetDetail is
			// called with 0.
			int nID=0;
			if(dgd.Items.Count >nRowIndex)
			{
				dgd.SelectedIndex =nRowIndex;
				nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
				dgd.SelectedIndex=-1;
			this.rGetDetail(nID);
			this.SetEnabled(false);
			
		}

		/// <summary>
		/// 设置输出区域可用
		/// </summary>
		private void SetEnabled(bool b)
		{
			WebTools objWebTools=new WebTools(txtTableName.Text ,this);
			objWebTools.SetPanelStatus(b);
		}

		/// <summary>
		/// 提取记录的信息,
		/// </summary>
		private void rGetDetail( int nID)
		{
			WebTools objWebTools=new WebTools(txtTableName.Text ,this);
			objWebTools.InvokeDBGetDetail(nID);
		}

	

		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// The rebind first loads the selected row's detail, and rGetDetail(0) then replaces it
			// with the detail for ID 0 before the panel is unlocked.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		    this.rGetDetail(0);
			this.SetEnabled(true);			
			this.txtStatus.Text="Insert";

		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing happens unless a row is selected. After the delete, the stored row index may
			// point past the page, in which case myDataGridBind clears the selection.
			if(dgd.Items.Count==0 || dgd.SelectedItem==null)
				return;
			int nID=int.Parse (dgd.SelectedItem.Cells[0].Text);
			//更新日志
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString() ,txtTableName.Text  ,nID.ToString (),"删除前的值");

			WebTools objWebTools=new WebTools(txtTableName.Text ,this);
			objWebTools.InvokeDBDelete(nID);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
             myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));			
			this.SetEnabled(true);
			this.txtStatus.Text="Update";

		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int result=0;
			// Any status other than "Insert", including an empty one, goes to UpdateRecord.
			if(this.txtStatus.Text !="Insert")
			{
				result=new WebTools(txtTableName.Text ,this).InvokeDBMethod("UpdateRecord");
			}
			else
			{
				Control oControl =base.MyFindControl(this,"sYHID");
				// The type name must equal the TextBox name exactly, so a control of a TextBox
				// subclass is not filled with the session's nUserID.
				if(oControl !=null)switch(oControl.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						try
						{
							((TextBox)oControl).Text =Session["nUserID"].ToString();
						}
						catch
						{}
					break; 				

				}

				result=new WebTools(txtTableName.Text ,this).InvokeDBMethod("InsertRecord");

			}
			
			// For -10005 and -10004 the button list is reset and an alert is shown. For -1 nothing
			// more happens, so the panel keeps its entries, and any other result rebinds and locks
			// the panel.
			if(result==-10005 || result==-10004)//供应商编号或物料编号不正
			{
				this.myUCButtonList .ibtListSaveAndCancel() ;//end error
				string stOut="<script language= javascript>alert('供应商编号或物料编号不正确!');</script>";
				Response.Write(stOut);

			}
			else if (result != -1)
			this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));

			
			

			
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
            this.SetEnabled(false);
			this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID=int.Parse (dgd.SelectedItem.Cells[0].Text);
			this.rGetDetail(nID);
			this.SetEnabled(false);
			
			// Stores the new page and row, then rebinds, which loads the same detail again.
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString ();
			txtItemIndex.Text=dgd.SelectedIndex.ToString ();
            this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
			// These are read back after the bind, so the stored page is the one actually shown, or
			// 0 if the requested page fell back.
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text=dgd.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search starts at page 0, row 0.
			txtPageIndex.Text="0";
			txtItemIndex.Text="0";
			this.myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

	}
}
