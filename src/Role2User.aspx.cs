/*
 * Assigns users to a role: a grid lists every role, and for the selected role one list box shows
 * its users and the other the users outside it. Edits happen only in the list boxes, by moving
 * items with the insert, delete and clear buttons, which the update button enables and every
 * rebind, cancel or save disables. Saving sends the selected role's ID and the comma-joined user
 * IDs of lstRole2User to Role2UserDB.nUpdateBatch and then reloads both lists from the database.
 * Cancel discards unsaved moves by reloading the lists.
 */
namespace Web2004
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess;
	using DataAccess.DB;
	using DataAccess.Stru;

	public partial class Role2User : PageBase
	{
		/// <summary>
		/// Shared button bar; its save, cancel and update buttons are wired to this page's handlers
		/// in OnInit.
		/// </summary>
		public UCButtonList myUCButtonList ;
		protected System.Web.UI.WebControls.DataGrid dgdRole;
		protected System.Web.UI.WebControls.ListBox lstRole2User;
		protected System.Web.UI.WebControls.ListBox lstAllUser;
		protected System.Web.UI.WebControls.Button btnInsert;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnClear;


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

			// Runs on every request, before any click handler; handlers call it again after a
			// selection change, save or cancel.
			myUCButtonList.ibtListUpdate() ;
			myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click) ;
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
			this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void PageRefresh()
		{
			RoleBind() ;
		}

		private void ddlsCompanyName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myUCButtonList.ibtListUpdate() ;
		}

		private void ddlsProjectName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RoleBind() ;
			myUCButtonList.ibtListUpdate() ;
		}

		/// <summary>
		/// Selecting a role reloads both lists for it and locks the move buttons, which drops any
		/// unsaved moves.
		/// </summary>
		private void dgdRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UserBind() ;
			myUCButtonList.ibtListUpdate() ;
			Role2UserBind() ;
			SetR2UStatus(false) ;
		}

		private void SetR2UStatus(Boolean ModifyFlag)
		{
			btnInsert.Enabled = ModifyFlag;
			btnDelete.Enabled = ModifyFlag;
			btnClear.Enabled = ModifyFlag;
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetR2UStatus(true) ;
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			string sUserName = "" ;
			int i ;
			// Joins the item values, which are user IDs, in list order: items 4, 9 and 12 give
			// "4,9,12"; an empty list gives "".
			for (i=0;i<lstRole2User.Items.Count;i++)
			{
				if(sUserName == "")
					sUserName += lstRole2User.Items[i].Value.ToString() ;
				else
					sUserName = sUserName + "," + lstRole2User.Items[i].Value.ToString() ;
			}

			int j=0;
			try
			{
				// With no selected row SelectedItem is null and the exception is swallowed, as is
				// a non-numeric cell; j then stays 0 and nothing is saved.
				j = int.Parse(dgdRole.SelectedItem.Cells[0].Text) ;
			}
			catch
			{}
			if (j!=0)
			{
				int r = 0 ;
				Role2UserDB myRole2UserD = new Role2UserDB() ;

				r = myRole2UserD.nUpdateBatch(j,sUserName) ;
			}
			SetR2UStatus(false) ;
			myUCButtonList.ibtListUpdate() ;
			// Both lists are reloaded from the database so they show what was actually stored.
			Role2UserBind() ;
			UserBind() ;
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			myUCButtonList.ibtListUpdate() ;
			SetR2UStatus(false) ;
			Role2UserBind() ;
			UserBind() ;
		}

		private void dgdRole_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			dgdRole.CurrentPageIndex = e.NewPageIndex;
			RoleBind() ;
		}

		#region 用户绑定
		private void btnInsert_Click(object sender, System.EventArgs e)
		{
			int i ;
			for (i=0; i<lstAllUser.Items.Count; i++)
			{
				if(lstAllUser.Items[i].Selected)
				{
					// The item is moved, not copied: after Remove the next item shifts into index
					// i, so i-- makes the loop test that index again. Moved items keep their
					// Selected flag, which ClearSelection on the target list drops.
					lstRole2User.Items.Add(lstAllUser.Items[i]) ;
					lstAllUser.Items.Remove(lstAllUser.Items[i]) ;
					i-- ;
				}
			}
			lstRole2User.ClearSelection() ;
		}

		private void btnClear_Click(object sender, System.EventArgs e)
		{
			int i ;
			// The i-- and i++ cancel out, so i stays 0 and each pass moves the current first item
			// until the list is empty.
			for (i=0; i<lstRole2User.Items.Count; i--,i++)
			{
				lstAllUser.Items.Add(lstRole2User.Items[i]) ;
				lstRole2User.Items.Remove(lstRole2User.Items[i]) ;
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			int i ;
			for (i=0; i<lstRole2User.Items.Count; i++)
			{
				if(lstRole2User.Items[i].Selected)
				{
					lstAllUser.Items.Add(lstRole2User.Items[i]) ;
					lstRole2User.Items.Remove(lstRole2User.Items[i]) ;
					i-- ;
				}
			}
			lstAllUser.ClearSelection() ;
		}
		#endregion

		#region 角色绑定
		/// <summary>Lists the roles in dgdRole (ID in the first column); the selected role drives the two list boxes.</summary>
		private void RoleBind()
		{
			RolesDetail[] myRolesDetail = new RolesDB().GetRolesInfo("*", "", "");
			dgdRole.DataSource = ArraryToDataTable.rConvertArraryToDataTable(myRolesDetail, typeof(RolesDetail));
			try
			{
				// If the current page index no longer exists, for example after roles were
				// removed, the bind fails; the catch returns to the first page and binds again.
				dgdRole.DataBind();
			}
			catch
			{
				dgdRole.CurrentPageIndex = 0;
				dgdRole.DataBind();
			}
			// An out-of-range or missing selection falls back to the first row, so the lists show
			// a role whenever the grid has rows.
			if (dgdRole.SelectedIndex == -1 || dgdRole.SelectedIndex >= dgdRole.Items.Count)
				dgdRole.SelectedIndex = 0;
			Role2UserBind();
			UserBind();
			SetR2UStatus(false);
		}

		/// <summary>The users of the selected role in lstRole2User (value: the user's ID).</summary>
		private void Role2UserBind()
		{
			BindUsers(lstRole2User, "in");
		}

		/// <summary>The users outside the selected role in lstAllUser.</summary>
		private void UserBind()
		{
			BindUsers(lstAllUser, "not in");
		}

		private void BindUsers(ListBox list, string sIn)
		{
			int nRoleID = 0;
			// With no selected row the role ID is 0. sIn is "in" or "not in", so the two lists
			// split the users by membership in the role, both ordered by UserCode; nRoleID is an
			// int, so only digits enter the query.
			if (dgdRole.SelectedItem != null)
				nRoleID = int.Parse(dgdRole.SelectedItem.Cells[0].Text);
			list.DataSource = new PublicAccess().PublicSearchDataTable("select UserID, Name from A_Users where UserID " + sIn
				+ " (select UserID from A_Role2User where RoleID=" + nRoleID + ") order by UserCode");
			list.DataTextField = "Name";
			list.DataValueField = "UserID";
			list.DataBind();
		}
		#endregion
	}
}
