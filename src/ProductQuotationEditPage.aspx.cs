/*
 * Lists records from v_smCPBJ, filtered by the search table, in a paged grid and shows the
 * selected record in a detail panel. The toolbar in myUCButtonList moves the page between
 * read-only, insert and update modes, and txtStatus records which one. Save runs InsertRecord or
 * UpdateRecord through WebTools. The hidden txtPageIndex and txtItemIndex boxes carry the grid
 * page and row across postbacks, so every rebind restores the selection. The public setters
 * setsKHBH, setsCPBH and setBOMZDID let other code write lookup results from the customer, product
 * and BOM selectors back into the form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// ProductQuotationEditPage 的摘要说明。
	/// </summary>
	public class ProductQuotationEditPage : PageBase
	{

		#region "窗体组件定义"
		public UCButtonList myUCButtonList;
		public ProductSearchControl ProductSelector;
		public CustomerArchiveControl CustomerSelector;
		public UCteCPCB BomSelector;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// Holds the current grid page as integer text; every rebind passes it through int.Parse,
		/// so it must never be left blank.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		/// <summary>
		/// Holds the selected row within the page; it is written from ResultGrid.SelectedIndex, so
		/// it can become "-1".
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.TextBox sBJDH;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox sKHBH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox sCPBH;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox dtBJRQ;
		protected System.Web.UI.WebControls.TextBox nCPBJID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox dlBJDJ;
		protected System.Web.UI.WebControls.TextBox sXSY;
		protected System.Web.UI.WebControls.TextBox sBJBZ;
		protected System.Web.UI.WebControls.TextBox sJHQZQ;
		protected System.Web.UI.WebControls.TextBox nZDDGL;
		protected System.Web.UI.WebControls.LinkButton lbtnKHBH;
		protected System.Web.UI.WebControls.LinkButton lbtnCPBH;
		protected System.Web.UI.WebControls.LinkButton lbtnCPCB;
		/// <summary>
		/// Reset to "0" on insert and update and filled by setBOMZDID; save only stores the BOM
		/// list when this parses above zero.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtBOMZBID;
		protected System.Web.UI.WebControls.TextBox txtPriceList;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox dlGLFBL;
		protected System.Web.UI.WebControls.TextBox dlYLBL;
		protected System.Web.UI.WebControls.TextBox dlJGBL;
		/// <summary>
		/// Holds "Insert" or "Update"; save checks only for "Insert", so any other text, including
		/// empty, leads to UpdateRecord.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;
		#endregion

		#region "测试数据"
		/// <summary>
		/// The search table is initialized on every request, postbacks included, before
		/// myDataGridBind reads it through sGetSearchSQL.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			WebTools myPage=new WebTools(txtTableName.Text,this); 
			// 在此处放置初始化页的用户代码
			myPage.InitSearchTable (tbSearch);
			if(!Page.IsPostBack) 
			{
				//语句转换
				LanguageChange myLC =new LanguageChange(); 
				myLC.WriteControlText (this);
				myLC.ReadControlText (this);//从数据字典表显示控件标题
				// Looked up by name because "txtdtBJRQ" is not a declared field. The type check
				// compares full type-name strings, so a TextBox subclass is skipped, and errors
				// are swallowed.
				Control c=MyFindControl(this,"txtdtBJRQ");
				if(c!=null)
				{
					switch(c.GetType().ToString())
					{						
						case "System.Web.UI.WebControls.TextBox":
							try
							{((TextBox)c).Text =System.DateTime.Today.ToString("d");}catch{}
							break;
					}
				}
				// On first load, restores the page and row kept in the hidden boxes, then leaves
				// the panel read-only.
				myDataGridBind (int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
				SetEnabled(false);
			}
		}
		#endregion

		#region 覆写基类属性和方法
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			// The toolbar handlers are attached during init, so they are in place before postback
			// click events are raised.
			CALDETEC_PageInit(this);
			//用户运行前初始化窗体
			myUCButtonList.ibtInsert.Click +=new System.EventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click +=new System.EventHandler(ibtSave_Click);
			myUCButtonList.ibtDelete.Click +=new System.EventHandler(ibtDelete_Click); 
			myUCButtonList.ibtCancel.Click +=new System.EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click +=new System.EventHandler(ibtUpdate_Click);	
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.lbtnKHBH.Click += new System.EventHandler(this.lbtnKHBH_Click);
			this.sCPBH.TextChanged += new System.EventHandler(this.sCPBH_TextChanged);
			this.lbtnCPBH.Click += new System.EventHandler(this.lbtnCPBH_Click);
			this.lbtnCPCB.Click += new System.EventHandler(this.lbtnCPCB_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region "加载数据集"
		/// <summary>
		/// Rebinds the grid and reloads the detail panel. If the requested page is out of range it
		/// falls back to page 0: with PageCount 3 and nPageIndex 5, page 0 is shown. If DataBind
		/// still throws, it retries at page 0. If the page has fewer rows than nRowIndex+1, nothing
		/// is selected and rGetDetail(0) runs, the same call insert uses to clear the controls.
		/// </summary>
		private void myDataGridBind (int nPageIndex,int nRowIndex)
		{
			//数据绑定函数
			WebTools myPage=new WebTools(txtTableName.Text,this); 
			string sWhere= myPage.sGetSearchSQL (tbSearch);
			sWhere=sWhere+ " order by dtBJRQ desc , sKHBH,sCPBH " ;
			string s =" SELECT nCPBJID, sBJDH, sKHBH, sKHJC, sCPBH, sCPJC, dlBJDJ, sSKBZ, nZDDGL,       sCPDW, sXSY, dtBJRQ, sYHID, dtXTSJ, sJHQZQ,dlYLBL,dlJGBL,dlGLFBL FROM v_smCPBJ "+sWhere;
			DataTable myDT=new PublicAccess().PublicSearchDataTable(s) ;
			ResultGrid.DataSource =myDT;			
			if(ResultGrid.PageCount> nPageIndex)
				ResultGrid.CurrentPageIndex=nPageIndex;
			else
				ResultGrid.CurrentPageIndex=0;

			try
			{ResultGrid.DataBind();}
			catch
			{ResultGrid.CurrentPageIndex=0;ResultGrid.DataBind();}

			int nKeyValue=0;

			if(ResultGrid.Items.Count>nRowIndex)
			{
				ResultGrid.SelectedIndex =nRowIndex ;
				// Cell 0 carries the record key, and its text must parse as an int.
				nKeyValue=int.Parse(ResultGrid.SelectedItem.Cells[0].Text );
			}
			else
				ResultGrid.SelectedIndex=-1;
			
			rGetDetail(nKeyValue);
			SetEnabled(false);
		}

		/// <summary>
		/// Every rebind calls this with false, so the fields stay read-only until insert or update
		/// enables them.
		/// </summary>
		private void SetEnabled(Boolean b)
		{
			WebTools myPage=new WebTools(txtTableName.Text,this); 
			myPage.SetPanelStatus (b); 
		}
		
		private void rGetDetail(int nID)
		{
			WebTools myPage=new WebTools(txtTableName.Text,this); 
			myPage.InvokeDBGetDetail (nID);
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a single-quoted SQL literal, and
		/// returns "" for null; "ab'c" becomes "ab''c".
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}
		#endregion		

		#region "数据链表的操作"
		/// <summary>
		/// Clears the panel, reloads BomSelector for the current product and key, and defaults sXSY
		/// to the session user name. The BomSelector call parses nCPBJID.Text, so that box must
		/// hold integer text after rGetDetail(0).
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			//清空控件内容
			rGetDetail(0) ;
			//重置调整代码Grid
			BomSelector.myDataGridBindBOMZD(0,0,sCPBH.Text ,1, int.Parse(nCPBJID.Text) );
			sXSY.Text=Session["sUserName"].ToString();
			SetEnabled(true);
			//设置为插入
			txtStatus.Text ="Insert";
			txtBOMZBID.Text="0";	

		}
		
		/// <summary>
		/// Does nothing without a selected row. The log entry is written before InvokeDBDelete so
		/// the values are captured while the record still exists. The grid then rebinds at the
		/// stored page and row.
		/// </summary>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if(ResultGrid.Items.Count==0 || ResultGrid.SelectedItem==null)return;
			int nKeyValue=int.Parse(ResultGrid.SelectedItem.Cells[0].Text );
			//查询删除的记录
			DataDictionaryDB DataD =new DataDictionaryDB();
			DataD.WriteLog (Session["nUserID"].ToString(),txtTableName.Text,nKeyValue.ToString(),"删除前的值");
			//删除记录
			WebTools  myPage=new WebTools(txtTableName.Text,this); 
			myPage.InvokeDBDelete (nKeyValue);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
			myUCButtonList.ibtUpdate.Visible=false;
		}

		/// <summary>
		/// Enables editing and resets the BOM selection to "0", so a save stores a new BOM list
		/// only after setBOMZDID supplies an id.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			BomSelector.myDataGridBindBOMZD(0,0,sCPBH.Text ,1, int.Parse(nCPBJID.Text) );
			txtStatus.Text ="Update";       
			txtBOMZBID.Text="0";	

		}

		/// <summary>
		/// A positive nReturn means success and is passed as the first argument to SaveCPBJYLQD,
		/// together with sCPBH, when a BOM id above zero was chosen. This applies to both insert
		/// and update.
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
            //具体保存语句
            int nReturn = 0;
			WebTools myPage=new WebTools(txtTableName.Text,this); 
			if(txtStatus.Text !="Insert")
				 nReturn=myPage.InvokeDBMethod ("UpdateRecord"); 
			else
			{
				// Before an insert, the session nUserID is written into sYHID so it is saved with
				// the record.
				Control c=MyFindControl(this,"sYHID");
				if(c!=null)
				{
					switch(c.GetType().ToString())
					{						
						case "System.Web.UI.WebControls.TextBox":
							try
							{((TextBox)c).Text =Session["nUserID"].ToString();}catch{}
							break;
					}
				}

				nReturn=myPage.InvokeDBMethod ("InsertRecord");
				// After a successful insert, copies sBJDH, dtBJRQ, sCPBH and sKHBH into the
				// controls named "txt" plus each field, if they exist as TextBoxes.
				if(nReturn>0)
				{
					//初值赋值
					c=MyFindControl(this,"txtsBJDH");  //被联动的控件
					if(c!=null)
					{
						switch(c.GetType().ToString())
						{						
							case "System.Web.UI.WebControls.TextBox":
								try
								{((TextBox)c).Text =sBJDH.Text ;}catch{}
								break;
						}
					}
					
					c=MyFindControl(this,"txtdtBJRQ");  //被联动的控件
					if(c!=null)
					{
						switch(c.GetType().ToString())
						{						
							case "System.Web.UI.WebControls.TextBox":
								try
								{((TextBox)c).Text =dtBJRQ.Text ;}catch{}
								break;
						}
					}
					
					c=MyFindControl(this,"txtsCPBH");  //被联动的控件
					if(c!=null)
					{
						switch(c.GetType().ToString())
						{						
							case "System.Web.UI.WebControls.TextBox":
								try
								{((TextBox)c).Text =sCPBH.Text ;}catch{}
								break;
						}
					}
					c=MyFindControl(this,"txtsKHBH");  //被联动的控件
					if(c!=null)
					{
						switch(c.GetType().ToString())
						{						
							case "System.Web.UI.WebControls.TextBox":
								try
								{((TextBox)c).Text =sKHBH.Text ;}catch{}
								break;
						}
					}
					
				}
			}
			//自动保存展开清单
			if(nReturn>0 && int.Parse(txtBOMZBID.Text)>0  ) 
				BomSelector.SaveCPBJYLQD(nReturn ,sCPBH.Text);

			// These two return codes keep the toolbar in save/cancel state through
			// ibtListSaveAndCancel and show an alert instead of rebinding, so the entered values
			// stay on screen. Any other result rebinds the grid.
			if(nReturn==-10005 || nReturn==-10004)
			{
				myUCButtonList.ibtListSaveAndCancel();  
				//跳出错误框
				string s ="<script language= javascript>alert('供应商编号或物料编号不正确!');</script>" ;
				Response.Write (s);
			    
			}
			else
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
            SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		#endregion 

		#region "网格操作"
		/// <summary>
		/// Loads the clicked record and stores its page and row in the hidden boxes, so later
		/// rebinds return to it.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nKeyValue=int.Parse(ResultGrid.SelectedItem.Cells[0].Text );
			rGetDetail(nKeyValue);
			SetEnabled(false);
			txtPageIndex.Text =ResultGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text =ResultGrid.SelectedIndex.ToString();
		}

		/// <summary>
		/// Rebinds the new page with row 0 selected, then records the resulting page and selection,
		/// which is -1 when the page is empty.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind (e.NewPageIndex,0);
			txtPageIndex.Text =ResultGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text =ResultGrid.SelectedIndex.ToString();
		}
		#endregion 

		#region "查询" 
		/// <summary>
		/// A new search always starts at page 0, row 0.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			txtPageIndex.Text="0";
			txtItemIndex.Text="0";
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text)); 
		}
		#endregion 
		
		#region "联动" 
		/// <summary>
		/// Shows CustomerSelector and binds it starting from the text already in sKHBH.
		/// </summary>
		private void lbtnKHBH_Click(object sender, System.EventArgs e)
		{
			CustomerSelector.Visible =true;
			CustomerSelector.myDataGridBind (0,0,sKHBH.Text ,4);
		}

		public void setsKHBH (string sResult)
		{ sKHBH.Text=sResult;}		

		private void lbtnCPBH_Click(object sender, System.EventArgs e)
		{
			ProductSelector.Visible =true;
			ProductSelector.myDataGridBind (0,0,sCPBH.Text ,3);
		}

		/// <summary>
		/// Matches the input against either sCPBH or sCPJC in teCPDA and replaces the box with the
		/// matched sCPBH, trimmed. With no match the typed text stays. With several matches the
		/// first row returned is used, and the query gives no order.
		/// </summary>
		public void setsCPBH (string sResult)
		{ 
			string s =" select * from teCPDA where sCPBH ='"+SqlText(sResult)+"' or sCPJC ='"+SqlText(sResult)+"' ";
			DataTable myDT=new PublicAccess().PublicSearchDataTable(s);
			if (myDT.Rows.Count >0)
				sCPBH.Text =myDT.Rows[0]["sCPBH"].ToString ().Trim();
		}
		private void lbtnCPCB_Click(object sender, System.EventArgs e)
		{
			BomSelector.Visible =true;
			BomSelector.myDataGridBindBOMZD(0,0,sCPBH.Text ,1, int.Parse(nCPBJID.Text) );

		}
		
		/// <summary>
		/// sJEHJ goes straight into dlBJDJ; txtBOMZBID later decides whether save stores the BOM
		/// list.
		/// </summary>
		public void setBOMZDID(string sResult,string sJEHJ,string sPriceList)
		{ 
			txtBOMZBID.Text=sResult;
			dlBJDJ.Text =sJEHJ;
			txtPriceList.Text =sPriceList;
		}

		#endregion
		
		/// <summary>
		/// Raised on postback when the text has changed, so a typed value in either column form is
		/// normalized to the sCPBH stored in teCPDA.
		/// </summary>
		private void sCPBH_TextChanged(object sender, System.EventArgs e)
		{
			setsCPBH(sCPBH.Text );
		}
	}
}
