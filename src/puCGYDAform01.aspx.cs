/*
 * Maintains puCGYDA records through a paged grid and a detail panel, handing table-specific
 * loading, saving, deleting and panel state to WebTools objects keyed by txtTableName's text. Cell
 * 0 of a grid row holds the nCGYID that decides which record the panel loads. txtPageIndex and
 * txtItemIndex remember the grid position across postbacks, so Save, Cancel and Delete return to
 * it. The UCButtonList buttons move txtStatus between Insert and Update, and ibtSave_Click reads
 * that status to choose InsertRecord or UpdateRecord.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using DataAccess.DB; 

namespace Web2004
{
	/// <summary> 
	/// 采购员档案 
	/// </summary>
	public class puCGYDAform01 : PageBase
	{
		#region 定义变量 
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid ArchiveGrid;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName; 
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex; 
		protected System.Web.UI.WebControls.TextBox txtItemIndex; 
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox nCGYID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox sCGYBH;
		protected System.Web.UI.WebControls.Label 采购员名称;
		protected System.Web.UI.WebControls.TextBox sCGYMC;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
		protected System.Web.UI.WebControls.Label txtStatus;
		#endregion 定义变量 
		#region Page_Load 
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Search table setup runs on every request, not only the first, so tbSearch is ready
			// before any click handler reads it.
			WebTools myWebTools = new WebTools( this.txtTableName.Text , this ) ;

			myWebTools.InitSearchTable( tbSearch ) ; 

			if (!this.IsPostBack) 
			{
				LanguageChange myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);
				this.SetEnabled( false ) ;  
				// txtPageIndex and txtItemIndex must hold integers here, or int.Parse throws.
				myDataGridBind( int.Parse(this.txtPageIndex.Text) , int.Parse(this.txtItemIndex.Text) ) ; 
			}
		}
		#endregion Page_Load 
		#region OnInit
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit( this )  ;
			// The shared button bar's click events are attached here, next to the designer-wired
			// grid and search events.
			this.myUCButtonList.ibtInsert.Click   += new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click   += new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
		}

		#endregion 

		#region Web 窗体设计器生成的代码
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ArchiveGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ArchiveGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
 
		#endregion 
		#region myDataGridBind 
		private void myDataGridBind( int nPageIndex , int nRowIndex  )
		{
			WebTools myWebTools = new WebTools( this.txtTableName.Text , this ) ;
			// The returned condition is placed straight between the table name and order by, so it
			// must be empty or a complete where clause.
			string sConditon = myWebTools.sGetSearchSQL( tbSearch ) ; 

			string sql= " select  nCGYID, sCGYBH , sCGYMC , sYHID , dtXTSJ from puCGYDA " + sConditon + " order by sCGYBH "  ; 
		 

			PublicAccess myPublicAccess = new  PublicAccess();
			System.Data.DataTable  myDataTable = myPublicAccess.PublicSearchDataTable( sql ) ; 

			ArchiveGrid.DataSource = myDataTable ; 

			if ( ArchiveGrid.PageCount > nPageIndex )
				ArchiveGrid.CurrentPageIndex = nPageIndex; 
			else
				ArchiveGrid.CurrentPageIndex = 0;  

			// If the page index is out of range for the new data, DataBind throws, and the bind is
			// retried from page 0.
			try
			{
				ArchiveGrid.DataBind();
			} 
			catch
			{
				ArchiveGrid.CurrentPageIndex = 0;
				ArchiveGrid.DataBind();
			}

			// nID stays 0 when the requested row is missing, e.g. nRowIndex 5 with 3 rows clears
			// the selection and loads detail for id 0.
			int nID = 0 ;
			if ( ArchiveGrid.Items.Count > nRowIndex )   
			{
				ArchiveGrid.SelectedIndex = nRowIndex; 
				nID = int.Parse( ArchiveGrid.SelectedItem.Cells[0].Text ) ;
			}
			else
				ArchiveGrid.SelectedIndex = -1;

			rGetDetail( nID ) ;

			// After every rebind the panel is read-only until Insert or Update enables it.
			this.SetEnabled( false ) ;  
		}
		#endregion 
		#region SetEnabled 
		private void SetEnabled( bool b )
		{
			new WebTools( this.txtTableName.Text , this ).SetPanelStatus( b ) ; 
		}
		#endregion 
		#region rGetDetail 
		private void rGetDetail( int nID )
		{
			new WebTools( this.txtTableName.Text , this ).InvokeDBGetDetail( nID ) ; 
		}
		#endregion 

		#region ibtInsert_Click 
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// Loads detail for id 0 and enables the panel, and the Insert status tells
			// ibtSave_Click to insert instead of update.
			rGetDetail( 0 ) ;
			SetEnabled( true ) ;
			txtStatus.Text = "Insert" ; 
		}
		#endregion 
		#region ibtDelete_Click 
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing is deleted unless a row is selected.
			if ( this.ArchiveGrid.Items.Count == 0 || this.ArchiveGrid.SelectedItem == null )
				return ;
			int nID = int.Parse( ArchiveGrid.SelectedItem.Cells[0].Text ) ; 

			//删除之前记录日志
			DataDictionaryDB db=new  DataDictionaryDB();
			// The log entry is written before the delete, while the record still exists.
			db.WriteLog ( Session["nUserID"].ToString() , this.txtTableName.Text , nID.ToString() , "删除前的值"    ) ;

			new WebTools( this.txtTableName.Text , this ).InvokeDBDelete( nID ) ; 
			// Rebinding at the stored position handles a now-shorter list: an index past the end
			// leaves no row selected and loads detail for 0.
			myDataGridBind(int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text) ) ; 
		}
		#endregion 
		#region ibtUpdate_Click 
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled( true ) ;
			txtStatus.Text = "Update" ; 
		}
		#endregion  
		#region ibtSave_Click 
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nResult = 0;
			if (nResult == -1)  //重复
				myUCButtonList.ibtListSaveAndCancel( );
			// Any status other than Insert, including an empty one, saves as an update.
			if ( this.txtStatus.Text != "Insert" )
			{
				nResult = new WebTools( this.txtTableName.Text , this )
					.InvokeDBMethod("UpdateRecord"); 
				if (nResult == -1)  //重复
					myUCButtonList.ibtListSaveAndCancel( ); 
			}
			else
			{
 
				// Before inserting, a TextBox named sYHID is stamped with the session's nUserID.
				// The exact type-name test means a subclass of TextBox is not matched.
				System.Web.UI.Control mycntCreatePerson =  new WebTools( this.txtTableName.Text , this ).MyFindControl( this  ,  "sYHID"  ) ;  
				if ( mycntCreatePerson != null )
				{
				  switch ( mycntCreatePerson.GetType().ToString() )
				  {
					  case "System.Web.UI.WebControls.TextBox":
						  try
						  {
							   ((TextBox)mycntCreatePerson).Text = Session["nUserID"].ToString() ; 				 
						  }
						  catch
						  {
						  }
						  break;
				  }
				}
				nResult = new WebTools( this.txtTableName.Text , this ).InvokeDBMethod("InsertRecord");
				if (nResult == -1)   //重复
					myUCButtonList.ibtListSaveAndCancel( );
			}

			// A -1 result skips the rebind, so the panel keeps what the user entered instead of
			// reloading.
			if (nResult != -1)
				myDataGridBind(int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text) ) ; 
		}

		#endregion 
		#region ibtCancel_Click 
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled( false ) ;
			myDataGridBind(int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text) ) ; 
		}
		#endregion 
		#region dgd_SelectedIndexChanged 
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selecting a row loads its detail read-only and stores the position for later
			// rebinds.
			int nID = int.Parse( ArchiveGrid.SelectedItem.Cells[0].Text ) ;
			rGetDetail( nID ) ;
			SetEnabled( false ) ;
			this.txtPageIndex.Text = ArchiveGrid.CurrentPageIndex.ToString () ;
			this.txtItemIndex.Text = ArchiveGrid.SelectedIndex.ToString () ;
		}
		#endregion 

		#region dgd_PageIndexChanged 
		private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			myDataGridBind( e.NewPageIndex , 0 ) ;
 
			// CurrentPageIndex is read back after the bind rather than taken from NewPageIndex,
			// because the bind may have fallen back to page 0.
			this.txtPageIndex.Text = ArchiveGrid.CurrentPageIndex.ToString () ;
			this.txtItemIndex.Text = ArchiveGrid.SelectedIndex.ToString () ;

		}
		#endregion 

		#region btnSearch_Click 
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search always starts from the first page and first row.
			this.txtPageIndex.Text = "0" ;
			this.txtItemIndex.Text = "0" ;
			myDataGridBind( int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text) ) ; 
		}
		#endregion 
	}
}
