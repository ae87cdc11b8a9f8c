/*
 * Lists invoices in a master grid, one row per invoice with its line amounts summed, and shows the
 * lines of the selected invoice in a detail grid. myDataGridBind builds the master query from the
 * checked filters and from the status list, which picks one of three views. It then binds the
 * grid, selects a row and stores that row's first cell in txtMasterCode. Next it calls setnDot and
 * myDataGridBindDetail, and both of these read txtMasterCode, so it must be set before they run.
 * The two print buttons write a script into the response that opens a report page, passing
 * txtMasterCode, the page and line text, and txtDOT.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;

namespace Web2004
{
    /// <summary>
    /// InvoiceListPage 的摘要说明。
    /// </summary>
    public class InvoiceListPage : PageBase
    {
   protected System.Web.UI.WebControls.DataGrid MasterGrid;
   protected System.Web.UI.WebControls.Label lblCaption; 
   protected System.Web.UI.WebControls.CheckBox ckbSalesNoFilter;
   protected System.Web.UI.WebControls.TextBox txtSalesNoFilter;
   protected System.Web.UI.WebControls.CheckBox ckbDateFilter;
   protected System.Web.UI.WebControls.TextBox TextBox1;
   protected System.Web.UI.WebControls.CheckBox ckbProductFilter;
   protected System.Web.UI.WebControls.TextBox TextBox2;
   protected System.Web.UI.WebControls.CheckBox ckbShipDocFilter;
   protected System.Web.UI.WebControls.TextBox TextBox3;
   protected System.Web.UI.WebControls.RadioButtonList rblStatus;
   protected System.Web.UI.WebControls.Button btnSearch;
   protected System.Web.UI.WebControls.TextBox txtMasterCode;
   protected System.Web.UI.WebControls.DataGrid dgdDetail;
   protected System.Web.UI.WebControls.TextBox txtInvoiceDate;
   protected System.Web.UI.WebControls.TextBox txtProductText;
   protected System.Web.UI.WebControls.Label lblDetailCaption;
   protected System.Web.UI.WebControls.CheckBox ckbDeliveryFilter;
   protected System.Web.UI.WebControls.TextBox txtDeliveryFilter;
   protected System.Web.UI.WebControls.CheckBox ckbInvoiceNoFilter;
   protected System.Web.UI.WebControls.TextBox txtInvoiceNoFilter;
   protected System.Web.UI.WebControls.Label Label23;
   protected System.Web.UI.WebControls.TextBox txtLines;
   protected System.Web.UI.WebControls.TextBox txtPageNo;
   protected System.Web.UI.WebControls.Label Label22;
   protected System.Web.UI.WebControls.CheckBox ckbTaoMode;
   protected System.Web.UI.WebControls.Button btnPrintFP;
   protected System.Web.UI.WebControls.Button btnPrintZXD;
   protected System.Web.UI.WebControls.TextBox txtDOT;
   protected System.Web.UI.WebControls.CheckBox ckbCustomerCodeFilter;
   protected System.Web.UI.WebControls.TextBox txtCustomerCodeFilter;
		protected System.Web.UI.WebControls.TextBox txtUnusedText;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
   if (!Page.IsPostBack)
   {
    // Runs only on the first request, so the date default and the initial bind never overwrite
    // what the user entered on later postbacks.
    LanguageChange li =new LanguageChange(); 
    li.WriteControlText(this); // write to need language
    li.ReadControlText(this); // read language to varible
    ckbDateFilter.Checked =true;
    // Uses the short date pattern of the current culture; myDataGridBind compares this text with
    // dtFPRQ as a string literal, so the database must accept that format.
    txtInvoiceDate.Text = System.DateTime.Today.ToString("d"); 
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
   this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
   this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
   this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
   this.txtDOT.TextChanged += new EventHandler(txtDOT_TextChanged);
   this.btnPrintFP.Click+=new EventHandler(btnPrintFP_Click);
   this.btnPrintZXD.Click+=new EventHandler(btnPrintZXD_Click);
   this.btnSearch.Click +=new EventHandler(btnSearch_Click);
   this.dgdDetail.PageIndexChanged+=new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
   this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
  /// <summary>
  /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example O'Neil
  /// becomes O''Neil. A null value becomes an empty string. It is only meant for values that the
  /// query wraps in quotes.
  /// </summary>
  private static string SqlText(string sValue)
  {
   if (sValue ==null)
    return "";
   return sValue.Replace("'", "''");
  }

  private static string ScriptText(string sValue)
  {
   if (sValue ==null)
    return "";
   System.Text.StringBuilder sb =new System.Text.StringBuilder();
   foreach (char c in sValue)
   {
    if (c =='\\' || c =='\'' || c =='"' || c =='<' || c =='>' || c =='&' || c < ' ' || c =='\u2028' || c =='\u2029')
     sb.Append("\\u").Append(((int)c).ToString("x4"));
    else
     sb.Append(c);
   }
   return sb.ToString();
  }

  private static string UrlText(string sValue)
  {
   // URL-encodes first and then script-escapes the result, so the value fits both a query string
   // and a JavaScript literal; for example "A&B" becomes "A%26B", which has nothing left to
   // escape.
   return ScriptText(HttpUtility.UrlEncode(sValue ==null ? "" : sValue));
  }

  /// <summary>
  /// nPageIndex and nRowIndex are the page and row to restore; a value that is out of range falls
  /// back to 0.
  /// </summary>
  private void myDataGridBind(int nPageIndex,int nRowIndex)
  {
   string sViewName ="v_smXSFP";
   // When no item is selected (-1), or the index is above 2, the default view stays, which is the
   // same as case 0.
   switch (rblStatus.SelectedIndex)
   {
    case 0: sViewName ="v_smXSFP"; break;
    case 1: sViewName ="v_smXSFP01";break;
    case 2: sViewName ="v_smXSFP02";break;
   }
   // "where 1=1" lets every optional filter below begin with " and ".
   string mySearch =" SELECT sFPBH, dtFPRQ, sKHBH,sKHJC, sum(dlFPJE) as dlFPJE ,sBZ, ZWSM " +
    " FROM " + sViewName + " where 1=1 ";

   if (ckbInvoiceNoFilter.Checked)
    mySearch += " and sFPBH like  '" + SqlText(txtInvoiceNoFilter.Text) + "%' ";
   if (ckbSalesNoFilter.Checked)
    mySearch += " and sNBDDBH  like  '" + SqlText(txtSalesNoFilter.Text) + "%' ";
   // Unlike the other filters, this is an exact match against the date text, not a prefix match.
   if (ckbDateFilter.Checked)
    mySearch += " and dtFPRQ = '" + SqlText(txtInvoiceDate.Text) + "' ";
   if (ckbProductFilter.Checked)
    mySearch += " and  ( sCPBH like '" + SqlText(txtProductText.Text) + "%' " +
     " or sCPJC  like '" + SqlText(txtProductText.Text) + "%' ) ";

   if (ckbShipDocFilter.Checked)
    mySearch += " and sSHDBH  like  '" + SqlText(txtUnusedText.Text) + "%' ";
   if (ckbDeliveryFilter.Checked)
    mySearch += " and sKHDH  like  '" + SqlText(txtDeliveryFilter.Text) + "%' ";
   if (ckbCustomerCodeFilter.Checked)
    mySearch += " and sKHBH = '" + SqlText(txtCustomerCodeFilter.Text) + "' ";

   // Grouping gives one master row per invoice, with dlFPJE summed over its lines.
   mySearch += " group by sFPBH, dtFPRQ, sKHBH,sKHJC, sBZ, ZWSM  order by sFPBH ";

   DataAccess.DB.PublicAccess myPublic =new DataAccess.DB.PublicAccess();  
   System.Data.DataTable dt =myPublic.PublicSearchDataTable(mySearch); 
   MasterGrid.DataSource =dt;
   // The requested page is used only if it is below PageCount; otherwise page 0 is shown.
   if (MasterGrid.PageCount >nPageIndex)
    MasterGrid.CurrentPageIndex =nPageIndex;
   else
    MasterGrid.CurrentPageIndex =0;
   // If DataBind still throws, for example because the page index is out of range for the new row
   // count, it retries once on page 0; a second failure is not caught.
   try
   {
    MasterGrid.DataBind(); 
   }catch{
    MasterGrid.CurrentPageIndex =0;
    MasterGrid.DataBind(); 
   }
  
   // Selects the requested row if the page has it, and otherwise the first row; an empty grid
   // stays unselected.
   if (MasterGrid.Items.Count >nRowIndex)
    MasterGrid.SelectedIndex =nRowIndex;
   else
    if (MasterGrid.Items.Count >0)
     MasterGrid.SelectedIndex =0; 
   //gdget master id
   txtMasterCode.Text ="无";
   // The first cell is read as the invoice number, so the grid's first column must hold sFPBH.
   // With no rows, the placeholder text stays and the detail query matches that literal.
   if (MasterGrid.Items.Count >0)
    if (MasterGrid.SelectedItem ==null)
     txtMasterCode.Text ="无";
    else
     txtMasterCode.Text =MasterGrid.SelectedItem.Cells[0].Text;
   // Both calls read txtMasterCode, so they must come after it is set.
   setnDot(); 
   // Printing is enabled only for status index 1, the v_smXSFP01 view, which is also the view
   // setnDot queries.
   this.btnPrintFP.Enabled =(this.rblStatus.SelectedIndex ==1);
   this.btnPrintZXD.Enabled =(this.rblStatus.SelectedIndex ==1);
   myDataGridBindDetail(0,0);
  }

  /// <summary>
  /// Uses the same view choice as the master grid and reapplies the product filter, so the detail
  /// shows only the matching lines of the invoice in txtMasterCode, ordered by nSHDID.
  /// </summary>
  private void myDataGridBindDetail(int nPageIndex,int nRowIndex)
  {
   string sMasterCode =txtMasterCode.Text;

   string sViewName ="v_smXSFP";
   switch (rblStatus.SelectedIndex)
   {
    case 0: sViewName ="v_smXSFP"; break;
    case 1: sViewName ="v_smXSFP01";break;
    case 2: sViewName ="v_smXSFP02";break;
   }
   string mySearch ="select  nXSFPID, sNBDDBH , sKHDH, nSHDSL, dlFPDJ, dlFPJE, sCPBH, sCPJC,       sCPDW  from  " + sViewName  + " where  sFPBH = '" + SqlText(sMasterCode) + "' " ;

   if (ckbProductFilter.Checked)
    mySearch += " and  ( sCPBH like '" + SqlText(txtProductText.Text) + "%' " +
     " or sCPJC  like '" + SqlText(txtProductText.Text) + "%' ) ";

   mySearch += " order by nSHDID ";

   DataAccess.DB.PublicAccess myPublic =new DataAccess.DB.PublicAccess();  
   System.Data.DataTable dt =myPublic.PublicSearchDataTable(mySearch); 
   dgdDetail.DataSource =dt;
   if (dgdDetail.PageCount >nPageIndex)
    dgdDetail.CurrentPageIndex =nPageIndex;
   else
    dgdDetail.CurrentPageIndex =0;
   try
   {
    dgdDetail.DataBind(); 
   }catch{
    dgdDetail.CurrentPageIndex =0;
    dgdDetail.DataBind(); 
   }
  
   if (dgdDetail.Items.Count >nRowIndex)
    dgdDetail.SelectedIndex =nRowIndex;
   else
    if (dgdDetail.Items.Count >0)
     dgdDetail.SelectedIndex =0; 
  }

  /// <summary>
  /// Refreshes the invoice number, then txtDOT, then the detail from its first page, in that order
  /// because the later steps read txtMasterCode.
  /// </summary>
  private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   //gdget master id      
   txtMasterCode.Text =MasterGrid.SelectedItem.Cells[0].Text; 
   setnDot();
   myDataGridBindDetail(0,0);
  }

  private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
  {
   // Rebinds the master grid and selects the first row on the new page, which also resets the
   // detail grid.
   myDataGridBind(e.NewPageIndex,0);
  }
  private void btnSearch_Click(object sender, System.EventArgs e)
  {
   myDataGridBind(0,0);
  }
  private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
  {
   myDataGridBind(0,0);
  }
  private void btnPrintFP_Click(object sender, System.EventArgs e)
  {
   // int.Parse serves only to validate txtPageNo and txtLines; the parsed values are discarded and
   // the raw text is what goes into the URL. Invalid text writes an alert showing the escaped
   // input and stops.
   if (MasterGrid.Items.Count ==0)
    return; //---------------->
   try
   {
    int.Parse(txtPageNo.Text);
   }catch
   {
    string sScript1; 
    sScript1="<script language= javascript>alert('Invalid PageNO：" + ScriptText(txtPageNo.Text) + "');</script>";
    Response.Write(sScript1);
    return; //---------------------->
   }
   try
   {
    int.Parse(txtLines.Text);
   }catch
   {
    string sScript1; 
    sScript1="<script language= javascript>alert('Invalid Lines：" + ScriptText(txtLines.Text) + "');</script>";
    Response.Write(sScript1);
    return; //---------------------->
   }  
   string mySearch = "";
   int nTao =0;
   // nTao is 1 when the checkbox is ticked and 0 otherwise.
   if (this.ckbTaoMode.Checked)
    nTao =1;
   mySearch="<script language='JavaScript'>";
   // The window name 'report' makes repeated prints reuse the same browser window.
   mySearch += "\twindow.open ('../Report/rptInvoiceNew.aspx?sFPBH=" +
    UrlText(this.txtMasterCode.Text) + "&nPageNo=" + UrlText(txtPageNo.Text) +
    "&nLines=" + UrlText(txtLines.Text) +
    "&nTao=" + nTao.ToString() +
    "&nDot=" + UrlText(this.txtDOT.Text) +
    "', 'report','') </script>";
   Response.Write(mySearch); 
  }
  private void btnPrintZXD_Click(object sender, System.EventArgs e)
  {
   // Unlike the invoice print, this one does not check the page and line values and does not pass
   // nDot.
   if (MasterGrid.Items.Count ==0)
    return; //---------------->
   int nTao =0;
   if (this.ckbTaoMode.Checked)
    nTao =1;   
   string mySearch = "";
   mySearch="<script language='JavaScript'>";
   mySearch += "\twindow.open ('../Report/rptPackingListNew.aspx?sFPBH=" +
    UrlText(this.txtMasterCode.Text) + "&nPageNo=" + UrlText(txtPageNo.Text) +
    "&nLines=" + UrlText(txtLines.Text) + 
    "&nTao=" + nTao.ToString() + "', 'report','') </script>";
   Response.Write(mySearch);
  }
  private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
  {
   // Only the detail grid is rebound; the master selection and txtDOT keep their values.
   myDataGridBindDetail(e.NewPageIndex,0);
  }

  private void txtDOT_TextChanged(object sender, EventArgs e)
  {
   
  }
  /// <summary>
  /// Resets txtDOT to "0", reads the customer sKHBH of the current invoice from v_smXSFP01 whatever
  /// the status view, then writes that customer's nFPXSW into txtDOT for the invoice report.
  /// </summary>
  private void setnDot()
  {
   this.txtDOT.Text ="0";
   int nDot =0;
   // get skhbh;
   string mySearch ="";
   string sMasterCode=this.txtMasterCode.Text;
   string sKHBH ="" ;
   mySearch =" select sKHBH " + 
    "  FROM  v_smXSFP01 where sFPBH = '" +
    SqlText(sMasterCode) + "' " ;
   DataAccess.DB.PublicAccess myPublic =new DataAccess.DB.PublicAccess();  
   System.Data.DataTable dt =myPublic.PublicSearchDataTable(mySearch); 
   // Takes the trimmed value from the first row only.
   if (dt.Rows.Count >0)
    sKHBH =dt.Rows[0][0].ToString().Trim();
   DataAccess.DB.CustomerDataAccess myAC =new DataAccess.DB.CustomerDataAccess();
   nDot = myAC.GetacKHDAInfoBysKHBH(sKHBH).nFPXSW;
   this.txtDOT.Text =nDot.ToString();
  }
 }
}
