/*
 * Maintains records of the paYFZK table through a grid, a detail form and a button list. The grid
 * shows rows filtered by tbSearch, and the selected row's ID loads its values into the edit
 * controls through WebTools. txtTableName names the table for every WebTools call. txtPageIndex
 * and txtItemIndex keep the grid position between postbacks, and txtStatus records whether Save
 * inserts or updates. Choosing a supplier fills the supplier code, name and currency.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public class PayableDetailPage : PageBase
	{
		public UCButtonList myUCButtonList;
		#region controll
		protected System.Web.UI.WebControls.DataGrid PayableGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		/// <summary>
		/// Its text is passed to every WebTools instance, so it names the table that search, detail
		/// loading, panel state and the DB calls all act on.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// Holds the grid page that rebinds return to; it is read with int.Parse, so it must always
		/// contain an integer.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		/// <summary>
		/// Holds the selected row index within the page; dgd_PageIndexChanged can store -1 here
		/// when the page has no selection.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtItemIndex;

		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
		#endregion 
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox nYFZKID;
		protected System.Web.UI.WebControls.TextBox sFKDXBH;
		protected System.Web.UI.WebControls.TextBox sFKDXMC;
		protected System.Web.UI.WebControls.Label FormLabel;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox sFPBH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox dtYFRQ;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox dlYFDJ;
		protected System.Web.UI.WebControls.TextBox dlYFJE;
		protected System.Web.UI.WebControls.TextBox dlSL;
		protected System.Web.UI.WebControls.TextBox sYFZKBZ;
		protected System.Web.UI.WebControls.TextBox nSHDID;
		protected System.Web.UI.WebControls.TextBox sSHDBH;
		protected System.Web.UI.WebControls.TextBox nYFZKZT;
		protected System.Web.UI.WebControls.TextBox dlFKJE;
		protected System.Web.UI.WebControls.TextBox dlYFJY;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nFKPZID;
		protected System.Web.UI.WebControls.DropDownList sFKBZ;
		protected System.Web.UI.WebControls.LinkButton SupplierLinkButton;
		/// <summary>
		/// Set to "Insert" or "Update" by the button handlers; Save treats any value other than
		/// "Insert" as an update.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;
		public SupplierArchiveControl SupplierPicker;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			WebTools myWebTools=new WebTools(txtTableName.Text,this);
			// Runs on every request, postbacks included, so the search controls exist before any
			// handler builds SQL from them.
			myWebTools.InitSearchTable(tbSearch);
			if(!this.Page.IsPostBack)
			{
				#region 绑定数据表维护对象与查询条件下拉框
				//标准币种
				new MainProc().myBindDropDownList(sFKBZ, "acBZ", "sBZMC", "sBZDM", "");

				#endregion 

                #region 页面控件值初始化
                //如果存在日期控件txtdtYFRQ,则赋值当前日期
                Control myDateControl = MyFindControl(this, "txtdtYFRQ");
                // The exact type name is compared, so a subclass of TextBox gets no default date.
                if (myDateControl != null)
                    switch (myDateControl.GetType().ToString())
                    {
                        case "System.Web.UI.WebControls.TextBox":
                            try
                            {
                                ((TextBox)myDateControl).Text = System.DateTime.Today.ToString("d");			
                            }
                            catch
                            {
                            }
                            break;

                    }

                #endregion 

                #region 多语言支持
                //多语言处理////////////////////////////////////////////////////////////////////////////
                LanguageChange myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
                #endregion 

                // The first load restores the stored page and row, which may point past the data;
                // myDataGridBind falls back in that case.
                myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));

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

			// The button list's events are wired here because its buttons are not part of
			// InitializeComponent.
			this.myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);

		}
		
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.PayableGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.PayableGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.sFKDXBH.TextChanged += new System.EventHandler(this.sFKDXBH_TextChanged);
			this.SupplierLinkButton.Click += new System.EventHandler(this.lbtnGYS_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region MyDataGridBind
		/// <summary>
		/// Queries paYFZK, binds one page and selects a row, then loads that row's detail in
		/// read-only mode. If the requested page is not below PageCount, page 0 is used; for
		/// example, page 3 with 2 pages gives page 0. A failed bind is retried at page 0. If
		/// nRowIndex is not below the page's item count, nothing is selected and nID stays 0, so
		/// the detail form is loaded for ID 0.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			WebTools myWebTools=new WebTools(txtTableName.Text,this);

			#region SQL语句组织
			string strWhere=myWebTools.sGetSearchSQL(tbSearch);

			// A fixed order on nYFZKID keeps the same page and row index pointing at the same
			// record from one rebind to the next.
			strWhere +=" order by nYFZKID "; 
		
			string strSQL="SELECT nYFZKID, sFKDXBH, sFKDXMC, dtYFRQ, dlYFJE, sFKBZ, nSHDID, sSHDBH, "+
				"       sFPBH, sYFZKBZ, nYFZKZT, dlFKJE, dlYFJY, sYHID, dtXTSJ, nFKPZID, dlYFDJ, "+
				"       dlSL FROM  paYFZK  "+ strWhere;
            #endregion 

            #region 打开数据库
            PublicAccess paOpenClass=new PublicAccess();

			//查询并获得一个DataTable
			DataTable dt=paOpenClass.PublicSearchDataTable(strSQL);

            #endregion 

            #region 每页行数设置，数据库绑定
            //每页行数设置，数据库绑定
            //在这里进行切换页，构成新的数据集时选中的行保持不变，
            //需要在构成新的数据集后重新设置选中行
            PayableGrid.DataSource=dt;			
			// PageCount is read here before the new DataBind, so it still reflects the grid's
			// previous binding.
			if (PayableGrid.PageCount>nPageIndex)	PayableGrid.CurrentPageIndex=nPageIndex;
			else PayableGrid.CurrentPageIndex=0;
			try
			{
				PayableGrid.DataBind();
			}
			catch
			{
				PayableGrid.CurrentPageIndex=0;
				PayableGrid.DataBind();
			}	
			int nID=0;
			if (PayableGrid.Items.Count>nRowIndex)
			{
				PayableGrid.SelectedIndex=nRowIndex;
				// The first cell's text is parsed as the record ID, so the grid's first column
				// must hold the integer key.
				nID=int.Parse(PayableGrid.SelectedItem.Cells[0].Text);
			}
			else
				PayableGrid.SelectedIndex=-1;
            #endregion 

            //绑定明细
            rGetDetail(nID);

			// Every rebind ends in read-only mode, which cancels any edit that was in progress.
			SetEnabled(false);

		}
		#endregion 

		#region Enabled
		private void SetEnabled(bool b)
		{
			new WebTools(txtTableName.Text,this).SetPanelStatus(b);
		}
		#endregion 
		#region rGetDetail
		private void rGetDetail(int nID)
		{
			new WebTools(txtTableName.Text,this).InvokeDBGetDetail(nID);
		}
		#endregion

		#region 插入

		/// <summary>
		/// Loading ID 0 empties the detail form for a new record. The currency list is locked until
		/// setsGYSBH unlocks it for a supplier that has no currency.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			//新增时数据集为空
			rGetDetail(0);
			//使所有对像有效
			SetEnabled(true);

			txtStatus.Text="Insert";
			sFKBZ.Enabled=false;
			
		}
		#endregion 
		#region 删除
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if(PayableGrid.Items.Count == 0 || PayableGrid.SelectedItem == null)  return;
			int nID=int.Parse(PayableGrid.SelectedItem.Cells[0].Text);
			// The log entry is written before the delete, using the session user ID and the record
			// key.
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");
			new WebTools(txtTableName.Text,this).InvokeDBDelete(nID);
			// Rebinds at the stored position; if the deleted row was the page's last item, the
			// index is out of range and no row is selected.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}
		#endregion
		
		#region 更改
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			//使所有对像有效
			SetEnabled(true);
			
			txtStatus.Text="Update";
			sFKBZ.Enabled=false;
		}
		#endregion
				#region 保存
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nReturnCode=0;

			try
			{
				// Recomputes the amount as unit price times quantity in "n4" format, so 2.5 × 4
				// gives "10.0000". If either value cannot be parsed, the existing amount is left
				// unchanged.
				dlYFJE.Text   =(float.Parse(dlYFDJ.Text) *float.Parse(dlSL.Text)).ToString("n4");
			}
			catch{};

			if (nReturnCode==-1)
			{
				myUCButtonList.ibtListSaveAndCancel();
			}

			// Any status other than "Insert" runs UpdateRecord.
			if(txtStatus.Text !="Insert")
			{
				nReturnCode=new WebTools(txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
				if (nReturnCode==-1)
				{
					myUCButtonList.ibtListSaveAndCancel();
				}
			}
			else 
			{
				//赋给新建人员
				Control myUserIDControl=MyFindControl(this,"sYHID");
				if(myUserIDControl!=null)
					switch (myUserIDControl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox)myUserIDControl).Text = Session["nUserID"].ToString();			
							}
							catch
							{
							}
							break;

					}

				nReturnCode=new WebTools(txtTableName.Text,this).InvokeDBMethod("InsertRecord");

				if (nReturnCode==-1)
				{
					myUCButtonList.ibtListSaveAndCancel();
				}

			}
			
			// A return of -1 leaves the form as it is after resetting the button list; any other
			// result rebinds the grid, which also returns the form to read-only.
			if (nReturnCode!=-1)
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		#endregion 

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		/// <summary>
		/// Stores the new page and row so that later rebinds after save, delete or cancel return to
		/// this record.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID=int.Parse(PayableGrid.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			txtPageIndex.Text=PayableGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text=PayableGrid.SelectedIndex.ToString();
		}

		/// <summary>
		/// The new page opens with row 0 selected, and its position is stored; the stored index is
		/// -1 if that page has no items.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text=PayableGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text=PayableGrid.SelectedIndex.ToString();
		}

		private void lbtnGYS_Click(object sender, System.EventArgs e)
		{
			SupplierPicker.Visible=true;
			// The picker is opened with the current supplier code as the starting filter.
			SupplierPicker.myDataGridBind(0,0,sFKDXBH.Text,3);
			return;
		}

		/// <summary>
		/// Public, and also called from sFKDXBH_TextChanged. It looks up the supplier by code and
		/// copies its name. If the supplier has a currency, that currency is selected and the list
		/// is locked; otherwise the list is unlocked for manual choice.
		/// </summary>
		public void setsGYSBH(string sResult)
		{
			sFKDXBH.Text=sResult;
			acGYSDADetail udDetail;
			SupplierArchiveDB udDB=new SupplierArchiveDB();
			
			udDetail=udDB.GetacGYSDAInfoBysGYSBH(sResult);
			sFKDXMC.Text = udDetail.sGYSJC;
			if (udDetail.sSKBZ.Trim().Length>0)
			{
				try
				{
					// The selection is cleared first because a DropDownList cannot have two
					// selected items. If FindByValue finds no match, the exception is swallowed
					// and nothing stays selected.
					sFKBZ.SelectedIndex=-1;
					sFKBZ.Items.FindByValue(udDetail.sSKBZ.Trim()).Selected =true;
				}
				catch{}
                sFKDXMC.Text = udDetail.sGYSJC;
				sFKBZ.Enabled=false;
			}
			else
				sFKBZ.Enabled=true;


		}
	
		
		private void sFKDXBH_TextChanged(object sender, System.EventArgs e)
		{
			setsGYSBH(sFKDXBH.Text);
		}

		/// <summary>
		/// A new search always starts at page 0, row 0; the stored position fields are not updated
		/// here.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}
	}
}
