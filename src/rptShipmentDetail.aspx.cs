/*
 * Builds a shipment detail report. When the request has a sDeliveryFM parameter, it reads the
 * filter parameters and appends the company name to Label1. It then runs one SQL query over
 * v_smSHD01 and v_smSHD02 and binds the rows to dgdDetail. Each filter value passes through
 * SqlText before it is placed in the SQL text. On every load, the page ends by passing Response
 * and itself to ExportExcel.OutPutExcel.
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

namespace Web2004
{
	public class rptShipmentDetail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label lblDate;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label6;

		private void Page_Load(object sender, System.EventArgs e)
		{		
				// Filters are read only when sDeliveryFM is present; without it the grid stays
				// unbound.
				if  (Request.Params["sDeliveryFM"]  !=  null ) 
				{
					string strDeliveryFM  =Request.Params["sDeliveryFM"].ToString() ;
					string strDeliveryTO =Request.Params["sDeliveryTO"].ToString();
					string strPartNO=Request.Params["sPartNO"].ToString();
					string strCustomerCode=Request.Params["sCustomerCode"].ToString() ;
					string strCustomerPO=Request.Params["sCustomerPO"].ToString();
					// nFGSID must parse as an integer for the company lookup, and it is also
					// matched against nSYDW.
					string strFGSID=Request.Params["nFGSID"].ToString();
										
					PublicAccess pub=new PublicAccess();
					A_CompaniesDB pubb = new A_CompaniesDB();
					

                    Label1.Text += HttpUtility.HtmlEncode(pubb.GetA_CompaniesInfo(int.Parse(strFGSID)).CompanyName);

					// Doubling single quotes lets each value sit inside the quoted SQL literals
					// below; for example O'Neil becomes O''Neil.
					string sqlDeliveryFM = SqlText(strDeliveryFM);
					string sqlDeliveryTO = SqlText(strDeliveryTO);
					string sqlPartNO = SqlText(strPartNO);
					string sqlCustomerCode = SqlText(strCustomerCode);
					string sqlCustomerPO = SqlText(strCustomerPO);

					//1.大部分取自v_smSHD01
					string strZB=" and ( nSYDW =" +SqlText(strFGSID)+" ) ";

                    // Customer code, part number (sCPBH or sCPJC) and customer PO are prefix LIKE
                    // matches, so an empty value matches every row; both delivery dates bound
                    // dtSHRQ inclusively.
                    string strSQL = "  select nshdid,sSHDBH , dtSHRQ, sKHDDBH , sKHJC , sCPBH,sCPJC , nSHSL, sSKBZ  ,dlDGDJ ,dlSHDJE , dtJHRQ,sYSFS  "
                        + "from v_smSHD01  where sKHBH like '"+sqlCustomerCode+"%'"
                        + strZB
                        + " and dtSHRQ >='" +sqlDeliveryFM+"'"
                        + "  and dtSHRQ <='" +sqlDeliveryTO+"'"
                        + "  and (sCPBH like '"+sqlPartNO+"%' or sCPJC like '"+sqlPartNO+"%')"
                        + "  and sKHDDBH like '"+sqlCustomerPO+"%' ";

                    // UNION merges both views and drops duplicate rows; the ORDER BY sorts the
                    // combined result by sSHDBH, then sCPBH.
                    strSQL=strSQL +"union   select nshdid, sSHDBH , dtSHRQ, sKHDDBH , sKHJC , sCPBH,sCPJC , nSHSL, sSKBZ  ,dlDGDJ ,dlSHDJE , dtJHRQ,sYSFS  "
                        + "from v_smSHD02  where sKHBH like '"+sqlCustomerCode+"%'"
                        + strZB
                        + " and dtSHRQ >='" +sqlDeliveryFM+"'"
                        + "  and dtSHRQ <='" +sqlDeliveryTO+"'"
                        + "  and (sCPBH like '"+sqlPartNO+"%' or sCPJC like '"+sqlPartNO+"%')"
                        + "  and sKHDDBH like '"+sqlCustomerPO+"%' "
                        + " order by sSHDBH,sCPBH ";

                    DataTable dtbl;

                    dtbl =pub.PublicSearchDataTable(strSQL);
					dgdDetail.DataSource=dtbl;
					// Any DataBind exception is swallowed, so the date label is still set and the
					// export still runs.
					try
					{
                        this.dgdDetail.DataBind(); 
					}
					catch 
					{
					}
					lblDate.Text="送货日期:" +HttpUtility.HtmlEncode(strDeliveryFM) +"至" + HttpUtility.HtmlEncode(strDeliveryTO) ;
				}
            ExportExcel.OutPutExcel(Response, this, 0);
		}

		/// <summary>
		/// Returns null for null input.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdDetail.SelectedIndexChanged += new System.EventHandler(this.dgdDetail_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Attached in InitializeComponent, but the body is empty, so selection changes do nothing.
		/// </summary>
		private void dgdDetail_SelectedIndexChanged(object sender, System.EventArgs e)
		{
	
		}
	}
}
