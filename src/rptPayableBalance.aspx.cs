/*
 * Renders a payable balance report for one vendor over a range of dtSLRQ dates, then passes the
 * page to ExportExcel. Page_Load reads the vendor code and two dates from the request and queries
 * v_paYFZK01_forBalance for rows with nYFZKZT = 1. It binds those rows to the grid, fills the
 * header labels from the first row, and runs a second query with the same filter to get the total.
 * The export call comes last, once every label and the grid hold their final values.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;                //Database Access


namespace Web2004
{
	public class rptPayableBalance : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label Label24;
		protected System.Web.UI.WebControls.Label lblPrintDate;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label lblContactor;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label lblVendorName;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label lblPayment;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label lblBuyer;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.Label lblContinue;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label1;


		private void Page_Load(object sender, System.EventArgs e)
		{
        

			// Without a vendor code the method returns before any query or the export call, so the
			// page renders with its markup text only.
			if( Request.Params["sVendorCode"] == null)
			{
				return ;
			}         

			string sVendorCode	 = Request.Params["sVendorCode"].ToString();
			// Once sVendorCode is present, both dates are required: a missing one throws on
			// ToString, and an unparsable one throws at DateTime.Parse below.
			string sDateFM					= Request.Params["sDateFM"].ToString();			
			string sDateTO				= Request.Params["sDateTO"].ToString();

			this.lblEndDate.Text ="截止日期： "+HttpUtility.HtmlEncode(sDateTO);
			

			string sql;

			// The dates are parsed and written back in the current culture's short date pattern.
			// The vendor code has its single quotes doubled so it stays inside its SQL string
			// literal.
			sql = " select "				
				+	"sFKDXBH ,sCGDH ,sYLMC, nCGSL,nSLSL ,dlCGDJ ,dlYFJE ,sFKBZ, "
				+   "dtYFRQ,sCGDW,dtSLRQ,sCGY,sGYSMC,sDZDLXR,sSLBZ ,sGYSSHDH,sJSFSMC "
				//由原SP算法调整为视图2004-11-14
				+" from v_paYFZK01_forBalance "
				+ " where   nYFZKZT =1  "
				+ " and  sFKDXBH = '"+sVendorCode.Replace("'", "''")
				+"' and dtSLRQ >= '"+ DateTime.Parse(sDateFM).ToString("d")
				+"' and dtSLRQ <= '"+ DateTime.Parse(sDateTO).ToString("d")
				+"' order by dtSLRQ "

				;
			PublicAccess objPublicAccess = new PublicAccess();
			DataTable dtMain = objPublicAccess.PublicSearchDataTable(sql);			
			dgdDetail.DataSource = dtMain;
			// A binding exception is swallowed so the header labels and the total are still
			// filled.
			try
			{
				dgdDetail.DataBind();
			}
			catch{}

			//取供应商信息
			if (dtMain.Rows.Count > 0 )
			{
				// Header labels come from the first row only; with no matching rows they keep
				// their markup text.
				lblContactor.Text		= dtMain.Rows[0]["sDZDLXR"].ToString().Trim();
				lblVendorName.Text	= dtMain.Rows[0]["sGYSMC"].ToString().Trim();
				lblBuyer.Text			= "FROM : 津地本/采购 : "+dtMain.Rows[0]["sCGY"].ToString().Trim();
				lblPayment.Text		= dtMain.Rows[0]["sJSFSMC"].ToString().Trim();
			}
		
			//计算合计
			sql = " select sum(dlYFJE) as dlYFJE from v_paYFZK01_forBalance "
				+ " where  nYFZKZT =1   and  sFKDXBH = '"+sVendorCode.Replace("'", "''")
				+"' and dtSLRQ >= '"+ DateTime.Parse(sDateFM).ToString("d")
				+"' and dtSLRQ <= '"+ DateTime.Parse(sDateTO).ToString("d")+"'"
				;
			// The sum uses the same filter as the detail query, so the total covers exactly the
			// rows in the grid.
			DataTable dtSum  = objPublicAccess.PublicSearchDataTable(sql);			
			try
			{
				// The total is appended to the label's existing text. With no matching rows the
				// SQL sum is NULL and its string is empty, so decimal.Parse throws and the catch
				// leaves the label unchanged. Otherwise the total is shown with two decimals and
				// group separators.
				lblContinue.Text+= "总计: "+decimal.Parse(dtSum.Rows[0]["dlYFJE"].ToString()).ToString("n2");				
			}
			catch{}

			lblPrintDate.Text = System.DateTime.Today.ToString("d");

			// Runs only after every label and the grid are set, and is skipped when the early
			// return above is taken.
			ExportExcel.OutPutExcel(Response, this,0);  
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
