/*
 * Lists sales order lines for a write-off workflow. The list is limited by the session's
 * nLeaderID, the status list and the optional filters. Ticked rows are set to status 23 by the
 * write-off button or to status 3 by the cancel button, one UPDATE per row, and the grid is then
 * rebound on the same page. The grid can also be exported to Excel, and one order can be printed,
 * using the selected row's id or else the first row's. txtMasterCode holds the first cell of the
 * selected row, or "0" when there are no rows.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;

namespace Web2004
{
	/// <summary>
	/// SalesOrderWriteOffPage 的摘要说明。
	/// </summary>
	public class SalesOrderWriteOffPage : PageBase
	{
  protected System.Web.UI.WebControls.CheckBox ckbOrderNoFilter;
  protected System.Web.UI.WebControls.TextBox txtOrderNoFilter;
  protected System.Web.UI.WebControls.CheckBox ckbOrderDateFilter;
  protected System.Web.UI.WebControls.TextBox TextBox1;
  protected System.Web.UI.WebControls.CheckBox ckbCustomerFilter;
  protected System.Web.UI.WebControls.TextBox TextBox2;
  protected System.Web.UI.WebControls.CheckBox ckbCustomerOrderFilter;
  protected System.Web.UI.WebControls.TextBox TextBox3;
  protected System.Web.UI.WebControls.Button btnSearch; 
  protected System.Web.UI.WebControls.TextBox txtOrderDate;
  protected System.Web.UI.WebControls.TextBox txtCustomerFilter; 
  protected System.Web.UI.WebControls.Label lblDetailCaption; 
  protected System.Web.UI.WebControls.DataGrid OrderGrid; 
  protected System.Web.UI.WebControls.CheckBox ckbProductFilter;
  protected System.Web.UI.WebControls.TextBox txtProductFilter;  
  protected System.Web.UI.WebControls.TextBox txtMasterCode;
  protected System.Web.UI.WebControls.Label lblCaption;
  protected System.Web.UI.WebControls.Button btnDC; 
  protected System.Web.UI.WebControls.CheckBox ckbDeliveryDateFilter;
  protected System.Web.UI.WebControls.TextBox txtDeliveryDate;
  protected System.Web.UI.WebControls.CheckBox ckbSelectAll;  
  protected System.Web.UI.WebControls.RadioButtonList rblStatus;
  protected System.Web.UI.WebControls.CheckBox ckbUnprintedOrders;
  protected System.Web.UI.WebControls.CheckBox ckbUnshippedQty;   
  protected System.Web.UI.WebControls.Button WriteOffButton;
  protected System.Web.UI.WebControls.Button CancelButton;
  protected System.Web.UI.WebControls.Button PrintOrderButton;
		protected System.Web.UI.WebControls.TextBox txtCustomerOrderFilter;
  private void Page_Load(object sender, System.EventArgs e)
  {
   // 在此处放置用户代码以初始化页面
   if (!Page.IsPostBack)
   {
    // The attributes persist across postbacks, so they are set only on the first request, and only
    // when no OnClick is already present. A LangaueVer setting of 2 picks the English prompt.
    // int.Parse throws if the setting is missing or not numeric.
    if (this.WriteOffButton.Attributes["OnClick"] ==null)
     if (int.Parse( System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==2)
      this.WriteOffButton.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
     else
      this.WriteOffButton.Attributes["OnClick"] = "javascript:return confirm('确认核消？');";
    if (this.CancelButton.Attributes["OnClick"] ==null)
     if (int.Parse( System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==2)
      this.CancelButton.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
     else
      this.CancelButton.Attributes["OnClick"] = "javascript:return confirm('确认取消？');";
    LanguageChange li =new LanguageChange(); 
    li.WriteControlText(this); // write to need language
    li.ReadControlText(this); // read language to varible

    this.ckbDeliveryDateFilter.Checked =true;
    // The delivery date filter is on by default and set to four months before today; dtJHRQ must
    // be on or before that date.
    this.txtDeliveryDate.Text =DateTime.Today.AddMonths(-4).ToString("d");
    myDataGridBind(0,0);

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
   this.CancelButton.Click+=new EventHandler(btnQX_Click);
   this.btnSearch.Click +=new EventHandler(btnSearch_Click);
   this.btnDC.Click +=new EventHandler(btnDC_Click);
   this.ckbSelectAll.CheckedChanged +=new EventHandler(ckbSelectAll_CheckedChanged); 
   this.WriteOffButton.Click+=new EventHandler(btnHX_Click);
   this.OrderGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
   this.OrderGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
   this.PrintOrderButton.Click +=new EventHandler(btnXXDY_Click);

   this.Load += new System.EventHandler(this.Page_Load);

  }
  #endregion
  private static string SqlText(string sValue)
  {
   if (sValue ==null)
    return "";
   return sValue.Replace("'", "''");
  }

  private void myDataGridBind(int nPageIndex,int nRowIndex)
  {
   // if condition
   string mySearch ="SELECT nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sKHBH, sKHJC, sDDLB, nDDHH,       sCPBH, sCPJC, dtJHRQ, nDGSL, nDYZSDDSL, nSHSL, nMPSSL, nGZDSL, ZWSM,       CompanyName FROM  v_smXSDD01_forXXDD "; 
   // With nLeaderID 5 this gives "(nSYDW =5 or 5 = 0)", so only rows with nSYDW 5 match; with 0
   // the clause becomes "0 = 0" and every row matches. The session value is inserted unquoted, so
   // it must be numeric and present.
   string sForID=" where ( nSYDW =" + Session["nLeaderID"].ToString() + " or " +
    Session["nLeaderID"].ToString() + " = 0 ) " ;
   mySearch+=sForID;

   // The value is inserted unquoted, and an item must be selected, because SelectedItem is null
   // otherwise.
   mySearch +=" and nDDZT =" + this.rblStatus.SelectedItem.Value;
   // These compare columns of the same row, so no user text enters the query.
   if (this.ckbUnprintedOrders.Checked)
    mySearch += " and nDYZSDDSL < nDGSL ";
   if (this.ckbUnshippedQty.Checked)
    mySearch += " and nGZDSL < nDGSL ";

   if (ckbOrderNoFilter.Checked)
    mySearch +=" and sNBDDBH  like  '" + SqlText(txtOrderNoFilter.Text) + "%' ";
   // The order date acts as an inclusive upper bound, not an exact match.
   if (ckbOrderDateFilter.Checked)
    mySearch +=" and dtDDRQ <= '" + SqlText(txtOrderDate.Text) + "' ";

   if (ckbCustomerFilter.Checked)
    mySearch +=" and sKHBH = '" + SqlText(txtCustomerFilter.Text) + "' ";
   if (ckbCustomerOrderFilter.Checked)
    mySearch +=" and sKHDDBH  like  '" + SqlText(txtCustomerOrderFilter.Text) + "%'" ;
   if (ckbProductFilter.Checked)
    mySearch +=" and ( sCPBH like  '" + SqlText(txtProductFilter.Text) + "%' or  sCPJC like  '" + SqlText(txtProductFilter.Text)  + "%'  ) ";

   if (ckbDeliveryDateFilter.Checked)
    mySearch +=" and dtJHRQ <= '" + SqlText(txtDeliveryDate.Text) + "' ";

   mySearch +=" order by  sNBDDBH "; 
   DataAccess.DB.PublicAccess myPublic =new DataAccess.DB.PublicAccess();  
   System.Data.DataTable dt = myPublic.PublicSearchDataTable(mySearch);
   OrderGrid.DataSource =dt;
   if (OrderGrid.PageCount >nPageIndex)
    OrderGrid.CurrentPageIndex =nPageIndex;
   else
    OrderGrid.CurrentPageIndex =0;
   try
   {
    OrderGrid.DataBind();
   }catch
   {
    OrderGrid.CurrentPageIndex =0;
    OrderGrid.DataBind(); 
   }
  
   if (OrderGrid.Items.Count >nRowIndex)
    OrderGrid.SelectedIndex =nRowIndex;
   else
    if (OrderGrid.Items.Count >0)
     OrderGrid.SelectedIndex =0;
   //gdget master id
   txtMasterCode.Text ="0";
   if (OrderGrid.Items.Count >0)
    if (OrderGrid.SelectedItem ==null)
     txtMasterCode.Text ="0";
    else
     txtMasterCode.Text =OrderGrid.SelectedItem.Cells[0].Text;
  }
  private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   // Only the stored id changes; no rebinding happens here.
   txtMasterCode.Text =OrderGrid.SelectedItem.Cells[0].Text;           
  }

  private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
  {
   myDataGridBind(e.NewPageIndex,0);
  }
  private void btnSearch_Click(object sender, System.EventArgs e)
  {
   myDataGridBind(0,0);
  }
  private void btnDC_Click(object sender, System.EventArgs e)
  {
   // Turning paging off binds every matching row so that the export covers the whole result;
   // paging is then restored and the grid rebound to page 0.
   this.OrderGrid.AllowPaging =false; 
   myDataGridBind(0,0);
   if (OrderGrid.Items.Count ==0)
    return; //---------------->
   ExportExcel.exportToExcel(Response, Server, OrderGrid, "XXDD" + DateTime.Today.ToString("d"));
   this.OrderGrid.AllowPaging =true; 
   myDataGridBind(0,0);
  }
  private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
  {
   // set all items 
   bool bSelectAll =this.ckbSelectAll.Checked; 
   CheckBox chkSelect ;
   // Items holds only the rows of the current page, so rows on other pages keep their state. Cell
   // 1 of each row must contain a CheckBox with the id chkSelect.
   for (int i=0;i<OrderGrid.Items.Count ;i++)
   {
    chkSelect=(CheckBox) OrderGrid.Items[i].Cells[1].FindControl("chkSelect");
    chkSelect.Checked =bSelectAll;                             
   }
  }
  /// <summary>
  /// Sets the status of each checked order to 23. Each row is its own statement. A row whose id
  /// does not parse or whose update fails stops the loop with a message; the rows before it stay
  /// updated.
  /// </summary>
  private void btnHX_Click(object sender, System.EventArgs e)
  {   
   //get the item number
   int nNumber =0;
   CheckBox chkSelect =null;
   string mySQL ="";
   for (int i=0;i<OrderGrid.Items.Count ;i++)
   {
    try
    {
              chkSelect=(CheckBox) OrderGrid.Items[i].Cells[1].FindControl("chkSelect");
     if (chkSelect !=null && chkSelect.Checked)
     {
      // The id comes from the first cell's text; text that is not a number throws and lands in the
      // catch below.
      nNumber =int.Parse(OrderGrid.Items[i].Cells[0].Text);                          
      mySQL =" update smXSDD01 set nDDZT = 23 where  nXSDDID=" + nNumber.ToString();
      new DataAccess.DB.PublicAccess().SQLExecute(mySQL);
     }
    }catch(Exception ee)
    {
     Response.Write("<script language= javascript>alert('操作数据库错误：" + ee.Message.ToString() + "');</script>");
     break;
    }
   }     
   // Because the status filter stays the same, updated rows drop out of the list unless the status
   // filter matches their new value. If no row was selected, SelectedIndex is -1, which passes the
   // Count check in myDataGridBind, so the grid stays unselected and txtMasterCode becomes "0".
   myDataGridBind(OrderGrid.CurrentPageIndex,OrderGrid.SelectedIndex);
  }

  /// <summary>
  /// Works the same way as the write-off handler but sets nDDZT to 3. It stops at the first failing
  /// row, and the rows before that row stay updated.
  /// </summary>
  private void btnQX_Click(object sender, System.EventArgs e)
  {   
   //get the item number
   int nNumber =0;
   CheckBox chkSelect =null;
   string mySQL ="";
   for (int i=0;i<OrderGrid.Items.Count ;i++)
   {
    try
    {
     chkSelect=(CheckBox) OrderGrid.Items[i].Cells[1].FindControl("chkSelect");
     if (chkSelect !=null && chkSelect.Checked)
     {
      nNumber =int.Parse(OrderGrid.Items[i].Cells[0].Text);                          
      mySQL =" update smXSDD01 set nDDZT = 3 where  nXSDDID=" + nNumber.ToString();
      new DataAccess.DB.PublicAccess().SQLExecute(mySQL);
     }
    }catch(Exception ee)
    {
     Response.Write("<script language= javascript>alert('操作数据库错误：" + ee.Message.ToString() + "');</script>");
     break;
    }
   }     
   myDataGridBind(OrderGrid.CurrentPageIndex,OrderGrid.SelectedIndex);
  }
  private void btnXXDY_Click(object sender, EventArgs e)
  {
   //get the item number
   int nNumber =0;
   // Falls back to the first row's id when no row is selected; an empty grid or an id of 0 prints
   // nothing.
   if (OrderGrid.Items.Count >0 )
    nNumber =int.Parse(OrderGrid.Items[0].Cells[0].Text);
   else
    return; //----------------->
   if (OrderGrid.SelectedItem !=null)
    nNumber =int.Parse(OrderGrid.SelectedItem.Cells[0].Text);
   if (nNumber ==0)
    return; //------------------>
   MainProc myPro =new MainProc(); 
   myPro.OpenDDXXDYData(this,nNumber);
  }
 }
}
