/*
 * Lists the orders linked to one sales order through smXXDDFPB, with per-link and overall sums of
 * nFPSL, and puts the grand total into the caption. myDataGridBind reads the order's sDDLB through
 * SalesOrderDataAccess, and that value decides the link direction. For the literal category, this
 * order sits on the nXXDDID side and its partners are the nZSDDID values; otherwise the roles are
 * reversed. Rows come from v_smXSDD01, or from v_smXSDD02 when that is empty. Page_Load binds page
 * 0 on the first request and dgd_PageIndexChanged rebinds on paging; each bind recomputes the
 * caption total.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Stru;
using DataAccess.DB;
using Web2004;

namespace Web2004
{
    /// <summary>
    /// wFmDDXXDYData 的摘要说明。
    /// </summary>
    public class wFmDDXXDYData : Web2004.PageBase
    {
        protected System.Web.UI.WebControls.Label lblDetailCaption;

        protected System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.TextBox txtnID;
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Request.Params["nID"] != null)
                txtnID.Text = Request.Params["nID"].ToString();
            else
                return;
           
            lblDetailCaption.Text = "先行订单对应资料";

            if (!this.Page.IsPostBack)
            {
                Web2004.LanguageChange pl = new Web2004.LanguageChange();
                pl.WriteControlText(this);
                pl.ReadControlText(this);
            
                myDataGridBind(0, 0);
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

            CALDETEC_PageInit(this);
        }
        
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        
 		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{        	
            SalesOrderDataAccess xs = new SalesOrderDataAccess();
            int nID = int.Parse(txtnID.Text);
            smXSDDDetail cx = xs.GetsmXSDDInfo(nID);

            string sDDLB = cx.sDDLB;

			// This is the shared column list. The two computed columns appended below complete it,
			// which is why the string ends with a comma.
			string sql = " SELECT  nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH,"
                        + "       nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW, ";
            
            System.Data.DataTable dt;
            if(sDDLB=="先行订单")
            {
                // nBDDY sums nFPSL for this exact pair, and nHJDY sums it for the listed order
                // across all its partners. A linked order 11 holding 5 from this order and 3 from
                // another shows nBDDY 5 and nHJDY 8. Links whose nXXDDID is not above 0 are left
                // out.
                sql += " nBDDY = (select sum(nFPSL) from smXXDDFPB where nZSDDID=nXSDDID and nXXDDID="
                        + nID.ToString()
                        + "), nHJDY = (select sum(nFPSL) from smXXDDFPB where nZSDDID=nXSDDID ) ,"
                        + "      ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ FROM v_smXSDD01 where  nXSDDID in (select nZSDDID from smXXDDFPB where nXXDDID = "
                        + nID.ToString()
                        + " and nXXDDID > 0 ) order by sNBDDBH "
                        ;
            }
            else
            {
                // Reverse case: nID is on the nZSDDID side, so the listed orders are its nXXDDID
                // partners and the subqueries swap columns to match.
                sql += " nBDDY = (select sum(nFPSL) from smXXDDFPB where nXXDDID=nXSDDID and nZSDDID="
                        + nID.ToString()
                        + "), nHJDY = (select sum(nFPSL) from smXXDDFPB where nXXDDID=nXSDDID ) ,"
                        + "      ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ FROM "
                        + " v_smXSDD01 where  nXSDDID in (select nXXDDID from smXXDDFPB where nZSDDID = "
                        + nID.ToString()
                        + " and nXXDDID > 0 ) order by sNBDDBH "
                        ;
            }
			PublicAccess pa = new PublicAccess();
			dt = pa.PublicSearchDataTable(sql);

            // The fallback rebuilds the same column list and makes the same branch choice. Only
            // the view in FROM changes, to v_smXSDD02.
            if (dt.Rows.Count == 0)
            {
                sql = " SELECT  nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH,"
                            + "       nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW, ";
                if(sDDLB=="先行订单")
                {
                    sql += " nBDDY = (select sum(nFPSL) from smXXDDFPB where nZSDDID=nXSDDID and nXXDDID="
                            + nID.ToString()
                            + "), nHJDY = (select sum(nFPSL) from smXXDDFPB where nZSDDID=nXSDDID ) ,"
                            + "      ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ FROM "
                            + "v_smXSDD02 where  nXSDDID in (select nZSDDID from smXXDDFPB where nXXDDID = "
                            + nID.ToString()
                            + " and nXXDDID > 0 ) order by sNBDDBH "
                            ;
                }
                else
                {
                    sql += " nBDDY = (select sum(nFPSL) from smXXDDFPB where nXXDDID=nXSDDID and nZSDDID="
                            + nID.ToString()
                            + "), nHJDY = (select sum(nFPSL) from smXXDDFPB where nXXDDID=nXSDDID ) ,"
                            + "      ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ FROM "
                            + " v_smXSDD02 where  nXSDDID in (select nXXDDID from smXXDDFPB where nZSDDID = "
                            + nID.ToString()
                            + " and nXXDDID > 0 ) order by sNBDDBH "
                            ;
                }
                dt = pa.PublicSearchDataTable(sql);
            }

			this.dgd.DataSource = dt;
			//设置显示第nPageIndex页
			if(this.dgd.PageCount>nPageIndex)
				this.dgd.CurrentPageIndex = nPageIndex;
			else
                this.dgd.CurrentPageIndex = 0;
			// DataBind throws when the page index exceeds the bound rows. The retry on page 0
			// keeps the grid populated.
			try
			{				
				this.dgd.DataBind();
			}
			catch
			{
				this.dgd.CurrentPageIndex = 0;
                this.dgd.DataBind();				
			}
			//设置第nRowIndex行为当前行
			if(dgd.Items.Count>nRowIndex)
				dgd.SelectedIndex = nRowIndex;
			else
				if(dgd.Items.Count>0)
					dgd.SelectedIndex = 0;

            // Caption total: sums nFPSL on whichever link column holds nID, the same direction the
            // grid query used.
            if(sDDLB=="先行订单")
                sql = "select sum(nFPSL) from smXXDDFPB where nXXDDID=" + nID.ToString();
            else
               sql = "select sum(nFPSL) from smXXDDFPB where nZSDDID=" + nID.ToString();
            dt = pa.PublicSearchDataTable(sql);
            
            // SUM returns one row even when no links exist. Its value is then DBNull, whose
            // ToString is empty, so the caption shows an empty total. Links of 5 and 3 give 8.
            if(dt.Rows.Count>0)
                lblDetailCaption.Text = "先行订单对应资料(合计对应：" + dt.Rows[0][0].ToString() + ")";
        }
        
        /// <summary>
        /// Runs the full bind again, including the caption total, for the chosen page with its
        /// first row selected.
        /// </summary>
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.myDataGridBind(e.NewPageIndex,0);
		}
        

	}
}
