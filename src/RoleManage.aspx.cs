/*
 * Maintains roles: a grid lists all roles, and the fields beside it show the selected role's name,
 * default URL, description and system role. The fields stay locked until insert or update unlocks
 * them, and txtStatus records which of the two was chosen so that save, on a later postback, knows
 * whether to insert or update. A negative result from RolesDB is looked up in ErrorInformationsDB
 * and shown as a script alert. After delete and save, PageRefresh reloads the system-role list and
 * the grid, and the rebind ends in RoleDisplay, which locks the fields again.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess;
	using DataAccess.Stru;
	using DataAccess.DB;

	public class RoleManage : PageBase
	{
		public UCButtonList myUCButtonList ;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// Holds "Insert" or "Update" between the button click that unlocks the fields and the save
		/// postback.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStatus;
		protected System.Web.UI.WebControls.DataGrid dgdRole;
		protected System.Web.UI.WebControls.Label lblsRoleName;
		protected System.Web.UI.WebControls.Label lblsDefaultURL;
		protected System.Web.UI.WebControls.TextBox txtsDefaultURL;
		protected System.Web.UI.WebControls.Label lblsRoleDescription;
		protected System.Web.UI.WebControls.TextBox txtsRoleDescription;
		protected System.Web.UI.WebControls.TextBox txtsRoleName;
		/// <summary>
		/// Holds the displayed role's ID; the update path of ibtSave_Click reads it back.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnRoleID;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Label lblnSystemRole;
		protected System.Web.UI.WebControls.DropDownList ddlnSystemRole;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvnSystemRole;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvsRoleName;
 

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!this.Page.IsPostBack)
			{
				LanguageChange myLanguageChange = new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);

				PageRefresh() ;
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
			
			myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click) ;
			myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click) ;
			myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click) ;
			myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click) ;
			myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click) ;
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.dgdRole.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdRole_PageIndexChanged);
			this.dgdRole.SelectedIndexChanged += new System.EventHandler(this.dgdRole_SelectedIndexChanged);
			this.ddlnSystemRole.SelectedIndexChanged += new System.EventHandler(this.ddlnSystemRole_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void PageRefresh()
		{
			SystemRoleBind() ;
			RoleBind() ;
		}

		#region 系统角色绑定
		/// <summary>
		/// System roles are runtime parameters named SystemRole; each option shows
		/// sParameterCaption and carries nID, which RoleDisplay matches against a role's
		/// nSystemRole.
		/// </summary>
		private void SystemRoleBind()
		{
			RunTimeParameterDB myRunTimeParameterDB = new RunTimeParameterDB() ;

			RunTimeParameterDetail[] myRunTimeParameterDetail = myRunTimeParameterDB.GetRunTimeParameterInfo("*","sParameterName","='SystemRole'") ;
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(myRunTimeParameterDetail,typeof(RunTimeParameterDetail)) ;

			ddlnSystemRole.DataTextField = "sParameterCaption";
			ddlnSystemRole.DataValueField = "nID" ;
			ddlnSystemRole.DataSource = dt;
			ddlnSystemRole.DataBind();
		}
		#endregion

		#region 角色绑定
		private void RoleBind()
		{
			RolesDB myRolesDB = new RolesDB() ;
			RolesDetail[] myRolesDetail = null ;

			myRolesDetail = myRolesDB.GetRolesInfo("*","","") ;
			DataTable dt = ArraryToDataTable.rConvertArraryToDataTable(myRolesDetail,typeof(RolesDetail)) ;
			dgdRole.DataSource = dt ;

			int i,j ;
			//datagrid的索引是从0开始的,

			j = dt.Rows.Count;
			// Page count is rounded up: 11 roles at 5 per page give 3 pages, so a current index of
			// 3 or more, or a negative one, resets to 0.
			if( j%dgdRole.PageSize == 0)
				i = j / dgdRole.PageSize;
			else
				i = j / dgdRole.PageSize + 1;
			//这是分页时重要的一步,否则列表页会出现空表.
			if(i <= dgdRole.CurrentPageIndex || dgdRole.CurrentPageIndex<0)
				dgdRole.CurrentPageIndex = 0;
			dgdRole.DataBind() ;
			
			// A missing or out-of-range selection falls back to the first row, so RoleDisplay has
			// a role to show whenever the grid has rows.
			if(dgdRole.SelectedIndex == -1 || dgdRole.SelectedIndex >= dgdRole.Items.Count)
				dgdRole.SelectedIndex = 0 ;
			RoleDisplay() ;
		}
		#endregion

		#region 角色显示
		private void RoleDisplay()
		{
			if (dgdRole.Items.Count>0)
			{
				try
				{
					// A parse failure, a null detail, or no drop-down item with the role's
					// nSystemRole value (FindByValue returning null) all end in the empty catch,
					// leaving the fields partly filled.
					int nRoleID = int.Parse(dgdRole.SelectedItem.Cells[0].Text);

					RolesDB myRolesDB = new RolesDB() ;
					RolesDetail myRolesDetail = myRolesDB.GetRolesInfo(nRoleID);

					txtnRoleID.Text=nRoleID.ToString();
					txtsRoleName.Text = myRolesDetail.sRoleName ;
					txtsDefaultURL.Text = myRolesDetail.sDefaultURL;
					txtsRoleDescription.Text = myRolesDetail.sRoleDescription ;
					// A DropDownList may have only one selected item, so the old selection is
					// cleared before the matching item is marked.
					ddlnSystemRole.SelectedIndex = -1;
					ddlnSystemRole.Items.FindByValue(myRolesDetail.nSystemRole.ToString()).Selected= true;
				}
				catch
				{}
				myUCButtonList.ibtListRefresh() ;
			}
			else
			{
				// With no roles the button bar goes to insert mode and the fields are emptied.
				myUCButtonList.ibtListInsert() ;
				txtnRoleID.Text="";
				txtsRoleName.Text = "" ;
				txtsDefaultURL.Text = "";
				txtsRoleDescription.Text = "" ;
			}
			// Every path ends with the fields locked, so cancel and a new grid selection also
			// discard unsaved edits.
			SetRoleStatus(false) ;
		}
		#endregion

		#region 设置角色状态
		private void SetRoleStatus(Boolean DisplayFlag)
		{
			this.txtsDefaultURL.Enabled=DisplayFlag;
			this.txtsRoleDescription.Enabled=DisplayFlag;
			this.txtsRoleName.Enabled=DisplayFlag;
			this.ddlnSystemRole.Enabled = DisplayFlag;
		}
		#endregion

		/// <summary>
		/// Prepares a new role: the fields, including the ID, are emptied and unlocked, and the
		/// status becomes "Insert"; the system-role drop-down keeps its current choice.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			RolesDetail myRolesDetail = new RolesDetail();

			txtnRoleID.Text="";
			txtsDefaultURL.Text = "";
			txtsRoleDescription.Text = "" ;
			txtsRoleName.Text = "";
			SetRoleStatus(true) ;
			txtStatus.Text = "Insert" ;
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			int nRoleID = 0;
			// With an empty grid the ID stays 0 and is still passed to nDeleteRoles.
			if (dgdRole.Items.Count>0)
				nRoleID = int.Parse(dgdRole.SelectedItem.Cells[0].Text);

			RolesDB myRolesDB = new RolesDB() ;
			int r = myRolesDB.nDeleteRoles(nRoleID);

			// A negative result is an error code; its description, when found, is written into the
			// response as a script alert.
			if (r<0)
			{
				ErrorInformationsDB myErrorInformationsDB = new ErrorInformationsDB() ;
				ErrorInformationsDetail myErrorInformationsDetail = myErrorInformationsDB.GetErrorInformationsInfo(r) ;
				if (myErrorInformationsDetail!=null)
				{
					string s = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationsDetail.sErrorDescription + "');</script>";
					Response.Write(s) ;
				}
			}

			PageRefresh() ;
		}


		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetRoleStatus(true);
			txtStatus.Text = "Update" ;
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int r = 0 ;
			RolesDetail myRolesDetail = new RolesDetail();
			myRolesDetail.sDefaultURL = this.txtsDefaultURL.Text;
			myRolesDetail.sRoleDescription = this.txtsRoleDescription.Text;
			myRolesDetail.sRoleName = this.txtsRoleName.Text;
			try
			{
				// With no selected item or a non-numeric value, nSystemRole keeps its default.
				myRolesDetail.nSystemRole = int.Parse(ddlnSystemRole.SelectedItem.Value) ;
			}
			catch
			{}
			//增加 修改
			if(txtStatus.Text != "Insert")
			{
				//更新	
				myRolesDetail.nRoleID=int.Parse(txtnRoleID.Text);
				// Any status other than exactly "Insert" takes this update path, using the ID held
				// in txtnRoleID.
				r = new RolesDB().nUpdateRoles(myRolesDetail);
			}
			else
			{
				// The insert path sets no nRoleID on the detail.
				r = new RolesDB().nInsertRoles(myRolesDetail);
			}

			if (r<0)
			{
				ErrorInformationsDB myErrorInformationsDB = new ErrorInformationsDB() ;
				ErrorInformationsDetail myErrorInformationsDetail = myErrorInformationsDB.GetErrorInformationsInfo(r) ;
				if (myErrorInformationsDetail!=null)
				{
					string s = "<script language= javascript>alert('操作数据库错误：" + myErrorInformationsDetail.sErrorDescription + "');</script>";
					Response.Write(s) ;
				}
			}

			PageRefresh() ;
			// PageRefresh ends in RoleDisplay, which already sets the button bar by whether rows
			// exist; this call runs after it.
			myUCButtonList.ibtListRefresh() ;
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// Reloads the selected role from the database and locks the fields; txtStatus is left
			// as it was.
			RoleDisplay() ;
		}

		private void dgdRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RoleDisplay() ;
		}

		private void dgdRole_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdRole.CurrentPageIndex = e.NewPageIndex;
			RoleBind() ;
		}

		/// <summary>
		/// Fills the default URL from the chosen system role. Parsing and re-printing the value
		/// lets only an integer reach the condition: for value 3 the pairs are nID with "=3" and
		/// sParameterName with "='SystemRole'". With no selection the first condition is "=" alone.
		/// </summary>
		private void ddlnSystemRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sSystemRole = "" ;
			if (ddlnSystemRole.SelectedIndex != -1)
				sSystemRole = int.Parse(ddlnSystemRole.SelectedItem.Value).ToString() ;

			RunTimeParameterDB myRunTimeParameterDB = new RunTimeParameterDB() ;
			string[] sIndex = new string [1] ;
			string[] sCol = new string [2] ;
			string[] sWhere = new string [2] ;
			sIndex[0] = "*";
			sCol[0] = "nID" ;
			sWhere[0] = "=" + sSystemRole.ToString() ;
			sCol[1] = "sParameterName" ;
			sWhere[1] = "='SystemRole'" ;

			RunTimeParameterDetail[] myRunTimeParameterDetail = myRunTimeParameterDB.GetRunTimeParameterInfo(sIndex,sCol,sWhere) ;
			// Copies the first match's sParameterValue1 into the default URL field, which stays
			// editable until save.
			if (myRunTimeParameterDetail != null)
				this.txtsDefaultURL.Text = myRunTimeParameterDetail[0].sParameterValue1.ToString() ;
		}
	}
}
