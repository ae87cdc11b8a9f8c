/*
 * Maintains company records from A_Companies through a paged list, a search table and a detail
 * panel whose fields come from the dictionary entry named in txtTableName. When that entry exists,
 * Page_Load rebuilds the detail and search controls on each request and binds the list on first
 * load; the grid is not built by WebTools here. myDataGridBind runs a fixed company query with the
 * search filter, restores the page and row kept in txtPageIndex and txtItemIndex, loads that row's
 * detail and locks the panel. Insert and Update unlock the panel and set txtStatus, which
 * ibtSave_Click reads to choose between the insert and update methods.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public class syCompanies : PageBase
	{
		public UCButtonList myUCButtonList ; 
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Table tbDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// The page and row indices survive postbacks in these text boxes and must stay integers,
		/// since each refresh parses them.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
		protected System.Web.UI.WebControls.Label lblCaption;
		/// <summary>
		/// Holds "Insert" or "Update" from the click that unlocks the panel until the save.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string ss =  txtTableName.Text  ; 

			DataAccess.Stru.DataDictionaryDetail objDDD = new DataAccess.DB.DataDictionaryDB().GetTableInfo(ss) ;
			// Without a dictionary entry the page stops here, so nothing is built or bound.
			if (objDDD== null )
				return;
			lblCaption.Text = objDDD.sObjectCaptionCn + "--列表";
			lblDetailCaption.Text =  objDDD.sObjectCaptionCn + "--明细" ;

			WebTools objMyWebTools = new WebTools(txtTableName.Text, this);
			// Runs on postbacks too, so the code-built controls exist again before their events
			// and posted values are handled.
			objMyWebTools.InitPanel(tbDetail);
			objMyWebTools.InitSearchTable(tbSearch);

			if (!this.Page.IsPostBack)
			{
			
				LanguageChange objProcess = new LanguageChange();
				objProcess.WriteControlText(this);
				objProcess.ReadControlText(this);

				myDataGridBind( int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text)) ; 
				SetEnabled(false) ;
			}
		}

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			myUCButtonList.ibtInsert.Click += new EventHandler( ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new EventHandler( ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new EventHandler( ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new EventHandler( ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new EventHandler( ibtUpdate_Click);
		}

		#region 代码生成器生成的方法
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		private void myDataGridBind( int nPageIndex , int nRowIndex ) //显示主窗体列表同时定位当前页
		{
		    WebTools objMyWebTools = new WebTools(txtTableName.Text, this);
		    string ss =  objMyWebTools.sGetSearchSQL(tbSearch);  
		    ss += " order by CompanyID  " ;

		    // The search text is appended directly after the table name, so sGetSearchSQL has to
		    // return either nothing or a clause that begins with its own WHERE.
		    string sqltext =  " select CompanyID , CompanyName ,  ShopCard, QualificationNo , JuridicalPerson " +
				      "	, Tel 	, FAX from A_Companies " + ss ;
		    PublicAccess objPA = new PublicAccess() ;
		    DataTable dt = objPA.PublicSearchDataTable(sqltext);
		    dgd.DataSource = dt ;
            // PageCount here still reflects the earlier binding. If the new result has fewer
            // pages, DataBind fails, and the catch retries on page 0.
            if (dgd.PageCount > nPageIndex )
                dgd.CurrentPageIndex =  nPageIndex  ;
            else
                dgd.CurrentPageIndex =  0 ;
            try
            {
                dgd.DataBind() ;
            }
            catch
            {
                dgd.CurrentPageIndex =  0 ;
                dgd.DataBind();
            }
		    int nid = 0 ;
		    // If the stored row no longer exists on the page, the grid is left with no selection
		    // and ID 0 goes to rGetDetail.
		    if (dgd.Items.Count > nRowIndex )
		    {
		        dgd.SelectedIndex = nRowIndex  ; 
		        // The selected row's cell 0 must hold an integer ID, or int.Parse throws.
		        nid =  int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text)  ; 
		    }
		    else
		        dgd.SelectedIndex=-1;
		    rGetDetail( nid) ; 
		    // Because the refresh always ends locked, handlers that want editing unlock the panel
		    // after calling it.
		    SetEnabled(false) ; 
		}
		 
		private void SetEnabled(bool  b )
		{
		     WebTools objMyWebTools = new WebTools(txtTableName.Text, this);
		     objMyWebTools.SetPanelStatus(b) ; 
		}

		private void rGetDetail(int  nID) //右半部窗体的数据库编程 
		{
		    WebTools objMyWebTools = new WebTools(txtTableName.Text, this);
		    objMyWebTools.InvokeDBGetDetail(nID);   
		}
		 
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
		    myDataGridBind( int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text))  ;
		    // The detail for ID 0 is loaded after the refresh, and only then is the panel unlocked
		    // for entry.
		    rGetDetail(0) ;  //不一定是0
		    SetEnabled(true) ; 
		    txtStatus.Text = "Insert" ;
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Returns when the list is empty or no row is selected, since SelectedItem would be
			// null.
			if( dgd.Items.Count == 0 || dgd.SelectedItem == null  )
				return;
		    int id =  int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text)  ; 
			// The log entry is written before the delete. A missing Session["nUserID"] makes
			// ToString throw, and the record is then not deleted.
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(), txtTableName.Text , id.ToString(),"删除前的值") ; 
			WebTools objMyWebTools = new WebTools(txtTableName.Text, this);
			objMyWebTools.InvokeDBDelete(id);
			myDataGridBind( int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text))  ;
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
		    myDataGridBind( int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text))  ;
		    SetEnabled(true);
		    txtStatus.Text = "Update" ;
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nResult = 0 ;

		    // Every status except "Insert", an empty one included, goes to UpdateRecord.
		    if (txtStatus.Text != "Insert" )
		        nResult = new WebTools(txtTableName.Text, this).InvokeDBMethod("UpdateRecord");
		    else
		    {
		        System.Web.UI.Control mycontrol;
		        mycontrol = MyFindControl(this,"sYHID" );
		        if (mycontrol != null )
		        {
		            // Only a control whose runtime type is exactly TextBox gets the user ID.
		            // Failures are swallowed, leaving the field unchanged.
		            switch(mycontrol.GetType().ToString()) 
		            {
		                case "System.Web.UI.WebControls.TextBox" :
		                    try
		                    {
		                        ((TextBox)mycontrol).Text  = Session["nUserID"].ToString() ;
		                    }
		                    catch{}
		                    break ;
		            }
		        }
		        nResult = new WebTools(txtTableName.Text, this).InvokeDBMethod("InsertRecord");
		    }

			// Both codes alert about an incorrect supplier or material number. The early return
			// skips the refresh, so the panel stays editable with the entered values.
			if ( (nResult == -10005) || (nResult == -10004 ) ) 
			{
				myUCButtonList.ibtListSaveAndCancel() ;
				string alertmsg = "<script language= " + "javascript>" + "alert('供应商编号或物料编号不正确!');" + "</script>" ;
				Response.Write(alertmsg);
				return ; 
			}

		   myDataGridBind( int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text))  ;
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
		    SetEnabled(false);
		    myDataGridBind( int.Parse(txtPageIndex.Text) , int.Parse(txtItemIndex.Text))  ;
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		    int id =  int.Parse(((TableRow)dgd.SelectedItem).Cells[0].Text);
		    rGetDetail(id) ; 
		    SetEnabled(false);
		    // The position is stored before rebinding so later postbacks land on this row; the
		    // rebind loads the same detail again.
		    txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
		    txtItemIndex.Text = dgd.SelectedIndex.ToString();
		    myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
		    // Set CurrentPageIndex to the page the user clicked.
		    myDataGridBind(e.NewPageIndex,0);
		    // Read after binding, so an out-of-range page shows as 0, and an empty page gives a
		    // row index of -1.
		    txtPageIndex.Text = dgd.CurrentPageIndex.ToString();
		    txtItemIndex.Text = dgd.SelectedIndex.ToString();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
		    // A new search restarts at the first row of the first page, because the old position
		    // may not exist in the new result.
		    txtPageIndex.Text = "0";
		    txtItemIndex.Text = "0";
		    myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}
	}
}
