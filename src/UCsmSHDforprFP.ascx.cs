/*
 * Lists v_smSHD01 rows whose nSHSL is above nFPSL and turns checked rows into smXSFPDetail records
 * through SalesInvoiceDB. The host calls SetInitData to fill the header boxes, and that call also
 * copies sKHBH into txt2, which limits the grid to that value. The host then calls myDataGridBind
 * to load rows and prefill each row's editable txtDJ, txtJE and txtFPSL boxes. btnOK_Click
 * combines the header boxes with each checked row, inserts it, and carries the stored sFPBH back
 * into txtFPBH for the following rows. Close hides the control and passes txtFPBH to the
 * SalesInvoiceEditPage host.
 */
namespace Web2004 {
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using DataAccess.DB;
using DataAccess.Stru;
public abstract class UCsmSHDforprFP : System.Web.UI.UserControl {
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.TextBox txtDateFM;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.TextBox txtDateTO;
    protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
    protected System.Web.UI.WebControls.DataGrid dgd;

    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label Label4;
    protected System.Web.UI.WebControls.Label Label5;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Button Button1;
    protected System.Web.UI.WebControls.TextBox txt1;
    protected System.Web.UI.WebControls.TextBox txt2;
    protected System.Web.UI.WebControls.Button btnClose;
    protected System.Web.UI.WebControls.Button btnOK;
    protected System.Web.UI.WebControls.TextBox txtSHDBH;
    protected System.Web.UI.WebControls.Label Label6;
    protected System.Web.UI.WebControls.TextBox txtFPRQ;
    protected System.Web.UI.WebControls.TextBox txtBZ;
    protected System.Web.UI.WebControls.TextBox txtDischarge;
    protected System.Web.UI.WebControls.TextBox txtFPBH;
    protected System.Web.UI.WebControls.TextBox txtFPBZ;
    protected System.Web.UI.WebControls.TextBox txtFPLXR;
    protected System.Web.UI.WebControls.TextBox txtKHBH;
    protected System.Web.UI.WebControls.TextBox txtKHFPDZ;
    protected System.Web.UI.WebControls.TextBox txtKHMC;
    protected System.Web.UI.WebControls.TextBox txtKHSHDZ;
    protected System.Web.UI.WebControls.TextBox txtLoading;
    protected System.Web.UI.WebControls.TextBox txtSailing;
    protected System.Web.UI.WebControls.TextBox txtVessel;
    protected System.Web.UI.WebControls.TextBox txtJHRQ;
    protected System.Web.UI.WebControls.TextBox txt3;

    public void SetInitData(string sFPRQ, string sBZ, string sDischarge, string sFPBH, string sFPBZ, 
        string sFPLXR, string sKHBH, string sKHFPDZ, string sKHMC, string sKHSHDZ, string sLoading, 
        string sSailing, string sVessel, string sJHRQ)
    {
        txtFPRQ.Text = sFPRQ;
        txtBZ.Text = sBZ;
        txtDischarge.Text = sDischarge;
        txtFPBH.Text = sFPBH;
        txtFPBZ.Text = sFPBZ;
        txtFPLXR.Text = sFPLXR;
        txtKHBH.Text = sKHBH;
        txtKHFPDZ.Text = sKHFPDZ;
        txtKHMC.Text = sKHMC;
        txtKHSHDZ.Text = sKHSHDZ;
        txtLoading.Text = sLoading;
        txtSailing.Text = sSailing;
        txtVessel.Text = sVessel;
        // txt2 is the sKHBH filter in myDataGridBind, so this call limits later searches to the
        // given sKHBH unless the user edits the box.
        txt2.Text = sKHBH;
        txtJHRQ.Text = sJHRQ;
    }
    /// <summary>
    /// LangaueVer set to 2 selects the English confirm prompt; any other number selects the Chinese
    /// one. A cancelled confirm blocks the postback to btnOK_Click.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e) {
  // 在此处放置用户代码以初始化页面
      if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
          this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
      else
          this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
  }

  public void myDataGridBind(int nPageIndex, int nRowIndex) {
        string strTBL = "v_smSHD01";
        // Only rows with nSFYKFP 17 or 7 and nSHSL greater than nFPSL are listed. sFGSClause then
        // restricts nSYDW to the session nLeaderID, or allows all rows when that value is 0.
        string strSQL = " SELECT nSHDID, sSHDBH, dtSHRQ, sKHBH, sKHJC , ZWSM , sNBDDBH, sKHDDBH , sCPBH,sCPJC, nSHSL,nFPSL,"
        + " sCPDW, dlBZDXZL,       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH,        sCPMC, dlDGDJ ,dlSHDJE  from  "
        + strTBL + " where ( nSFYKFP = 17 or nSFYKFP = 7 ) and nSHSL > nFPSL ";

    string sFGSClause;
    sFGSClause = " and ( nSYDW =" + Page.Session["nLeaderID"].ToString() + " or " 
        + Page.Session["nLeaderID"].ToString() + " = 0 ) ";
    strSQL = strSQL + sFGSClause;

    // txtSHDBH, txt1 and txt3 match as prefixes through LIKE, while txt2 must equal sKHBH exactly.
    // An empty box adds no condition.
    if (txtSHDBH.Text.Trim().Length != 0)
      strSQL = strSQL + " and sSHDBH like '" + txtSHDBH.Text.Replace("'", "''") + "%' ";
    if (txt1.Text.Trim().Length != 0)
      strSQL = strSQL + " and sNBDDBH like '" + txt1.Text.Replace("'", "''") + "%' ";
    if (txt2.Text.Trim().Length != 0)
      strSQL = strSQL + " and sKHBH = '" + txt2.Text.Replace("'", "''") + "' ";
    if (txt3.Text.Trim().Length != 0)
      strSQL = strSQL + " and sKHDDBH like '" + txt3.Text.Replace("'", "''") + "%' ";

    // Both dates must parse before either bound is added. If one fails, the empty catch drops the
    // whole range, so a valid From date with a blank To date applies no date filter at all.
    try
    {
        DateTime.Parse(txtDateFM.Text);
        DateTime.Parse(txtDateTO.Text);

        strSQL = strSQL + " and dtSHRQ >= '" + txtDateFM.Text.Replace("'", "''") + "'";
        strSQL = strSQL + " and dtSHRQ <= '" + txtDateTO.Text.Replace("'", "''") + "'";
    }
    catch { }
    strSQL = strSQL + " order by sSHDBH, nSHDID  " ;

    PublicAccess publicaccess = new PublicAccess();
    System.Data.DataTable dt = publicaccess.PublicSearchDataTable(strSQL);

    dgd.DataSource = dt.DefaultView;
    // The requested page is kept only if it exists for the new data; the catch rebinds from page 0
    // when DataBind rejects the index.
    if (dgd.PageCount > nPageIndex)
      dgd.CurrentPageIndex = nPageIndex;
    else
      dgd.CurrentPageIndex = 0;
    try {
      dgd.DataBind();
    } catch {
      dgd.CurrentPageIndex = 0;
      dgd.DataBind();
    }

    CheckBox chk = null;
    TextBox txt;
    // Prefills the edit boxes of each rendered row. txtDJ and txtJE take cells 12 and 13 as
    // decimals. txtFPSL is cell 10 minus cell 17 as integers, e.g. 50 and 20 give 30.
    for (int j = 0; j < dgd.Items.Count; j++) {
      chk = (CheckBox)dgd.Items[j].Cells[1].FindControl("chkSelect");
      if(chk!=null)
      {
          txt = (TextBox)dgd.Items[j].Cells[14].FindControl("txtDJ");
          txt.Text = decimal.Parse(dgd.Items[j].Cells[12].Text).ToString(); 
          
          txt = (TextBox)dgd.Items[j].Cells[15].FindControl("txtJE");
          txt.Text = decimal.Parse(dgd.Items[j].Cells[13].Text).ToString();

          txt = (TextBox)dgd.Items[j].Cells[16].FindControl("txtFPSL");
          txt.Text = (int.Parse(dgd.Items[j].Cells[10].Text) - int.Parse(dgd.Items[j].Cells[17].Text)).ToString();
      }
    }
  }
#region Web 窗体设计器生成的代码
  override protected void OnInit(EventArgs e) {
      //
      // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
      //
      InitializeComponent();
      base.OnInit( e );
  }
  
  /// <summary>
  /// 设计器支持所需的方法 - 不要使用代码编辑器修改
  /// 此方法的内容。
  /// </summary>
  private void InitializeComponent() {    
      this.txtJHRQ.TextChanged+=new EventHandler( this.txtJHRQ_TextChanged );
      this.ckbSelectAll.CheckedChanged+=new EventHandler(this.ckbSelectAll_CheckedChanged);
      this.btnSearch.Click+=new EventHandler(this.btnSearch_Click);
      this.btnOK.Click+=new EventHandler(this.btnOK_Click);
      this.btnClose.Click+=new EventHandler(this.btnClose_Click);
      this.dgd.PageIndexChanged+=new DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
      this.Load += new System.EventHandler(this.Page_Load);
  }
  #endregion
  
  private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
  }
  private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
    myDataGridBind(e.NewPageIndex, 0);
  }
  private void btnOK_Click(object sender, System.EventArgs e) {
    smXSFPDetail XSFPDetail = new smXSFPDetail();

    // Both dates are parsed outside any try block, so text that does not parse ends the request
    // with an exception before any row is read.
    XSFPDetail.dtFPRQ = DateTime.Parse(txtFPRQ.Text);
    XSFPDetail.dtXTSJ = DateTime.Now;
    XSFPDetail.sBZ = txtBZ.Text;
    XSFPDetail.sDischarge = txtDischarge.Text;
    XSFPDetail.sFPBZ = txtFPBZ.Text;
    XSFPDetail.sFPLXR = txtFPLXR.Text;
    XSFPDetail.sKHBH = txtKHBH.Text;
    XSFPDetail.sKHFPDZ = txtKHFPDZ.Text;
    XSFPDetail.sKHMC = txtKHMC.Text;
    XSFPDetail.sKHSHDZ = txtKHSHDZ.Text;
    XSFPDetail.sLoading = txtLoading.Text;
    XSFPDetail.sSailing = txtSailing.Text;
    XSFPDetail.sVessel = txtVessel.Text;
    XSFPDetail.sYHID = Session["nUserID"].ToString();
    XSFPDetail.dtJHRQ = DateTime.Parse(txtJHRQ.Text);
    
      
    CheckBox chk = null;
    TextBox txt = null;

    // The same detail object serves every checked row: the header fields stay as set above, and
    // the per-row fields are overwritten before each insert.
    for(int j = 0; j<dgd.Items.Count; j++) {
        try {
            chk = (CheckBox)dgd.Items[j].Cells[1].FindControl("chkSelect");
            if (chk != null && chk.Checked) 
            {
                XSFPDetail.nSHDID = int.Parse(dgd.Items[j].Cells[0].Text);
                XSFPDetail.sKHDH = dgd.Items[j].Cells[6].Text.Trim();

                // sFPBH is read again for each row because txtFPBH is updated after every insert
                // below.
                XSFPDetail.sFPBH = txtFPBH.Text;

                // A price, amount or quantity that does not parse shows an alert and returns at
                // once, skipping the rebind. Rows inserted earlier in this click stay.
                txt = (TextBox)dgd.Items[j].Cells[14].FindControl("txtDJ");
                if (txt != null)
                {
                    try
                    {
                        XSFPDetail.dlFPDJ = decimal.Parse(txt.Text);
                    }
                    catch (Exception ep)
                    {
                        string msg = "<script language= javascript>alert('操作数据库错误：" + ep.Message.ToString() + "');</script>";
                        Response.Write(msg);                        
                        return;
                    }
                }

                txt = (TextBox)dgd.Items[j].Cells[15].FindControl("txtJE");
                if (txt != null)
                {
                    try
                    {
                        XSFPDetail.dlFPJE = decimal.Parse(txt.Text);
                    }
                    catch (Exception ep)
                    {
                        string msg = "<script language= javascript>alert('操作数据库错误：" + ep.Message.ToString() + "');</script>";
                        Response.Write(msg);                        
                        return;
                    }
                }

                txt = (TextBox)dgd.Items[j].Cells[16].FindControl("txtFPSL");
                if (txt != null)
                {
                    try
                    {
                        XSFPDetail.nSHDSL = int.Parse(txt.Text);
                    }
                    catch (Exception ep)
                    {
                        string msg = "<script language= javascript>alert('操作数据库错误：" + ep.Message.ToString() + "');</script>";
                        Response.Write(msg);                        
                        return;
                    }
                }

                // The stored amount is recomputed as price times quantity, so an edited txtJE only
                // has to parse. For example, a price of 2.5 and a quantity of 30 store 75.
                XSFPDetail.dlFPJE = XSFPDetail.dlFPDJ * XSFPDetail.nSHDSL;

                SalesInvoiceDB smXSFPdb = new SalesInvoiceDB();
                // The new record is read back using InsertRecord's return value. Its sFPBH goes
                // into txtFPBH, so later rows in this click and the close handler use it.
                int I =smXSFPdb.InsertRecord(XSFPDetail);
                smXSFPDetail xx = smXSFPdb.GetsmXSFPInfo(I);
                txtFPBH.Text = xx.sFPBH; 
            } 
        } catch (Exception ep) {
            // Single quotes are escaped so the message stays a valid JavaScript string literal.
            // The loop stops at the first failure, but the grid is still rebound after it.
            string msg = "<script language= javascript>alert('操作数据库错误：" + ep.Message.ToString().Replace("'", "\\'") + "');</script>";
            Response.Write(msg);
            break;
        }
    }
    myDataGridBind(dgd.CurrentPageIndex, dgd.SelectedIndex);
  }

  /// <summary>
  /// The host must be a SalesInvoiceEditPage; it receives the current txtFPBH together with three
  /// zero arguments.
  /// </summary>
  private void btnClose_Click(object sender, System.EventArgs e) {
    this.Visible=false;
    ((SalesInvoiceEditPage)this.Page).myDataGridBind(0, 0, 0,txtFPBH.Text);
  }
  /// <summary>
  /// Sets the chkSelect of each rendered row to match ckbSelectAll; only rows on the current page
  /// are touched.
  /// </summary>
  private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e) {
    CheckBox chk;
    for(int j = 0; j<dgd.Items.Count; j++)
      {
        chk = (CheckBox) dgd.Items[j].Cells[0].FindControl("chkSelect");
        chk.Checked = ckbSelectAll.Checked;
      }
  }
  private void btnSearch_Click(object sender, System.EventArgs e)
  {
      this.myDataGridBind(0,0);  
  }

    private void txtJHRQ_TextChanged(object sender, System.EventArgs e) {
    }

}
}
