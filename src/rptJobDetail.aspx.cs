/*
 * Prints one page of the material list for a production job identified by nGZDID, limited to one
 * process step sGXBH. Page_Load fills header labels from the job and binds the matching material
 * rows to a DataGrid with a given page size and index. It counts those rows to show the page
 * number out of the total, then appends the BOM and job remarks. For an active job it also shows
 * the start date, end date and department. Each step runs its own query through PublicAccess into
 * the same DataTable variable, so every block reads only its own result.
 */
namespace Web2004
{
    using DataAccess.DB;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class rptJobDetail : Page
    {
        /// <summary>
        /// Protected fields are filled from the server controls with the same ID in the page
        /// markup. dgdDetail lists the materials, and the numbered labels carry the header values.
        /// </summary>
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.Label Label16;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.Label Label25;
        protected System.Web.UI.WebControls.Label Label26;
        protected System.Web.UI.WebControls.Label Label17;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.Label Label18;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.Label Label19;
        protected System.Web.UI.WebControls.Label Label24;
        protected System.Web.UI.WebControls.Label lblPages;
        protected System.Web.UI.WebControls.Label lblBomRemark;
        protected System.Web.UI.WebControls.Label lblGC;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.Label lblSFHB;
        protected System.Web.UI.WebControls.Label Label13;

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Attaching the Load handler here makes Page_Load run on every request.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Runs only when nGZDID is supplied. nGZDID and nPageNo must then parse as integers and
        /// sGXBH must be present, or the request throws.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            string strSQL;
            DataTable dtb;
            if (base.Request.Params["nGZDID"] != null)
            {
                int nTotalRows;
                int nPageCount;
                int nGZDID = 0;
                nGZDID = int.Parse(base.Request.Params["nGZDID"].ToString());
                // Single quotes in the process code are doubled because it is spliced into SQL
                // string literals.
                string sGXBH = base.Request.Params["sGXBH"].ToString().Replace("'", "''");
                int nBOMZDID = 0;
                string jobRemark = "";
                strSQL = "select nGZDID ,dtJHRQ ,sGZDBH ,sNBDDBH ,sCPBH , sCPJC , nSCSL ,sKHDDBH ,dtSCRQ,  sSHRY ,sKHJC ,nDDHH ,nBOMZDID ,sGZDBZ,nDGSL,sSFHB  from v_prGZD01_forReport where  nGZDID = " + nGZDID.ToString() + " ";
                dtb = new PublicAccess().PublicSearchDataTable(strSQL);
                if (dtb.Rows.Count > 0)
                {
                    nGZDID = int.Parse(dtb.Rows[0]["nGZDID"].ToString());
                    this.Label4.Text = dtb.Rows[0]["sKHDDBH"].ToString();
                    this.Label9.Text = dtb.Rows[0]["sGZDBH"].ToString();
                    this.Label21.Text = dtb.Rows[0]["sNBDDBH"].ToString();
                    this.Label22.Text = dtb.Rows[0]["sCPBH"].ToString();
                    this.Label23.Text = dtb.Rows[0]["sCPJC"].ToString();
                    jobRemark = dtb.Rows[0]["sGZDBZ"].ToString().Trim();
                    this.lblSFHB.Text = dtb.Rows[0]["sSFHB"].ToString().Trim();
                    // The planned date is shown as a short date when present. A blank value stays
                    // blank, and an unparsable one is left as the raw text. The last query may
                    // later replace Label14 with the department.
                    try
                    {
                        this.Label14.Text = dtb.Rows[0]["dtJHRQ"].ToString().Trim();
                        if (this.Label14.Text.Trim().Length > 0)
                        {
                            this.Label14.Text = DateTime.Parse(this.Label14.Text).ToString("d");
                        }
                    }
                    catch
                    {
                    }
                    // nBOMZDID and the quantity share one try block. When production and order
                    // quantities are equal, only one is shown; otherwise both, so 500 and 800
                    // print as 500 / 800. If any integer parse fails, including a null nBOMZDID
                    // (which then stays 0), the catch shows nSCSL parsed as a decimal. If that
                    // also fails, Label24 keeps its markup text.
                    try
                    {
                        nBOMZDID = int.Parse(dtb.Rows[0]["nBOMZDID"].ToString());
                        if (int.Parse(dtb.Rows[0]["nSCSL"].ToString()) == int.Parse(dtb.Rows[0]["nDGSL"].ToString()))
                        {
                            this.Label24.Text = int.Parse(dtb.Rows[0]["nSCSL"].ToString()).ToString();
                        }
                        else
                        {
                            this.Label24.Text = int.Parse(dtb.Rows[0]["nSCSL"].ToString()).ToString() + " / " + dtb.Rows[0]["nDGSL"].ToString();
                        }
                    }
                    catch
                    {
                        try
                        {
                            this.Label24.Text = decimal.Parse(dtb.Rows[0]["nSCSL"].ToString()).ToString();
                        }
                        catch
                        {
                        }
                    }
                    this.Label5.Text = dtb.Rows[0]["sSHRY"].ToString();
                    this.Label20.Text = dtb.Rows[0]["sKHJC"].ToString();
                    int pageNumber = int.Parse(base.Request.Params["nPageNo"].ToString());
                    // nCurrentPage is used as the lines-per-page count. It is 12 by default, taken
                    // from nLineNumber when supplied, and reset to 12 when below 1, which also
                    // keeps the later division nonzero.
                    int nCurrentPage = 12;
                    if (base.Request.Params["nLineNumber"] != null)
                    {
                        nCurrentPage = int.Parse(base.Request.Params["nLineNumber"].ToString());
                    }
                    if (nCurrentPage < 1)
                    {
                        nCurrentPage = 12;
                    }
                    int nStartRow = (pageNumber - 1) * nCurrentPage;
                    // Material rows for this job and process step, ordered by material code; the
                    // aliases such as MaterialCode and Qty are the column names the grid's data
                    // source exposes.
                    strSQL = " select     PinPai =sZZCS , sYLBH MaterialCode ,sYLMC MaterialName ,dlBLSL Qty , sDW Unit ,dlBZYL BomQty,sGXBH , sGXMC  ,sSFHB from v_prTLD01    where  nGZDID = " + nGZDID.ToString() + " and sGXBH='" + sGXBH + "'   order by  sYLBH ";
                    dtb = new PublicAccess().PublicSearchDataTable(strSQL);
                    this.dgdDetail.DataSource = dtb;
                    // The grid gets the line count as its page size and a zero-based page index,
                    // so nPageNo 1 maps to index 0.
                    this.dgdDetail.PageSize = nCurrentPage;
                    this.dgdDetail.CurrentPageIndex = pageNumber - 1;
                    // Any exception from DataBind, such as one raised for an out-of-range page
                    // index, is discarded, and the rest of the page still renders.
                    try
                    {
                        this.dgdDetail.DataBind();
                    }
                    catch
                    {
                    }
                    // The process name is taken from the first material row, and only when a
                    // non-blank process code was requested.
                    if ((dtb.Rows.Count > 0) && (sGXBH.Trim().Length > 0))
                    {
                        this.lblGC.Text = dtb.Rows[0]["sGXMC"].ToString();
                    }
                    strSQL = " select count(nTLDID ) from v_prTLD01 where nGZDID = " + nGZDID.ToString() + " and sGXBH='" + sGXBH + "' ";
                    dtb = new PublicAccess().PublicSearchDataTable(strSQL);
                    nTotalRows = int.Parse(dtb.Rows[0][0].ToString());
                    // The total page count rounds up: 30 rows at 12 lines gives 2 remainder 6, so
                    // 3 pages.
                    nPageCount = nTotalRows / nCurrentPage;
                    if ((nTotalRows % nCurrentPage) > 0)
                    {
                        nPageCount++;
                    }
                    this.lblPages.Text = "页码： " + pageNumber.ToString() + "/" + nPageCount.ToString();
                    strSQL = " select sBZ from teBOMZB where nBOMZDID  =" + nBOMZDID.ToString();
                    dtb = new PublicAccess().PublicSearchDataTable(strSQL);
                    // Both remarks are shown only when a teBOMZB row exists for nBOMZDID; without
                    // one, the job remark is not printed either.
                    if (dtb.Rows.Count > 0)
                    {
                        this.lblBomRemark.Text = "<br><br>BOM备注:" + dtb.Rows[0][0].ToString().Trim();
                        System.Web.UI.WebControls.Label bomRemarkLabel = this.lblBomRemark;
                        bomRemarkLabel.Text = bomRemarkLabel.Text + "<br>工单备注:" + jobRemark;
                    }
                    // Only an active job (nGZDZT 1) gets dates here. The end date is dtJHCHRQ of
                    // the prMPS01 row linked by nMPSID, falling back to dtSCRQ when there is none.
                    // Label14 is overwritten with the department.
                    strSQL = "\tselect dtSCRQ , sSCBM, EndDate= isnull(( select dtJHCHRQ from prMPS01 where prMPS01.nMPSID = v_prGZD01_forReport.nMPSID ) ,dtSCRQ)   from v_prGZD01_forReport  where nGZDZT = 1 and     nGZDID = " + nGZDID.ToString() + " ";
                    dtb = new PublicAccess().PublicSearchDataTable(strSQL);
                    if (dtb.Rows.Count > 0)
                    {
                        this.Label10.Text = DateTime.Parse(dtb.Rows[0]["dtSCRQ"].ToString()).ToString("d");
                        this.Label26.Text = DateTime.Parse(dtb.Rows[0]["EndDate"].ToString()).ToString("d");
                        this.Label14.Text = dtb.Rows[0]["sSCBM"].ToString();
                    }
                }
            }
        }
    }
}
