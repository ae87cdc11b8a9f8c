/*
 * Lists each material group in VC_LOCALMRPII whose summed QLSL is negative, ordered by
 * MaterialCode, binds the rows to dgdDetail and stamps lblDate with today's date. Each column is
 * aggregated its own way per group: ZXQSL and QLSL are summed, XCSL, CGZTSL and IQCSTOCK are
 * averaged, and YFPSL takes the maximum.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

using Microsoft.Web.UI.WebControls;

namespace Web2004
{
	/// <summary>
	/// rptMaterialInfoForSaleOrderSum 的摘要说明。
	/// </summary>
	public class rptMaterialInfoForSaleOrderSum : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblDate;
  
		private void Page_Load(object sender, System.EventArgs e)
		{		
            string sSQL ;

            sSQL = "select MaterialCode , MaterialName , STOREUNIT , sum(ZXQSL) as ZXQSL  ,  " +
                   "avg(XCSL) as XCSL  ,avg(CGZTSL) as CGZTSL  ,MAX(YFPSL) as YFPSL  ,sum(QLSL) as QLSL " +
                   " ,AVG(IQCSTOCK) AS IQCSTOCK   from VC_LOCALMRPII group by MaterialCode , MaterialName ,  STOREUNIT   " +
                   "having sum(QLSL) < 0   order by MaterialCode " ;

            DataAccess.DB.PublicAccess pa = new DataAccess.DB.PublicAccess();
            DataTable dt = pa.PublicSearchDataTable(sSQL)      ;
            try
            {
                lblDate.Text = "计算日期：" + System.DateTime.Today.ToString("d");
            }
            catch
            {}
            // When no group has a negative QLSL total, the table is empty and the grid binds zero
            // rows.
            dgdDetail.DataSource =dt ;
            dgdDetail.DataBind();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
