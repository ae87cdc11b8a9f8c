/*
 * Lets the user pick rows from v_puCGD01 whose nCGSL is still above nSHSL, set a quantity for
 * each, and insert one stYCLSLDetail record per checked row through stYCLSLDB. The host page calls
 * setDataInit to fill the header boxes and myDataGridBind to load the grid. Search, paging and OK
 * all rebind through myDataGridBind, which also prefills each row's txtQty and locks rows that
 * cannot be picked. btnOK_Click reads the header boxes, ddlHCBH and the bound grid rows from the
 * same postback. Close hides the control and asks the PurchaseReceiptPage host to rebind its own
 * grid.
 */
namespace Web2004 {
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using DataAccess.DB;
using DataAccess.Stru;
public abstract class UCpuCGDSL : System.Web.UI.UserControl {
    protected System.Web.UI.WebControls.Panel Panel1;
    protected System.Web.UI.WebControls.Button btnClose;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.TextBox txt4;
    protected System.Web.UI.WebControls.CheckBox ckb4;
    protected System.Web.UI.WebControls.TextBox txt3;
    protected System.Web.UI.WebControls.CheckBox ckb3;
    protected System.Web.UI.WebControls.TextBox txt2;
    protected System.Web.UI.WebControls.CheckBox ckb2;
    protected System.Web.UI.WebControls.TextBox txt1;
    protected System.Web.UI.WebControls.CheckBox ckb1;
    protected System.Web.UI.WebControls.Button btnOK;
    protected System.Web.UI.WebControls.TextBox txtSLDH;
    protected System.Web.UI.WebControls.TextBox txtSLRQ;
    protected System.Web.UI.WebControls.TextBox txtGYSSHDH;
    protected System.Web.UI.WebControls.TextBox txtSLRY;
    protected System.Web.UI.WebControls.TextBox txtSLBZ;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.DropDownList ddlHCBH;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.DataGrid dgd;

    /// <summary>
    /// The LangaueVer app setting chooses the confirm text: 2 gives the English prompt and any
    /// other number gives the Chinese one. A missing or non-numeric setting throws here. When the
    /// user cancels the confirm, the postback is blocked, so btnOK_Click runs only after the user
    /// agrees.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e) {
    // 在此处放置用户代码以初始化页面
                if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                    this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                else
                    this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";

                if (!this.Page.IsPostBack)
                {
                    string sFGSClause;

                    // ddlHCBH is filled only on the first request and then kept by view state.
                    // sFGSClause keeps rows whose nFGSID equals the session nLeaderID, unless that
                    // value is 0. For example, 5 gives "nFGSID =5 or 5 = 0", while 0 gives "0 =
                    // 0", which matches every row.
                    sFGSClause = " and ( nFGSID =" + Page.Session["nLeaderID"].ToString() + " or " + Page.Session["nLeaderID"].ToString() + " = 0 ) ";
                    new MainProc().myBindDropDownList(this.ddlHCBH, "v_stHCDA", "sHCMC", "sHCBH", " where nHCLB=1 " + sFGSClause);
                }
  }

  public void setDataInit(string sSLDH, string sSLRQ, string sGYSSHDH, string sSLRY, string sSLBZ) {
    // The number shown here comes from sGetSerial(1, "stYCLSL") on each call; the other four boxes
    // take the arguments as given.
    txtSLDH.Text = new CodingRuleDB().sGetSerial(1, "stYCLSL");
    txtSLRQ.Text = sSLRQ;
    txtGYSSHDH.Text = sGYSSHDH;
    txtSLRY.Text = sSLRY;
    txtSLBZ.Text = sSLBZ;
  }

  public void myDataGridBind(int nPageIndex, int nRowIndex) {
    string strSQL;
    string sFGSClause;
    
    sFGSClause = " and ( nFGSID =" + Page.Session["nLeaderID"].ToString() + " or " + Page.Session["nLeaderID"].ToString() + " = 0 ) ";
    // The fixed part keeps rows with nCGDZT 1 or 18 and nCGSL above nSHSL. Each ticked checkbox
    // then appends one more condition, with single quotes doubled inside the literal.
    strSQL = " SELECT sGYSJC, nCGDID, sCGDH, sGYSBH, dtCGDRQ, sCGY, sSHDZ, nCGDHH, sYCLBH, sYLJC, "
        + " nCGSL, dlCGDJ, dtJHRQ, sYHID, nCGDZT, ZWSM,sSKBZ,dlCGJE,sCGDW, nSHSL,isnull(sWLYMC,'') as sWLYMC "
        + " FROM  v_puCGD01 "
        + " where (nCGDZT =1 or nCGDZT= 18) and  "
        + " nCGSL>nSHSL "
        + sFGSClause;
	
    if (ckb1.Checked)
      strSQL = strSQL + " and sCGDH = '" + txt1.Text.Replace("'", "''") + "' ";
    if (ckb2.Checked)
      strSQL = strSQL + " and dtCGDRQ = '" + txt2.Text.Replace("'", "''") + "' ";
    if (ckb3.Checked)
      strSQL = strSQL + " and sgysbh = '" + txt3.Text.Replace("'", "''") + "' ";
    // txt4 is matched as a prefix against either sYCLBH or sYLJC, so "AB" finds rows where either
    // column starts with AB.
    if (ckb4.Checked)
      strSQL = strSQL + " and ( sYCLBH like  '" + txt4.Text.Replace("'", "''") 
          + "%' or  sYLJC like  '" + txt4.Text.Replace("'", "''") + "%'  ) ";

    PublicAccess publicaccess = new PublicAccess();
    System.Data.DataTable dt = publicaccess.PublicSearchDataTable(strSQL);

    dgd.DataSource = dt.DefaultView;
    // The requested page is kept only while it is below PageCount. DataBind throws when
    // CurrentPageIndex is out of range for the new data, so the catch retries from page 0.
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

    //自动计算收量，如果收量等于采购量，则将该行设为蓝色
    CheckBox chk = null;
    TextBox txt = null;
    // Only the rendered rows of the current page are visited. When cell 7 is at least cell 6, the
    // row is locked and tinted Teal. Otherwise txtQty gets the difference, e.g. 100 and 40 give
    // 60.
    for (int j = 0; j < dgd.Items.Count; j++) {
      chk = (CheckBox)dgd.Items[j].Cells[1].FindControl("chkSelect");
      if(chk!=null) 
      {
          if (decimal.Parse(dgd.Items[j].Cells[7].Text) 
              >= decimal.Parse(dgd.Items[j].Cells[6].Text)) {
              chk.Enabled = false;
              dgd.Items[j].BackColor = Color.Teal;
          } 
          else 
          {
              txt = (TextBox)dgd.Items[j].Cells[8].FindControl("txtQty");
              if(txt!=null) txt.Text = (decimal.Parse(dgd.Items[j].Cells[6].Text) 
                  - decimal.Parse(dgd.Items[j].Cells[7].Text)).ToString();
          }
      
          // A DataGrid renders an empty cell as "&nbsp;", so both forms count as blank. Such a row
          // is also locked and tinted DarkGreen, which overrides Teal.
          if (dgd.Items[j].Cells[12].Text.Trim().Length == 0
              || dgd.Items[j].Cells[12].Text.Trim() == "&nbsp;") {
              chk.Enabled = false;
              dgd.Items[j].BackColor = Color.DarkGreen;
          }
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
      this.txtSLBZ.TextChanged+=new EventHandler(txtSLBZ_TextChanged);
      this.btnSearch.Click+=new EventHandler(this.btnSearch_Click);
      this.ddlHCBH.SelectedIndexChanged+=new EventHandler(this.ddlHCBH_SelectedIndexChanged);
      this.btnOK.Click+=new EventHandler(this.btnOK_Click);
      this.btnClose.Click+=new EventHandler(this.btnClose_Click);
      this.dgd.PageIndexChanged+=new DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
      this.Load += new System.EventHandler(this.Page_Load);
  }
  #endregion
  
  private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e) {
    myDataGridBind(e.NewPageIndex, 0);
  }
  private void btnOK_Click(object sender, System.EventArgs e) {
    CheckBox chk = null;
    TextBox txt = null;

    // One detail object is reused for every checked row: the header fields set below stay fixed,
    // and the per-row fields are overwritten before each insert.
    stYCLSLDetail YCLSLDetail = new stYCLSLDetail();

    YCLSLDetail.sYHID = Session["nUserID"].ToString();
    YCLSLDetail.sSLRY = txtSLRY.Text;
    YCLSLDetail.sSLDH = txtSLDH.Text;
    YCLSLDetail.sSLBZ = txtSLBZ.Text;
    // An empty ddlHCBH stops the save before any record is written, since SelectedItem below would
    // be null.
    if (ddlHCBH.Items.Count == 0)
    {
        string msg = "<script language= javascript>alert('没有定义主原料仓！');</script>";
        Response.Write(msg);
        return;
    }    
    YCLSLDetail.sHCBH = ddlHCBH.SelectedItem.Value.Trim();
    YCLSLDetail.sGYSSHDH = txtGYSSHDH.Text;
    try {
        YCLSLDetail.dtSLRQ = DateTime.Parse(txtSLRQ.Text);
    } catch (Exception ep) {
        string msg = "<script language= javascript>alert('收料日期错误：" + ep.Message.ToString() + "');</script>";
        Response.Write(msg);
        return;
    }

    // Each checked row is inserted on its own. A quantity that does not parse returns without
    // rebinding. Any other exception shows an alert and stops the loop, and rows inserted before
    // it remain.
    for (int j = 0; j < dgd.Items.Count; j++) {
        try {
            chk = (CheckBox)dgd.Items[j].Cells[1].FindControl("chkSelect");
            if (chk != null && chk.Checked) {
                YCLSLDetail.nCGDID = int.Parse(dgd.Items[j].Cells[0].Text);
                YCLSLDetail.dtXTSJ = DateTime.Today;
                YCLSLDetail.sYCLBH = dgd.Items[j].Cells[11].Text.Trim();
                YCLSLDetail.sSLDW = dgd.Items[j].Cells[10].Text.Trim();
                txt = (TextBox)dgd.Items[j].Cells[8].FindControl("txtQty");
                if (txt != null) {
                    try {
                        YCLSLDetail.nSLSL = decimal.Parse(txt.Text);
                    } catch (Exception ep) {
                        string msg = "<script language= javascript>alert('操作数据库错误：" + ep.Message.ToString() + "');</script>";
                        Response.Write(msg);                        
                        return;
                    }
                }

                stYCLSLDB stYCLSLDB = new stYCLSLDB();
                stYCLSLDB.InsertRecord(YCLSLDetail);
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
  /// The cast requires a PurchaseReceiptPage host; any other page throws InvalidCastException after
  /// the control is already hidden.
  /// </summary>
  private void btnClose_Click(object sender, System.EventArgs e) {
    this.Visible=false;
    ((PurchaseReceiptPage)this.Page).myDataGridBind(0, 0);
  }

  private void btnSearch_Click(object sender, System.EventArgs e) {
    this.myDataGridBind(0, 0);
  }
    
  private void txtSLBZ_TextChanged(object sender, System.EventArgs e) {
  }
    private void ddlHCBH_SelectedIndexChanged(object sender, System.EventArgs e) {
    }
}
}
