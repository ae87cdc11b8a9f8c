/*
 * Lists finished-product stock from v_stCPKC page by page, in one warehouse or all of them, with
 * no sWLY filter. It binds the requested page of rows to dgdDetail and counts the same rows to get
 * the number of pages. It then writes running row numbers into the first grid column.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;
using System.Data.SqlClient;


namespace Web2004
{
	/// <summary>
	/// rptStockAdjuestInit_CP 的摘要说明。
	/// </summary>
	public class rptStockAdjuestInit_CP : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Panel Panel3;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Label lblClass;
        protected System.Web.UI.WebControls.Label lblNo;
        protected System.Web.UI.WebControls.Label lblTotalNO;
        protected System.Web.UI.WebControls.Label lblCountQty;
        protected System.Web.UI.WebControls.Label lblCountAmount;
        protected System.Web.UI.WebControls.Label lblMaterialer;
        protected System.Web.UI.WebControls.Label Label13;

 
		/// <summary>
		/// Runs only when sHCBH is in the request; nPageNo must then be present and numeric, while
		/// nLineNumber is optional.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if(Request.Params["sHCBH"]!=null)
            {
                string sHCBH = Request.Params["sHCBH"].ToString();
                
                int myPageNo = int.Parse(Request.Params["nPageNo"].ToString());
                int myLineNumber = 0 ;
                if(Request.Params["nLineNumber"]!=null)
                    myLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());
                // A missing, zero or negative nLineNumber falls back to the grid's own PageSize.
                if(myLineNumber<1)
                    myLineNumber = dgdDetail.PageSize;
                // First row index of the page: page 2 at 25 lines gives 25, so numbering there
                // starts at 26.
                int nItemStart = (myPageNo-1)*myLineNumber;

                // An empty sHCBH satisfies "''=''" and lists every warehouse. Rows sort by
                // warehouse, then product code, and the count query below uses the same filter.
                string  ssql ="select sCPBH , sCPJC , sKCDW , nKCSL,sHCBH from v_stCPKC where ( sHCBH ='"+ sHCBH.Replace("'","''")+
                    "' or  '"+sHCBH.Replace("'","''")+"'='')    order by sHCBH, sCPBH " ;
                PublicAccess PA = new PublicAccess();
                DataTable vDS = PA.PublicSearchDataTable(ssql) ;
             
                
                dgdDetail.DataSource = vDS;
                // The zero-based page index and the line count are both set before DataBind.
                dgdDetail.CurrentPageIndex = myPageNo -1;
                dgdDetail.PageSize = myLineNumber;
                this.dgdDetail.DataBind();
            
                ssql = " select count(sCPBH) as TotalCount From v_stCPKC where  ( sHCBH ='"+ sHCBH.Replace("'","''")+
                    "' or  '"+sHCBH.Replace("'","''")+"'='') " ;

                DataTable vDS1 = PA.PublicSearchDataTable(ssql) ;
                int nTotalCount = int.Parse(vDS1.Rows[0][0].ToString());
                // Page count rounded up: 51 rows at 25 lines is 2 with remainder 1, so 3 pages.
                int nTotalPage = nTotalCount / myLineNumber ;
                if(nTotalCount % myLineNumber>0)
                    nTotalPage ++;
               
                // Replaces column 0's text on each displayed row with a number that continues from
                // earlier pages.
                for(int i=0;i<dgdDetail.Items.Count;i++)
                    dgdDetail.Items[i].Cells[0].Text = (nItemStart+i+1).ToString();

                lblNo.Text = "第  "+myPageNo.ToString()+"  页";
                lblTotalNO.Text = "共  "+nTotalPage.ToString()+"  页";

            }
		}

		#region Web Form Designer generated code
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
