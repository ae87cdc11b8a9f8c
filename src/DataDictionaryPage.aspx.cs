/*
 * Maintains the rows of one database table whose name comes from txtTableName, showing them in a
 * paged grid with a detail panel beside it. Page_Load reads the table's caption and has WebTools
 * build the grid and the panel. The button-list clicks switch between viewing, Insert mode and
 * Update mode, and save routes to "UpdateRecord" or "InsertRecord". The hidden boxes txtPageIndex
 * and txtItemIndex carry the grid position across postbacks, and txtStatus carries the mode.
 * myDataGridBind re-queries the table, restores that position, loads the selected row's detail by
 * the ID in cell 0 and locks the panel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public class DataDictionaryPage : PageBase
	{

		/// <summary>
		/// Its five image buttons are wired to this page's handlers in OnInit.
		/// </summary>
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// Holds the grid page and row between postbacks, and most handlers run Int32.Parse on
		/// both, so both must always hold integer text.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		/// <summary>
		/// Despite its name this is a Label; it holds "Insert" or "Update", and ibtSave_Click uses
		/// it to choose the save path.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string sTableName ;
			sTableName = txtTableName.Text;
			DataDictionaryDetail DataList;
			DataDictionaryDB myDB = new DataDictionaryDB();
            DataList = myDB.GetTableInfo(sTableName);
			// When no metadata exists for the table name, the method returns before the captions,
			// the grid or the panel are set up, so nothing is bound.
			if (DataList == null) return;
			string s;
			s = DataList.sObjectCaptionCn;
			lblCaption.Text = s + "--列表";
			lblDetailCaption.Text = s +"--明细";

			// This runs on every request, including postbacks. ASP.NET raises Load before control
			// events, so the grid and panel are built before any click handler rebinds them.
			WebTools myTools = new WebTools(txtTableName.Text,this);
			myTools.InitDataGrid(dgd);
			myTools.InitPanel(tbDetail);
			
			
			if (!this.Page.IsPostBack)
			{//初始化
                LanguageChange TheTools = new LanguageChange();
			    TheTools.WriteControlText(this);
			    TheTools.ReadControlText(this);
			
				// On the first request the grid opens at the page and row already held in the
				// hidden boxes.
				myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
				SetEnabled(false);

			}
		}
		/// <summary>
		/// 代码初始化 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		    CALDETEC_PageInit(this);
		    // The handlers are attached during Init so that a click posted back from the user
		    // control finds them in place when postback events are raised.
		    myUCButtonList.ibtInsert.Click +=new System.EventHandler(ibtInsert_Click);//插入按钮
		    myUCButtonList.ibtSave.Click +=new System.EventHandler(ibtSave_Click);//保存按钮
		    myUCButtonList.ibtDelete.Click +=new System.EventHandler(ibtDelete_Click);//删除按钮
		    myUCButtonList.ibtCancel.Click +=new System.EventHandler(ibtCancel_Click);//取消按钮
		    myUCButtonList.ibtUpdate.Click +=new System.EventHandler(ibtUpdate_Click);//更新按钮

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		/// <summary>
		/// 绑定DATAGRID; 并且同时解绑定DETAIL的内容
		/// </summary>
		/// <param name="nPageIndex">显示第几页</param>
		/// <param name="nRowIndex">在此页中的第几行</param>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sql	= new DataDictionaryDB().GetSelectSQL(txtTableName.Text,"");
			PublicAccess da = new PublicAccess();
			DataTable dt = da.PublicSearchDataTable(sql);
			dgd.DataSource = dt;
			// A requested page that is not below PageCount falls back to page 0.
			if (dgd.PageCount > nPageIndex) dgd.CurrentPageIndex = nPageIndex;
			else dgd.CurrentPageIndex = 0;
			// DataGrid throws when CurrentPageIndex is out of range for the new data, for example
			// after deletions shrink the table; the catch retries from page 0.
			try
			{
			    dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();
			}
			// When the stored row is beyond the items on this page (row 5 on a page of 3 items),
			// nothing is selected and the detail is loaded for ID 0.
			int nID = 0;
			if (dgd.Items.Count>nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex;
				// Cell 0 of each row must hold the integer record ID; the delete and select
				// handlers read the same cell.
				nID =Int32.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
				dgd.SelectedIndex=-1;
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
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
			// Loads the detail for ID 0, the value myDataGridBind uses when no row is selected.
			// The order matters because myDataGridBind locks the panel, so SetEnabled(true) has to
			// come after it.
			rGetDetail(0); 
			SetEnabled(true);
			txtStatus.Text = "Insert";
		}
		
		/// <summary>
		/// 删除按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if (dgd.Items.Count==0 || dgd.SelectedItem==null) return;
			int nID = Int32.Parse(dgd.SelectedItem.Cells[0].Text);
			DataDictionaryDB dbTools = new DataDictionaryDB();
			// The log entry is written before the delete, and it needs Session["nUserID"] to be
			// set.
			dbTools.WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");
			WebTools TheTools = new WebTools(txtTableName.Text,this);
			TheTools.InvokeDBDelete(nID);
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
		}
		
		/// <summary>
		/// 更新按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			// Rebinding locks the panel, so the panel is unlocked only afterwards.
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
			SetEnabled(true);
			txtStatus.Text = "Update";
		}

		/// <summary>
		/// 保存按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int iResult = 0;
			// Any status other than "Insert", including an empty one, is saved as an update.
			if (txtStatus.Text !="Insert") //判断是修改保存还是？新增保存
			{//
				WebTools TheTools = new WebTools(txtTableName.Text,this);
				iResult=TheTools.InvokeDBMethod("UpdateRecord");
				// A result of -1 calls ibtListSaveAndCancel and skips the rebind at the end of the
				// method.
				if (iResult ==-1) myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				Control c;
				// When a control named sYHID exists and is exactly a TextBox, it receives the
				// session user ID before the insert. If the session value is missing, the empty
				// catch leaves the box unchanged.
				c=MyFindControl(this,"sYHID");
				if (c != null)
				{
					switch (c.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox)c).Text= Session["nUserID"].ToString();
							}
							catch
							{
							}
							break;
					}
				}
				WebTools TheTools = new WebTools(txtTableName.Text,this);
				iResult=TheTools.InvokeDBMethod("InsertRecord");
				if (iResult==-1) myUCButtonList.ibtListSaveAndCancel();
			}
			// Only a result other than -1 rebinds the grid at the stored position.
			if (iResult != -1)
				myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));

		}

		/// <summary>
		/// 取消按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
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
			// The new page and row are saved to the hidden boxes before rebinding. The rebind then
			// repeats the detail load and the lock at that position.
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
			myDataGridBind(Int32.Parse(txtPageIndex.Text),Int32.Parse(txtItemIndex.Text));
		}
		
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Binds the new page at row 0, then records the page actually shown, which can fall
			// back to 0, along with the selection.
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}
	}
}
