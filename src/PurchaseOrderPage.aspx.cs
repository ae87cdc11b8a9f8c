/*
 * Edit page for the order rows of the current user: a grid lists rows from v_puCGD filtered by
 * code prefix, nFGSID and the session nUserID, and selecting a row loads it into a panel of
 * controls through WebTools. The myUCButtonList buttons drive insert, update, save, delete and
 * cancel; txtStatus tells save whether to insert or update, and txtPageIndex and txtItemIndex hold
 * the grid position so each rebind returns to it. ckbDetailFlag decides whether insert starts a
 * fresh record or a new line under the header already shown. The public setters setsGYSBH,
 * setsYCLBH and SetUnitPriceFromResult write results into the supplier, material and price fields.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Data.SqlClient ;
using DataAccess.DB ;

using DataAccess.Stru;
namespace Web2004
{
	/// <summary>
    /// 采购订单界面
	/// </summary>
	public class PurchaseOrderPage : PageBase
	{
		#region 页面属性
		//UserControl
		public UCButtonList myUCButtonList ;
		/// <summary>
		/// Shown by lbtnYLBH_Click with the current sYCLBH as its search text.
		/// </summary>
		public MaterialPickerControl MaterialPicker ;
		/// <summary>
		/// Shown by lbtnGYS_Click with the current sGYSBH as its search text.
		/// </summary>
		public SupplierArchiveControl SupplierPicker ;
		/// <summary>
		/// Shown by lbtnCGDJ_Click with both the supplier and the material code.
		/// </summary>
		public MaterialPurchasePicker PriceQuotePicker ;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		/// <summary>
		/// Name passed to every WebTools instance on this page and to the delete log.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// Grid page and row of the last selection, kept in text boxes so they survive postbacks;
		/// every rebind parses them, so they must hold integers.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox sCGDH;
		protected System.Web.UI.WebControls.TextBox nCGDID;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox dtCGDRQ;
		protected System.Web.UI.WebControls.TextBox sGYSBH;
		protected System.Web.UI.WebControls.Label 采购员;
		protected System.Web.UI.WebControls.DropDownList sSHDZ;
		protected System.Web.UI.WebControls.TextBox nCGDHH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox nCGSL;
		protected System.Web.UI.WebControls.TextBox dlCGDJ;
		protected System.Web.UI.WebControls.TextBox dtJHRQ;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox sCGDBZ;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nCGDZT;
		protected System.Web.UI.WebControls.TextBox sGFWLBH;
		protected System.Web.UI.WebControls.TextBox sGYSJQHF;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.TextBox txtCGDH;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.TextBox sYCLBH;
        protected System.Web.UI.WebControls.CheckBox ckbDetailFlag;
        protected System.Web.UI.WebControls.LinkButton lbtnYLBH;
        protected System.Web.UI.WebControls.LinkButton lbtnGYS;
        protected System.Web.UI.WebControls.LinkButton lbtnCGDJ;
        protected System.Web.UI.WebControls.DropDownList sCGDLX;
        protected System.Web.UI.WebControls.DropDownList sCGY;
        protected System.Web.UI.WebControls.DropDownList nFGSID;
        protected System.Web.UI.WebControls.Label Label14;
        /// <summary>
        /// Holds "Insert" or "Update"; ibtSave_Click takes the update path for any other value too.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtStatus;
		#endregion

		#region 页面事件处理
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				LanguageChange languagechange = new LanguageChange();
				languagechange.WriteControlText(this);  //控制显示 
				languagechange.ReadControlText(this);  //获取字典表文本

				// Fills the three lists for the puCGD columns before the first bind, so loading a
				// record can select their values.
				new MainProc().myBindDropDownList(sCGDLX,"puCGD","sCGDLX");
				new MainProc().myBindDropDownList(sCGY,"puCGD","sCGY");
				new MainProc().myBindDropDownList(sSHDZ,"puCGD","sSHDZ");
				
				myBindFGS(nFGSID);

				SetEnabled(false);
				// The first bind restores the stored position with the nCGDHH order.
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
			}
		}

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			// The button handlers are attached in OnInit on every request, so the user control's
			// clicks are wired before postback events are raised.
			myUCButtonList.ibtInsert.Click+=new EventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click+=new EventHandler(ibtSave_Click);
			myUCButtonList.ibtDelete.Click+=new EventHandler(ibtDelete_Click);
			myUCButtonList.ibtCancel.Click+=new EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click+=new EventHandler(ibtUpdate_Click);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.ckbDetailFlag.CheckedChanged += new System.EventHandler(this.ckbDetailFlag_CheckedChanged);
			this.sGYSBH.TextChanged += new System.EventHandler(this.sGYSBH_TextChanged);
			this.lbtnGYS.Click += new System.EventHandler(this.lbtnGYS_Click);
			this.sSHDZ.SelectedIndexChanged += new System.EventHandler(this.sSHDZ_SelectedIndexChanged);
			this.sYCLBH.TextChanged += new System.EventHandler(this.sYCLBH_TextChanged);
			this.lbtnYLBH.Click += new System.EventHandler(this.lbtnYLBH_Click);
			this.lbtnCGDJ.Click += new System.EventHandler(this.lbtnCGDJ_Click);
			this.Load += new System.EventHandler(this.Page_Load);
        
		}
		#endregion

		#region 自定义方法

		/// <summary>
		/// 表DataGrid绑定
		/// </summary>
		/// <param name="nPageIndex"></param>
		/// <param name="nRowIndex"></param>
		private void myDataGridBind(int nPageIndex,int nRowIndex,int nOrderby)
		{

			// With nLeaderID 0 every nFGSID passes; otherwise only that nFGSID.
			string sFGSWhere = " and ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) " ;
			

			// Only rows whose sYHID equals the session nUserID and whose code starts with txtCGDH
			// are listed; an empty txtCGDH matches every code.
			string sSQL = @" SELECT   nCGDID, sGYSJC,dtCGDRQ,sCGDH, sGYSBH,  sCGY, sSHDZ, nCGDHH, sYCLBH, sYLJC,  nCGSL, dlCGDJ, dtJHRQ, 
			sYHID, nCGDZT, ZWSM,sSKBZ,dlCGJE,sCGDW,nFGSID 
			FROM v_puCGD where  sCGDH like '" + SqlText(txtCGDH.Text) + "%' " + sFGSWhere + @" and sYHID='"  + Session["nUserID"].ToString() + @"'" ;
			 
			
			
			// 0 sorts by nCGDHH; any other value sorts by nCGDID descending, which ibtSave_Click
			// uses after an insert so row 0 holds the largest nCGDID.
			if(nOrderby == 0)
				sSQL += "order by nCGDHH " ; 
			else
				sSQL += " order by nCGDID desc ";

			System.Data.DataTable myTable = new PublicAccess().PublicSearchDataTable( sSQL );
			
			dgd.DataSource = myTable;
			// Keeps the page if the grid has it, else page 0, and falls back to page 0 again if
			// DataBind throws.
			if(( this.dgd.PageCount > nPageIndex )) dgd.CurrentPageIndex = nPageIndex; else dgd.CurrentPageIndex =0;
			
			try
			{
				dgd.DataBind();
			}
			catch 
			{
				dgd.CurrentPageIndex = 0 ;
				dgd.DataBind();
			}
			

			// With no row at the requested index nothing is selected and nID stays 0, the same
			// value ibtInsert_Click passes to rGetDetail for a fresh record.
			int nID =0;
			
			//如果有选择记录则选择哪条记录
			if(dgd.Items.Count >nRowIndex) 
			{
				dgd.SelectedIndex =nRowIndex;
				// Cell 0 is nCGDID, the first selected column; a non-numeric cell makes int.Parse
				// throw.
				nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
	
			}
			else
				dgd.SelectedIndex=-1;
			
			rGetDetail(nID);

			// Every rebind leaves the panel disabled, so editing needs Insert or Update again.
			SetEnabled( false ) ;
			
		}

		/// <summary>
		/// SQL字符串中的单引号转义
		/// </summary>
		/// <param name="sValue"></param>
		private static string SqlText(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

		/// <summary>
		/// 设置panel是否可用
		/// </summary>
		/// <param name="b"></param>
		private void SetEnabled( bool b )
		{
			WebTools myTool = new WebTools(txtTableName.Text,this);
			myTool.SetPanelStatus( b ) ;
		}

		

		/// <summary>
		/// 根据选择的ID，查询返回明细
		/// </summary>
		/// <param name="nID">数据表的主键ID</param>
		private void rGetDetail(int nID)
		{

			WebTools myTool = new WebTools(txtTableName.Text,this);
			myTool.InvokeDBGetDetail(nID);

		}
		#endregion
		
		#region 菜单按钮事件处理
		/// <summary>
		/// 增加
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// Insert makes sCGDH read-only; ibtUpdate_Click makes it editable again.
			sCGDH.ReadOnly = true ;
			// Checked keeps the shown header fields, resets only the line fields with nCGDID and
			// nCGDZT at 0, and enables just the line controls; unchecked clears the whole panel,
			// enables it and preselects the session user in sCGY.
			if(ckbDetailFlag.Checked)
			{
				
				nCGDID.Text="0";
				sYCLBH.Text="";
				nCGDHH.Text="0";
				dlCGDJ.Text = "";
				nCGSL.Text="";
				sCGDBZ.Text="";
				dtXTSJ.Text= System.DateTime.Today.ToString("d");
				nCGDZT.Text="0";
				sGFWLBH.Text="";
				sGYSJQHF.Text="";

				sYCLBH.Enabled=true;
				nCGDHH.Enabled=true;
				dlCGDJ.Enabled=true ; 
				nCGSL.Enabled=true ; 
				dtJHRQ.Enabled=true ; 
				sCGDBZ.Enabled=true ; 
				
			}
			else 
			{
				rGetDetail(0);
				SetEnabled( true );
				try
				{
					sCGY.SelectedIndex = -1;
					// FindByValue returns null when the user is not listed, and the empty catch
					// leaves sCGY with no selection.
					sCGY.Items.FindByValue( Session["sUserName"].ToString() ).Selected = true ;
				}
				catch
				{}
				
			}
			txtStatus.Text = "Insert";

		}
		/// <summary>
		/// 删除
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing is deleted without a selected row.
			if(dgd.Items.Count == 0 || dgd.SelectedItem == null ) return ;
			
			int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			
			//写删除操作日志,最后记录该条记录的删除前的值
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text ,nID.ToString() ,"删除前的值"); ;

			//执行删除
			new WebTools(txtTableName.Text,this).InvokeDBDelete( nID );
			
			//列表重新绑定
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
		}
		
		/// <summary>
		/// 修改
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			
			SetEnabled( true );
			txtStatus.Text = "Update";
			sCGDH.ReadOnly=false;
		}
		
		
		
		/// <summary>
		/// 保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			
			// Stamps the session user and today's date into the panel before the WebTools call.
			sYHID.Text = Session["nUserID"].ToString() ;
			dtXTSJ.Text = System.DateTime.Today.ToString("d");
			
			

			int nReturn =0;
			
			//插入或修改事件判断
			if(txtStatus.Text != "Insert")
			{
				nReturn = new WebTools(txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
				if(nReturn == -1)// =-1则存储过程执行错误,保存失败
					myUCButtonList.ibtListSaveAndCancel();
				else
				{

					// Filters the list by the saved code so the edited row stays in view at the
					// stored page and row.
					txtCGDH.Text = sCGDH.Text ;
					myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
				}	
			}
			else
			{

				
				//表头要素有缺则自动生成采购单号
				if(sCGDH.Text.Trim().Length == 0 ) 
					ckbDetailFlag.Checked=true;

				// An empty sCGDH forces ckbDetailFlag on before the insert and a failure turns it
				// off again; after a successful insert the flag stays checked.
				nReturn = new WebTools(txtTableName.Text,this).InvokeDBMethod("InsertRecord");
				if(nReturn == -1)// =-1则存储过程执行错误,保存失败
				{
					myUCButtonList.ibtListSaveAndCancel();
					if(sCGDH.Text.Trim().Length == 0 ) 
						ckbDetailFlag.Checked=false;
				}
				else
				{
					// A return other than -1 is taken as the new nCGDID; its code is read back to
					// filter the list, and the rebind uses row 0 with nCGDID descending so the new
					// row is selected.
					puCGDDetail  oComRpts= (new DataAccess.DB.puCGDDB()).GetpuCGDInfo( nReturn )  ;

					//返回新的主键ID（该主键应该是自动生成的ID）指load到开始处
					txtCGDH.Text = oComRpts.sCGDH;

					myDataGridBind(int.Parse(txtPageIndex.Text),0 ,1);

				}
			}
			
			
			

			
		}

		

		/// <summary>
		/// 取消
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			
			// Discards the edits by reloading the stored page and row.
			SetEnabled( false );
			//重新绑定到原来记录
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
		}
		#endregion

		
		/// <summary>
		/// dgd的changed事件
		/// </summary>
		/// <param name="sender">事件对象</param>
		/// <param name="e">参数</param>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selecting a row loads it read-only and stores page and row so later rebinds return
			// here.
			int nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled( false );

			txtPageIndex.Text = dgd.CurrentPageIndex.ToString() ;
			txtItemIndex.Text = dgd.SelectedIndex.ToString() ;

		}

		/// <summary>
		/// datagrid的换页
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			
			// The new page opens at row 0, and the stored position is updated to match.
			myDataGridBind(e.NewPageIndex,0,0);		

			txtPageIndex.Text = dgd.CurrentPageIndex.ToString() ;
			txtItemIndex.Text = dgd.SelectedIndex.ToString() ;
		}


		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A search restarts at page 0, row 0 with the nCGDHH order.
			myDataGridBind(0,0,0);
		}

		private void ckbDetailFlag_CheckedChanged(object sender, System.EventArgs e)
		{
			SetEnabled( false );
			myUCButtonList.ibtListRefresh();
		}

		private void lbtnYLBH_Click(object sender, System.EventArgs e)
		{
		
			MaterialPicker.Visible = true ;
			MaterialPicker.myDataGridBind(0,0,sYCLBH.Text,1);
		}

		public void setsYCLBH(string sResult)
		{
		
			// Matches sResult against sYLBH or sYLJC; in SQL "and" binds tighter than "or", so the
			// sYLLB <> 'RH' test applies only to the sYLJC match.
			string sSQL = " select * from teYLDA where sYLBH ='" + SqlText(sResult) + "' or sYLJC ='" + SqlText(sResult) + "'and sYLLB <> 'RH' ";
			  
			System.Data.DataTable myTable = new PublicAccess().PublicSearchDataTable( sSQL );
			if(myTable.Rows.Count >0) 
			{
				// On a match the first row's trimmed sYLBH replaces the entered text; with no
				// match the field and price are left as they are.
				sYCLBH.Text = myTable.Rows[0]["sYLBH"].ToString().Trim() ;
				
				sSQL = @" SELECT dtBJRQ,  dlBJDJ,nYLBJID  FROM v_puYLBJ where sGYSBH = '" + SqlText(sGYSBH.Text) + 
					@"' and sYCLBH = '"+ SqlText(sYCLBH.Text) + @"'  order by dtBJRQ desc , nYLBJID desc "; 
			
					//获得该原料的最新报价
				myTable = new PublicAccess().PublicSearchDataTable( sSQL );
				// The price is the newest quote for this supplier and material, by dtBJRQ then
				// nYLBJID, shown with four decimals, e.g. 12.5 becomes 12.5000; with no quote it
				// is 0.
				if(myTable.Rows.Count >0) dlCGDJ.Text = decimal.Parse( myTable.Rows[0]["dlBJDJ"].ToString()).ToString("n4");
				else dlCGDJ.Text = "0";
			}
                
		}

		private void lbtnGYS_Click(object sender, System.EventArgs e)
		{
		
			SupplierPicker.Visible = true ;
			SupplierPicker.myDataGridBind(0,0,sGYSBH.Text,1);

		}

		public void setsGYSBH(string sResult)
		{
			sGYSBH.Text = sResult ;
		}



		private void lbtnCGDJ_Click(object sender, System.EventArgs e)
		{
			PriceQuotePicker.Visible = true ;
			PriceQuotePicker.myDataGridBind(0,0,sGYSBH.Text,sYCLBH.Text,1);

		}

		public void SetUnitPriceFromResult(string sResult)
		{
			dlCGDJ.Text = sResult ;
		}

		
		private void sGYSBH_TextChanged(object sender, System.EventArgs e)
		{
			setsGYSBH(sGYSBH.Text);
		}

		private void sYCLBH_TextChanged(object sender, System.EventArgs e)
		{
			// The TextChanged event is raised on the postback after the edit, so the material
			// lookup and price refresh happen then.
			setsYCLBH(sYCLBH.Text);
		}



		private void sSHDZ_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		

       
	}
}
