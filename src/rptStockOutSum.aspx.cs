/*
 * Prints a paged summary of v_stTLDYL quantities for one dtCCRQ date, one sDept value (matched on
 * sLYBM) and one sWLY code. Page_Load sums dlYLSL per item and warehouse, next to stock and
 * styclsl totals, binds the requested page and works out the page count. It then fills header
 * labels. These are the position of sREF_NO among that day's sCCPH values, the related sGZDBH
 * numbers (shown only on the last page), and optionally the name for the code.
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
	/// rptStockOutSum 的摘要说明。
	/// </summary>
	public class rptStockOutSum : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Label lblAdjuestman;
        protected System.Web.UI.WebControls.Label lbldate;
        protected System.Web.UI.WebControls.Label lblNo;
        protected System.Web.UI.WebControls.Label lblTotalNO;
        protected System.Web.UI.WebControls.Label lblCountQty;
        protected System.Web.UI.WebControls.Label lblCountAmount;
        protected System.Web.UI.WebControls.Label lblWarehouse;
        protected System.Web.UI.WebControls.Label lblDept;
        protected System.Web.UI.WebControls.Label lblMaterialerCode;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label lblPI;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label lblSerial;
        protected System.Web.UI.WebControls.Label lblJobCodeList;
        protected System.Web.UI.WebControls.Label lblPrint;
        protected System.Web.UI.WebControls.Label Label13;
 
		/// <summary>
		/// Runs only when dtDate is given; nPageNo, sDept and sMaterialerCode are then read without
		/// null checks, and request values shown on labels are HTML-encoded first.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            if(Request.Params["dtDate"]!=null)
            {
                // Print time is DateTime.Now formatted in the server's culture.
                this.lblPrint.Text = "打印时间：" + DateTime.Now.ToString();
                string dtDate = Request.Params["dtDate"].ToString();
                lbldate.Text = HttpUtility.HtmlEncode(dtDate);
                int myPageNo = int.Parse(Request.Params["nPageNo"].ToString());
                string sHCBH = Request.Params["sDept"].ToString();
                
                lblDept.Text = HttpUtility.HtmlEncode(sHCBH);
                string sMaterialerCode = Request.Params["sMaterialerCode"].ToString();
                lblMaterialerCode.Text = HttpUtility.HtmlEncode(sMaterialerCode);

                // Uses 32 lines per page unless nLineNumber is given. sREF_NO is optional, and
                // empty means no sCCPH filter.
                int myLineNumber = 32 ;
                string  sREF_NO="";
                if(Request.Params["sREF_NO"]!=null)
                    sREF_NO = Request.Params["sREF_NO"].ToString();
                if(Request.Params["nLineNumber"]!=null)
                    myLineNumber = int.Parse(Request.Params["nLineNumber"].ToString());
                int nItemStart = (myPageNo-1)*myLineNumber;
                lblPI.Text = HttpUtility.HtmlEncode(sREF_NO);


                string ssql="";
                DataTable  vDS=null;
                 // One row per item, warehouse, sSFHB and sLYBM. tran_qty sums dlYLSL for the
                 // date. stockqty sums dlKCSL in stYCLKC for the same item and warehouse, and
                 // dlIQC sums nslsl in styclsl the same way. Both subqueries give 0 when no rows
                 // match, and every value is quote-doubled before going into the SQL text.
                 ssql=" select  sYCLBH , rtrim(sYLJC)+'('+rtrim(sYCLBH)+')' as partname ,sSFHB,  sLYBM ,sHCBH,  stockqty =isnull((select sum(dlKCSL) from stYCLKC where  stYCLKC.sYCLBH =v_stTLDYL.sYCLBH and stYCLKC.sHCBH= v_stTLDYL.sHCBH ),0) ,  sum(dlYLSL) as tran_qty , isnull((select sum(nslsl) from styclsl where styclsl.syclbh=v_stTLDYL.syclbh and styclsl.shcbh = v_stTLDYL.shcbh ),0) as dlIQC   from v_stTLDYL    where dtCCRQ = '"+ dtDate.Replace("'","''")+"'  and  sLYBM ='" + sHCBH.Replace("'","''")+ "' ";
                    if(sREF_NO.Trim().Length>0)
                        ssql += " and sCCPH='"+sREF_NO.Replace("'","''")+"'";
                // The partname expression is repeated in the grouping because SQL requires every
                // non-aggregated select expression there; rows sort by item code.
                ssql+=" and sWLY ='"+ sMaterialerCode.Replace("'","''")+"'  group by sYCLBH,rtrim(sYLJC)+'('+rtrim(sYCLBH)+')',sHCBH,sSFHB,sLYBM order by  sYCLBH " ;
                PublicAccess PA = new PublicAccess();
                vDS = PA.PublicSearchDataTable(ssql) ;
                int nItemCount = vDS.Rows.Count;
                dgdDetail.DataSource = vDS;
                       
                // Page size and zero-based index are applied before DataBind. Any exception from
                // binding is caught and ignored, so the labels below are still filled.
                try
                {
                    this.dgdDetail.PageSize = myLineNumber;
                    this.dgdDetail.CurrentPageIndex = myPageNo -1;
                    this.dgdDetail.DataBind();
                
                
                }
                catch
                {
                
                }
                // Pages are counted from all result rows and rounded up: 70 rows at 32 lines is 2
                // with remainder 6, so 3 pages.
                int nTotalPage = nItemCount / myLineNumber ;
                if(nItemCount % myLineNumber>0)
                    nTotalPage ++;
                
                lblNo.Text = "第  "+myPageNo.ToString()+"  页";
                lblTotalNO.Text = "共  "+nTotalPage.ToString()+"  页";
                // The sGZDBH list shows only on the last page. With no rows nTotalPage is 0, so on
                // page 1 it stays hidden.
                lblJobCodeList.Visible = myPageNo==nTotalPage ;
                // Lists every distinct sCCPH for the date and code, without the department filter,
                // in sorted order.
                ssql=" select   distinct sCCPH  from v_stTLDYL    where dtCCRQ = '" + dtDate.Replace("'","''") +"'   ";
                ssql+=" and sWLY ='"+ sMaterialerCode.Replace("'","''")+"'   order by  sCCPH " ;

                vDS = PA.PublicSearchDataTable(ssql) ;
                       

                if(vDS.Rows.Count >0)
                {

                    for(int i=0;i<vDS.Rows.Count;i++)
                    {
                        // The 1-based position of sREF_NO in that list becomes the serial, so
                        // third in the list gives "NO:3". The compare ignores case and trims only
                        // the database value; if nothing matches, lblSerial keeps its markup text.
                        if(vDS.Rows[i][0].ToString().Trim().ToUpper().Equals(sREF_NO.ToUpper()))
                        {
                            lblSerial.Text ="NO:"+(i+1).ToString();
                            break;
                        }

                    }
                }
                // Collects distinct sGZDBH values with the same date, department, code and
                // optional sREF_NO filters as the main query.
                ssql=" select  distinct sGZDBH  from v_stTLDYL   where dtCCRQ = '" + dtDate.Replace("'","''") +"'  and  sLYBM ='" + sHCBH.Replace("'","''")+ "' ";
                if(sREF_NO.Trim().Length>0)
                    ssql += " and sCCPH='"+sREF_NO.Replace("'","''")+"'";
                ssql+=" and sWLY ='"+ sMaterialerCode.Replace("'","''")+"' ";

                vDS = PA.PublicSearchDataTable(ssql) ;
                this.lblJobCodeList.Text ="相关工作单号：";
                       

                // Joins the numbers with " , " after the fixed caption, so A and B give "A , B";
                // with no rows only the caption remains.
                if(vDS.Rows.Count >0)
                {
                    this.lblJobCodeList.Text +=  vDS.Rows[0]["sGZDBH"].ToString().Trim();
                    for(int i=1;i<vDS.Rows.Count;i++)
                        this.lblJobCodeList.Text +=" , "+ vDS.Rows[i]["sGZDBH"].ToString().Trim();
                }

                // Only the presence of sMaterialer matters, and its value is not read. The name
                // from stwly for the code replaces the code in lblMaterialerCode, or blanks it
                // when no row is found.
                if(Request.Params["sMaterialer"]!=null)
                {
                    //仓管员
                    ssql = " select sWLYMC   from stwly where sWLYBH  ='"+sMaterialerCode.Replace("'","''")+"' ";
                    PA = new PublicAccess();
                    vDS = PA.PublicSearchDataTable(ssql) ;
                    if(vDS.Rows.Count >0)
                        lblMaterialerCode.Text =  vDS.Rows[0]["sWLYMC"].ToString().Trim();
                    else
                        lblMaterialerCode.Text ="";

                }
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
