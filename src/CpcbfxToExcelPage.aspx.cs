/*
 * Builds a cost sheet for one quote record, marks the costs up by rates stored on the quote, and
 * returns the rendered page as an Excel attachment. Page_Load reads the header and the three
 * rates, binds one page of the material grid and the whole process grid, and applies the rates to
 * the summed costs. It also works out the page count so that the process grid and the totals
 * appear only on the last page. It then calls OutPutExcel, which can convert the output to
 * Traditional Chinese when nZT is 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using Microsoft.VisualBasic;
using System.Globalization;

namespace Web2004
{
	public class CpcbfxToExcelPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblCLF;
		protected System.Web.UI.WebControls.Label lblGGF;
		protected System.Web.UI.WebControls.Label lblHJ;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Panel pnlTotal;
		protected System.Web.UI.WebControls.Label lblCPDATA;
		protected System.Web.UI.WebControls.Label lblKHMC;
		protected System.Web.UI.WebControls.Label lblBJSL;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblQR;
		protected System.Web.UI.WebControls.Label lblZC;
		protected System.Web.UI.WebControls.DataGrid ProcessGrid;
		protected System.Web.UI.WebControls.Panel ProcessPanel;
		protected System.Web.UI.WebControls.Label lblHL;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label MaterialRateLabel;
		protected System.Web.UI.WebControls.Label ProcessRateLabel;
		protected System.Web.UI.WebControls.Label TotalRateLabel;
		protected System.Web.UI.WebControls.Label lblPages;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Params["nCPBJID"] != null)
			{
				Label3.Text = "日期：" + System.DateTime.Today.ToString("D");		
				int nPageNo = int.Parse(Request.Params["nPageNo"].ToString());
				int nLineNumber =0 ;
				long nCPBJID = 0;
				long.TryParse(Request.Params["nCPBJID"].ToString(), out nCPBJID);
				string sCPBJID = nCPBJID.ToString();
				// The rates stay empty strings when no quote row is found. In that case the
				// decimal.Parse calls in the cost lines throw.
				string dlYLBL ="";
				string dlJGBL ="" ;
				string dlGLFBL ="" ;
				string sqlcp=" select sCPBH, sCPJC,sKHJC,sXSY , sYHID,dlYLBL,dlJGBL, dlGLFBL from v_smCPBJ01 where nCPBJID= " + sCPBJID  ;
				DataTable dscp=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcp);
				if(dscp.Rows.Count>0)
				{
					lblCPDATA.Text="" + dscp.Rows[0][1].ToString();
					lblKHMC.Text="客户：" + dscp.Rows[0][2].ToString().Trim() ;
					lblZC.Text=dscp.Rows[0]["sXSY"].ToString().Trim(); 
					lblQR.Text=dscp.Rows[0]["sYHID"].ToString().Trim()	;	
					dlYLBL = dscp.Rows[0]["dlYLBL"].ToString().Trim() ;
					dlJGBL = dscp.Rows[0]["dlJGBL"].ToString().Trim() ;
					dlGLFBL = dscp.Rows[0]["dlGLFBL"].ToString().Trim() ;
					MaterialRateLabel.Text = "A材料费:(" + dlYLBL + "%)";
					ProcessRateLabel.Text = "B加工费:(" + dlJGBL + "%)";
					TotalRateLabel.Text = "A+B(" + dlGLFBL + "%)";
				}
				// Falls back to the grid's designer PageSize so that the row offset and the page
				// count below always have a line count. An explicit 0 would still reach the
				// division.
				if (Request.Params["nLineNumber"] != null)
					nLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());
				else
					nLineNumber = dgdDetail.PageSize;
				int nLen = (nPageNo-1)* nLineNumber;

				// The SQL prefixes each material name with a fixed label, so the grid shows the
				// prefixed text.
				sqlcp="SELECT nYLQDID, nCPBJID, sYLBH, sYLJC='品名='+rtrim(sYLJC), sYLGG, sYLLB, sZZCS, sKCDW, dlDWYH, " +
					"      dlKCDJ, dlYLCB FROM v_smCPBJYLQD where nCPBJID =" + sCPBJID + " order by sYLBH ";
				dscp=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcp);
				dgdDetail.DataSource = dscp;
				dgdDetail.PageSize=nLineNumber;
				dgdDetail.CurrentPageIndex=nPageNo-1;
				dgdDetail.DataBind();
				for (int i=0;i<dgdDetail.Items.Count ; i++)
				{
					dgdDetail.Items[i].Cells[0].Text=(i+1+nLen).ToString();
				}
				sqlcp=" SELECT nGXQDID, nCPBJID, sCPBH, sGXBH, sGXMC, nJGCS, nJGSX, dlDWCB, " +
					"      dlJGF FROM smCPBJGXQD where nCPBJID = " + sCPBJID + " order by nJGSX " ;
				dscp=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcp);
				ProcessGrid.DataSource = dscp;
				ProcessGrid.DataBind();
				for (int i=0;i<ProcessGrid.Items.Count ; i++)
				{
					ProcessGrid.Items[i].Cells[0].Text=(i+1).ToString();
				}
				sqlcp=" select isnull((select sum(dlYLCB) from smCPBJYLQD where nCPBJID=" + sCPBJID + " ),0) as dlYLCB , " +
					"isnull((select sum(dlJGF) from smCPBJGXQD where nCPBJID=" + sCPBJID + " ),0) as dlJGF " ;
				dscp=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcp);
				// Each sum is marked up as sum × (100 + rate) / 100. For example, a material sum
				// of 200 with dlYLBL 10 gives 220.0000.
				lblCLF.Text = (   decimal.Parse(dscp.Rows[0]["dlYLCB"].ToString()) * (100+decimal.Parse(dlYLBL))/100 ).ToString("n4");
				lblGGF.Text =( decimal.Parse(dscp.Rows[0]["dlJGF"].ToString()) * (100+decimal.Parse(dlJGBL))/100 ).ToString("n4");
				// The grand total re-parses the two label texts, so it works on values already
				// rounded to four decimals, and then applies dlGLFBL. For example, 220 + 55 = 275,
				// and with a rate of 20 this gives 330.00.
				lblHJ.Text  =( (decimal.Parse(lblCLF.Text) + decimal.Parse(lblGGF.Text)) * 
					(100+decimal.Parse(dlGLFBL))/100 ).ToString("n2");

				sqlcp=" select count(sYLBH) from v_smCPBJYLQD where nCPBJID =" + sCPBJID;
				dscp=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcp);
				int iRecords=int.Parse(dscp.Rows[0][0].ToString());
				// This is a ceiling division. For example, 45 records at 20 per line gives 2 with
				// a remainder of 5, so 3 pages. Zero records still counts as 1 page.
				int iPages=iRecords/nLineNumber;
				if(iRecords%nLineNumber>0)
					iPages++;
				if(iPages==0)
					iPages=1;
				this.lblPages.Text="页码： " + nPageNo.ToString() + "/" + iPages.ToString();
				// On every page except the last, the process grid and the totals panel are hidden,
				// so they print once at the end.
				if(nPageNo!=iPages)
				{
					this.ProcessPanel.Visible =false;
					this.pnlTotal.Visible =false;
				}

// nZT is optional and defaults to 0. Only the value 1 turns on conversion in OutPutExcel.
int nZT = 0;
				if (Request.Params["nZT"] != null)
					nZT = int.Parse(Request.Params["nZT"].ToString());
				OutPutExcel(nZT);
			}
	
		}
		public void OutPutExcel(int nZT)
		{
			// Clear and Buffer ensure the response holds only the markup rendered here, and End
			// stops the normal page render from writing it a second time.
			this.Response.Clear();
			this.Response.Buffer = true;
			this.Response.Charset = "GB2312";
			this.Response.AppendHeader("Content-Disposition", "attachment;filename=CBFX.xls");  
			//设置输出流为简体中文
			this.Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			this.Response.ContentType = "application/ms-excel";    //设置输出文件类型为excel文件。 
			this.EnableViewState = false;
			System.IO.StringWriter tw = new System.IO.StringWriter() ;
			System.Web.UI.HtmlTextWriter hw = new HtmlTextWriter(tw) ;
			RenderControl(hw);

			//转换成繁体
			CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture; //获取当前语言代码
			int localeID = ci.LCID;
			// When nZT is 1, StrConv converts the whole rendered markup, tags included, to
			// Traditional Chinese using the current culture's LCID. Any other value writes the
			// text unchanged.
			if (nZT ==1)
				this.Response.Write(Microsoft.VisualBasic.Strings.StrConv(tw.ToString() , Microsoft.VisualBasic.VbStrConv.TraditionalChinese, localeID)); 
			else
			this.Response.Write(tw.ToString()); 
			this.Response.End();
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
