/*
 * Collects parameters for several receivable reports on a postback form, checks them on the server
 * and, when they parse, writes a script that opens the chosen report page in a window named
 * report. Each button handler reads its own group of text boxes. The first value that fails
 * int.Parse or DateTime.Parse produces an alert script and stops the handler. Otherwise the raw
 * text, passed through JsString, is placed in the report URL.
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
	using DataAccess;
	
	public class acYSZKReport : PageBase
	{
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.TextBox txtKHBH;
		protected System.Web.UI.WebControls.Button btnYSDZD;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnYSDZD_DC;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtDOT;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox Textbox4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox Textbox5;
		protected System.Web.UI.WebControls.TextBox Textbox6;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.TextBox Textbox8;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox txtTo;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !Page.IsPostBack )
			{
				// Write runs before Read, and both run only on the initial request; postbacks skip
				// them.
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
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
			// CALDETEC_PageInit runs after InitializeComponent and base.OnInit, so the click
			// handlers are already attached when it receives the page.
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnYSDZD.Click += new System.EventHandler(this.btnYSDZD_Click);
			this.btnYSDZD_DC.Click += new System.EventHandler(this.btnYSDZD_DC_Click);
			this.Textbox2.TextChanged += new System.EventHandler(this.Textbox2_TextChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void btnYSDZD_Click(object sender, System.EventArgs e)
		{
			// A blank or whitespace-only customer field alerts and opens nothing, and the later
			// checks are skipped.
			if( txtKHBH.Text.Trim().Length == 0 )
			{
				string sAlert = "<script language= javascript>alert('请输入客户编号!');</script>";
				Response.Write(sAlert);
			}
			else
			{
				try
				{
					// Parsed only to validate: the number is discarded and the original text goes
					// into the URL, so " 3 " passes here (int.Parse accepts surrounding spaces)
					// and is sent with its spaces.
					int.Parse(txtPageNo.Text);
				}
				catch
				{
					// The rejected text is echoed back in the alert, escaped by JsString like
					// every value placed in a script.
					string sAlert = "<script language= javascript>alert('Invalid PageNO：" + JsString(txtPageNo.Text) + "');</script>";
					Response.Write(sAlert);
					return;
				}
				try
				{
					int.Parse(txtLines.Text);
				}
				catch
				{
					string sAlert = "<script language= javascript>alert('Invalid Lines：" + JsString(txtLines.Text) + "');</script>";
					Response.Write(sAlert);
					return;
				}
				try
				{
					// DateTime.Parse follows the server's current culture, so which inputs pass
					// depends on it; the formatted string is thrown away.
					DateTime.Parse(txtTo.Text).ToString("d");
				}
				catch
				{
					string sAlert = "<script language= javascript>alert('请输入有效的截止日期!');</script>";
					Response.Write(sAlert);
					return;
				}

				string sScript = "<script language='JavaScript'>";
				// txtDOT is sent as nDot without any check. The fixed window name report makes a
				// repeat click reuse that browser window if it is still open.
				sScript = sScript + "	window.open ('rptReceivableNew.aspx?sCustomerCode=" + JsString(txtKHBH.Text) + "&nPageNo=" + JsString(txtPageNo.Text) + "&nLines=" + JsString(txtLines.Text) + "&sEndDate=" + JsString(txtTo.Text) + "&nDot=" + JsString(txtDOT.Text) + "', 'report','') ";
				sScript = sScript + "</script>";
				// Written during event handling, the script lands in the response ahead of the
				// rendered page markup and runs as the page loads.
				Response.Write(sScript);
			}
		}

		private void btnYSDZD_DC_Click(object sender, System.EventArgs e)
		{
        
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string sResult = "";
			string sKHBH = this.Textbox5.Text;
			string sStartDate = this.Textbox2.Text;
			string sEndDate = this.TextBox1.Text;
			try
			{
				// Either date failing gives the same alert, and the start date is not compared
				// with the end date.
				DateTime.Parse(this.Textbox2.Text).ToString("d");
				DateTime.Parse(this.TextBox1.Text).ToString("d");
			}
			catch
			{
				string sAlert = "<script language= javascript>alert('请输入有效的收货日期段!');</script>";
				Response.Write(sAlert);
				return;
			}
			sResult = "<script language='JavaScript'>";
			// nZT is always 0 for this report.
			sResult = sResult + "	window.open ('rptYSZKCYB.aspx?sKHBH=" + JsString(sKHBH) + "&dtStartDate=" + JsString(sStartDate) + "&dtEndDate=" + JsString(sEndDate) + "&nZT=0', 'report','') ";
			sResult = sResult + "</script>";
			Response.Write( sResult);
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			string sResult = "";
			string sKHBH = this.Textbox6.Text;
			string sStartDate = this.Textbox4.Text;
			string sEndDate = this.TextBox3.Text;
			try
			{
				DateTime.Parse(this.TextBox3.Text).ToString("d");
				DateTime.Parse(this.Textbox4.Text).ToString("d");
			}
			catch
			{
				string sAlert = "<script language= javascript>alert('请输入有效的收货日期段!');</script>";
				Response.Write(sAlert);
				return;
			}
			sResult = "<script language='JavaScript'>";
			// Same flow as Button1_Click, using the second set of boxes and a different report
			// page.
			sResult = sResult + "	window.open ('rptYSZK_ZENVILOR01.aspx?sKHBH=" + JsString(sKHBH) + "&dtStartDate=" + JsString(sStartDate) + "&dtEndDate=" + JsString(sEndDate) + "&nZT=0', 'report','') ";
			sResult = sResult + "</script>";
			Response.Write( sResult);
		}

		private void Textbox2_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Only the end date is validated and sent to this report.
				DateTime.Parse(this.Textbox8.Text).ToString("d");
			}
			catch
			{
				string sAlert = "<script language= javascript>alert('请输入有效的截止日期!');</script>";
				Response.Write(sAlert);
				return;
			}
			string sScript = "<script language='JavaScript'>";
			sScript = sScript + "	window.open ('rptReceivable_1.aspx?sEndDate=" + JsString(this.Textbox8.Text) + "', 'report','') ";
			sScript = sScript + "</script>";
			Response.Write( sScript);
		}

		private static string JsString(string value)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (char.IsLetterOrDigit(c) || c == ' ' || c == '-' || c == '/' || c == '.' || c == ':' || c == '_')
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}
	}
}
