// Stand-in for ASP.NET's rendering of a multi-line TextBox on Mono. Mono writes "<textarea ...>\r\n", then the
// writer's pending indent, then the text; a browser drops only the first newline and posts the indent back, so each
// save adds tabs in front of the text. ASP.NET writes the newline and the text, so the box posts back what it was
// given. The module, registered in Web.config (httpModules), joins the adapter to every TextBox of the request, in
// markup or made in code (WebTools): Mono reads no control adapters from App_Browsers into Request.Browser.
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.Adapters;

namespace Web2004.Host
{
	public class TextBoxAdapter : WebControlAdapter
	{
		protected override void RenderContents(HtmlTextWriter writer)
		{
			TextBox box = (TextBox)Control;
			if (box.TextMode != TextBoxMode.MultiLine) { base.RenderContents(writer); return; }
			writer.Write("\r\n");
			HttpUtility.HtmlEncode(box.Text, writer);
		}
	}

	public class TextBoxModule : IHttpModule
	{
		public void Init(HttpApplication application)
		{
			application.BeginRequest += (sender, e) =>
				((HttpApplication)sender).Request.Browser.Adapters[typeof(TextBox)] = typeof(TextBoxAdapter);
		}

		public void Dispose() { }
	}
}
