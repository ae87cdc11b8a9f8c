/*
 * A master list-and-detail page for the table named in txtTableName. Each load reads that table's
 * caption from DataDictionaryDB and gives dgd and tbDetail to a WebTools instance. myDataGridBind
 * builds a filtered, ordered select through GetSelectSQL and rebinds dgd at the page and row
 * recorded in txtPageIndex and txtItemIndex. It then loads the selected row's detail through
 * WebTools.InvokeDBGetDetail. The button-list handlers toggle the panel through SetPanelStatus and
 * record "Insert" or "Update" in txtStatus, and saving calls InsertRecord or UpdateRecord by name.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	/// <summary>
	/// teBOMfrm01 的摘要说明。
	/// </summary>
	public class teBOMfrm01 : Web2004.PageBase
	{

		public Web2004.UCButtonList myUCButtonList;
		public Web2004.BomItemControl UCteBOMLJDY1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label txtStatus;
		/// <summary>
		/// txtItemIndex and txtPageIndex keep the grid row and page across postbacks; the handlers
		/// pass them through int.Parse, so they must hold integers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		/// <summary>
		/// The table name given to DataDictionaryDB and to every WebTools instance.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Button btnDYWLQD;
		protected System.Web.UI.WebControls.CheckBox ckb3;
		protected System.Web.UI.WebControls.TextBox txt3;
		protected System.Web.UI.WebControls.CheckBox ckb4;
		protected System.Web.UI.WebControls.TextBox txt4;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label lblDetail;

		/// <summary>
		/// The caption lookup and WebTools setup run on postbacks too; an unknown table returns
		/// early, before any binding.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			string strTableName =txtTableName.Text;
			
			DataDictionaryDB myDB = new DataAccess.DB.DataDictionaryDB();
			//取出要操作的表信息
			DataDictionaryDetail myDDDetail = new DataAccess.Stru.DataDictionaryDetail();
			myDDDetail = myDB.GetTableInfo(strTableName);

			if(myDDDetail == null) return;

			// 显示表的中文标题
			lblCaption.Text = myDDDetail.sObjectCaptionCn + "--列表";

			// 显示表的中文标题
			lblDetailCaption.Text = myDDDetail.sObjectCaptionCn + "--明细";

			WebTools myWebTools;
			myWebTools = new WebTools(this.txtTableName.Text, this);			
			//存储要控制的DataGrid到webTool类中的DataGrid属性
			myWebTools.InitDataGrid(dgd);

			//存储要控制的Panel到webTool类中的Panel属性
			myWebTools.InitPanel(tbDetail);
				
			if (!this.Page.IsPostBack) 
			{
				// 装入字典
				new Web2004.LanguageChange().WriteControlText(this);
				new Web2004.LanguageChange().ReadControlText(this);
				// The first load binds with the panel locked, at the stored page and row.
				SetEnabled(false);
					
				this.myDataGridBind(
					int.Parse(this.txtPageIndex.Text), 
					int.Parse(this.txtItemIndex.Text));
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);

			this.myUCButtonList.ibtInsert.Click +=new EventHandler(ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click +=new EventHandler(ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click +=new EventHandler(ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click +=new EventHandler(ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click +=new EventHandler(ibtUpdate_Click);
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion




	#region ============= 显示页面数据 =====================================
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			// " where 0=0 " lets each optional condition be appended with " and ...", whichever
			// boxes are checked.
			string ZHSelectCon = " where 0=0 ";
			if (this.ckb3.Checked) 
				ZHSelectCon = ZHSelectCon + " and sKHJC = '" + this.txt3.Text.Replace("'", "''") + "'";
			if (this.ckb4.Checked) 
				ZHSelectCon = ZHSelectCon + " and ( sCPBH like '" + this.txt4.Text.Replace("'", "''") + "%' or " 
											+ " sCPJC like '" + this.txt4.Text.Replace("'", "''") + "%' )";  
			ZHSelectCon = ZHSelectCon + "order by sCPBH ,sBBH ";
			string sqlSelect = new DataDictionaryDB().GetSelectSQL(txtTableName.Text, ZHSelectCon);
			PublicAccess myAccess= new PublicAccess();
			DataTable GridDataTable = myAccess.PublicSearchDataTable(sqlSelect);
			dgd.DataSource = GridDataTable;
			
			// DataBind has not yet run here, and if the chosen page still fails the catch rebinds
			// at page 0.
			if (dgd.PageCount > nPageIndex)
				dgd.CurrentPageIndex = nPageIndex;
			else
				dgd.CurrentPageIndex = 0;
			try
			{
				//绑定Grid
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}
			int nID = 0;
			// Restores the remembered row when it exists; otherwise it picks the last row, and an
			// empty grid gets -1, no selected item and nID 0.
			if (dgd.Items.Count > nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex;
				nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
			{
				dgd.SelectedIndex = dgd.Items.Count - 1;
				if (dgd.SelectedItem != null)
					nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			//根据选择的DataGrid列取明细
			this.rGetDetail(nID);
			
			// 设置界面控件状态
			this.SetEnabled(false);

		}

		// 设置panel控件是否可用
		private void SetEnabled(bool b) 
		{
			WebTools myWebTools;
			myWebTools = new WebTools(this.txtTableName.Text, this);	
			
			// Builds a fresh WebTools for the current table on each call.
			myWebTools.SetPanelStatus(b);			
		}

		// 根据数据的ID 取出明细
		private void rGetDetail(int nID)
		{
			WebTools myWebTools;
			myWebTools = new WebTools(this.txtTableName.Text, this);	
			// Id 0 is passed when nothing is selected and for a new record.
			myWebTools.InvokeDBGetDetail(nID);
		}

		#endregion

		#region ============= 主表操作 =========================================
		//添加记录
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			//显示没有记录时的数据
			myDataGridBind(
				int.Parse(this.txtPageIndex.Text), 
				int.Parse(this.txtItemIndex.Text) );
			
			//显示新记录
			rGetDetail(0);

			// The grid is rebound and an empty detail is loaded before the panel is unlocked.
			SetEnabled(true);

			// txtStatus is a Label, and its text survives the postback through view state for
			// ibtSave_Click.
			txtStatus.Text = "Insert";
		}
		//删除记录
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// 如果没有数据行，不允许修改
			if (dgd.Items.Count == 0)
				return ;

			// With rows present, the selected row's first cell is the record id.
			int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			
			// 从Session中取出当前用户，写日志
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(), txtTableName.Text, nID.ToString(), "删除前的值");
			
			//删除记录
			WebTools myWebTools;
			myWebTools = new WebTools(this.txtTableName.Text, this);	
			myWebTools.InvokeDBDelete(nID);

			// Rebinds at the stored position; if the last row was removed, myDataGridBind falls
			// back to the new last row.
			this.myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));	
		}
		//修改记录
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			// 如果没有数据行，不允许修改
			if (dgd.Items.Count == 0)
				return ;

			this.myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));

			SetEnabled(true);
			txtStatus.Text = "Update";
		}

		//保存记录
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int myreturn = 0;

			if (txtStatus.Text != "Insert")
			{
				myreturn = new WebTools(txtTableName.Text, this).InvokeDBMethod("UpdateRecord");

				// A return of -1 sets the button list through ibtListSaveAndCancel and, below,
				// skips the rebind, so the entered values stay on screen.
				if (myreturn == -1)
					myUCButtonList.ibtListSaveAndCancel();

			}
			else
			{	
	
				// 增加记录时,需要自动填入当前用户字段
				TextBox mytxtUserID;
				// Before an insert, a control named "sYHID" is filled with the session user id,
				// but only when its runtime type name is exactly TextBox.
				System.Web.UI.Control ctrl = MyFindControl(this, "sYHID");
				if (ctrl != null)
				{
					switch (ctrl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								mytxtUserID = (TextBox) ctrl;
								mytxtUserID.Text = Session["nUserID"].ToString();
							}
							catch
							{}
							break;
					}
				}

				myreturn = new WebTools(txtTableName.Text, this).InvokeDBMethod("InsertRecord");

				if (myreturn == -1)
					myUCButtonList.ibtListSaveAndCancel();

			}

			// Any result other than -1 rebinds the grid, which relocks the panel.
			if (myreturn != -1)
				myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));

		}
		//取消操作
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// 不允许修改
			this.SetEnabled(false);

			// 条件查询
			myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));
		}
		#endregion
		#region ============= Grid操作 ==========================================
		//datagrid中选择记录,显示明细
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Stores the new page and row in the hidden boxes, then rebinds so that the grid and
			// detail reflect them.
			int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			//明细
            
			rGetDetail(nID);

			// 设置界面控件状态
			this.SetEnabled(false);

			// 记录datagrid 当前页号
			txtPageIndex.Text = dgd.CurrentPageIndex.ToString();

			// 记录datagrid 当前页号的当前行
			txtItemIndex.Text = dgd.SelectedIndex.ToString();

			myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));

		}

		//datagrid的换页操作
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Binds the new page at row 0, then records the page and row the grid actually ended
			// on, since myDataGridBind may have reset them.
			myDataGridBind(e.NewPageIndex, 0);
			this.txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

        private void btnDYWLQD_Click(object sender, System.EventArgs e)
        {
            // 如果没有选中的数据行，不能打印
            if (dgd.SelectedItem == null)
                return ;

            // Shows UCteBOMLJDY1 and binds it at page 0, row 0 for the selected BOM id.
            int nBOMZDID = int.Parse(dgd.SelectedItem.Cells[0].Text);
            this.UCteBOMLJDY1.Visible = true;
            UCteBOMLJDY1.myDataGridBind(0, 0, nBOMZDID);
        }

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// 条件查询
			myDataGridBind(int.Parse(this.txtPageIndex.Text), int.Parse(this.txtItemIndex.Text));
		}

		#endregion
	}
}
