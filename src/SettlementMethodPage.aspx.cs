/*
 * Lists and edits the records of the table named in txtTableName. The data dictionary supplies
 * captions and select SQL, and WebTools handles the grid layout, detail panel and database calls.
 * The grid is rebuilt and rebound on every request from the page and row saved in txtPageIndex and
 * txtItemIndex, so each postback starts from the stored selection before any button or grid
 * handler runs. The button list moves the panel into Insert or Update mode, kept in txtStatus, and
 * Save or Cancel returns it to read-only through a rebind.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data;

using DataAccess.DB;
namespace Web2004
{
	public class SettlementMethodPage : PageBase
	{
    public UCButtonList myUCButtonList;
    protected System.Web.UI.WebControls.DataGrid dgd;
    protected System.Web.UI.WebControls.Label lblCaption;
    protected System.Web.UI.WebControls.Table tbDetail;
    protected System.Web.UI.WebControls.Label lblDetailCaption;
    protected System.Web.UI.WebControls.TextBox txtTableName;
    protected System.Web.UI.WebControls.Table tbInVisable;
    protected System.Web.UI.WebControls.TextBox txtPageIndex;
    protected System.Web.UI.WebControls.TextBox txtItemIndex;
    protected System.Web.UI.WebControls.Label lblDetail;
    protected System.Web.UI.WebControls.Label txtStatus;

    private void Page_Load(object sender, System.EventArgs e)
    {
			// 在此处放置用户代码以初始化页面
      string sTableName = txtTableName.Text;
      // A table unknown to the dictionary ends the load here, leaving the captions, grid and panel
      // uninitialised.
      DataAccess.Stru.DataDictionaryDetail DataDictionary = (new DataAccess.DB.DataDictionaryDB()).GetTableInfo(sTableName);
      if (DataDictionary == null)
        return;
      lblCaption.Text = DataDictionary.sObjectCaptionCn + "--列表";
      lblDetailCaption.Text = DataDictionary.sObjectCaptionCn + "--明细";
      WebTools tools = new WebTools(txtTableName.Text, this);
      // Grid columns and the detail panel are set up on every request, ahead of the bind that
      // depends on them.
      tools.InitDataGrid(dgd);
      tools.InitPanel(tbDetail);
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
      // Only the first load applies language text and locks the panel; on postbacks myDataGridBind
      // has already locked it.
      if (!Page.IsPostBack)
      {
        new LanguageChange().WriteControlText(this);
        new LanguageChange().ReadControlText(this);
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
      this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
      this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
      this.Load += new System.EventHandler(this.Page_Load);
    }

    private void myDataGridBind(int nPageIndex, int nRowIndex)
    {

      string sTableName = txtTableName.Text;
      // No filter is passed, so every row from the dictionary's select is listed; cell 0 of each
      // row must hold the integer key parsed below.
      string sSQL = new DataAccess.DB.DataDictionaryDB().GetSelectSQL(sTableName, "");
      System.Data.DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);

      dgd.DataSource = dt;

      // An out-of-range page, or a DataBind that rejects the index, falls back to page 0; a saved
      // row past the page's rows clears the selection and loads id 0.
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
      if (dgd.Items.Count > nRowIndex)
      {
        dgd.SelectedIndex = nRowIndex;
        nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
      }
      else
        dgd.SelectedIndex = -1;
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
      rGetDetail(0);
      SetEnabled(true);
      txtStatus.Text = "Insert";
    }

    private void ibtDelete_Click(object sender, System.EventArgs e)
    {
      // Returns when nothing is selected; otherwise it logs the user, table and key before the
      // delete, then rebinds from the saved indices.
      if (dgd.Items.Count == 0 || dgd.SelectedItem == null)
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
      SetEnabled(true);
      txtStatus.Text = "Update";
    }

    private void ibtSave_Click(object sender, System.EventArgs e)
    {
      WebTools tool;
      int nRet = 0;
      if (nRet == -1)
        myUCButtonList.ibtListSaveAndCancel();
      // Anything but Insert is saved through UpdateRecord; an insert first stamps sYHID with the
      // session user id when that control is a TextBox.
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
      // On -1 the rebind is skipped, so the panel keeps what was entered.
      if (nRet != -1)
        myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
    }

    private void ibtCancel_Click(object sender, System.EventArgs e)
    {
      // Rebinding reloads the selected row, which discards panel edits.
      SetEnabled(false);
      myDataGridBind(Int32.Parse(txtPageIndex.Text), Int32.Parse(txtItemIndex.Text));
    }
    private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      // Stores the clicked row's page and index so the rebind on the next request restores it.
      int nRet = int.Parse(dgd.SelectedItem.Cells[0].Text);
      rGetDetail(nRet);
      SetEnabled(false);

      txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
      txtItemIndex.Text = dgd.SelectedIndex.ToString();
    }

    private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
    {
      // Selects row 0 of the new page, then saves the page shown and the selected row, which is -1
      // if the page is empty.
      myDataGridBind(e.NewPageIndex, 0);
      txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
      txtItemIndex.Text = dgd.SelectedIndex.ToString();
    }
}
}
