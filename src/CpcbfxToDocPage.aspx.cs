/*
 * Builds a printable cost breakdown for one quote record and sends the rendered page back as a
 * downloadable attachment. Page_Load does its work only when the nCPBJID query value is present.
 * It fills the header labels from the quote view, binds one page of the material grid and the
 * whole process grid, and totals both cost columns. It then calls OutPutExcel, which renders the
 * filled page into a string and ends the response. Every query is built from sCPBJID, the parsed
 * numeric id, so the grids and the totals all describe the same record.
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

namespace Web2004
{
	public class CpcbfxToDocPage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Panel pnlJGF;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label lblCPDATA;
		protected System.Web.UI.WebControls.Label CustomerNameLabel;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblHL;
		protected System.Web.UI.WebControls.Label lblBJSL;
		protected System.Web.UI.WebControls.Label ConfirmedByLabel;
		protected System.Web.UI.WebControls.Label AssemblyLabel;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.DataGrid ProcessGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label MaterialCostLabel;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label ProcessingCostLabel;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label TotalCostLabel;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label lblPages;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (Request.Params["nCPBJID"] != null)
			{
				Label3.Text = "日期：" + System.DateTime.Today.ToString("D");		
				// nPageNo is required whenever nCPBJID is given, because int.Parse throws if it is
				// missing or not numeric.
				int nPageNo = int.Parse(Request.Params["nPageNo"].ToString());
				int nLineNumber =0 ;
				long nCPBJID = 0;
				// TryParse leaves nCPBJID at 0 when the value is not a number, so the queries look
				// up id 0 instead of failing. Only the digit string from ToString is placed in the
				// SQL.
				long.TryParse(Request.Params["nCPBJID"].ToString(), out nCPBJID);
				string sCPBJID = nCPBJID.ToString();
				string sqlcp=" select sCPBH, sCPJC,sKHJC,sXSY , sYHID from v_smCPBJ01 where nCPBJID= " + sCPBJID  ;
				DataTable dscp=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcp);
				// If no quote row comes back, the header labels keep their markup defaults and the
				// grids and totals are still built.
				if(dscp.Rows.Count>0)
				{
					lblCPDATA.Text="品名:" + dscp.Rows[0][1].ToString();
					CustomerNameLabel.Text="客户：" + dscp.Rows[0][2].ToString().Trim() ;
					AssemblyLabel.Text=dscp.Rows[0]["sXSY"].ToString().Trim(); 
					ConfirmedByLabel.Text=dscp.Rows[0]["sYHID"].ToString().Trim()	;	
				}
				if (Request.Params["nLineNumber"] != null)
					nLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());
				// nLen is the number of rows on earlier pages and is used to continue the row
				// numbering. For example, page 3 with 20 lines gives 40, so the first row shown is
				// numbered 41. Without nLineNumber, nLen is 0 and each page numbers from 1.
				int nLen = (nPageNo-1)* nLineNumber;

				sqlcp="SELECT nYLQDID, nCPBJID, sYLBH, sYLJC, sYLGG, sYLLB, sZZCS, sKCDW, dlDWYH, " +
					"      dlKCDJ, dlYLCB FROM v_smCPBJYLQD where nCPBJID =" + sCPBJID + " order by sYLBH ";
				dscp=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcp);
				dgdDetail.DataSource = dscp;
				// PageSize is set only for a positive line count; otherwise the grid keeps its
				// designer page size.
				if (nLineNumber > 0)
					dgdDetail.PageSize=nLineNumber;
				// The page index must be set before DataBind so the grid binds that slice of the
				// table.
				dgdDetail.CurrentPageIndex=nPageNo-1;
				dgdDetail.DataBind();
				for (int i=0;i<dgdDetail.Items.Count ; i++)
				{
					// Cell 0 is overwritten with a running number that counts across pages instead
					// of within the page.
					dgdDetail.Items[i].Cells[0].Text=(i+1+nLen).ToString();
				}
				sqlcp=" SELECT nGXQDID, nCPBJID, sCPBH, sGXBH, sGXMC, nJGCS, nJGSX, dlDWCB, " +
					"      dlJGF FROM smCPBJGXQD where nCPBJID = " + sCPBJID + " order by nJGSX " ;
				dscp=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcp);
				ProcessGrid.DataSource = dscp;
				ProcessGrid.DataBind();
				for (int i=0;i<ProcessGrid.Items.Count ; i++)
				{
					// The process grid is not paged, so its numbering always starts at 1.
					ProcessGrid.Items[i].Cells[0].Text=(i+1).ToString();
				}
				// isnull turns the sum of an empty list into 0 rather than NULL, so the
				// decimal.Parse calls below get a number even when the quote has no material or
				// process rows.
				sqlcp=" select isnull((select sum(dlYLCB) from smCPBJYLQD where nCPBJID=" + sCPBJID + " ),0) as dlYLCB , " +
					"isnull((select sum(dlJGF) from smCPBJGXQD where nCPBJID=" + sCPBJID + " ),0) as dlJGF " ;
				dscp=new DataAccess.DB.PublicAccess().PublicSearchDataTable(sqlcp);
				MaterialCostLabel.Text =decimal.Parse(dscp.Rows[0]["dlYLCB"].ToString()).ToString("n4");
				ProcessingCostLabel.Text =decimal.Parse(dscp.Rows[0]["dlJGF"].ToString()).ToString("n4");
				// The total adds the two unrounded sums and shows two decimals, while the parts
				// show four. For example, 1.23456 + 2.00004 displays as 1.2346 and 2.0000, with a
				// total of 3.24.
				TotalCostLabel.Text  =(decimal.Parse(dscp.Rows[0]["dlJGF"].ToString()) + decimal.Parse(dscp.Rows[0]["dlYLCB"].ToString()) ).ToString("n2");;
OutPutExcel();
			}
		}

		public void OutPutExcel()
		{
			// Clear drops anything already buffered, and with Buffer on nothing is sent until End,
			// so the attachment holds only the markup written below.
			this.Response.Clear();
			this.Response.Buffer = true;
			this.Response.Charset = "GB2312";
			this.Response.AppendHeader("Content-Disposition", "attachment;filename=FileFlow.doc");  
				//设置输出流为简体中文
			this.Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
			this.Response.ContentType = "application/ms-excel";    //设置输出文件类型为excel文件。 
			this.EnableViewState = false;
			System.IO.StringWriter tw = new System.IO.StringWriter() ;
			System.Web.UI.HtmlTextWriter hw = new HtmlTextWriter(tw) ;
			// RenderControl writes the whole page, with the labels and grids filled in Page_Load,
			// into tw. Response.End then stops the request, so the normal page render does not add
			// a second copy.
			RenderControl(hw);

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
