/*
 * Renders one page of a product cost analysis sheet for the nCPBJID given in the request.
 * Page_Load reads the header and three percentage rates from v_smCPBJ01. It binds the material
 * list to dgdDetail one page at a time and the process list to dgdGX in full. It then sums
 * material cost and processing fees and applies the rates to get the totals. The total panels stay
 * visible only on the last page. OutPutExcel writes the whole rendered page to the response as a
 * downloadable attachment.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// rptCPCBFX 的摘要说明。
	/// 产品成本分析单
	/// </summary>
	public class rptCPCBFX : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblCLF;
		protected System.Web.UI.WebControls.Label lblGGF;
		protected System.Web.UI.WebControls.Label lblHJ;
		protected System.Web.UI.WebControls.DataGrid dgdGX;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Panel pnlTotal;
		protected System.Web.UI.WebControls.Label lblCPDATA;
		protected System.Web.UI.WebControls.Label lblKHMC;
		protected System.Web.UI.WebControls.Label lblBJSL;
		protected System.Web.UI.WebControls.Label lblHL;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Panel pnlJGF;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblQR;
		protected System.Web.UI.WebControls.Label lblZC;
		protected System.Web.UI.WebControls.Label lblCLF1;
		protected System.Web.UI.WebControls.Label lblGGF1;
		protected System.Web.UI.WebControls.Label lblHJ1;
        protected System.Web.UI.WebControls.Label lblPages;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A missing nCPBJID leaves the page unfilled. A non-numeric one returns after TryParse
			// below, so only digits reach the spliced SQL.
			if(Request.Params["nCPBJID"]==null)
				return;
			Label3.Text="日期："+DateTime.Today.ToString("D");
			int	nPageNo			= int.Parse(Request.Params["nPageNo"].ToString());			// 记录起始页码(%1)
			// The grid's PageSize from the markup is the default, and nLineNumber overrides it
			// further down.
			int nLinesPerPage	= dgdDetail.PageSize;			// 记录每页行数(%0)
			string sLLCLF="0";
			string sLLGGF="0";
			string sLLHJ="0";
			String sCPBJID=Request.Params["nCPBJID"].ToString();
			long nCPBJID;
			if(!long.TryParse(sCPBJID, out nCPBJID))
				return;
			String sSql=" select sCPBH, sCPJC,sKHJC,sXSY , sYHID,dlYLBL,dlJGBL, dlGLFBL from v_smCPBJ01 where nCPBJID= "+sCPBJID;
			DataTable dt,dt1;
			PublicAccess public_Access;
			public_Access	= new PublicAccess();
			dt=public_Access.PublicSearchDataTable(sSql);
			// Without a header row, the method returns before any grid is bound.
			if(dt.Rows.Count>0)
			{
				lblCPDATA.Text="品名:"+dt.Rows[0][1].ToString();
				lblKHMC.Text="客户："+dt.Rows[0][2].ToString().Trim();
				lblZC.Text=dt.Rows[0]["sXSY"].ToString().Trim();
				lblQR.Text=dt.Rows[0]["sYHID"].ToString().Trim();
				// The three rates are kept as percentage strings for the labels and the markup
				// math below, and each defaults to "0".
				sLLCLF=dt.Rows[0]["dlYLBL"].ToString().Trim();
				sLLGGF=dt.Rows[0]["dlJGBL"].ToString().Trim();
				sLLHJ=dt.Rows[0]["dlGLFBL"].ToString().Trim();
				lblCLF1.Text="A材料费:("+sLLCLF+"%)";
				lblGGF1.Text="B加工费:("+sLLGGF+"%)";
				lblHJ1.Text="A+B("+sLLHJ+"%)";
			}
			else 
				return;
			if(Request.Params["nLineNumber"]!=null)
				nLinesPerPage	= int.Parse(Request.Params["nLineNumber"].ToString());	
			// This offset makes row numbers continue across pages; for example, 10 lines on page 3
			// numbers the rows 21 to 30.
			int nFnNm		= (nLinesPerPage) * (nPageNo-1);
			sSql="SELECT nYLQDID, nCPBJID, sYLBH, sYLJC, sYLGG, sYLLB, sZZCS, sKCDW, dlDWYH, "
				+" dlKCDJ, dlYLCB"
				+" FROM v_smCPBJYLQD where nCPBJID ="+sCPBJID +" order by sYLBH ";
			dt=public_Access.PublicSearchDataTable(sSql);
			dgdDetail.DataSource	= dt.DefaultView;
			// PageSize and CurrentPageIndex are set before DataBind, so the grid picks this page's
			// slice out of the full view.
			dgdDetail.PageSize = nLinesPerPage;
			dgdDetail.CurrentPageIndex = nPageNo-1;
			dgdDetail.DataBind();
			// The first cell of each row is overwritten with its running row number.
			for(int i=0;i<dgdDetail.Items.Count;i++)
				dgdDetail.Items[i].Cells[0].Text=(i+1+nFnNm).ToString();
			sSql=	" SELECT nGXQDID, nCPBJID, sCPBH, sGXBH, sGXMC, nJGCS, nJGSX, dlDWCB, "
				+ " dlJGF FROM smCPBJGXQD where nCPBJID = "+sCPBJID+" order by nJGSX ";
			dt=public_Access.PublicSearchDataTable(sSql);
			dgdGX.DataSource	= dt.DefaultView;
			dgdGX.DataBind();
			for(int i=0;i<dgdGX.Items.Count;i++)
				dgdGX.Items[i].Cells[0].Text=(i+1).ToString();
			
			// isnull turns a missing sum into 0 when either list has no rows.
			sSql = " select isnull((select sum(dlYLCB) from smCPBJYLQD where nCPBJID="
				+sCPBJID +" ),0) as dlYLCB , isnull((select sum(dlJGF) from smCPBJGXQD where nCPBJID="+sCPBJID+" ),0) as dlJGF ";
			dt=public_Access.PublicSearchDataTable(sSql);
			// Each cost is raised by its rate; for example, a material cost of 200 at 5% gives 200
			// × 105 / 100 = 210.0000. The grand total is parsed back from the rounded four-decimal
			// label texts, marked up by its own rate and rounded to 2 places.
			lblCLF.Text=
				(decimal.Parse(dt.Rows[0]["dlYLCB"].ToString())*(100+decimal.Parse(sLLCLF))/100).ToString("n4");
			lblGGF.Text=
				(decimal.Parse(dt.Rows[0]["dlJGF"].ToString())*(100+decimal.Parse(sLLGGF))/100).ToString("n4");
			lblHJ.Text=
				((decimal.Parse(lblCLF.Text)+decimal.Parse(lblGGF.Text))*(100+decimal.Parse(sLLHJ))/100).ToString("n2");

			sSql=" select count(sYLBH) from v_smCPBJYLQD where nCPBJID ="+sCPBJID;
			dt1=public_Access.PublicSearchDataTable(sSql);
			int nTotal=int.Parse(dt1.Rows[0][0].ToString());
			// The page count is rounded up and forced to at least 1, so an empty material list
			// still shows 1/1 and keeps the totals.
			int nPages=(nTotal)/nLinesPerPage;
			if(nTotal%nLinesPerPage>0)
				nPages++;
			if(nPages==0)
				nPages=1;
			lblPages.Text = "页码： " + nPageNo.ToString() + "/" +  nPages.ToString() ;
			if(nPageNo!=nPages)			// 非最后一页，隐藏统计数据
			{
				pnlJGF.Visible=false;
				pnlTotal.Visible=false;
			}
		}
		/// <summary>
		/// Renders the page into a string and sends it with GB2312 encoding as an attachment, using
		/// a .doc filename and an Excel content type. View state is turned off before rendering so
		/// it stays out of the output, and Response.End stops all further processing.
		/// </summary>
		public void OutPutExcel()
		{
			Response.Clear();
			Response.Buffer=true;
			Response.Charset="GB2312";

			Response.AppendHeader("Content-Disposition","attachment;filename=FileFlow.doc");

			Response.ContentEncoding=System.Text.Encoding.GetEncoding("GB2312");
			Response.ContentType="application/ms-excel";

			this.EnableViewState=false;
			System.IO.StringWriter oStringWriter=new System.IO.StringWriter();
			System.Web.UI.HtmlTextWriter oHtmlTextWriter=new System.Web.UI.HtmlTextWriter(oStringWriter);

			RenderControl(oHtmlTextWriter);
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
			this.Load+=new EventHandler (Page_Load);
		}
		#endregion
	}
}
