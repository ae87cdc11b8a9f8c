/*
 * Maintains records from the v_acSKPZ view through a paged DataGrid and a detail panel that
 * WebTools drives for the table named in txtTableName. Each grid bind applies the search filter
 * from tbSearch and restores the page and row saved in txtPageIndex and txtItemIndex. It then
 * loads that row's detail and locks the panel. The button list unlocks the panel in Insert or
 * Update mode, recorded in txtStatus, until Save or Cancel rebinds. Entering a code in sSKDXBH, or
 * calling setsKHBH, fills sSKDXMC and may lock sSKBZ, and btnYSZKCZ opens ReceivableControl for
 * the current detail record.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;

using DataAccess.DB;
namespace Web2004
{
  public class ReceiptVoucherPage : PageBase
  {
    public UCButtonList myUCButtonList;
    public System.Web.UI.WebControls.DataGrid dgd;
    protected System.Web.UI.WebControls.Label lblCaption;
    protected System.Web.UI.WebControls.TextBox dlYFJY;
    protected System.Web.UI.WebControls.TextBox sYHID;
    protected System.Web.UI.WebControls.TextBox dtXTSJ;
    protected System.Web.UI.WebControls.LinkButton lbtnGYS;
    /// <summary>
    /// Holds the edit mode, "Insert" or "Update"; ibtSave_Click treats any other text as an update.
    /// </summary>
    protected System.Web.UI.WebControls.Label txtStatus;
    protected System.Web.UI.WebControls.Label Label7;
    protected System.Web.UI.WebControls.DropDownList nFKFSID;
    protected System.Web.UI.WebControls.Label Label10;
    protected System.Web.UI.WebControls.TextBox sZPHM;
    protected System.Web.UI.WebControls.TextBox sZPRQ;
    protected System.Web.UI.WebControls.Label Label11;
    protected System.Web.UI.WebControls.Label Label12;
    protected System.Web.UI.WebControls.TextBox sYHMC;
    protected System.Web.UI.WebControls.Label Label13;
    protected System.Web.UI.WebControls.TextBox sYHZH;
    protected System.Web.UI.WebControls.Label Label14;
    protected System.Web.UI.WebControls.TextBox sJSR;
    protected System.Web.UI.WebControls.TextBox sSKPZH;
    protected System.Web.UI.WebControls.TextBox dtSKRQ;
    protected System.Web.UI.WebControls.TextBox sSKDXBH;
    protected System.Web.UI.WebControls.TextBox sSKDXMC;
    protected System.Web.UI.WebControls.TextBox dlSKJE;
    protected System.Web.UI.WebControls.DropDownList sSKBZ;
    protected System.Web.UI.WebControls.TextBox sSKPZZ;
    protected System.Web.UI.WebControls.TextBox sSKLX;
    protected System.Web.UI.WebControls.TextBox sSKZY;
    protected System.Web.UI.WebControls.TextBox nSKPZZT;
    protected System.Web.UI.WebControls.TextBox nSKPZID;
    protected System.Web.UI.WebControls.Button btnYSZKCZ;
    protected System.Web.UI.WebControls.Table tbSearch;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Label lblDetailCaption;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.Label lbl;
    protected System.Web.UI.WebControls.Label Label8;
    protected System.Web.UI.WebControls.Label Label6;
    protected System.Web.UI.WebControls.Label Label4;
    protected System.Web.UI.WebControls.Label Label5;
    protected System.Web.UI.WebControls.Label Label9;
    /// <summary>
    /// Its text is the table name given to every WebTools instance and to WriteLog, so detail,
    /// insert, update and delete calls all target that table.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtTableName;
    /// <summary>
    /// Zero-based grid page and row, kept across postbacks as text; every handler parses them with
    /// Int32.Parse, so they must hold integers.
    /// </summary>
    protected System.Web.UI.WebControls.TextBox txtPageIndex;
    protected System.Web.UI.WebControls.TextBox txtItemIndex;
    public CustomerArchiveControl CustomerSelector;
    public UCacYSZK ReceivableControl;

    private void Page_Load(object sender, System.EventArgs e)
    {
      // 在此处放置用户代码以初始化页面

      WebTools tools = new WebTools(txtTableName.Text, this);
      // Runs on every request, postbacks included, so tbSearch is prepared before myDataGridBind
      // builds a filter from it.
      tools.InitSearchTable(tbSearch);

      if (!Page.IsPostBack)
      {
        // First load only: sSKBZ is filled from table acBZ (text sBZMC, value sBZDM) and nFKFSID
        // from acFKFS (text sFKFSMC, value nFKFSID).
        new MainProc().myBindDropDownList(sSKBZ, "acBZ", "sBZMC", "sBZDM", "");
        new MainProc().myBindDropDownList(nFKFSID, "acFKFS", "sFKFSMC", "nFKFSID", "");
        System.Web.UI.Control WebText;
        WebText = MyFindControl(this, "txtdtYFRQ");
        if (WebText != null)
        {
          // The match is on the exact type name, so only a plain TextBox named txtdtYFRQ gets
          // today's date, in the current culture's short date format.
          switch (WebText.GetType().ToString())
          {
            case "System.Web.UI.WebControls.TextBox":
              try
              {
                ((System.Web.UI.WebControls.TextBox)WebText).Text = System.DateTime.Today.ToString("d");
              }
              catch
              {
              }
              break;
          }

        }
        new LanguageChange().WriteControlText(this);
        new LanguageChange().ReadControlText(this);
        // Restores the saved page and row, then the panel starts read-only.
        myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
        SetEnabled(false);
      }

    }
    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
      //
      InitializeComponent();
      base.OnInit(e);
      CALDETEC_PageInit(this);
      myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
      myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
      myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
      myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
      myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
    }

    private void InitializeComponent()
    {
      this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
      this.btnYSZKCZ.Click += new System.EventHandler(this.btnYSZKCZ_Click);
      this.sSKPZH.TextChanged += new System.EventHandler(this.sSKPZH_TextChanged);
      this.sSKDXBH.TextChanged += new System.EventHandler(this.sSKDXBH_TextChanged);
      this.lbtnGYS.Click += new System.EventHandler(this.lbtnGYS_Click);
      this.sSKDXMC.TextChanged += new System.EventHandler(this.sSKDXMC_TextChanged);
      this.sSKBZ.SelectedIndexChanged += new System.EventHandler(this.sSKBZ_SelectedIndexChanged);
      this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
      this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
      this.Load += new System.EventHandler(this.Page_Load);
    }

    public void myDataGridBind(int nPageIndex, int nRowIndex)
    {
      WebTools tools = new WebTools(txtTableName.Text, this);
      string sSearchSQL = tools.sGetSearchSQL(tbSearch);
      // The filter text is appended directly after the view name, so sGetSearchSQL must return
      // either nothing or a clause that can follow FROM; ordering by nSKPZID keeps page and row
      // positions consistent between binds.
      sSearchSQL =sSearchSQL+" order by nSKPZID ";
      string sSQL="SELECT nSKPZID, sSKPZH, dtSKRQ, sSKDXBH, sSKDXMC, nFKFSID, sSKBZ, sSKZY,"+
                  "       dlSKJE, sYHID, dtXTSJ, sZPHM, sZPRQ, sSKLX, sSKPZZ, sYHMC, sYHZH, sJSR,"+
                  "       nSKPZZT,dlCZJE FROM  v_acSKPZ  " + sSearchSQL;

      
      System.Data.DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);

      dgd.DataSource = dt;

      // An out-of-range page falls back to page 0: with PageCount 3, a request for page 5 shows
      // page 0. The catch repeats that fallback if DataBind still rejects the page index.
      if (dgd.PageCount > nPageIndex)
        dgd.CurrentPageIndex = nPageIndex;
      else
        dgd.CurrentPageIndex = 0;
      try
      {
        dgd.DataBind();
      }
      catch
      {
        dgd.CurrentPageIndex = 0;
        dgd.DataBind();
      }
      int nID = 0;
      // The saved row is reselected only if the page has that many rows; with 4 rows and nRowIndex
      // 6, nothing is selected and id 0 is loaded. Cell 0 must hold the integer key for int.Parse.
      if (dgd.Items.Count > nRowIndex)
      {
        dgd.SelectedIndex = nRowIndex;
        nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
      }
      else
        dgd.SelectedIndex = -1;
      rGetDetail(nID);
      SetEnabled(false);
      // Undoes the hiding done by btnYSZKCZ_Click.
      nFKFSID.Visible = true;
      sSKBZ.Visible = true;
    }

    private void SetEnabled(Boolean b)
    {
      WebTools tool = new WebTools(txtTableName.Text, this);
      tool.SetPanelStatus(b);
    }

    private void rGetDetail(int nID)
    {
      WebTools tool = new WebTools(txtTableName.Text, this);
      tool.InvokeDBGetDetail(nID);
    }

    private void ibtInsert_Click(object sender, System.EventArgs e)
    {
      // Loads id 0, the same id used when no row is selected, then unlocks the panel; the handler
      // name comes from session key sUserName, which must be set.
      rGetDetail(0);
      SetEnabled(true);
      txtStatus.Text = "Insert";
      sJSR.Text = Session["sUserName"].ToString();
      sSKBZ.Enabled =false;
    }

    private void ibtDelete_Click(object sender, System.EventArgs e)
    {
      if (dgd.Items.Count == 0)
        return;
      int nRet;
      if (dgd.SelectedItem == null)
        return;
      // WriteLog records the user, table and key with a fixed label before InvokeDBDelete runs;
      // the rebind then selects nothing if the saved row index is now past the page's rows.
      nRet = int.Parse(dgd.SelectedItem.Cells[0].Text);
      (new DataDictionaryDB()).WriteLog(Session["nUserID"].ToString(),txtTableName.Text, nRet.ToString(),"删除前的值");
      WebTools tool = new WebTools(txtTableName.Text, this);
      tool.InvokeDBDelete(nRet);
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
    }

    private void ibtUpdate_Click(object sender, System.EventArgs e)
    {
      SetEnabled(true);
      txtStatus.Text = "Update";
      sSKBZ.Enabled =false;
    }

    private void ibtSave_Click(object sender, System.EventArgs e)
    {
      WebTools tool;
      int nRet = 0;
      if (nRet == -1)
        myUCButtonList.ibtListSaveAndCancel();
      // Any status other than Insert, an empty one included, is saved through UpdateRecord.
      if (txtStatus.Text != "Insert")
      {
        tool = new WebTools(txtTableName.Text, this);
        nRet = tool.InvokeDBMethod("UpdateRecord");
        if (nRet == -1)
          myUCButtonList.ibtListSaveAndCancel();
      }
      else
      {
        // The serial from sGetSerial(11, "acSKPZ") and the session user id in sYHID are written to
        // the form before InsertRecord is invoked.
        sSKPZH.Text=new DataAccess.DB.CodingRuleDB().sGetSerial(11,"acSKPZ");
        System.Web.UI.Control WebText = MyFindControl(this, "sYHID");
        if (WebText != null)
        {
          switch (WebText.GetType().ToString())
          {
            case "System.Web.UI.WebControls.TextBox":
              try
              {
                ((System.Web.UI.WebControls.TextBox)WebText).Text = Session["nUserID"].ToString();
              }
              catch
              {
              }
              break;
          }


        }
        tool = new WebTools(txtTableName.Text, this);
        nRet = tool.InvokeDBMethod("InsertRecord");
        if (nRet == -1)
          myUCButtonList.ibtListSaveAndCancel();
      }
      // A result of -1 skips the rebind, so the entered values stay in the panel and it is not
      // relocked here; otherwise the rebind reloads the saved row and locks the panel.
      if (nRet != -1)
        myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
    }

    private void ibtCancel_Click(object sender, System.EventArgs e)
    {
      // Rebinding reloads the saved row's detail, which discards edits in the panel.
      SetEnabled(false);
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
    }
    private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Shows the clicked row's detail and saves its page and row, so later rebinds return to it.
      int nRet = int.Parse(dgd.SelectedItem.Cells[0].Text);
      rGetDetail(nRet);
      SetEnabled(false);
      txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
      txtItemIndex.Text = dgd.SelectedIndex.ToString();

    }

    private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
      // Row 0 of the new page is selected. The page actually shown is then saved, which is 0 if
      // the request was out of range, along with the selected row, which is -1 on an empty page.
      myDataGridBind(e.NewPageIndex, 0);
      txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
      txtItemIndex.Text = dgd.SelectedIndex.ToString();

    }

    private void lbtnGYS_Click(object sender, System.EventArgs e)
    {
      CustomerSelector.Visible = true;
      // Passes the current sSKDXBH text and the value 6 to the selector, which binds from page 0,
      // row 0.
      CustomerSelector.myDataGridBind(0, 0, sSKDXBH.Text, 6);
    }

    /// <summary>
    /// Copies the customer's sKHJC into sSKDXMC. If the record has a nonblank sSKBZ, the dropdown
    /// is set to that value and locked. FindByValue returns null for a value not in the list, and
    /// the resulting exception is swallowed, leaving the cleared selection. A blank sSKBZ unlocks
    /// the dropdown.
    /// </summary>
    public void setsKHBH(string sResult)
    {
      sSKDXBH.Text = sResult;
     
      
      DataAccess.Stru.acKHDADetail KHDADetail = new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(sResult);
      sSKDXMC.Text = KHDADetail.sKHJC;
      if (KHDADetail.sSKBZ.Trim().Length > 0)
      {
        try
        {
         
          sSKBZ.SelectedIndex = -1;
          sSKBZ.Items.FindByValue(KHDADetail.sSKBZ.Trim()).Selected = true;
          
        }
        catch
        {
        }
        sSKDXMC.Text = KHDADetail.sKHJC;
        this.sSKBZ.Enabled = false;
      }
      else
        this.sSKBZ.Enabled = true;
    }

    private void btnSearch_Click(object sender, System.EventArgs e)
    {
      myDataGridBind(0, 0);
    }

    private void sSKDXBH_TextChanged(object sender, System.EventArgs e)
    {
      // Fires on the postback after the code text changes, so a typed code fills the name and
      // sSKBZ the same way a call to setsKHBH does.
      setsKHBH(sSKDXBH.Text);

    }

    private void sSKBZ_SelectedIndexChanged(object sender, System.EventArgs e)
    {
     
    }

    private void sSKPZH_TextChanged(object sender, System.EventArgs e)
    {
     
    }

    private void sSKDXMC_TextChanged(object sender, System.EventArgs e)
    {
     
    }

    private void btnYSZKCZ_Click(object sender, System.EventArgs e)
    {
      int nID = 0;
      if (dgd.Items.Count == 0)
        return;
      // The two dropdowns are hidden before the id checks and stay hidden until the next
      // myDataGridBind; nSKPZID must hold an integer, and 0 stops here.
      nFKFSID.Visible = false;
      sSKBZ.Visible = false;
      nID = int.Parse(this.nSKPZID.Text);
      if (nID == 0)
        return;
      // ReceivableControl receives the code in sSKDXBH and the record id, then binds its first
      // page.
      this.ReceivableControl.Visible = true;
      this.ReceivableControl.setDataInit(sSKDXBH.Text,nID);
      this.ReceivableControl.myDataGridBind(0, 0);
    }
	}
}
