using System;
using Microsoft.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.UI;

namespace Web2004.Toolkit
{
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// Exports with the fixed title "aaaa", so the download is aaaa.xls. The call ends the
			// response, so nothing after it runs.
			Web2004.ExportExcelforReport.exportToExcelforCPCBFX(Response,Server,"aaaa");
		}
	}
}
