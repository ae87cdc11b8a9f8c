/*
 * Builds a spreadsheet download from request parameters. It looks up a heading row for sKHBH and
 * runs sp_paYSZKCYTJ over the given date range. The first result row's totals go into labels and
 * the whole result is bound to dgdDetail. Page_Load then renders the entire page as HTML and sends
 * it as an .xls attachment, ending the request inside OutPutExcel so no normal render follows.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class rptYSZKCYB : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lblAmount_W;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label lblAmount_M;
		protected System.Web.UI.WebControls.Label lblAmount_F;
		protected System.Web.UI.WebControls.Label lblAmount_S;
		protected System.Web.UI.WebControls.Label lblAmount;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Panel Panel3;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Nothing runs unless sKHBH is present. When it is, dtStartDate and dtEndDate must
			// also be present, because calling ToString on a missing parameter throws.
			if(Request.Params["sKHBH"] != null)
			{
				string sKHBH = Request.Params["sKHBH"].ToString();
				string dtStartDate = Request.Params["dtStartDate"].ToString();
				string dtEndDate = Request.Params["dtEndDate"].ToString();

				// Single quotes are doubled so each value stays inside its quoted SQL literal; for
				// example a'b is sent as 'a''b'. The stored procedure arguments below are handled
				// the same way.
				string strSQL = "select sKHJC,sSKBZ from acKHDA where sKHBH = '"+sKHBH.Replace("'", "''")+"' ";
				DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);

				// This default label is replaced only when sKHBH is non-blank and the lookup
				// returns a row; otherwise Label1 also keeps its markup text.
				Label12.Text = "币种：USD";
				if(sKHBH.Trim().Length == 0)
				{
					Label1.Text = "所有EPSON客户：< 差异表 >" + Server.HtmlEncode(dtStartDate) + "~" + Server.HtmlEncode(dtEndDate);
				}
				else
				{
					if(dt.Rows.Count > 0)
					{
						Label1.Text = Server.HtmlEncode(dt.Rows[0][0].ToString().Trim()) + "：< 差异表 >" +  Server.HtmlEncode(dtStartDate) + "~" + Server.HtmlEncode(dtEndDate);
						Label12.Text = "币种：" + Server.HtmlEncode(dt.Rows[0][1].ToString().Trim());
					}
				}

				strSQL =" exec sp_paYSZKCYTJ '" + sKHBH.Replace("'", "''") + "','" + dtStartDate.Replace("'", "''") + "','" + dtEndDate.Replace("'", "''") + "'";
				dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);

				dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(strSQL);
				// Totals come from the first row only. An empty result leaves the amount labels
				// unchanged but still binds the empty table to the grid.
				if(dt.Rows.Count > 0)
				{
					lblAmount_W.Text = dt.Rows[0]["dlCYHJ_W"].ToString();
					lblAmount_M.Text = dt.Rows[0]["dlCYHJ_M"].ToString();
					lblAmount_F.Text = dt.Rows[0]["dlCYHJ_F"].ToString();
					lblAmount_S.Text = dt.Rows[0]["dlCYHJ_S"].ToString();
					lblAmount.Text = dt.Rows[0]["dlCYHJ"].ToString();
				}

				dgdDetail.DataSource = dt;
				dgdDetail.DataBind();

				int nZT = 0;
				if(Request.Params["nZT"] != null)
				{
					// nZT stays 0 when absent; a non-numeric value makes int.Parse throw.
					nZT = int.Parse(Request.Params["nZT"].ToString());
				}

				OutPutExcel(nZT);
			}
		}

		public void OutPutExcel(int nZT)
		{
			// Discards anything buffered so far and marks the response as a GB2312-encoded Excel
			// attachment named CBFX.xls.
			Response.Clear();
			Response.Buffer = true;
			Response.Charset = "GB2312";
			Response.AppendHeader("Content-Disposition", "attachment;filename=CBFX.xls");
			Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			Response.ContentType = "application/ms-excel";

			EnableViewState = false;
			System.IO.StringWriter oStringWriter = new System.IO.StringWriter();
			HtmlTextWriter oHtmlTextWriter = new HtmlTextWriter(oStringWriter);
			// Renders the whole page into memory, not just the grid. View state is switched off
			// first so it is not saved into that markup.
			RenderControl(oHtmlTextWriter);
			int LCID = System.Globalization.CultureInfo.CurrentCulture.LCID;
			// When nZT is 1, the rendered text is converted to Traditional Chinese characters
			// using the current culture's LCID; any other value is written unchanged.
			if (nZT == 1)
			{
				Response.Write (Microsoft.VisualBasic.Strings.StrConv(oStringWriter.ToString(), Microsoft.VisualBasic.VbStrConv.TraditionalChinese, LCID));
			}
			else
			{
				Response.Write (oStringWriter.ToString());
			}
			// Response.End stops the request here, so the page's normal rendering never appends a
			// second copy of the markup.
			Response.End();
		}


		override protected void OnInit(EventArgs e) 
		{
			//
			// CODEGEN: The ASP.NET Web Form Designer requires this call.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
