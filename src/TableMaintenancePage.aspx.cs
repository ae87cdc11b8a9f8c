/*
 * Edits any database table named in txtTableName. DataDictionaryDB supplies the caption and the
 * SELECT statement, and WebTools builds the grid columns and detail panel and runs get, insert,
 * update and delete for the record. Page_Load rebuilds and rebinds everything on every request,
 * before the button handlers run, using the page and row indexes kept in txtPageIndex and
 * txtItemIndex. txtStatus carries the "Insert" or "Update" mode from the insert and update buttons
 * to the save handler. The buttons belong to myUCButtonList and are wired in OnInit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
    /// <summary>
    /// TableMaintenancePage 的摘要说明。
    /// </summary>
    public class TableMaintenancePage : PageBase
    {
  public UCButtonList myUCButtonList;
  protected System.Web.UI.WebControls.DataGrid MasterGrid;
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
   // With no dictionary entry for the table, nothing is built or bound, yet the button handlers
   // still run afterwards.
   string sTableName =txtTableName.Text;
   DataDictionaryDetail MyDataDictionary=new DataDictionaryDB().GetTableInfo(sTableName);      
   if (MyDataDictionary ==null)
    return; //------------------------------------------------------------>
   lblCaption.Text =MyDataDictionary.sObjectCaptionCn +"--列表";
   lblDetailCaption.Text =MyDataDictionary.sObjectCaptionCn +"--明细";
   //init the web form
   WebTools myDataAccess=new WebTools(txtTableName.Text,this);
   myDataAccess.InitDataGrid(MasterGrid);
   myDataAccess.InitPanel(tbDetail);
   //get data
   myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
   // set the panel status
   if (!Page.IsPostBack)
   {
    LanguageChange li =new LanguageChange(); 
    li.WriteControlText(this); // write to need language
    li.ReadControlText(this); // read language to varible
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
   //register delegment
   myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
   myUCButtonList.ibtSave.Click+=new EventHandler(this.ibtSave_Click);
   myUCButtonList.ibtDelete.Click+=new EventHandler(this.ibtDelete_Click);
   myUCButtonList.ibtCancel.Click+=new EventHandler(this.ibtCancel_Click);
   myUCButtonList.ibtUpdate.Click+=new EventHandler(this.ibtUpdate_Click);

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
   this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
   this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
   this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
  private void myDataGridBind(int nPageIndex,int nRowIndex)
  {
   string mySearch=new DataDictionaryDB().GetSelectSQL(txtTableName.Text,""); 
   DataAccess.DB.PublicAccess myPublic =new DataAccess.DB.PublicAccess();  
   System.Data.DataTable dt =myPublic.PublicSearchDataTable(mySearch);  
   MasterGrid.DataSource =dt;
   if (MasterGrid.PageCount >nPageIndex)
    MasterGrid.CurrentPageIndex =nPageIndex;
   else
    MasterGrid.CurrentPageIndex =0;
   try
   {
    MasterGrid.DataBind(); 
   }catch{
    MasterGrid.CurrentPageIndex =0;
    MasterGrid.DataBind(); 
   } 
  
   // nID stays 0 when the stored row is not on the page, and the same id 0 is what ibtInsert_Click
   // loads.
   int nID  =0;
   if (MasterGrid.Items.Count >nRowIndex)
   {
    MasterGrid.SelectedIndex =nRowIndex;
    nID =int.Parse(MasterGrid.SelectedItem.Cells[0].Text);
   }
   else
    MasterGrid.SelectedIndex =-1;
   rGetDetail(nID);
   // Every bind locks the detail panel, so handlers that need editing enable it again after
   // binding.
   SetEnabled(false);
  }
  private void SetEnabled(bool b)
  {
   WebTools myDataAccess=new WebTools(txtTableName.Text,this);
   myDataAccess.SetPanelStatus(b);

  }
  private void rGetDetail(int nID)
  {
   WebTools myDataAccess=new WebTools(txtTableName.Text,this);
   myDataAccess.InvokeDBGetDetail(nID);
  }
  private void ibtInsert_Click(object sender, System.EventArgs e)
  {
   rGetDetail(0);
   SetEnabled(true);
   txtStatus.Text ="Insert";
  }

  private void ibtDelete_Click(object sender, System.EventArgs e)
  {
   // Deleting needs a selected row. The log entry is written before the delete, and the grid is
   // then rebound at the stored indexes.
   if (MasterGrid.Items.Count ==0 || MasterGrid.SelectedItem ==null)
    return; //--------------------------->

    int nID =int.Parse(MasterGrid.SelectedItem.Cells[0].Text);
   DataAccess.DB.DataDictionaryDB myDataDictionary=new DataAccess.DB.DataDictionaryDB();

   #region set log content
   myDataDictionary.WriteLog((this.Session["nUserID"]).ToString(),
    txtTableName.Text, nID.ToString(),"删除前的值");
   #endregion

   WebTools myDataAccess=new WebTools(txtTableName.Text,this);
   myDataAccess.InvokeDBDelete(nID);
   myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));

  }

  private void ibtUpdate_Click(object sender, System.EventArgs e)
  {
   SetEnabled(true);
   txtStatus.Text ="Update";
  }

  private void ibtSave_Click(object sender, System.EventArgs e)
  {
   int nRet=0;
   // Any mode other than "Insert", including an empty label, takes the update path.
   if (txtStatus.Text!="Insert")
   { 
    WebTools myDataAccess=new WebTools(txtTableName.Text,this);
    nRet =myDataAccess.InvokeDBMethod("UpdateRecord");
    // A return of -1 puts the button list back into save/cancel mode and skips the rebind below,
    // so the entered values stay on screen.
    if (nRet==-1)
     myUCButtonList.ibtListSaveAndCancel();
   }else
   {
    System.Web.UI.Control ctrl;
    // Before inserting, a TextBox with the id sYHID, if one exists, gets the session user id; any
    // failure in that step is ignored.
    ctrl =MyFindControl(this,"sYHID");
    if(ctrl!=null)
    {
     // The comparison is on the exact type name, so a control derived from TextBox does not match.
     switch(ctrl.GetType().ToString())
     {
      case "System.Web.UI.WebControls.TextBox":
       try{((System.Web.UI.WebControls.TextBox)ctrl).Text=this.Session["nUserID"].ToString();}
       catch{}
       break;
     }
    }

    WebTools myDataAccess=new WebTools(txtTableName.Text,this);
    nRet =myDataAccess.InvokeDBMethod("InsertRecord");
    if (nRet==-1)
     myUCButtonList.ibtListSaveAndCancel();
   }
   if (nRet!=-1)
    myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
  }

  private void ibtCancel_Click(object sender, System.EventArgs e)
  {
   SetEnabled(false);
   myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
  }
  private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   int nID =int.Parse(MasterGrid.SelectedItem.Cells[0].Text);          
   rGetDetail(nID);
   
   SetEnabled(false);
   // Stores the page and row so that the next request's Page_Load rebinds to this same selection.
   txtPageIndex.Text =MasterGrid.CurrentPageIndex.ToString();
   txtItemIndex.Text =MasterGrid.SelectedIndex.ToString();  
  }

  private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
  {
   // Binds the new page with its first row, then stores those indexes for the following request.
   myDataGridBind(e.NewPageIndex,0);
   txtPageIndex.Text =MasterGrid.CurrentPageIndex.ToString();
   txtItemIndex.Text =MasterGrid.SelectedIndex.ToString();  
  }

 }
}
