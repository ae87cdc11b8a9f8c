/*
 * Lists v_smSHD01 rows with nSHDZT = 1, each showing nKCSL summed from stCPKC for the same sCPBH,
 * and writes one stSHDCCDetail through stSHDCCDB per checked row. The host calls SetInitData to
 * set txtCCRY, whose text becomes sYHID on each inserted record. It then calls myDataGridBind to
 * load or filter the grid, and search and paging rebind the same way. The quantity written is the
 * row's own cell value; there is no per-row edit box. Close hides the control and rebinds the
 * stCPCCfrm01 host.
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

public abstract class UCsmSHDforstCPCC : System.Web.UI.UserControl  {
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
    protected System.Web.UI.WebControls.TextBox txtCCRY;
    protected System.Web.UI.WebControls.TextBox txt3;

    public void SetInitData(string sCCRY) {
       txtCCRY.Text = sCCRY;
}

private void Page_Load(object sender, System.EventArgs e) {
    // 在此处放置用户代码以初始化页面
      if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
          this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
      else
          this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
  }

  public void myDataGridBind(int nPageIndex, int nRowIndex) {
        string strTBL = "v_smSHD01";
        // nKCSL comes from a correlated subquery over stCPKC keyed on sCPBH, and isnull turns the
        // no-match case into 0 instead of NULL.
        string strSQL = " SELECT nSHDID, sSHDBH, dtSHRQ, sKHBH, sKHJC , ZWSM , sNBDDBH, sKHDDBH , sCPBH,sCPJC, nSHSL,"
        + " sCPDW, dlBZDXZL,       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH, "
		+ " nKCSL = isnull((select sum(nKCSL) from stCPKC where stCPKC.sCPBH="+ strTBL +".sCPBH ),0) , "
        + "       sCPMC, dlDGDJ ,dlSHDJE  from  "
        + strTBL + " where nSHDZT = 1 "  ;

    string sFGSClause;
    // When the session nLeaderID is 0, the "0 = 0" branch lets rows of every nSYDW through; any
    // other value keeps only matching nSYDW.
    sFGSClause = " and ( nSYDW =" + Page.Session["nLeaderID"].ToString() + " or " 
        + Page.Session["nLeaderID"].ToString() + " = 0 ) ";
    strSQL = strSQL + sFGSClause;

    // All four text filters here are exact matches, and an empty box adds no condition.
    if (txtSHDBH.Text.Trim().Length != 0)
      strSQL = strSQL + " and sSHDBH = '" + txtSHDBH.Text.Replace("'", "''") + "' ";
    if (txt1.Text.Trim().Length != 0)
      strSQL = strSQL + " and sNBDDBH = '" + txt1.Text.Replace("'", "''") + "' ";
    if (txt2.Text.Trim().Length != 0)
      strSQL = strSQL + " and sKHBH = '" + txt2.Text.Replace("'", "''") + "' ";
    if (txt3.Text.Trim().Length != 0)
      strSQL = strSQL + " and sKHDDBH = '" + txt3.Text.Replace("'", "''") + "' ";

    // Both dates must parse for the range to be added; otherwise the empty catch leaves the dates
    // unfiltered.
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
    // An out-of-range page falls back to 0, and the catch rebinds from page 0 if DataBind still
    // rejects the index.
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
    stSHDCCDetail stSHDCCDetail = new stSHDCCDetail();

    stSHDCCDetail.dtXTSJ = DateTime.Now;
    // sYHID is taken from txtCCRY, not from the session, so it holds whatever SetInitData or the
    // user put there.
    stSHDCCDetail.sYHID = txtCCRY.Text;
      
    CheckBox chk = null;

    // The same sHCBH applies to every row. If sGetCPZHCBH returns an empty or blank value, the
    // save stops before any insert.
    stSHDCCDetail.sHCBH = new MainProc().sGetCPZHCBH();
    if (stSHDCCDetail.sHCBH.Trim().Length == 0) {
        string msg = "<script language= javascript>alert('没有定义主成品仓！');</script>";
        Response.Write(msg);
        return;
    } 

    // For each checked row, the id comes from cell 0, the whole quantity from cell 10 as an
    // integer, sCPBH from cell 13 and dtCCRQ from cell 3. An exception shows an alert and stops
    // the loop, rows already inserted remain, and the grid is rebound either way.
    for(int j = 0; j<dgd.Items.Count; j++) {
        try {
            chk = (CheckBox)dgd.Items[j].Cells[1].FindControl("chkSelect");
            if (chk != null && chk.Checked) {              

                stSHDCCDetail.nSHDID = int.Parse(dgd.Items[j].Cells[0].Text);
                stSHDCCDetail.nCCSL = int.Parse(dgd.Items[j].Cells[10].Text);
                stSHDCCDetail.sCPBH = dgd.Items[j].Cells[13].Text.Trim();
                stSHDCCDetail.dtCCRQ = DateTime.Parse(dgd.Items[j].Cells[3].Text.Trim());

                stSHDCCDB stSHDCCDB = new stSHDCCDB();            
                stSHDCCDB.InsertRecord(stSHDCCDetail);
            } 
        } catch (Exception ep) {
            string msg = "<script language= javascript>alert('操作数据库错误：" + ep.Message.ToString() + "');</script>";
            Response.Write(msg);
            break;
        }

    }
    myDataGridBind(dgd.CurrentPageIndex, dgd.SelectedIndex);
  }

  /// <summary>
  /// Requires a stCPCCfrm01 host; any other page type throws InvalidCastException after the control
  /// is hidden.
  /// </summary>
  private void btnClose_Click(object sender, System.EventArgs e) {
    this.Visible=false;
    ((stCPCCfrm01)this.Page).myDataGridBind(0, 0);
  }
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

}
}
