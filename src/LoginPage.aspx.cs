/*
 * Signs a user in and fills the session that later pages read. OnInit runs first: when the
 * AUTH_PASSWORD server variable yields a user name, it logs that user in without the form.
 * Otherwise LoginButton_Click sends the name and password to a licence check and calls User_Login
 * on success. User_Login resolves the user's role, copies the user's ids and names into the
 * session, stores RootPath and DefaultUrl, and redirects to RootPath. Page_Load sets
 * language-dependent labels and, on a first request, resets the session keys.
 */
namespace Web2004
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess.DB;
	using DataAccess.Stru;


	public class LoginPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.ImageButton LoginButton;	
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox NAME;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.LinkButton LinkButton2;
		protected System.Web.UI.WebControls.LinkButton LinkButton1;
		protected System.Web.UI.WebControls.LinkButton LinkButton3;
		protected System.Web.UI.WebControls.LinkButton LinkButton4;
		protected System.Web.UI.WebControls.LinkButton LinkButton5;
		protected System.Web.UI.WebControls.LinkButton LinkButton6;
		protected System.Web.UI.WebControls.LinkButton LinkButton7;
		protected System.Web.UI.WebControls.LinkButton LinkButton8;
		protected System.Web.UI.WebControls.LinkButton LinkButton9;
		protected System.Web.UI.WebControls.Label lblDisplay;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.ImageButton ImageButton2;
		protected System.Web.UI.WebControls.TextBox PasswordBox;

		private void Page_Load(object sender, System.EventArgs e)
		{
			int LangaueVer = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString());
			// A LangaueVer of 2 selects English texts; any other value selects Chinese.
			if(LangaueVer == 2)
			{
				this.lblDisplay.Text = "User Code or Password Error !";
				Label1.Text = " User Code:";
				Label2.Text = " Password:"; 

			}
			else
			{
				this.lblDisplay.Text = "用户名或密码错误！";
				Label1.Text = " 用户:";
				Label2.Text = " 密码:"; 
			}
			// The error label is hidden on every load; LoginButton_Click runs after Load and shows
			// it again on a failed check.
			lblDisplay.Visible = false;


			new LanguageChange().WriteControlText(this);
			new LanguageChange().ReadControlText(this);
			
			if(!IsPostBack)
			{
				// Reached only when OnInit did not redirect, since a redirect ends the request. It
				// clears any earlier sign-in and sets a 30-minute session timeout.
				Session["nUserID"] = "";
				Session["nRoleID"] = "";
				Session["nProjectID"] = "0";
				Session["nCompanyID"] = "0";
				Session["nModuleID"] = "0";
				Session["sOperatorCode"] = "";
				Session["sUserName"] = "";
				Session.Timeout = 30;
			}
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{ 
			//这使用 .NET Framework 添加的接口要求的调用。
			InitializeComponent();
			base.OnInit(e);

			// Takes the user name from AUTH_PASSWORD in four steps: the first comma-separated
			// part, then its second '='-separated piece, then the text after a backslash, then the
			// text before a double quote. For example k=DOM\bob" gives DOM\bob", then bob", then
			// bob.
			string UserName="";
			string AUTH_PASSWORD = Request.ServerVariables.Get("AUTH_PASSWORD");
			string[] strCut = AUTH_PASSWORD.Split(',');
			string BeforLogin = strCut[0];
			strCut = BeforLogin.Split('=');
			if(strCut.Length>1)
				UserName = strCut[1];
			else
				UserName = "";
			string UserTemp = UserName;
			strCut = UserTemp.Split('\\');
			if(strCut.Length>1)
				UserName = strCut[1];

			string UserNameTemp = UserName;
			strCut = UserNameTemp.Split('"');
			if (strCut.Length > 1)
				UserName = strCut[0];


			// A blank result leaves the visitor on the form.
			if (UserName.Trim().Length!=0)
			{
				User_Login(UserName);
			}

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.LoginButton.Click += new System.Web.UI.ImageClickEventHandler(this.LoginButton_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.ImageButton2.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton2_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
			
		/// <summary>
		/// Looks up the user's role record. On success it fills the session and redirects;
		/// otherwise it writes an alert script and returns, so the page renders again.
		/// </summary>
		private void User_Login(string Name)
		{
			DataAccess.Stru.UserAndRoleDetail uinfo = new DataAccess.Stru.UserAndRoleDetail();
			uinfo = new Role2UserDB().rGetUserDefaultRole(Name);

			//用户没有设置角色
			if (uinfo == null)
			{
				// This fallback runs when no default role exists. It finds the user by code with
				// single quotes doubled and passes the first role-to-user row's role id to
				// rGetUserRole. Any exception here is caught and leaves uinfo null.
				try
				{
					DataAccess.Stru.UsersDetail[] uInfo = new DataAccess.DB.UsersDB().GetUsersInfo("*","sUserCode","='" + Name.ToString().Replace("'", "''") + "'");
					int nUserID = uInfo[0].nUserID;
					DataAccess.Stru.Role2UserDetail[] r2uInfo = new DataAccess.DB.Role2UserDB().GetRole2UserInfo("*", "nUserID", "=" + nUserID.ToString());
					if(r2uInfo != null)
					{
						int nRoleID = r2uInfo[0].nRoleID;
						uinfo = new Role2UserDB().rGetUserRole(Name,nRoleID);
					}
				}
				catch
				{
				}
			}

			if(uinfo != null)
			{
				Session["nUserID"] = uinfo.nUserID;
				Session["nRoleID"] = uinfo.nRoleID;
				Session["nProjectID"] = uinfo.nProjectID;
				Session["nCompanyID"] = uinfo.nCompanyID;
				Session["nModuleID"] = uinfo.nModuleID;
				Session["sOperatorCode"] = uinfo.sUserCode;
				Session["sUserName"] = uinfo.sUserName;
				Session["nLeaderID"] = uinfo.nLeaderID;	
				InitSystemData();	
			}
			else
			{
				int LangaueVer = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString());
				if(LangaueVer == 2)
					Response.Write("<script language= javascript>alert('System：Invalid！');</script>");
				else
					Response.Write("<script language= javascript>alert('系统提示：该用户未设置角色！');</script>");
				return;
			}
			
			string RootPath = System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			Session["RootPath"] = RootPath;
			Session["DefaultUrl"] = RootPath + "/WebForm/Homepage.aspx";
			// Response.Redirect ends the request, so nothing after a successful login runs on this
			// page.
			Response.Redirect(RootPath);
		}

		private void LoginButton_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sUserName = NAME.Text;
			string sUserPW = PasswordBox.Text;

			Licence.Licences nLic = new Licence.Licences();
			// A result of 0 means the name and password passed; any other value shows the error
			// label.
			int n=nLic.nCheckLoginUser(sUserName,sUserPW,"AbCdEfGh");
			if(n != 0)//Licence 控制
			{
				lblDisplay.Visible = true;
			}
			else
			{
				User_Login(sUserName);
			}
		}

		/// <summary>
		/// Switches to the URL held in the EnglishVer setting; ImageButton2 does the same with
		/// ChineseVer.
		/// </summary>
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string EnglishVer = System.Configuration.ConfigurationSettings.AppSettings["EnglishVer"].ToString();
			Response.Redirect(EnglishVer);
		}

		private void ImageButton2_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string ChineseVer = System.Configuration.ConfigurationSettings.AppSettings["ChineseVer"].ToString();
			Response.Redirect(ChineseVer);
		}
		
		/// <summary>
		/// Stores a fixed company name and address in the session.
		/// </summary>
		private void InitSystemData()
		{
			Session["sCompanyName"] = "示例公司";
			Session["sAddress"] = "示例市示例镇示例工业区示例电子厂";

		}

	}
}
