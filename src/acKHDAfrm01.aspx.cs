/*
 * Lists, searches, prints and exports records of the table named in txtTableName, ordered by
 * sKHBH, with a WebTools-driven detail panel for editing. The grid, panel and search table are set
 * up on every request. The grid itself is bound on first load and again by each handler from the
 * page and row saved in txtPageIndex and txtItemIndex. myDataGridBind reloads the detail of the
 * selected row, or id 0, and locks the panel, so handlers that need another panel state call it
 * first and adjust the panel afterwards. Print opens a report window for the code in txtsKHBH, and
 * export sends the filtered list as an Excel file.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;

using DataAccess.DB;
namespace Web2004
{
  public class acKHDAfrm01 : PageBase
  {
    public UCButtonList myUCButtonList;
    protected System.Web.UI.WebControls.DataGrid dgd;
    protected System.Web.UI.WebControls.Table tbDetail;
    protected System.Web.UI.WebControls.Label lblDetailCaption;
    protected System.Web.UI.WebControls.TextBox txtTableName;
    protected System.Web.UI.WebControls.Table tbInVisable;
    protected System.Web.UI.WebControls.TextBox txtPageIndex;
    protected System.Web.UI.WebControls.TextBox txtItemIndex;
    protected System.Web.UI.WebControls.Label lblDetail;
    protected System.Web.UI.WebControls.Button btnSearch;
    protected System.Web.UI.WebControls.Table tbSearch;
    protected System.Web.UI.WebControls.Label lblCaption;
    protected System.Web.UI.WebControls.Button btnDY;
    protected System.Web.UI.WebControls.Button btnDC;
    protected System.Web.UI.WebControls.Label txtStatus;

    private void Page_Load(object sender, System.EventArgs e)
    {
      // 在此处放置用户代码以初始化页面
      string sTableName = txtTableName.Text;
      DataAccess.Stru.DataDictionaryDetail DataDictionary = (new DataAccess.DB.DataDictionaryDB()).GetTableInfo(sTableName);
      // Without a dictionary entry, nothing is set up or bound.
      if (DataDictionary == null)
        return;
      lblCaption.Text = DataDictionary.sObjectCaptionCn + "--列表";
      lblDetailCaption.Text = DataDictionary.sObjectCaptionCn + "--明细";
      WebTools tools = new WebTools(txtTableName.Text, this);
      tools.InitDataGrid(dgd);
      tools.InitPanel(tbDetail);
      // Search controls are prepared on every request, before any handler builds a filter from
      // them.
      tools.InitSearchTable(tbSearch);
      if (!Page.IsPostBack)
      {
        new LanguageChange().WriteControlText(this);
        new LanguageChange().ReadControlText(this);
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
      this.btnDY.Click += new System.EventHandler(this.btnDY_Click);
      this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
      this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
      this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
      this.Load += new System.EventHandler(this.Page_Load);
    }

    private void myDataGridBind(int nPageIndex, int nRowIndex)
    {
      WebTools tools = new WebTools(txtTableName.Text, this);
      string sSearchSQL = tools.sGetSearchSQL(tbSearch);
      // The search text is passed with the order clause to GetSelectSQL, so the list is ordered by
      // sKHBH.
      sSearchSQL = sSearchSQL + " order by sKHBH ";
      string sTableName = txtTableName.Text;
      string sSQL = new DataAccess.DB.DataDictionaryDB().GetSelectSQL(sTableName, sSearchSQL);
      System.Data.DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);

      dgd.DataSource = dt;

      // Page 5 of a 3-page result shows page 0, and a DataBind failure also retries on page 0.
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
      // A saved row within the page is reselected and its cell 0 is parsed as the integer key;
      // otherwise id 0 is loaded.
      if (dgd.Items.Count > nRowIndex)
      {
        dgd.SelectedIndex = nRowIndex;
        nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
      }
      rGetDetail(nID);
      SetEnabled(false);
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
      // The rebind comes first because it reloads the selected row and locks the panel; loading id
      // 0 and unlocking afterwards leaves the panel editable in Insert mode.
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
      rGetDetail(0);
      SetEnabled(true);
      txtStatus.Text = "Insert";
    }

    private void ibtDelete_Click(object sender, System.EventArgs e)
    {
      // Requires a selected row within the current page before logging and deleting by its key.
      if (dgd.Items.Count == 0 || dgd.SelectedIndex < 0 || dgd.SelectedIndex >= dgd.Items.Count)
        return;
      int nRet;
      nRet = int.Parse(dgd.SelectedItem.Cells[0].Text);
      (new DataDictionaryDB()).WriteLog(Session["nUserID"].ToString(),txtTableName.Text, nRet.ToString(),"删除前的值");
      WebTools tool = new WebTools(txtTableName.Text, this);
      tool.InvokeDBDelete(nRet);

      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));

    }

    private void ibtUpdate_Click(object sender, System.EventArgs e)
    {
      // Rebinding resets the panel to the selected row's stored values; unlocking must follow
      // because the bind locks the panel.
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
      SetEnabled(true);
      txtStatus.Text = "Update";

    }

    private void ibtSave_Click(object sender, System.EventArgs e)
    {
      WebTools tool;
      int nRet = 0;
      if (nRet == -1)
        myUCButtonList.ibtListSaveAndCancel();
      // Anything other than Insert goes to UpdateRecord; inserts stamp sYHID with the session user
      // id first.
      if (txtStatus.Text != "Insert")
      {
        tool = new WebTools(txtTableName.Text, this);
        nRet = tool.InvokeDBMethod("UpdateRecord");
        if (nRet == -1)
          myUCButtonList.ibtListSaveAndCancel();
      }
      else
      {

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
      // A result of -1 skips the rebind, so the entered values remain.
      if (nRet != -1)
        myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
    }

    private void ibtCancel_Click(object sender, System.EventArgs e)
    {
      SetEnabled(false);
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
    }
    private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Saves the clicked page and row, then rebinds from them, which loads the same row's detail
      // again and locks the panel.
      int nRet = int.Parse(dgd.SelectedItem.Cells[0].Text);
      rGetDetail(nRet);
      SetEnabled(false);

      txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
      txtItemIndex.Text = dgd.SelectedIndex.ToString();

      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
    }

    private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {


      myDataGridBind(e.NewPageIndex, 0);
      txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
      txtItemIndex.Text = dgd.SelectedIndex.ToString();

    }

    private void btnSearch_Click(object sender, System.EventArgs e)
    {
      // A new search restarts at page 0, row 0, and those indices are saved.
      txtPageIndex.Text = "0";
      txtItemIndex.Text = "0";
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));

    }

    private void btnDY_Click(object sender, System.EventArgs e)
    {
      string sKHBH="";
      // Reads the code from txtsKHBH only when that control is a plain TextBox; otherwise the
      // report opens with an empty code.
      System.Web.UI.Control WebText = MyFindControl(this, "txtsKHBH");
      if (WebText != null)
      {
        switch (WebText.GetType().ToString())
        {
          case "System.Web.UI.WebControls.TextBox":
            try
            {
              sKHBH = ((System.Web.UI.WebControls.TextBox)WebText).Text;
            }
            catch
            {
            }
            break;
        }


      }
      string szScript = "";
      szScript = "<script language='JavaScript'>";

      // The code is URL-encoded, then escaped for the single-quoted script string, so "A B&C"
      // becomes "A+B%26C" in the query; Response.Write places the script ahead of the page output.
      szScript = szScript + "	window.open ('rptCustomer.aspx?sCustomerCode=" + System.Web.HttpUtility.JavaScriptStringEncode(Server.UrlEncode(sKHBH));
      szScript = szScript + "', 'report','') </script>";
      Response.Write(szScript);
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));

    }

    private void btnDC_Click(object sender, System.EventArgs e)
    {
      WebTools tools = new WebTools(txtTableName.Text, this);
      string sSearchSQL = tools.sGetSearchSQL(tbSearch);
      sSearchSQL =sSearchSQL+" order by sKHBH ";
      // Export uses its own column list from v_acKHDA with the same filter and order as the grid.
      string sSQL = "SELECT sKHBH, sKHJC, sKHMC, sKHDZ, sKHLXR, sKHLXDH, sKHCZ,        sSKBZ, sJSFSMC  FROM v_acKHDA " + sSearchSQL;

     
      System.Data.DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);
      // Nothing is exported when the filter matches no rows. The file name joins year, month and
      // day without padding, so the fifth of March gives KH, then the year, then 35.
      if (dt.Rows.Count > 0)
        ExportExcel.exportToExcel(Response, Server, dt, "KH" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString());
    
      // The grid is rebound afterwards from the saved indices.
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
    }

	}
}
