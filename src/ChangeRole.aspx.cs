/*
 * Lists the roles assigned to the current user and switches the session to the role that is
 * picked. On first load it reads the user's Role2User rows and joins their role IDs into a comma
 * list. It fetches those roles with an IN filter and binds them to dgdRole through
 * ArraryToDataTable. Selecting a row reads the role ID from the first cell and looks up the user's
 * code. It then asks Role2UserDB for the matching user-and-role record, copies its fields into the
 * session and redirects to RootPath plus the record's default URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web2004
{
	public class ChangeRole : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgdRole;
		protected System.Web.UI.WebControls.ImageButton ibtBack;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The client-side handler goes back in history and returns false, so clicking back
			// never posts the page.
			ibtBack.Attributes["OnClick"]="javascript:window.history.back(-1); return false;";
			if(!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				DataAccess.Stru.RolesDetail[] myRolesDetail=null;
				int nUserID;
				try
				{
					nUserID=int.Parse(Session["nUserID"].ToString());
					//得到用户ID后，去User2Role中找到对应内容，然后再根据角色的ID
					//在Roles表中，将角色的名字列出即可
					DataAccess.Stru.Role2UserDetail[] myRole2UserDetail;
				    myRole2UserDetail=new DataAccess.DB.Role2UserDB().GetRole2UserInfo("*","nUserID","="+nUserID.ToString());
					// When no mapping rows come back, myRolesDetail stays null and the grid is
					// bound from that null.
					if(myRole2UserDetail!=null)
					{
						string myConnect="";
						for(int i=0;i<myRole2UserDetail.Length;i++)
						{
							// The first ID goes in without a separator. Role IDs 3 and 7 become
							// "3,7", which gives the filter "in (3,7)".
							if(myConnect=="")
							{
								myConnect=myRole2UserDetail[i].nRoleID.ToString();
							}
							else
							{
								myConnect=myConnect+","+myRole2UserDetail[i].nRoleID.ToString();
							}
						}
						myRolesDetail=new DataAccess.DB.RolesDB().GetRolesInfo("*","nRoleID","in ("+myConnect.ToString()+")");
					}
				}
				catch {}

				// Also runs after an exception was caught above, with myRolesDetail possibly still
				// null.
				System.Data.DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(myRolesDetail,typeof(DataAccess.Stru.RolesDetail));
				dgdRole.DataSource=dt;
				dgdRole.DataBind();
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
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdRole.SelectedIndexChanged += new System.EventHandler(this.dgdRole_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void dgdRole_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nRoleID=0;
			try
			{
			// Cell 0 of each grid row must hold the role ID.
			nRoleID=int.Parse(dgdRole.SelectedItem.Cells[0].Text);//取得用户选择的角色代码
			int nUserID=int.Parse(Session["nUserID"].ToString());
			string sUserCode=new DataAccess.DB.UsersDB().GetUsersInfo(nUserID).sUserCode ;//取得用户代码
			DataAccess.Stru.UserAndRoleDetail myUserAndRole=new DataAccess.DB.Role2UserDB().rGetUserRole(sUserCode,nRoleID);

			if (myUserAndRole!=null)
			{
				// Later pages read these session entries, so the whole user context, including
				// nUserID itself, is replaced from the record.
				Session["nUserID"]=myUserAndRole.nUserID;
				Session["nRoleID"]=myUserAndRole.nRoleID;
				Session["nProjectID"]=myUserAndRole.nProjectID;
				Session["nCompanyID"]=myUserAndRole.nCompanyID ;
				Session["nModuleID"]=myUserAndRole.nModuleID;
				Session["sOperatorCode"]=myUserAndRole.sUserCode;
				Session["sUserName"]=myUserAndRole.sUserName ;			
			}
			else
			{
				Response.Write("<script language= javascript>alert('系统提示：该用户未设置角色！');</script>");
				return;
			}
			//再转到相应的模块界面
			string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			// The target is the RootPath app setting followed by the record's sDefaultURL.
			Response.Redirect(sRootPath+myUserAndRole.sDefaultURL);
			}
			catch{}
		}
	}
}
