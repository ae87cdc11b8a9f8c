/*
 * Builds a printable HTML report of material quantities per sale order. Page_Load picks a database
 * view from the nFGSID and nFLCGD request parameters and runs one grouped query for the orders
 * that match the prefix filters. It then runs a second query per order for that order's material
 * rows. Each order becomes a header block, a title row and one row per material, and rows whose
 * dlQLSL is negative are drawn in red. The whole table is built as one string and assigned to
 * lblBody, and OnInit hooks Page_Load to the Load event.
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

namespace CALDETEC.Web
{
	/// <summary>
	/// rptMaterialInfoForSaleOrderA 的摘要说明。
	/// </summary>
	public class rptMaterialInfoForSaleOrderA : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		/// <summary>
		/// Shows the date; its prefix text is replaced once a report is built.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblPrintDate;
		/// <summary>
		/// Receives the report markup as one string; each value inside it is HTML-encoded on its
		/// own, while the tags are not.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblBody;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label13;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			lblPrintDate.Text = "打印日期：  " + System.DateTime.Today.ToString("d"); //当前日期

			// The report is built only when sCustomerCode is present. The other filter parameters
			// and nFGSID are then read without a null check, so a request that carries
			// sCustomerCode must carry them too.
			if (Request.Params["sCustomerCode"] != null )
			{
				//变量定义
				string sRetult = "v_prWLXQB"; //表名称
				// The outer table is opened here and closed after the order loop; every order
				// appends its rows to it.
				string sBody = "<TABLE id=\"Table1\" style=\"Z-INDEX: 101; LEFT: 48px; WIDTH: 800px; POSITION: absolute; TOP: 102px; HEIGHT: 113px\" borderColor=\"#000000\" cellSpacing=\"0\" cellPadding=\"0\" width=\"800\" border=\"1\" bordercolorlight=\"#000000\" bordercolordark=\"#ffffff\">";  //页内容
				//取得表名称
				switch( int.Parse( Request.Params["nFGSID"].ToString() ) )
				{
					// Values 0 and 1 share one view. Any other nFGSID value falls through and
					// keeps the default name set above, and a missing or non-integer nFGSID makes
					// int.Parse throw.
					case 0:
					case 1:
						sRetult = "v_prWLXQB_W"; 
						break;
					case 2:
						sRetult = "v_prWLXQB_S"; 
						break;
					case 3:
						sRetult = "v_prWLXQB_F"; 
                        break;
                    case 4:
                        sRetult = "v_prWLXQB_M";
                        break;

				}

                // When nFLCGD is 1, the choice above is replaced by the NoCGSL variant of the same
                // view, with 0 and 1 again sharing one. For an nFGSID outside 0 to 4 the default
                // name stays. The && keeps int.Parse from running when nFLCGD is missing.
                if (Request.Params["nFLCGD"] != null && int.Parse(Request.Params["nFLCGD"].ToString()) == 1)
                {
                    switch (int.Parse(Request.Params["nFGSID"].ToString()))
                    {
                        case 0:
                        case 1:
                            sRetult = "v_prWLXQB_W_NoCGSL";
                            break;
                        case 2:
                            sRetult = "v_prWLXQB_S_NoCGSL";
                            break;
                        case 3:
                            sRetult = "v_prWLXQB_F_NoCGSL";
                            break;
                        case 4:
                            sRetult = "v_prWLXQB_M_NoCGSL";
                            break;

                    }
     
                }

				// dtOld holds one row per order, and dtOld2 holds the material rows of the order
				// being drawn.
				DataTable dtOld   = null;
				DataTable dtOld2  = null;
				    
                string sSQL;

                // Single quotes are doubled because these values go inside quoted SQL literals.
                // Each filter below applies only when its value is not blank, and it matches as a
                // prefix through like 'value%': for sProductCode 'AB', an sCPBH of 'ABC1' matches
                // but 'XAB' does not.
                string sCustomerCode  = Request.Params["sCustomerCode"].ToString().Replace("'", "''");  //客户编码
                string sProductCode   = Request.Params["sProductCode"].ToString().Replace("'", "''");   //产品
                string sMaterialCode  = Request.Params["sMaterialCode"].ToString().Replace("'", "''");  //物料
                string sSaleOrderCode = Request.Params["sSaleOrderCode"].ToString().Replace("'", "''"); //订单号

                //初始化SQL
                sSQL = "SELECT  nDDID , sKHBH ,sKHJC ,sNBDDBH,sCPBH, sCPJC ,dtJHRQ , sKHDDBH ,nSCSL,dtDDRQ , max(nWLXQID) as nWLXQID   FROM  " + sRetult + "  where 1=1 ";

                //客户条件
                if (sCustomerCode.Trim().Length > 0)
					sSQL = sSQL + " and sKHBH like '" + sCustomerCode + "%'";

                //产品
                if (sProductCode.Trim().Length > 0)
                    sSQL = sSQL + " and ( sCPBH  like '" + sProductCode + "%' or sCPJC  like '" + sProductCode + "%' )";

                //物料
                if (sMaterialCode.Trim().Length > 0)
                    sSQL = sSQL + " and ( sYLBH  like '" + sMaterialCode + "%' or sYLJC  like '" + sMaterialCode + "%' )";

                //订单号
                if (sSaleOrderCode.Trim().Length > 0)
                    sSQL = sSQL + " and ( sNBDDBH like '" + sSaleOrderCode + "%' or  sKHDDBH like '" + sSaleOrderCode + "%') ";

                // Grouping on the order columns collapses the material rows of one order into a
                // single row. max(nWLXQID) gives each group a value that orders the orders sharing
                // the same dtJHRQ.
                sSQL += " group by nDDID , sKHBH ,sKHJC ,sNBDDBH,sCPBH, sCPJC ,dtJHRQ , sKHDDBH ,nSCSL,dtDDRQ ORDER BY dtJHRQ ,nWLXQID ";

                dtOld = new PublicAccess().PublicSearchDataTable(sSQL);

                string sToday = System.DateTime.Today.ToString("d"); //当前日期

                // These hold the current order and material values. They are declared outside the
                // loops, so a date that fails to parse keeps the value from the previous row.
                string custCode    =""; //customer
                string custName    ="";
                string custOrderCODE ="";
                string goodsCode   ="";
                string goodsName   ="";
                string jhTime      ="";
                string saleOrderID =""; //销售订单id
                string custOrderNo ="";
                string orderCount  ="";
                string createDate  ="";
                string materialCode   = "";
                string materialName   = "";
                string needCount      = "";
                string materialAmount = "";
                string stockAmount    = "";
                string purchaseAmount = "";
                string appointAmount  = "";
                string countAmount    = "";
                string varUnit        = "";
                string iqcAmount      = "";
                string validPurchaseAmount = "";

                try
                {
                    // Replaces the prefix set at the top; the date is the same Today value.
                    lblPrintDate.Text = "计算日期：  " + sToday;
                }
                catch { ;}

                for (int n = 0; n < dtOld.Rows.Count; n++)
                {
                    // nDDID is later placed unquoted into the material query, so the value is used
                    // exactly as the view returns it.
                    saleOrderID = dtOld.Rows[n]["nDDID"].ToString().Trim(); 
                    custCode   = dtOld.Rows[n]["sKHBH"].ToString().Trim(); //客户编码 
                    custName   = dtOld.Rows[n]["sKHJC"].ToString().Trim(); //客户名称
                    custOrderCODE   = dtOld.Rows[n]["sNBDDBH"].ToString().Trim();
                    goodsCode  = dtOld.Rows[n]["sCPBH"].ToString().Trim();
                    // The product cell shows name and code together: an sCPJC of 'Bolt' and an
                    // sCPBH of 'B1' give 'Bolt(B1)'.
                    goodsName  = dtOld.Rows[n]["sCPJC"].ToString().Trim()+"("+goodsCode+")";
                    try
                    {
                        // The date is parsed and reformatted to the short date pattern. When
                        // parsing fails, jhTime keeps the previous order's value, or stays empty
                        // for the first order.
                        jhTime     = DateTime.Parse(dtOld.Rows[n]["dtJHRQ"].ToString()).ToString("d");
                    }
                    catch { }

                    custOrderNo= dtOld.Rows[n]["sKHDDBH"].ToString().Trim();

                    orderCount = dtOld.Rows[n]["nSCSL"].ToString().Trim();
                    try
                    {
                        // Same as the planned date above: on a parse failure createDate keeps the
                        // earlier order's value.
                        createDate = DateTime.Parse(dtOld.Rows[n]["dtDDRQ"].ToString()).ToString("d");
                    }
                    catch { }

                    // Fetches every material row of the current order from the same view chosen
                    // above, sorted by sYLBH; this query runs once per order.
                    sSQL = "\tselect  sYLBH ,sYLJC , dlZXQSL, dlYLSL, dlKCSL , dlCGZTSL ,  dlYFPSL ,dlQLSL , sKCDW , dlYXCGZTSL,dlIQCKC from "
                        + sRetult + "    where nDDID=" + saleOrderID + " order by sYLBH  ";

                    dtOld2 = new PublicAccess().PublicSearchDataTable(sSQL);	
                    // An order with no material rows adds nothing to the report, not even its
                    // header.
                    if (dtOld2.Rows.Count > 0)
                    {
                        // The order header spans all nine columns and holds a nested table with
                        // the customer, both order numbers, the product, nSCSL and both dates.
                        // After it comes the title row for the nine material columns.
                        sBody = sBody
                            + "<TR>"
                            + "\t\t\t\t\t<TD colSpan=\"9\">"
                            + "\t\t\t\t\t\t<TABLE id=\"Table3\" height=\"20\" cellSpacing=\"0\" cellPadding=\"0\" width=\"100%\" border=\"0\">"
                            + "\t\t\t\t\t\t\t<TR>"
                            + "\t\t\t\t\t\t\t\t<TD colSpan=\"3\">客户："+HttpUtility.HtmlEncode(custName)+"</TD>"
                            + "\t\t\t\t\t\t\t\t<TD>订单号："+HttpUtility.HtmlEncode(custOrderCODE)+"<br>P/O:"+HttpUtility.HtmlEncode(custOrderNo)+"</TD>"
                            + "\t\t\t\t\t\t\t</TR>"
                            + "\t\t\t\t\t\t\t<TR>"
                            + "\t\t\t\t\t\t\t\t<TD colSpan=\"3\">产品："+HttpUtility.HtmlEncode(goodsName)+"</TD>"
                            + "\t\t\t\t\t\t\t\t<TD>注残数："+HttpUtility.HtmlEncode(orderCount)+"<br>纳期："+HttpUtility.HtmlEncode(jhTime)+"<br>订单日期："+HttpUtility.HtmlEncode(createDate)+"</TD>"
                            + "\t\t\t\t\t\t\t</TR>"
                            + "\t\t\t\t\t\t</TABLE>"
                            + "\t\t\t\t\t</TD>"
                            + "\t\t\t\t</TR>" //END_订单
                            
                            + "\t\t\t\t<TR>"
                            + "\t\t\t\t\t<TD>物料</TD>"
                            + "\t\t\t\t\t<TD>需求量</TD>"
                            + "\t\t\t\t\t<TD>现存量</TD>"
                            + "\t\t\t\t\t<TD>IQC库存</TD>"
                            + "\t\t\t\t\t<TD>采购在途</TD>"
                            + "\t\t\t\t\t<TD>有效在途</TD>"
                            + "\t\t\t\t\t<TD>已预约</TD>"
                            + "\t\t\t\t\t<TD>欠数量</TD>"
                            + "\t\t\t\t\t<TD>单位</TD>"
                            + "\t\t\t\t</TR>"; //标题头

                        for (int m = 0; m < dtOld2.Rows.Count; m++)
                        {
                            materialCode   = dtOld2.Rows[m]["sYLBH"].ToString().Trim();
                            // Same name(code) form as the product cell.
                            materialName   = dtOld2.Rows[m]["sYLJC"].ToString().Trim() + "(" + materialCode + ")";
                           
                            needCount      = dtOld2.Rows[m]["dlZXQSL"].ToString().Trim();
                            materialAmount = dtOld2.Rows[m]["dlYLSL"].ToString().Trim();
                            stockAmount    = dtOld2.Rows[m]["dlKCSL"].ToString().Trim();
                            purchaseAmount = dtOld2.Rows[m]["dlCGZTSL"].ToString().Trim();

                            try
                            {
                                // dlYFPSL is shown as a whole number with group separators; 1234.6
                                // becomes 1,235 under a culture that uses commas. A value that
                                // does not parse, including an empty one, is shown as stored.
                                appointAmount = decimal.Parse(dtOld2.Rows[m]["dlYFPSL"].ToString().Trim()).ToString("n0");
                            }
                            catch { appointAmount = dtOld2.Rows[m]["dlYFPSL"].ToString().Trim(); }

                            countAmount    = dtOld2.Rows[m]["dlQLSL"].ToString().Trim();
                            varUnit        = dtOld2.Rows[m]["sKCDW"].ToString().Trim();
                            validPurchaseAmount = dtOld2.Rows[m]["dlYXCGZTSL"].ToString().Trim();
                            iqcAmount      = dtOld2.Rows[m]["dlIQCKC"].ToString().Trim();

                            try
                            {
                                // A dlQLSL that does not parse, such as an empty value, is treated
                                // as 0 and shown as 0.
                                decimal.Parse(countAmount);
                            }
                            catch { countAmount = "0"; }

                            // A negative dlQLSL such as -5 draws the whole material row in red,
                            // while 0 and positive values use the plain row. Both branches emit
                            // the same nine cells in the order of the title row.
                            if (decimal.Parse(countAmount) < 0)
                            {
                                sBody = sBody
                                    + "\t\t<TR>"
                                    + "\t\t\t\t\t<TD><FONT color=\"red\">" + HttpUtility.HtmlEncode(materialName) + "</FONT></TD>"
                                    + "\t\t\t\t\t<TD><FONT color=\"red\">" + HttpUtility.HtmlEncode(needCount) + "</FONT></TD>"
                                    + "\t\t\t\t\t<TD><FONT color=\"red\">" + HttpUtility.HtmlEncode(stockAmount) + "</FONT></TD>"//现存量
                                    + "\t\t\t\t\t<TD><FONT color=\"red\">" + HttpUtility.HtmlEncode(iqcAmount) + "</FONT></TD>"
                                    + "\t\t\t\t\t<TD><FONT color=\"red\">" + HttpUtility.HtmlEncode(purchaseAmount) + "</FONT></TD>"
                                    + "\t\t\t\t\t<TD><FONT color=\"red\">" + HttpUtility.HtmlEncode(validPurchaseAmount) + "</FONT></TD>"
                                    + "\t\t\t\t\t<TD><FONT color=\"red\">" + HttpUtility.HtmlEncode(appointAmount) + "</FONT></TD>"
                                    + "\t\t\t\t\t<TD><FONT color=\"red\">" + HttpUtility.HtmlEncode(countAmount) + "</FONT></TD>"
                                    + "\t\t\t\t\t<TD><FONT color=\"red\">" + HttpUtility.HtmlEncode(varUnit) + "</FONT></TD>"
                                    + "\t\t\t</TR>";
                            }
                            else
                            {
                                sBody = sBody
                                    + "\t\t\t\t<TR>"
                                    + "\t\t\t\t\t<TD>" + HttpUtility.HtmlEncode(materialName) + "</TD>"
                                    + "\t\t\t\t\t<TD>" + HttpUtility.HtmlEncode(needCount) + "</TD>"
                                    + "\t\t\t\t\t<TD>" + HttpUtility.HtmlEncode(stockAmount) + "</TD>"//现存量
                                    + "\t\t\t\t\t<TD>" + HttpUtility.HtmlEncode(iqcAmount) + "</TD>"
                                    + "\t\t\t\t\t<TD>" + HttpUtility.HtmlEncode(purchaseAmount) + "</TD>"
                                    + "\t\t\t\t\t<TD>" + HttpUtility.HtmlEncode(validPurchaseAmount) + "</TD>"
                                    + "\t\t\t\t\t<TD>" + HttpUtility.HtmlEncode(appointAmount) + "</TD>"
                                    + "\t\t\t\t\t<TD>" + HttpUtility.HtmlEncode(countAmount) + "</TD>"
                                    + "\t\t\t\t\t<TD>" + HttpUtility.HtmlEncode(varUnit) + "</TD>"
                                    + "\t\t\t</TR>";
                            }
                        }

                        // A blank spacer row closes each order block.
                        sBody = sBody + "<TR><TD colSpan=\"9\" Height=\"25\">&nbsp;&nbsp;&nbsp;</TD></TR>";

                    }
                }

                sBody = sBody + "</TABLE>";
                // Label text is written out as is, so the table markup renders as HTML.
                lblBody.Text = sBody;
			}
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so Page_Load is attached before the Load
		/// event fires.
		/// </summary>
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
