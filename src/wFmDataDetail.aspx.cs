/*
 * Builds a detail panel for one record of a table named in the query string. Page_Load requires
 * sTableName and nID, and takes the caption from the table's data dictionary entry. It then has
 * WebTools build the panel in tbDetail and load record nID into it. Each helper creates its own
 * WebTools for txtTableName.Text, so that text box must be filled before any of them runs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Stru;
using DataAccess.DB;

namespace Web2004
{
    /// <summary>
    /// wFmDataDetail 的摘要说明。
    /// </summary>
    public class wFmDataDetail : PageBase
    {
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.TextBox txtTableName;
        protected System.Web.UI.WebControls.TextBox txtnID;
        protected System.Web.UI.WebControls.Table tbDetail;
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (Request.Params["sTableName"] != null)
                txtTableName.Text = Request.Params["sTableName"].ToString();
            else
                return;
            if (Request.Params["nID"] != null)
                txtnID.Text = Request.Params["nID"].ToString();
            else
                return;
            string strTableName = txtTableName.Text;
            // A table with no dictionary entry returns null, which ends the load before the panel
            // is built.
            DataDictionaryDetail ob = new DataDictionaryDB().GetTableInfo(strTableName);
            if (ob == null)
                return;
            lblDetailCaption.Text = ob.sObjectCaptionCn + "--明细";

            // Building the panel and loading the record happen on every request, postbacks
            // included. Both come before the first-request language and status steps below.
            WebTools wt = new WebTools(txtTableName.Text, this);
            wt.InitPanel(tbDetail);

            // int.Parse throws for nID text that is not a valid Int32.
            rGetDetail(int.Parse(txtnID.Text));
            if (!this.Page.IsPostBack)
            {
                LanguageChange pl = new LanguageChange();
                pl.WriteControlText(this);
                pl.ReadControlText(this);

                // Only on the first request is false passed to SetPanelStatus.
                SetEnabled(false);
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
        private void SetEnabled(bool b)
        {
            WebTools wt = new WebTools(txtTableName.Text, this);
            wt.SetPanelStatus(b);
        }

        private void rGetDetail(int nID)
        {
            WebTools wt = new WebTools(txtTableName.Text, this);
            wt.InvokeDBGetDetail(nID);
        }

    }
}
