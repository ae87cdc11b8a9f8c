/*
 * Builds a page footer on the first request: a background image from the module record named by
 * Session nModuleID, plus today's date, weekday and the signed-in user's name. The text parts read
 * Session nRoleID and sUserName. Any exception while building the text is swallowed, and whatever
 * text was set up to that point stays. The link button toggles the host page's menu tree by
 * casting Page to Default, so clicking it on any other host page throws.
 */
namespace Web2004
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess.DB;
	using DataAccess.Stru;

	public abstract class UCFoot : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblFootText;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.HyperLink hplHomepage;
		protected System.Web.UI.WebControls.LinkButton lbtnVisible;
		protected System.Web.UI.WebControls.Panel pnlFoot;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The footer is built only on the first request; postbacks do not rebuild it here.
			if(!this.Page.IsPostBack)
			{
				//管理网络图片路径,用于存放各个模块情况图片
				string sRootPath=System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
			
				int nModuleID=0;
				if(Session["nModuleID"]!=null)
				{
					nModuleID=int.Parse(Session["nModuleID"].ToString());
					ModulesDB pM=new ModulesDB(); 
					ModulesDetail ModuleDetail=pM.GetModulesInfo(nModuleID);

					// No image is set when the module record is null or its sFootImage is blank.
					// Otherwise the URL is RootPath + '/images/' + the file name, so '/app' and
					// 'foot.gif' give '/app/images/foot.gif'.
					if((ModuleDetail!=null)&&(ModuleDetail.sFootImage.ToString().Trim()!=""))
						this.pnlFoot.BackImageUrl=sRootPath+"/images/"+ModuleDetail.sFootImage.ToString();
				}
				// A missing session key, a failed role lookup or a non-numeric LangaueVer is
				// caught silently. The footer may then show only the date, or the date and
				// weekday.
				try
				{
					this.lblFootText.Text=DateTime.Today.ToLongDateString()+"&nbsp;&nbsp;";
					string sDayOfWeek="";
					// Matches the enum name of today's weekday, which does not depend on culture.
					// Each case picks a three-letter code when LangaueVer is 2 and a Chinese name
					// otherwise.
					switch(DateTime.Today.DayOfWeek.ToString())
					{
						case "Monday":
						{
							if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
								sDayOfWeek="MON";
							else
								sDayOfWeek="星期一";
							break;
						}
						case "Tuesday":
						{
							if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
								sDayOfWeek="TUE";
							else
								sDayOfWeek="星期二";
							break;
						}
						case "Wednesday":
						{
							if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
								sDayOfWeek="WED";
							else
								sDayOfWeek="星期三";
							break;
						}
						case "Thursday":
						{
							if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
								sDayOfWeek="THU";
							else
								sDayOfWeek="星期四";
							break;
						}
						case "Friday":
						{
							if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
								sDayOfWeek="FRI";
							else
								sDayOfWeek="星期五";
							break;
						}
						case "Saturday":
						{
							if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
								sDayOfWeek="SAT";
							else
								sDayOfWeek="星期六";
							break;
						}
						case "Sunday":
						{
							if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
								sDayOfWeek="SUN";
							else
								sDayOfWeek="星期日";
							break;
						}
					}
					// Appends the weekday after the long date, separated by two non-breaking
					// spaces.
					this.lblFootText.Text+=sDayOfWeek.ToString()+"&nbsp;&nbsp;";
					//角色
					int nRoleID=int.Parse(Session["nRoleID"].ToString());
					this.lblFootText.Text+=Session["sUserName"].ToString();
					// Only the English branch looks up the role and shows its name in brackets;
					// the other branch appends fixed text. nRoleID is parsed before this branch,
					// so a missing nRoleID stops the text after the weekday in either language.
					if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
					{
					
						RolesDB pR=new RolesDB(); 
						RolesDetail RoleDetail=pR.GetRolesInfo(nRoleID);
						this.lblFootText.Text+="("+RoleDetail.sRoleName+")，"+"Welcome ！&nbsp;";
					}
					else
						this.lblFootText.Text+="，"+"欢迎您使用本系统！&nbsp;"+"联系人：陈明；电话：13800000000";
				}
				catch
				{
				}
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.lbtnVisible.Click += new System.EventHandler(this.lbtnVisible_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void lbtnVisible_Click(object sender, System.EventArgs e)
		{
			// The link's own caption holds the toggle state. When it reads the hide caption, the
			// menu is hidden and the caption flips to the show caption; any other caption shows
			// the menu.
			if (lbtnVisible.Text=="隐藏菜单树")
			{
				lbtnVisible.Text="显示菜单树";
				((Default)  this.Page).setMenuVisible(false);
			}
			else
			{
				lbtnVisible.Text="隐藏菜单树";
				((Default)  this.Page).setMenuVisible(true);

			}

		}
	}
}
