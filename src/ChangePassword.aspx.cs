/*
 * Lets the signed-in user change their password. On first load the page shows the session's user
 * name, runs the LanguageChange text passes, and keeps the referring URL in TextBox1 so the exit
 * button can go back there. The change button checks that all three fields are filled and that the
 * new entry matches the confirmation. Then it passes the user ID, the new password and the old
 * password to UsersDB.nUpdateUserPassword and reports the result in a script alert.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
	public class ChangePassword : PageBase
	{
		protected System.Web.UI.WebControls.ImageButton ibtExit;
		protected System.Web.UI.WebControls.ImageButton ibtChange;
		protected System.Web.UI.WebControls.TextBox txtSecondPass;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtNewPass;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtOldPass;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblUserCode;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label UnusedLabel;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, postbacks included, so Session["sUserName"] must already be
			// set or ToString on the missing entry throws.
			lblUserCode.Text =Session["sUserName"].ToString();
			if (!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				// UrlReferrer is null when the browser sent no Referer header, and TextBox1 is
				// then left unchanged.
				if (Request.UrlReferrer != null)
					TextBox1.Text=Request.UrlReferrer.ToString() ;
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
			this.ibtChange.Click += new System.Web.UI.ImageClickEventHandler(this.ibtChange_Click);
			this.ibtExit.Click += new System.Web.UI.ImageClickEventHandler(this.ibtExit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ibtChange_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//直接修改
			int nUserID=0;
			// With no session ID, nUserID stays 0 and is still passed to the update.
			if (Session["nUserID"] !=null)
					nUserID=int.Parse(Session["nUserID"].ToString());
			
			string sScript="";
			if (txtNewPass.Text =="" || txtOldPass.Text ==""  || txtSecondPass.Text =="")
			{
				sScript="<script language= javascript>alert('密码不能为空！');</script>";
				Response.Write(sScript);
			}
			else if (txtNewPass.Text !=txtSecondPass.Text.Trim())
			{
				// Only the confirmation is trimmed. New "abc" with confirmation "abc " passes, but
				// new "abc " with confirmation "abc " ends up here.
				sScript="<script language= javascript>alert('两次输入的新密码不符，请重新输入！');</script>";
				Response.Write(sScript);
			}
			else
			{
				int nRet=-1;
				
				nRet=new UsersDB().nUpdateUserPassword(nUserID,txtNewPass.Text,txtOldPass.Text);

				// Only a return of 0 is treated as success; any other value is reported as a
				// failure.
				if (nRet==0){
					sScript="<script language= javascript>alert('你已经成功更改你的密码，请记住新密码！'); </script>";
					Response.Write(sScript);
				}
				else{
					sScript="<script language= javascript>alert('更改密码操作失败！'); </script>";	
					Response.Write(sScript);
				}
			}
		}

		private void ibtExit_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// TextBox1 carries the referrer captured on first load across postbacks, so exit
			// returns to that page.
			string sUrl=TextBox1.Text;
			Response.Redirect(sUrl);
		}
	}
}
