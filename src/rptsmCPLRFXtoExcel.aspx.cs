/*
 * Exports a per-customer cost and sales detail as an Excel download. Page_Load runs sp_smCPLRFX
 * with a customer code and a ship-date range and fills the header labels from the first result
 * row. It then binds the rows to dgdDetail, numbers them and sums two grid columns to compute a
 * margin. Finally OutPutExcel renders the page as a GB2312 attachment and ends the response. When
 * sKHBH is absent, nothing is queried or exported.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;
using DataAccess;

namespace Web2004
{
	/// <summary>
	/// rptsmCPLRFXtoExcel 的摘要说明。
	/// </summary>
	public class rptsmCPLRFXtoExcel : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Panel pnlTotal;
		protected System.Web.UI.WebControls.Label QuantityTotalLabel;
		protected System.Web.UI.WebControls.Label ShipDateLabel;
		protected System.Web.UI.WebControls.Label CostTotalLabel;
		protected System.Web.UI.WebControls.Label SalesTotalLabel;
		protected System.Web.UI.WebControls.Label ProfitLabel;
		protected System.Web.UI.WebControls.Label MarginLabel;
		protected System.Web.UI.WebControls.Label CustomerCodeLabel;
		protected System.Web.UI.WebControls.Label CurrencyLabel;
		protected System.Web.UI.WebControls.Label lblCurrency;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label10;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(Request.Params["sKHBH"] != null)
			{
				System.String sKHBH = Request.Params["sKHBH"].ToString();
				// Both dates must parse with DateTime.Parse or the request fails, and they are
				// reformatted as short dates in the current culture before going into the
				// procedure call.
				System.DateTime dtSHRQ      = System.DateTime.Parse(Request.Params["dtSHRQ"].ToString()); 
				System.DateTime dtSHRQ1      = System.DateTime.Parse(Request.Params["dtSHRQ1"].ToString());
				
				
			
				/*查询条件*/
				String strsql;
				// The customer code is the only raw request text in the call, so it is the only
				// value whose quotes are doubled.
				strsql = " exec sp_smCPLRFX '"+	sKHBH.Replace("'", "''")+"','"+
					dtSHRQ.ToString("d")+"','"+dtSHRQ1.ToString("d")+"' ";
				
				

				DataAccess.DB.PublicAccess oPublicAccess = new DataAccess.DB.PublicAccess();
				System.Data.DataTable orddc = new System.Data.DataTable();
				orddc = oPublicAccess.PublicSearchDataTable(strsql);

				// The header labels come from the first row, so an empty result leaves them at
				// their design-time text.
				if(orddc.Rows.Count >0)
				{
					CustomerCodeLabel.Text = "客户："+orddc.Rows[0]["sKHJC"].ToString().Trim()+
						"("+orddc.Rows[0]["sKHBH"].ToString().Trim()+")";
	
					ShipDateLabel.Text = dtSHRQ.ToString("d")+"~~"+dtSHRQ1.ToString("d");

					CurrencyLabel.Text = orddc.Rows[0]["sSKBZ"].ToString().Trim();
				}
			
				decimal CBSUM,XSSUM;
				CBSUM = 0; XSSUM = 0;

				dgdDetail.DataSource = orddc;
				dgdDetail.DataBind();

				// Cell 0 is overwritten with a 1-based row number, and cells 4 and 5 are summed as
				// cost and sales. The text in those cells must parse as a decimal for every row.
				for(int i=0;i<dgdDetail.Items.Count;i++)
				{
					dgdDetail.Items[i].Cells[0].Text = (i+1).ToString();
					CBSUM+=decimal.Parse(dgdDetail.Items[i].Cells[4].Text);
					XSSUM+=decimal.Parse(dgdDetail.Items[i].Cells[5].Text);
				}

				try
				{
					// Margin is (sales − cost) / sales × 100, so sales 200 and cost 150 give
					// 25.00. When total sales are 0, the decimal division throws, the empty catch
					// swallows it, and the label keeps its existing text.
					MarginLabel.Text = ((XSSUM - CBSUM)/XSSUM*100).ToString("n2");
				}
				catch
				{					
				}
				int nZT = 0;
				OutPutExcel(nZT);
			}
		}

        /// <summary>
        /// Clears the response and marks it as a GB2312 Excel attachment. It then renders the page
        /// into a string and writes it, converting to Traditional Chinese only when nZT is 1.
        /// </summary>
        public void OutPutExcel(int nZT)  
		{  
			Response.Clear();
			Response.Buffer = true;
			Response.Charset = "GB2312";
			Response.AppendHeader("Content-Disposition","attachment;filename=CBFX.xls");
			Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			Response.ContentType = "application/ms-excel";
			this.EnableViewState = false;

			System.IO.StringWriter oStringWriter = new System.IO.StringWriter();   
			HtmlTextWriter oHtmlTextWriter = new HtmlTextWriter(oStringWriter);  
        
			//打印页面的控件   
			this.RenderControl(oHtmlTextWriter);

            int KE = System.Globalization.CultureInfo.CurrentCulture.LCID;
			if(nZT == 1)
				Response.Write(Strings.StrConv(oStringWriter.ToString(), VbStrConv.TraditionalChinese, KE));
			else
			Response.Write(oStringWriter.ToString());   
			Response.End();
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
