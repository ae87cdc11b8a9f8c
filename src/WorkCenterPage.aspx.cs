/*
 * Lists every row of prGZZX in a paged grid and lets the user view, insert, edit and delete one
 * row through a detail form beside the grid. On the first request the department drop-down is
 * filled, then the grid is bound, which selects a row and loads it into the form through
 * rGetDetail. The form stays disabled until Insert or Update enables it. The hidden txtID box
 * carries state between postbacks: 0 marks a new row being entered, and a positive value is the id
 * of the row shown. Save, Delete and Cancel all read txtID, and each write rebinds the grid so the
 * form shows stored data again.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess;
	using DataAccess.DB;
	using System.Web.UI;
	using System.Web.Security;


	public class WorkCenterPage : PageBase
	{
		/// <summary>
		/// User control whose Insert, Save, Delete, Cancel and Update buttons get their Click
		/// handlers attached in OnInit.
		/// </summary>
		public UCButtonList   myUCButtonList ;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.TextBox txtSql;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtSearch;
		protected System.Web.UI.WebControls.TextBox txtID;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox WCCODE;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox WorkCenterNameBox;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.DropDownList WCDEPTNAME;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox WCDES;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox WCPRINCIPAL;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox WCREALWORKTIMES;
		protected System.Web.UI.WebControls.TextBox WCWORKTIMES;
		protected System.Web.UI.WebControls.Label Label6;

		/// <summary>
		/// Grid query, ordered by sGZZXBH, with sSSBMMC looked up from a_dept by the stored
		/// department code; myDataGridBind and dgd_SelectedIndexChanged parse cell 0 of a grid row
		/// as the integer id passed to rGetDetail.
		/// </summary>
		private const string ListSql = "select nGZZXID,sGZZXBH ,sGZZXMC,sSSBMBH,sFZR,nBZGS,nPGGS,sGZZXBZ   "
			+ " ,sSSBMMC=(select deptname from a_dept where deptcode=sSSBMBH)  "
			+ " from prGZZX order by sGZZXBH " ;

		/// <summary>
		/// All setup runs only on the first request; postbacks keep the grid, the drop-down and the
		/// form through view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				// 撰写网页上面的语言
				LanguageChange myLanguageChange = new LanguageChange();    //实例化一个对象
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);

				// The drop-down must be filled before the grid is bound, because rGetDetail
				// selects the row's department by value in this list and otherwise finds nothing.
				myBindDdlCurrency() ;

				txtSql.Text = ListSql ;	

				this.PageRefresh(); 
			}

		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit( e );
			// Global Declaration
			CALDETEC_PageInit(this);
			// DataGrid 控制按钮
			this.myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click +=  new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click) ;
		}

		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#region 自定义函数
		/// <summary>
		/// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. ab'c
		/// becomes ab''c; null is returned unchanged.
		/// </summary>
		private static string SqlText(string s)
		{
			return s == null ? s : s.Replace("'", "''");
		}

		/// <summary>
		/// True only when s parses as a decimal with Float style under the invariant culture:
		/// "12.5", "-3" and "1e2" pass, while "1,5", "" and null fail. Callers use it to decide
		/// whether a statement that embeds the text without quotes is run.
		/// </summary>
		private static bool IsSqlNumber(string s)
		{
			decimal d;
			return s != null && decimal.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d);
		}

		/// <summary>
		/// Fills WCDEPTNAME with rows of a_dept whose depttype is 1, using trimmed codes as values
		/// and trimmed names as text.
		/// </summary>
		private void myBindDdlCurrency()
		{
			string sWhere, sSql ;

			// Restricts departments to the session's nLeaderID: with 3 the clause is "and ( nFGSID
			// =3 or 3 = 0 )", keeping only nFGSID 3, while 0 makes "0 = 0" true for every row. A
			// missing session value makes ToString throw.
			sWhere = " and ( nFGSID =" + Session["nLeaderID"].ToString() + " or "
				+Session["nLeaderID"].ToString() +" = 0 ) " ;	

			sSql = " select  rtrim(DeptCode) as DeptCode    , rtrim( DeptName) as DeptName from a_dept where depttype=1 "
				+ sWhere + "  order by DeptCode " ;	

			PublicAccess DB = new PublicAccess() ;
			DataTable dt = DB.PublicSearchDataTable(sSql);

			// 绑定数据集
			this.WCDEPTNAME.Items.Clear() ; 
			this.WCDEPTNAME.DataSource = dt ;
			this.WCDEPTNAME.DataValueField = "DeptCode" ;
			this.WCDEPTNAME.DataTextField = "DeptName";
			this.WCDEPTNAME.DataBind() ;

			// The placeholder is inserted after DataBind, which rebuilds the item list; its value
			// equals its text, so that text is what SelectedItem.Value yields if it stays
			// selected.
			this.WCDEPTNAME.Items.Insert(0,new ListItem ( "-请选择-",  "-请选择-"));

		}

		private void PageRefresh()
		{ 
			myDataGridBind(0, 0 );	
		}

		/// <summary>
		/// Requeries all rows, binds the requested page and selects row nRowIndex on it, then loads
		/// that row into the form and disables editing.
		/// </summary>
		private void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			// 访问数据库
			string strSql = ListSql ;
			PublicAccess DB = new PublicAccess() ;
			DataTable dt = DB.PublicSearchDataTable(strSql);

			// 绑定数据集				     					
			this.dgd.DataSource = dt ;
			// A page index past the page count falls back to page 0, e.g. page 4 asked for with 3
			// pages.
			if ( this.dgd.PageCount > nPageIndex )
				this.dgd.CurrentPageIndex = nPageIndex ;
			else
				this.dgd.CurrentPageIndex = 0 ;

			// 数据绑定和设置默认记录
			this.dgd.DataBind();
			int nID = 0 ;
			// When the page has no row at nRowIndex, such as an empty table, nID stays 0 and
			// rGetDetail leaves the form cleared.
			if ( this.dgd.Items.Count > nRowIndex )
			{
				this.dgd.SelectedIndex = nRowIndex;
				nID = int.Parse(this.dgd.SelectedItem.Cells[0].Text);
			}

			// 显示主体记录详情
			this.rGetDetail (nID);

			// 关闭页面的编辑功能
			this.SetEnabled(false) ; 
		}

		/// <summary>
		/// Toggles the seven editable fields together; txtID is not among them.
		/// </summary>
		private void SetEnabled(bool b)
		{
			this.WCCODE.Enabled = b  ;   
			this.WorkCenterNameBox.Enabled = b  ;   
			this.WCDEPTNAME.Enabled = b  ;   
			this.WCDES.Enabled = b  ;   
			this.WCPRINCIPAL.Enabled = b  ;   
			this.WCREALWORKTIMES.Enabled = b  ;   
			this.WCWORKTIMES.Enabled = b  ;   
		}

		/// <summary>
		/// Clears the form to defaults (both time boxes "0"), records nID in txtID, and for a
		/// positive nID loads that row; if no row matches, the form stays cleared while txtID keeps
		/// nID.
		/// </summary>
		private void rGetDetail(int nID)
		{
			this.WCCODE.Text = "";
			this.WorkCenterNameBox.Text ="";
			this.WCDES.Text="";
			this.WCPRINCIPAL.Text="";
			this.WCREALWORKTIMES.Text="0";
			this.WCWORKTIMES.Text="0";
			this.txtID.Text =nID.ToString();

			if (nID > 0 )
			{
				// 访问数据库
				string strSql = " select  nGZZXID,sGZZXBH ,sGZZXMC,sSSBMBH,sFZR,nBZGS,nPGGS,sGZZXBZ  from prGZZX where nGZZXID = " + nID.ToString()  ;
				PublicAccess DB = new PublicAccess() ;
				DataTable dt = DB.PublicSearchDataTable(strSql);

				if ( dt.Rows.Count > 0 )
				{
					this.WCCODE.Text  = dt.Rows[0]["sGZZXBH"].ToString().Trim() ;
					this.WorkCenterNameBox.Text  = dt.Rows[0]["sGZZXMC"].ToString().Trim() ;
					this.WCDES.Text  = dt.Rows[0]["sGZZXBZ"].ToString().Trim() ;
					this.WCPRINCIPAL.Text  = dt.Rows[0]["sFZR"].ToString().Trim() ;
					this.WCREALWORKTIMES.Text  = dt.Rows[0]["nPGGS"].ToString().Trim() ;
					this.WCWORKTIMES.Text  =dt.Rows[0]["nBZGS"].ToString().Trim() ; 

					try
					{
						// Clearing the selection first keeps two items from being selected at
						// once, which a DropDownList rejects when it renders.
						this.WCDEPTNAME.SelectedIndex = -1 ;
						// FindByValue returns null when the stored code is not in the list, and
						// the empty catch then swallows the exception, leaving no item explicitly
						// selected.
						this.WCDEPTNAME.Items.FindByValue(dt.Rows[0]["sSSBMBH"].ToString().Trim()).Selected = true ;
					}
					catch
					{}
				}
			}
		}
		#endregion

		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// Zero sends the next Save down the insert branch.
			this.txtID.Text = "0" ;			//如果没有新增的主记录，为编辑状态是的标志
			this.rGetDetail(0) ;
			this.SetEnabled(true) ;
		}
		
		/// <summary>
		/// Deletes the row whose id is in txtID, but only when that text is numeric, then rebinds
		/// to the first row of the first page whether or not anything was deleted.
		/// </summary>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			string strSql ;
			strSql = " delete  FROM prGZZX where nGZZXID  = " + txtID.Text  ;

			PublicAccess DB = new PublicAccess() ;
			if (IsSqlNumber(txtID.Text))
				DB.SQLExecute(strSql);

			myDataGridBind(0, 0);
		}
		
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			// txtID keeps the shown row's id, so the next Save takes the update branch.
			this.SetEnabled(true) ;
		}
		
		/// <summary>
		/// Chooses insert or update from txtID; int.Parse throws if txtID is not an integer.
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			string strSql =" " ;

			if (int.Parse(this.txtID.Text) ==0 )
			{
				// The code is upper-cased, the session's sUserName and getdate() are stored with
				// the row, and both time values are embedded without quotes.
				strSql = " Insert prGZZX ( sGZZXBH ,sGZZXMC,sSSBMBH,sFZR,nBZGS,nPGGS,sGZZXBZ,sYHID ,dtXTSJ )"  
					+ "Values ( '"
					+  SqlText(this.WCCODE.Text.ToUpper()) + "','"
					+ SqlText(this.WorkCenterNameBox.Text) + "','"
					+ SqlText(this.WCDEPTNAME.SelectedItem.Value) + "','"
					+ SqlText(this.WCPRINCIPAL.Text) + "',"     
					+ this.WCWORKTIMES.Text +"," 
					+ this.WCREALWORKTIMES.Text + ",'"
					+ SqlText(this.WCDES.Text)	+ "','"
					+ SqlText(Session["sUserName"].ToString()) +"',getdate()) "  ;

				PublicAccess DB = new PublicAccess() ;
				// Runs only when both time boxes are numeric; otherwise nothing is written, the
				// grid is still rebound and no message is shown.
				if (IsSqlNumber(this.WCWORKTIMES.Text) && IsSqlNumber(this.WCREALWORKTIMES.Text))
					DB.SQLExecute(strSql);

				this.myDataGridBind(dgd.CurrentPageIndex, 0);
			}
			else
			{
				strSql = " update prGZZX set  sGZZXBH ='"
					+  SqlText(this.WCCODE.Text.ToUpper()) + "' , sGZZXMC ='"
					+ SqlText(this.WorkCenterNameBox.Text) + "' , sGZZXBZ ='"
					+ SqlText(this.WCDES.Text) + "' , sFZR ='"
					+ SqlText(this.WCPRINCIPAL.Text) + "' , nBZGS = " 
					+ this.WCWORKTIMES.Text +" ," 
					+ " nPGGS = " + this.WCREALWORKTIMES.Text + " , sSSBMBH ='"
					+ SqlText(this.WCDEPTNAME.SelectedItem.Value.ToUpper()) 
					+ "' where nGZZXID = " + txtID.Text ;

				PublicAccess DB = new PublicAccess() ;
				if (IsSqlNumber(this.WCWORKTIMES.Text) && IsSqlNumber(this.WCREALWORKTIMES.Text))
					DB.SQLExecute(strSql);

				// Keeps the current page and row index; since the grid is ordered by sGZZXBH,
				// changing the code can move the edited row, so a different row may end up
				// selected.
				this.myDataGridBind(dgd.CurrentPageIndex, this.dgd.SelectedIndex );
				
			}
			myUCButtonList.ibtListRefresh();	
		}
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// A stored row is reloaded to discard edits; for a new row (id 0) the entered text is
			// left in place but disabled.
			if ( int.Parse(this.txtID.Text) > 0)
				this.rGetDetail(int.Parse(this.txtID.Text));
			this.SetEnabled(false) ;
		}

		// 跳到另一条记录
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID = int.Parse(this.dgd.SelectedItem.Cells[0].Text);
			this.rGetDetail(nID);
			this.SetEnabled(false) ; 
		}

		// 跳到另一页时
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// A page change always selects the first row of the new page.
			myDataGridBind(e.NewPageIndex, 0 );
		}
       		
	}


}
