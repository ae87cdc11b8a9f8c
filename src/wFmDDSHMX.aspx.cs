/*
 * Shows rows from the v_smSHD views for a sales order id given as nID. myDataGridBind loads the
 * order through SalesOrderDataAccess and branches on its sDDLB value. For the one literal category
 * tested, it gathers rows of every order linked to this one in smXXDDFPB; otherwise it takes rows
 * of this order alone. Each branch unions two views and falls back to a third view when that union
 * is empty. The shared paging and selection code then binds the grid. Page_Load binds only on the
 * first request.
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
    /// wFmDDSHMX 的摘要说明。
    /// </summary>
    public class wFmDDSHMX : Web2004.PageBase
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
           
            lblDetailCaption.Text = "订单送货明细";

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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        
 		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{        	
			string sql = "";
            SalesOrderDataAccess xs = new SalesOrderDataAccess();
            // int.Parse throws FormatException for non-numeric text and OverflowException for
            // values beyond Int32, so nID must be a valid integer here.
            int nID = int.Parse(txtnID.Text);
            smXSDDDetail cx = xs.GetsmXSDDInfo(nID);
            // Starts as an empty table; each branch below replaces it with a query result.
            System.Data.DataTable dt= new System.Data.DataTable();

            // Plain string equality: any other value, including null, takes the else branch.
            string sDDLB = cx.sDDLB;
            if(sDDLB=="先行订单")
            {
                // Links run from nXXDDID (this order) to nZSDDID. If smXXDDFPB pairs order 7 with
                // orders 11 and 12, nID 7 returns rows whose nXSDDID is 11 or 12.
                sql = " SELECT nSHDID,sSHDBH,dtSHRQ, sCPBH,sCPJC, nSHSL,sCPDW, dlBZDXZL,"
                + "       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, "
                + "       sCPMC ,FPZWSM,sNBDDBH,sYSFS from  v_smSHD01 where  nXSDDID in (select nZSDDID from smXXDDFPB where nXXDDID= " + nID.ToString()
                + " )   ";
                // The trailing ORDER BY sorts the whole UNION by nSHDID, and UNION removes rows
                // that are identical in both views.
                sql += " union SELECT nSHDID,sSHDBH,dtSHRQ, sCPBH,sCPJC, nSHSL,sCPDW, dlBZDXZL,"
                + "       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, "
                + "       sCPMC ,FPZWSM,sNBDDBH,sYSFS from  v_smSHD where  nXSDDID in (select nZSDDID from smXXDDFPB where nXXDDID= " + nID.ToString()
                + " ) order by nSHDID ";

            
                PublicAccess pa = new PublicAccess();
			    dt = pa.PublicSearchDataTable(sql);

                // With no rows from v_smSHD01 and v_smSHD, v_smSHD02 alone is queried with the
                // same linked-order filter.
                if (dt.Rows.Count == 0)
                {
                    sql = " SELECT nSHDID,sSHDBH,dtSHRQ, sCPBH,sCPJC, nSHSL,sCPDW, dlBZDXZL,"
                    + "       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, "
                    + "       sCPMC ,FPZWSM,sNBDDBH,sYSFS from  v_smSHD02 where   nXSDDID in (select nZSDDID from smXXDDFPB where nXXDDID= " + nID.ToString()
                    + " ) order by nSHDID ";
                    dt = pa.PublicSearchDataTable(sql);
                }
            }
            else
            {
                // In this branch nXSDDID is matched to the id directly, without going through
                // smXXDDFPB.
                sql = " SELECT nSHDID,sSHDBH,dtSHRQ, sCPBH,sCPJC, nSHSL,sCPDW, dlBZDXZL,"
                + "       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, "
                + "       sCPMC ,FPZWSM,sNBDDBH,sYSFS from  v_smSHD01 where  nXSDDID = " + nID.ToString()
                + "   ";
                sql += " union SELECT nSHDID,sSHDBH,dtSHRQ, sCPBH,sCPJC, nSHSL,sCPDW, dlBZDXZL,"
                + "       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, "
                + "       sCPMC ,FPZWSM,sNBDDBH,sYSFS from  v_smSHD where  nXSDDID = " + nID.ToString()
                + "  order by nSHDID  ";

                PublicAccess pa = new PublicAccess();
                dt = pa.PublicSearchDataTable(sql);

                // The same fallback to v_smSHD02, here with the direct id filter.
                if (dt.Rows.Count == 0)
                {
                    sql = " SELECT nSHDID,sSHDBH,dtSHRQ, sCPBH,sCPJC, nSHSL,sCPDW, dlBZDXZL,"
                    + "       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, "
                    + "       sCPMC ,FPZWSM,sNBDDBH,sYSFS from  v_smSHD02 where  nXSDDID = " + nID.ToString()
                    + " order by nSHDID ";
                    dt = pa.PublicSearchDataTable(sql);
                }
            }

			this.dgd.DataSource = dt;
			//设置显示第nPageIndex页
			if(this.dgd.PageCount>nPageIndex)
				this.dgd.CurrentPageIndex = nPageIndex;
			else
                this.dgd.CurrentPageIndex = 0;
			// An out-of-range page makes DataBind throw. The catch binds page 0 instead, and the
			// first row or nRowIndex is selected afterwards.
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
        }
        
        

	}
}
