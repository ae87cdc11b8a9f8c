/*
 * Assigns roles to a user: the grid dgdRole lists users from A_Users, optionally filtered by user
 * code and name, and the two list boxes hold the roles the selected user has and those the user
 * lacks. Search rebinds the grid with the current filters, and selecting a user reloads both
 * lists. Roles move between the lists only after update enables the move buttons. Save sends the
 * user's ID with the comma-joined role IDs of lstRole2User to Role2UserDB.nUpdateBatchUser2Role
 * and then reloads both lists from the database.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess;
	using DataAccess.DB;
	using DataAccess.Stru;

	public partial class User2Role : PageBase
	{
		public UCButtonList myUCButtonList ;
		/// <summary>
		/// Despite its name this grid lists users; the first cell of each row holds the UserID.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdRole;
		/// <summary>
		/// Roles the selected user holds; lstAllUser holds the remaining roles.
		/// </summary>
		protected System.Web.UI.WebControls.ListBox lstRole2User;
		protected System.Web.UI.WebControls.ListBox lstAllUser;
		protected System.Web.UI.WebControls.Button btnInsert;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		/// <summary>
		/// TextBox1 filters users by UserCode and TextBox2 by Name; a blank box adds no filter.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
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
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void PageRefresh()
		{
			RoleBind() ;
		}

		#region 角色绑定
		private void RoleBind()
		{
			// "where 1=1" lets each filter be appended as " and ..." whichever ones are present.
			// Quotes are doubled and % is placed on both sides, so "ab" in TextBox1 adds "and
			// UserCode like '%ab%'", matching the text anywhere in the code.
			string sqlStr= "select UserID, UserCode , Name ,Position,Duty  from A_Users where 1=1 " ;
			if(TextBox1.Text.Trim().Length>0)
				sqlStr = sqlStr + " and UserCode like '%"+TextBox1.Text.Replace("'", "''")+"%'" ;
			if(TextBox2.Text.Trim().Length>0)
				sqlStr = sqlStr + " and Name like '%"+TextBox2.Text.Replace("'", "''")+"%'" ;

			sqlStr = sqlStr + "  order by UserCode " ;
			DataAccess.DB.PublicAccess myAccess = new DataAccess.DB.PublicAccess() ;

			DataTable dt = myAccess.PublicSearchDataTable(sqlStr)  ;

			dgdRole.DataSource = dt ;

			try{
			// If a filter shrinks the result so that the current page no longer exists, the bind
			// fails and is retried on the first page.
			dgdRole.DataBind() ;
			}catch
			{
				dgdRole.CurrentPageIndex = 0;
				dgdRole.DataBind() ;
			}
			
			// A missing or out-of-range selection falls back to the first row, so the role lists
			// follow a user whenever rows exist.
			if(dgdRole.SelectedIndex == -1 || dgdRole.SelectedIndex >= dgdRole.Items.Count)
				dgdRole.SelectedIndex = 0 ;
			Role2UserBind() ;
			UserBind() ;
			SetR2UStatus(false) ;
		}
		#endregion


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
			// Joins the item values, which are role IDs, in list order: roles 2 and 5 give "2,5";
			// an empty list gives "".
			for (i=0;i<lstRole2User.Items.Count;i++)
			{
				if(sUserName == "")
					sUserName += lstRole2User.Items[i].Value.ToString() ;
				else
					sUserName = sUserName + "," + lstRole2User.Items[i].Value.ToString() ;
			}

			int UserID =0;
			try{
				// With no selected row the exception is swallowed, UserID stays 0 and no save is
				// made.
				UserID =int.Parse(dgdRole.SelectedItem.Cells[0].Text);
				}
				catch
				{
				}

			if (UserID!=0)
			{
				int r = 0 ;
				Role2UserDB myRole2UserD = new Role2UserDB() ;
				r = myRole2UserD.nUpdateBatchUser2Role(UserID,sUserName) ;
			}
			SetR2UStatus(false) ;
			myUCButtonList.ibtListUpdate() ;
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
					// After Remove the next item shifts into index i, so i-- makes the loop test
					// it again; moved items keep Selected until ClearSelection runs on the target
					// list.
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
			// The i-- and i++ cancel out, so each pass moves the current first item until the list
			// is empty.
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

		/// <summary>
		/// The page index and selected row index are kept when still in range, so after a new
		/// search the selected row may be a different user.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			RoleBind();
		}

		/// <summary>The roles of the selected user in lstRole2User (value: the role's ID).</summary>
		private void Role2UserBind()
		{
			BindRoles(lstRole2User, "in");
		}

		/// <summary>The roles the selected user does not hold in lstAllUser.</summary>
		private void UserBind()
		{
			BindRoles(lstAllUser, "not in");
		}

		private void BindRoles(ListBox list, string sIn)
		{
			// With no selected row the user ID is 0; the roles are ordered by RoleID, and only the
			// integer ID enters the query.
			int nUserID = 0;
			if (dgdRole.SelectedItem != null)
				nUserID = int.Parse(dgdRole.SelectedItem.Cells[0].Text);
			list.DataSource = new PublicAccess().PublicSearchDataTable("select RoleID, RoleName from A_Roles where RoleID " + sIn
				+ " (select RoleID from A_Role2User where UserID=" + nUserID + ") order by RoleID");
			list.DataTextField = "RoleName";
			list.DataValueField = "RoleID";
			list.DataBind();
		}
	}
}
