		/*
		 * Shows rows of v_stCGDSL01 whose dtSLRQ lies within a date range and is later than
		 * dtJHRQ, limited to nFGSID equal to the session's nLeaderID. The date range and the
		 * optional supplier, buyer and part filters come from request parameters. Page_Load binds
		 * the requested page of results to dgdDetail, then runs a count query with the same
		 * conditions to show "page / total". Without an sDateFM parameter the page stays empty.
		 */
		namespace Web2004 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;	
	using DataAccess.DB;
/// <summary>
	///供应商交货超期统计表
	/// </summary>
	public class rptPODelayDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblDateFmTo;
		protected System.Web.UI.WebControls.Label lblPages;
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(Request.Params["sDateFM"]!=null)
			{
				// nPageNo is 1-based and required whenever sDateFM is present; it becomes
				// CurrentPageIndex nPageNo-1.
				int nPageNo=int.Parse(Request.Params["nPageNo"].ToString());
				int nCountSize=32;
				string strDateFm=Request.Params["sDateFM"].ToString();
				string strDateTo=Request.Params["sDateTO"].ToString();
				lblDateFmTo.Text="交货日期:"+HttpUtility.HtmlEncode(strDateFm)+"至"+HttpUtility.HtmlEncode(strDateTo);
				// The labels show the HTML-encoded originals, while the SQL literals use copies
				// with single quotes doubled.
				strDateFm=strDateFm.Replace("'","''");
				strDateTo=strDateTo.Replace("'","''");
				string strVendor="";
				strVendor=Request.Params["sVendorCode"].ToString().Replace("'","''");
				string strBuyer="";
				strBuyer=Request.Params["sBuyerCode"].ToString().Replace("'","''");
				//物料选项
				string strPart="";
				strPart=Request.Params["sMaterialCode"].ToString().Replace("'","''");
				
				string nSession=Session["nLeaderID"].ToString();
				// The page size is 33 (the earlier 32 is overwritten). nLineNumber overrides it,
				// and any value below 1 reverts to 33.
				nCountSize=33;
				if (Request.Params["nLineNumber"] !=null)  nCountSize=int.Parse(Request.Params["nLineNumber"].ToString());
				if (nCountSize < 1)  nCountSize=33;
				string strSQL=" SELECT nYCLSLID TRANFLMID,  RTRIM(sGYSJC)+'('+RTRIM(sGYSBH)+')' AS VENDOR , sCGDH PO_NO,dtSLRQ TRAN_DATE,sYCLBH PART_NO ,dtJHRQ requestdate,sYLJC PARTNAME,nCGSL PURCHASEQTY,nSLSL TRAN_QTY,sCGDW STOCK_UNIT, sSKBZ CURRENCY ,dlCGDJ  PURCHASEPRICE , (dlCGDJ*nSLSL) AS AMOUNT ,sCGY BUYER,sHCBH  WH_TO  from v_stCGDSL01  WHERE   dtSLRQ >= '"+strDateFm+"'";
				strSQL=strSQL+" and dtSLRQ  <= '"+strDateTo+"' and dtSLRQ > dtJHRQ  and nFGSID ="+nSession.ToString();
				
				if(strVendor.Trim().Length>0)strSQL=strSQL+" and sGYSBH='"+strVendor+"'";
				if(strBuyer.Trim().Length>0)strSQL=strSQL+" and sCGDH in (select sCGDH from puCGD01 where sCGY='"+strBuyer+"')";
				// Matches a prefix of either the part code or the part name.
				if(strPart.Trim().Length>0)strSQL=strSQL+" and ( sYCLBH like '"+strPart+"%' or sYLJC like '"+strPart+"%' )";
				
				strSQL=strSQL+" order by nYCLSLID ";
				PublicAccess myPublicAccess=new PublicAccess();		
				DataTable dt=myPublicAccess.PublicSearchDataTable(strSQL);
				//数据库绑定
				dgdDetail.DataSource = dt;
				dgdDetail.PageSize=nCountSize;
				//非第一页
				dgdDetail.CurrentPageIndex=nPageNo-1;	
				// Exceptions from DataBind, such as a page number past the last page, are ignored.
				try{dgdDetail.DataBind();}
				catch{}
				

				// Repeats the row query's conditions so the total matches the grid. Any filter
				// change must be made in both queries.
				strSQL=" SELECT count(nYCLSLID)   from v_stCGDSL01  WHERE   dtSLRQ >= '"+strDateFm+"'";
				strSQL=strSQL+" and dtSLRQ  <= '"+strDateTo+"' and dtSLRQ > dtJHRQ  and nFGSID ="+nSession.ToString();
				
				if(strVendor.Trim().Length>0)strSQL=strSQL+" and sGYSBH='"+strVendor+"'";
				if(strBuyer.Trim().Length>0)strSQL=strSQL+" and sCGDH in (select sCGDH from puCGD01 where sCGY='"+strBuyer+"')";
				if(strPart.Trim().Length>0)strSQL=strSQL+" and ( sYCLBH like '"+strPart+"%' or sYLJC like '"+strPart+"%' )";
				strSQL=strSQL+"  ";
				dt=myPublicAccess.PublicSearchDataTable(strSQL);
				int recordCount=int.Parse(dt.Rows[0][0].ToString());
				// Ceiling division. For example, 70 rows at 33 per page gives 2 plus 1 for the
				// remainder, so 3 pages.
				int nTotalPage=recordCount/nCountSize ;
				if((recordCount % nCountSize)>0)nTotalPage++;
				lblPages.Text="页码： "+ nPageNo.ToString() +"/"+nTotalPage.ToString();	
			}
		}
		

		protected override void OnInit(EventArgs e)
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
	}
}
