/*
 * Maintains paYSZK receivable records as a list plus a detail form, with the detail text boxes
 * named after the query's columns and a button-list user control for insert, update, save, delete
 * and cancel. Building the search SQL, loading details, enabling the panel and writing records are
 * all delegated to a WebTools built from the table name in txtTableName, which must therefore hold
 * that name on every request. The current grid page and row are kept in txtPageIndex and
 * txtItemIndex so that save, delete and cancel can rebind to the same position. Saving first
 * rejects an invoice number that another record already uses in paYSZK or paYSZK01.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.Stru;
using DataAccess.DB;

namespace Web2004
{
	public class ReceivablePage : PageBase
	{
		#region UserControl
		public UCButtonList myUCButtonList;
		public CustomerArchiveControl CustomerPickerControl;
		#endregion
		#region WebControl 

		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label SearchLabel;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox sFPBH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox dlSL;
		protected System.Web.UI.WebControls.TextBox nSHDID;
		protected System.Web.UI.WebControls.TextBox sSHDBH;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox sSKDXBH;
		protected System.Web.UI.WebControls.TextBox sSKDXMC;
		protected System.Web.UI.WebControls.TextBox dtYSRQ;
		protected System.Web.UI.WebControls.TextBox dlYSDJ;
		protected System.Web.UI.WebControls.TextBox dlYSJE;
		protected System.Web.UI.WebControls.DropDownList sSKBZ;
		protected System.Web.UI.WebControls.TextBox sYSZKBZ;
		protected System.Web.UI.WebControls.TextBox nYSZKID;
		protected System.Web.UI.WebControls.TextBox nYSZKZT;
		protected System.Web.UI.WebControls.TextBox dlSKJE;
		protected System.Web.UI.WebControls.TextBox dlYSJY;
		protected System.Web.UI.WebControls.TextBox nSKPZID;
		protected System.Web.UI.WebControls.LinkButton CustomerLinkButton;
		protected System.Web.UI.WebControls.Label txtStatus;
		
		#endregion 

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The search table is set up on every request, postbacks included, before any event
			// handler calls sGetSearchSQL on it.
			WebTools l_WebTools= new WebTools(txtTableName.Text,this);
			l_WebTools.InitSearchTable(tbSearch);
			if(!this.Page.IsPostBack)
			{
				new MainProc().myBindDropDownList(sSKBZ,"acBZ","sBZMC","sBZDM","");
				// Sets the control txtdtYSRQ to today's short date in the current culture, but
				// only when it exists and its type is exactly TextBox.
				Control ctrl=MyFindControl(this,"txtdtYSRQ");
				if(ctrl!=null)
				{
					switch(ctrl.GetType().ToString()) 
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox)ctrl).Text=DateTime.Today.ToString("d");
							}
							catch{}
							break;
					}
				}
                new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);	
				// Both hidden boxes must hold integers on the first load, or int.Parse throws.
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
				SetEnabled(false);
			}
		}


        /// <summary>
        /// The button-list handlers are attached after base.OnInit, on every request, so their
        /// Click events can fire on postback.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);

            this.CALDETEC_PageInit(this);

            myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
            myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
            myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
            myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
            myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
        }
		#region 初始化
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.sSKDXBH.TextChanged += new System.EventHandler(this.sSKDXBH_TextChanged);
			this.CustomerLinkButton.Click += new System.EventHandler(this.lbtnKH_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region DataGrid1事件处理
		/// <summary>
		/// Binds paYSZK rows matching the search table, ordered by nYSZKID, then selects a row and
		/// loads its detail. The sGetSearchSQL text is placed straight after the table name, so it
		/// must carry its own WHERE keyword whenever it has conditions.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{			
			WebTools l_WebTools= new WebTools(txtTableName.Text,this);
            String sSQLWhere = l_WebTools.sGetSearchSQL(tbSearch);
            sSQLWhere += " order by nYSZKID ";
            String sSQL = "SELECT nYSZKID, sSKDXBH, sSKDXMC, dtYSRQ, dlYSJE, sSKBZ, nSHDID, sSHDBH, " +
                            "      sFPBH, sYSZKBZ, nYSZKZT, dlSKJE, dlYSJY, sYHID, dtXTSJ, nSKPZID, dlYSDJ, " +
                            "      dlSL " +
                            "FROM  paYSZK  "+ sSQLWhere;
            System.Data.DataTable dt = new PublicAccess().PublicSearchDataTable(sSQL); 
			ResultGrid.DataSource=dt;
			// An out-of-range page falls back to page 0, and a bind that still throws is retried
			// on page 0.
			if(ResultGrid.PageCount > nPageIndex)
				ResultGrid.CurrentPageIndex=nPageIndex;
			else
				ResultGrid.CurrentPageIndex =0;
			try
			{
				ResultGrid.DataBind();
			}
			catch
			{
				ResultGrid.CurrentPageIndex =0;
				ResultGrid.DataBind();
			}

			// If the requested row exists, its id is read from the first cell; otherwise the
			// selection is cleared and the detail is loaded with id 0, the same value
			// ibtInsert_Click passes.
			int nID =0;
			if(ResultGrid.Items.Count >nRowIndex)
			{
				ResultGrid.SelectedIndex=nRowIndex;
				nID=int.Parse(ResultGrid.SelectedItem.Cells[0].Text);
			}
			else
				ResultGrid.SelectedIndex=-1;
			rGetDetail(nID);
			// Every rebind ends with the panel disabled, so any edit in progress is abandoned.
			SetEnabled(false);				
		}  
		#endregion
		#region 设定按钮状态
        private void SetEnabled(bool b)
        {
            WebTools l_WebTools = new WebTools(txtTableName.Text, this);
            l_WebTools.SetPanelStatus(b);
        }
		#endregion
		#region 取得编辑详细内容
		private void rGetDetail(int nID)
		{
			WebTools l_WebTools= new WebTools(txtTableName.Text,this);
			l_WebTools.InvokeDBGetDetail(nID);
		}
		#endregion
		#region 按钮事件处理
		/// <summary>
		/// Loads the detail for id 0 and enables the panel. "Insert" in txtStatus makes
		/// ibtSave_Click choose InsertRecord. sSKBZ stays locked until setsKHBH decides from the
		/// chosen customer.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			rGetDetail(0);
			SetEnabled(true);
			txtStatus.Text="Insert";
			dtYSRQ.Text="";
            sSKBZ.Enabled=false;
		}

		/// <summary>
		/// Does nothing without a selected row. The record is logged before it is deleted, and the
		/// grid is rebound at the saved page and row; if those no longer exist, myDataGridBind
		/// falls back to page 0 or no selection.
		/// </summary>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if(ResultGrid.Items.Count==0 || ResultGrid.SelectedItem==null) return;
			int nID =int.Parse(ResultGrid.SelectedItem.Cells[0].Text);
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");
			WebTools l_WebTools= new WebTools(txtTableName.Text,this);
			l_WebTools.InvokeDBDelete(nID);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		/// <summary>
		/// Only unlocks the panel; nothing is written until Save, where any txtStatus other than
		/// "Insert" means update.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text="Update";
            sSKBZ.Enabled=false;
		}

		/// <summary>
		/// TryParse leaves nCurrentID at 0 when nYSZKID is blank, so a new record is compared
		/// against every record whose id is not 0. For example, when editing record 15 with invoice
		/// A1, the save is refused if any other record in either table has A1. A refusal restores
		/// the buttons and returns without writing.
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nValue=0;
			int nCurrentID;
			int.TryParse(nYSZKID.Text, out nCurrentID);
			string sSQL=" select * from paYSZK where sFPBH = '"+sFPBH.Text.Replace("'","''") +"' ";
			sSQL=sSQL +" and nYSZKID <> "+nCurrentID.ToString()+" ";
			System.Data.DataTable dt=new PublicAccess().PublicSearchDataTable(sSQL);
			if(dt.Rows.Count>0)
			{
				new MainProc().ShowMessage(this,"发票编号－－重复！");
				myUCButtonList.ibtListSaveAndCancel();
				return;
			}
			sSQL=" select * from paYSZK01 where sFPBH = '"+sFPBH.Text.Replace("'","''") +"' ";
			sSQL=sSQL +" and nYSZKID <> "+nCurrentID.ToString()+" ";
			dt=new PublicAccess().PublicSearchDataTable(sSQL);
			if(dt.Rows.Count>0)
			{
				new MainProc().ShowMessage(this,"发票编号－－重复！");
				myUCButtonList.ibtListSaveAndCancel();
				return;
			}
			// -1 from InvokeDBMethod means failure: the buttons are restored and the grid is not
			// rebound, so the entered values stay on screen.
			if(txtStatus.Text!="Insert" )
			{
				nValue=new WebTools(txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
				if(nValue==(-1)) myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				// Before an insert, sYHID is filled with the session's nUserID when that control
				// is a TextBox.
				Control ctrl=MyFindControl(this,"sYHID");
				if(ctrl!=null)
				{
					switch(ctrl.GetType().ToString()) 
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox)ctrl).Text=Session["nUserID"].ToString();
							}
							catch{}
							break;
					}
				}
				nValue=new WebTools(txtTableName.Text,this).InvokeDBMethod("InsertRecord");
				if(nValue==(-1)) myUCButtonList.ibtListSaveAndCancel();
			}
			if(nValue!=(-1))
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		/// <summary>
		/// Discards the edits by rebinding at the saved position, which reloads the detail and
		/// disables the panel.
		/// </summary>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		/// <summary>
		/// Loads the clicked row's detail and saves the page and row, so later rebinds return to
		/// this record.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID =int.Parse(ResultGrid.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			txtPageIndex.Text=ResultGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text=ResultGrid.SelectedIndex.ToString();
		}

		/// <summary>
		/// Shows row 0 of the new page and stores the page actually shown, which is 0 if the
		/// requested page was out of range.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text=ResultGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text=ResultGrid.SelectedIndex.ToString();
		}

		/// <summary>
		/// Opens the customer picker with the current code text as its starting filter; 0, 0 and 5
		/// are passed through as they stand.
		/// </summary>
		private void lbtnKH_Click(object sender, System.EventArgs e)
		{
            CustomerPickerControl.Visible = true;
            CustomerPickerControl.myDataGridBind(0,0,sSKDXBH.Text,5);
		}
        /// <summary>
        /// Fills the customer code and short name from the lookup. When the customer has an sSKBZ
        /// value, that item is selected and the drop-down is locked. If no item has that value,
        /// FindByValue gives null and the swallowed exception leaves the list locked with nothing
        /// selected. A blank value unlocks the list for manual choice.
        /// </summary>
        public void setsKHBH(string sResult)
        {
            sSKDXBH.Text = sResult;
            acKHDADetail myacKHDADetail = new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(sSKDXBH.Text);
            sSKDXMC.Text = myacKHDADetail.sKHJC;
            if (myacKHDADetail.sSKBZ.Trim().Length > 0)
            {
                try
                {
                    sSKBZ.SelectedIndex = -1;
                    sSKBZ.Items.FindByValue(myacKHDADetail.sSKBZ.Trim()).Selected = true;
                }
                catch
                {
                }
                sSKBZ.Enabled = false;
                sSKDXMC.Text = myacKHDADetail.sKHJC;

            }
            else
                sSKBZ.Enabled = true;

        }
        /// <summary>
        /// Raised on a postback after the code box text has changed, so a typed code is handled the
        /// same way as a picked one.
        /// </summary>
        private void sSKDXBH_TextChanged(object sender, System.EventArgs e)
        {
            setsKHBH(sSKDXBH.Text);
        }

		#endregion

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0, 0);
        }
	}
}
