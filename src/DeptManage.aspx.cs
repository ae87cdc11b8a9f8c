/*
 * Maintains department records with a grid and an edit form. The grid is filled from the vw_Dept
 * query in sDeptListSql through PublicAccess. Selecting a row loads that department's DeptDB
 * record into the fields, which stay disabled until Insert or Update enables them. txtDeptID holds
 * the ID being edited: Insert sets it to 0, and Save uses that value to choose between nInsertDept
 * and nUpdateDept before rebinding. The button-list control's Click events are wired in OnInit
 * after base initialisation and CALDETEC_PageInit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
namespace Web2004
{
	public class DeptManage : PageBase
	{
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.TextBox txtSql;
		protected System.Web.UI.WebControls.TextBox txtDeptCode;
		protected System.Web.UI.WebControls.TextBox txtDeptName;
		protected System.Web.UI.WebControls.TextBox txtManager;
		protected System.Web.UI.WebControls.Label lblDeptCode;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtDeptID;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlFGS;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// DeptID must stay the first column, because the selected row's Cells[0] is parsed as the
		/// department ID.
		/// </summary>
		private const string sDeptListSql="select DeptID, DeptCode ,DeptName,Manager ,nFGSID,CompanyName  from vw_Dept order by DeptCode";
		//页面载入
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				// ddlFGS is filled before PageRefresh, because loading a department's details
				// selects an item in this list by value.
				myBindFGS(ddlFGS,0);
				// myDataGridBind queries sDeptListSql directly rather than reading this text box.
				txtSql.Text=sDeptListSql;
				PageRefresh();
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
			// The page's own init runs before the user control's button events are subscribed.
			this.CALDETEC_PageInit(this);
			this.myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click   +=new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click +=new System.EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click +=new System.EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
		}
		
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
 		
		#region 私有方法
		private void PageRefresh()
		{
			myDataGridBind(0,0);				
		}
		private void SetEnabled(bool b)
		{
			txtDeptCode.Enabled=b;
			txtDeptName.Enabled=b;
			txtManager.Enabled=b;
			ddlFGS.Enabled=b;//分公司
		}
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sSql=sDeptListSql;
			System.Data.DataTable dtGrid= new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSql);
			dgd.DataSource=dtGrid;
			// If the requested page is beyond the last one, the grid goes back to page 0. With two
			// pages (0 and 1), asking for page 2 shows page 0.
			if (dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;
			else
				dgd.CurrentPageIndex=0;

			dgd.DataBind();
			//是否选中行
			if (dgd.Items.Count>nRowIndex)
			{
				dgd.SelectedIndex=nRowIndex;
				int SelectID= int.Parse(dgd.SelectedItem.Cells[0].Text);
				rGetDetail(SelectID);
			}
			// Every rebind leaves the form read-only.
			SetEnabled(false);

		}
		private void rGetDetail(int nID)
		{
			// An ID of 0, used by Insert, clears only the three text fields. RadioButtonList1 and
			// ddlFGS keep their previous selection.
			if (nID>0)
			{
				DataAccess.Stru.DeptDetail myInfo=new DeptDB().GetDeptInfo(nID);
				txtDeptID.Text=myInfo.nDeptID.ToString();

				txtDeptCode.Text=myInfo.sDeptCode;
				txtDeptName.Text=myInfo.sDeptName ;
				txtManager.Text =myInfo.sManager;
				RadioButtonList1.SelectedIndex=myInfo.nDeptType;//部门类型
				try
				{
					// The old selection is cleared first so that only one item ends up selected.
					// If no item has the stored nFGSID, FindByValue returns null and the catch
					// leaves nothing selected.
					ddlFGS.SelectedIndex=-1;
					ddlFGS.Items.FindByValue(myInfo.nFGSID.ToString()).Selected=true;
				}
				catch{}
			}
			else
			{//显示空
				txtDeptCode.Text="";
				txtDeptName.Text="";
				txtManager.Text ="";
			}
		}
		#endregion
		#region 处理功能按钮操作
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
            // An ID of 0 tells Save to insert rather than update.
            this.txtDeptID.Text="0";
			rGetDetail(0);//清空项
			SetEnabled(true);
		}//ibtInsert_Click

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Deletes the department whose ID is in txtDeptID, then rebinds at page 0, row 0.
			new DataAccess.DB.DeptDB().nDeleteDept(int.Parse(txtDeptID.Text));
			myDataGridBind(0,0);		
		}//ibtDelete_Click

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
		
		}//ibtUpdate_Click

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			//首先取得该部门原来详细资料
			DataAccess.Stru.DeptDetail detailInfo=new DeptDB().GetDeptInfo(int.Parse(txtDeptID.Text));
			//用页面输入信息覆盖原来的
			detailInfo.sDeptCode=txtDeptCode.Text;
			detailInfo.sDeptName= txtDeptName.Text;
			detailInfo.sManager = txtManager.Text;
			detailInfo.nFGSID=int.Parse(ddlFGS.SelectedItem.Value);
			detailInfo.nDeptType = RadioButtonList1.SelectedIndex;//部门类型

			//插入新内容
			if (int.Parse(txtDeptID.Text) >0 )
			{//update
				// A positive ID updates the record and keeps the current page and selected row.
				// Otherwise the record is inserted and row 0 of the current page is reselected.
				new DeptDB().nUpdateDept(detailInfo);
				myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);
			}
			else
			{
				new DeptDB().nInsertDept(detailInfo);
				myDataGridBind(dgd.CurrentPageIndex,0);
			}
			myUCButtonList.ibtListRefresh();
		}//ibtSave_Click

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{//当前行退出编辑状态
			SetEnabled(false);
		}//ibtCancel_Click
		#endregion
		#region 处理DataGrid事件
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Moving to another page always selects that page's first row.
			myDataGridBind(e.NewPageIndex,0);
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reads the ID from the first cell of the chosen row, loads it into the form and keeps
			// the form read-only.
			int SelectID= int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(SelectID);			
			SetEnabled(false);
		}

		#endregion
	}//public DeptManage
}
