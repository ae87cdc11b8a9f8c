/*
 * Report launcher page: most buttons build a query string from the form fields and write a small
 * script into the response that opens a report page in a browser window named 'report', so
 * repeated launches reuse that one window. On first load the page runs the language-change
 * routines and fills the nSYDW list through myBindFGS. The nSYDW selection is then sent with two
 * of the reports. Button4 instead passes the two material boxes to MainProc.OpenWLXQZBData.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;

using DataAccess;
using DataAccess.DB;


namespace Web2004
{
	public class xJOReport : PageBase
	{
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.Label Label24;
		protected System.Web.UI.WebControls.TextBox txtMaterial;
		protected System.Web.UI.WebControls.TextBox txtProduct;
		protected System.Web.UI.WebControls.TextBox txtCustomer;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.Button Button3;
		protected System.Web.UI.WebControls.Button Button4;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button Button6;
		protected System.Web.UI.WebControls.TextBox txtJobCodeTO;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtJobCodeFM;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox txtWidth;
		protected System.Web.UI.WebControls.TextBox txtHeight;
		protected System.Web.UI.WebControls.TextBox txtSaleOrderCode;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.DropDownList nSYDW;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.TextBox txtYLJC;
		protected System.Web.UI.WebControls.Button Button5;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
    protected System.Web.UI.WebControls.RadioButtonList rbList;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		     if(!Page.IsPostBack)
			 {

				 LanguageChange languageChange=new LanguageChange();
				 languageChange.WriteControlText(this);
				 languageChange.ReadControlText(this);

				 myBindFGS(nSYDW);    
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
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.Button3.Click += new System.EventHandler(this.Button3_Click);
			this.Button4.Click += new System.EventHandler(this.Button4_Click);
			this.Button6.Click += new System.EventHandler(this.Button6_Click);
			this.Button5.Click += new System.EventHandler(this.Button5_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Button1_Click(object sender, System.EventArgs e)
		{
		}


		private void Button2_Click(object sender, System.EventArgs e)
		{
            string s_CustomerCode = txtCustomer.Text;
            string s_ProductCode = txtProduct.Text;
            string s_MaterialCode = txtMaterial.Text;
            // HttpUtility.UrlEncode leaves apostrophes as they are, so they are turned into %27 by
            // hand; otherwise a quote in a field would end the single-quoted URL in the generated
            // window.open call. Example: ab'c becomes ab%27c.
            string  sUrl = "?sCustomerCode=" + HttpUtility.UrlEncode(s_CustomerCode).Replace("'", "%27") + "&sProductCode=" + HttpUtility.UrlEncode(s_ProductCode).Replace("'", "%27");
            string ss = "";
            // nSYDW must have a selected item here; an empty list leaves SelectedItem null and
            // this line throws.
            sUrl = sUrl + "&sMaterialCode=" + HttpUtility.UrlEncode(s_MaterialCode).Replace("'", "%27") + "&sSaleOrderCode=" + HttpUtility.UrlEncode(txtSaleOrderCode.Text).Replace("'", "%27") + "&nFGSID=" + HttpUtility.UrlEncode(nSYDW.SelectedItem.Value);
            ss = "<script language='JavaScript'>";
            // The script is written straight to the response ahead of the page markup, so the
            // browser runs it as the returned page loads.
            ss = ss + "\twindow.open ('../mrp/rptMaterialInfoForSaleOrderA.aspx" + sUrl + "', 'report') </script>";
	        Response.Write(ss); 
        
		}

		private void Button3_Click(object sender, System.EventArgs e)
		{
			string ss = "";
			ss = "<script language='JavaScript'>";
			// This report takes no parameters from the form.
			ss = ss + "\twindow.open ('../Report/rptMaterialInfoForSaleOrderSum.aspx', 'report') </script>";
			Response.Write(ss); 

        
		}

		private void Button4_Click(object sender, System.EventArgs e)
		{
			MainProc MP = new MainProc();
			MP.OpenWLXQZBData(this, txtYLBH.Text, txtYLJC.Text);


		}

		/// <summary>
		/// The parse calls are only a check and their results are discarded; if either box isn't a
		/// date, an alert is written and no report opens.
		/// </summary>
		private void Button5_Click(object sender, System.EventArgs e)
		{
			try
			{
				DateTime.Parse(TextBox1.Text).ToString("d");
				DateTime.Parse(Textbox2.Text).ToString("d"); 
			}
			catch
			{
				string ss = "<script language= javascript>alert('" + "请输入有效的包装日期段!" + "');</script>";
				Response.Write(ss);
				return;
			}

			string sUrl, ss1;
			// Textbox2 supplies the start date and TextBox1 the end date, and only the end date is
			// trimmed before encoding.
			sUrl = "?sDateFM=" + HttpUtility.UrlEncode(Textbox2.Text)  + "&sDateTO=" + HttpUtility.UrlEncode(TextBox1.Text.Trim()) + "&nSYDW=" + HttpUtility.UrlEncode(nSYDW.SelectedItem.Value);
			ss1 = "<script language='JavaScript'>";
            ss1 = ss1 + "\twindow.open ('rptprSCBZTJ.aspx" + sUrl + "', 'report') </script>";
			Response.Write(ss1); 
			
		}

		private void Button6_Click(object sender, System.EventArgs e)
		{
			string sUrl, ss1;
			// All four values are passed even when blank, so the report page receives empty
			// strings for boxes left empty.
			sUrl = "?sJobCodeFM=" + HttpUtility.UrlEncode(txtJobCodeFM.Text).Replace("'", "%27") + "&sJobCodeTO=" + HttpUtility.UrlEncode(txtJobCodeTO.Text).Replace("'", "%27") + "&sWidth=" + HttpUtility.UrlEncode(txtWidth.Text).Replace("'", "%27") + "&sHeight=" + HttpUtility.UrlEncode(txtHeight.Text).Replace("'", "%27");
			ss1 = "<script language='JavaScript'>";
			ss1 = ss1 + "\twindow.open ('../Report/rptMadeOrderCard.aspx" + sUrl + "', 'report') </script>";
			Response.Write(ss1); 
		   
		}

	}

}
