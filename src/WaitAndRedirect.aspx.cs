/*
 * A page that writes a RedirectUrl script function into a label; when called, the function sends
 * the parent window to the ReturnUrl parameter. When the parameter is absent or fails
 * IsNavigableUrl, the function is written with an empty body.
 */
namespace Web2004
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		WaitAndRedirect 的摘要说明。
	/// </summary>
	public class WaitAndRedirect : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label LabelShowUrl;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);

			if(Request.Params.Get("ReturnUrl")!=null)
			{
				string RetUrl=Request.Params.Get("ReturnUrl");
				// The parameter carries its own escapes: || stands for &, $$ for || and ** for $$.
				// The order matters: x=1||y=2$$z becomes x=1&y=2||z, whereas replacing $$ first
				// would turn the new || into & as well.
				RetUrl=RetUrl.Replace("||","&");
				RetUrl=RetUrl.Replace("$$","||");
				RetUrl=RetUrl.Replace("**","$$");
				if(IsNavigableUrl(RetUrl))
					this.LabelShowUrl.Text="<script>function RedirectUrl(){"+
						"	var win=window.parent;"+
						"	win.location='"+JsStringEncode(RetUrl)+"'}</script>";
				else 					this.LabelShowUrl.Text="<script>function RedirectUrl(){}</script>";
			}
			else 					this.LabelShowUrl.Text="<script>function RedirectUrl(){}</script>";
		}

		/// <summary>
		/// Spaces and control characters are dropped before looking for a scheme. A URL with no
		/// colon, or with /, ?, # or \ before the first colon, counts as relative; otherwise only
		/// http and https pass, in any letter case. Example: page.aspx?t=10:30 passes and mailto:x
		/// fails.
		/// </summary>
		private static bool IsNavigableUrl(string url)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(url.Length);
			foreach(char c in url)
			{
				if(c > ' ') sb.Append(c);
			}
			string u = sb.ToString();
			int colon = u.IndexOf(':');
			if(colon < 0) return true;
			int stop = u.IndexOfAny(new char[]{'/','?','#','\\'});
			if(stop >= 0 && stop < colon) return true;
			string scheme = u.Substring(0, colon).ToLower();
			return scheme == "http" || scheme == "https";
		}

		private static string JsStringEncode(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach(char c in s)
			{
				if((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')
					|| "/.-_?=&%#:,;~+!*()@$".IndexOf(c) >= 0)
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
