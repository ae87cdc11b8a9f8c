/*
 * Exports one sWLY code's stock-count sheet for the current month. It runs sp_stWLPDB_Init for the
 * year, month and sMaterialerCode, then reads stWLPDB_Temp for that same year and month, filtered
 * by the name in sMaterialer. It binds the rows to dgdDetail and passes the page to
 * ExportExcel.OutPutExcel.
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
	/// rptStockAdjuest 的摘要说明。
	/// </summary>
	public class rptStockAdjuest : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.Label lblAdjuestman;
        protected System.Web.UI.WebControls.Label lblNo;
        protected System.Web.UI.WebControls.Label lblTotalNO;
        protected System.Web.UI.WebControls.Label lblAdjustDate;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label13;
 
		private void Page_Load(object sender, System.EventArgs e)
		{
            // The report runs only when sHCBH is supplied; sMaterialerCode and sMaterialer must
            // then be present too, since their ToString calls have no null check.
            if(Request.Params["sHCBH"]!=null)
            {
                string sHCBH = Request.Params["sHCBH"].ToString();
                string sMaterialerCode = Request.Params["sMaterialerCode"].ToString();

                      
                // iMon holds the year and iYear the month. The month is zero-padded, so March
                // gives sMon "03" and lblAdjustDate shows the year, a dash and 03.
                int iMon = DateTime.Today.Year;
                int iYear = DateTime.Today.Month;
                string sYear = iMon.ToString();
                string sMon = iYear.ToString();
                if(iYear<10)
                    sMon = "0"+iYear.ToString();
                lblAdjustDate.Text = sYear + "-"+sMon;
                string sMaterialer = Request.Params["sMaterialer"].ToString();
                lblAdjuestman.Text =HttpUtility.HtmlEncode(sMaterialer);
                // Year and month go into the call as unquoted numbers, and only the code is a
                // quoted literal with doubled quotes. This call comes before the select below,
                // which reads stWLPDB_Temp for the same period.
                string ssql="exec sp_stWLPDB_Init "+sYear+" ,"+sMon+", '"+ sMaterialerCode.Replace("'","''") +"'";
                PublicAccess PA1 = new PublicAccess();
                PA1.SQLExecute(ssql);
                // Filters on nPDLF and nPDYF for the current period and on sWLYMC, the name rather
                // than the code; rows sort by sZZCS, then sYLJC, then sHCBH.
                ssql = " select sYCLBH, sYLJC, sYLLB , sZZCS  ,  sKCDW  , dlDWZHL , dlSYKC, dlBYRK,  dlBYCK , dlKCSL , sHCBH ,dlKCDJ ,dlKCJE , sWLYMC , sWLYBH ,nPDLF, nPDYF from stWLPDB_Temp  where nPDLF ="
                    + sYear + " and nPDYF="+sMon + "   and sWLYMC='"+sMaterialer.Replace("'","''")+"'  order by sZZCS, sYLJC,sHCBH " ;
                PA1 = new PublicAccess();
                DataTable vDS = PA1.PublicSearchDataTable(ssql) ;
                dgdDetail.DataSource = vDS;
                this.dgdDetail.DataBind();
           
                // As the last step of the load, the bound page is passed with the Response to
                // ExportExcel.OutPutExcel.
                ExportExcel.OutPutExcel(this.Response,this,0);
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
