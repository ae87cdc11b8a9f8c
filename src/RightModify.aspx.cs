/*
 * Shows the system operations that belong to one page code and lets the user tick them, keeping
 * the ticked operation IDs as a comma-separated string in Session["sOperateList"]. Page_Load reads
 * the page code from the request once and stores it in txtsPageCode, which every later bind and
 * query reads. SystemOperateBind loads the operations, keeps the page index in range, binds the
 * grid and then sets each row's checkbox from the session list and from Session["RightStatus"].
 * The row and select-all handlers edit the session string, and the select-all handler and paging
 * rebind so the ticks are redrawn.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using DataAccess;
	using DataAccess.Stru;
	using DataAccess.DB;
	using System.Web;
	using System.Web.UI.WebControls;

	public class RightModify : PageBase
		{
			/// <summary>
			/// Grid of operations: the first cell of each row holds the operation ID and the second
			/// holds the chkSelect checkbox that the code reads and sets.
			/// </summary>
			protected System.Web.UI.WebControls.DataGrid dgdSystemOperate;
			protected System.Web.UI.WebControls.CheckBox chkSelectAll;
			/// <summary>
			/// Keeps the page code across postbacks, since a text box's text round-trips with the
			/// page; every query here filters by it.
			/// </summary>
			protected System.Web.UI.WebControls.TextBox txtsPageCode;

			private void Page_Load(object sender, System.EventArgs e)
			{
				// Put user code to initialize the page here
				if(!this.Page.IsPostBack)
				{
					LanguageChange myLanguageChange = new LanguageChange();
					myLanguageChange.WriteControlText(this);
					myLanguageChange.ReadControlText(this);

					// Without sPageCode the grid and select-all box are hidden, but PageRefresh
					// still runs with an empty page code.
					if (Request.Params["sPageCode"]!=null)
						this.txtsPageCode.Text = Request.Params["sPageCode"].ToString();
					else
					{
						dgdSystemOperate.Visible = false;
						chkSelectAll.Visible = false;
					}
					PageRefresh() ;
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
				this.dgdSystemOperate.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdSystemOperate_PageIndexChanged);
				this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
				this.Load += new System.EventHandler(this.Page_Load);

			}
			#endregion

			private void PageRefresh()
			{
				// Select-all is usable only when Session["RightStatus"] is set; the same flag
				// enables or disables each row checkbox in SystemOperateBind.
				if (Session["RightStatus"] == null)
					chkSelectAll.Enabled = false;
				SystemOperateBind() ;		// 系统操作绑定
			}

			private void SystemOperateBind()
			{
				int i,j ;
				string sPageCode = txtsPageCode.Text ;
				SystemOperateDB mySystemOperateDB = new SystemOperateDB() ;
				// Single quotes in the page code are doubled so the value stays one SQL string
				// literal; chkSelectAll_CheckedChanged runs the same query.
				SystemOperateDetail[] mySystemOperateDetail = mySystemOperateDB.GetSystemOperateInfo("*","sOperatePageCode","='"+sPageCode.ToString().Replace("'", "''") + "'") ;
				DataTable dt =ArraryToDataTable.rConvertArraryToDataTable(mySystemOperateDetail,typeof(SystemOperateDetail)) ;
				dgdSystemOperate.DataSource = dt ;

				//datagrid的索引是从0开始的,
				j = dt.Rows.Count;
				// Page count is rows divided by page size, rounded up: 25 rows at size 10 give 3
				// pages, so an index of 3 or more, or a negative one, resets to 0. With no rows
				// the count is 0 and the index always resets.
				if( j%dgdSystemOperate.PageSize == 0)
					i = j / dgdSystemOperate.PageSize;
				else
					i = j / dgdSystemOperate.PageSize + 1;
				//这是分页时重要的一步,否则列表页会出现空表.
				if(i <= dgdSystemOperate.CurrentPageIndex || dgdSystemOperate.CurrentPageIndex<0)
					dgdSystemOperate.CurrentPageIndex = 0;
				dgdSystemOperate.DataBind() ;
			
				// Only a selection that now falls outside the bound rows is cleared; a valid one
				// is kept.
				if(dgdSystemOperate.SelectedIndex == -1 || dgdSystemOperate.SelectedIndex >= dgdSystemOperate.Items.Count)
					dgdSystemOperate.SelectedIndex = -1 ;
				for(i=0; i<dgdSystemOperate.Items.Count; i++)
				{
					// Both sides are padded with commas so IDs match whole: ",3,5" becomes
					// ",3,5,", which contains ",5," but not ",35,". When the session list is
					// absent the checkboxes keep their bound state.
					if (Session["sOperateList"] != null)
					{
						string sOperateList = Session["sOperateList"].ToString() + "," ;
						if (sOperateList.IndexOf("," + dgdSystemOperate.Items[i].Cells[0].Text + ",") == -1)
							((CheckBox)dgdSystemOperate.Items[i].Cells[1].FindControl("chkSelect")).Checked = false;
						else
							((CheckBox)dgdSystemOperate.Items[i].Cells[1].FindControl("chkSelect")).Checked = true ;
					}
					if (Session["RightStatus"] == null)
						((CheckBox)dgdSystemOperate.Items[i].Cells[1].FindControl("chkSelect")).Enabled = false ;
					else
						((CheckBox)dgdSystemOperate.Items[i].Cells[1].FindControl("chkSelect")).Enabled = true ;
				}
			}


			/// <summary>
			/// Finds the row through the checkbox's parent cell and that cell's parent row, then
			/// reads the operation ID from the row's first cell.
			/// </summary>
			protected void chk_CheckedChanged(object sender, System.EventArgs e)
			{
				CheckBox chk=(CheckBox)sender;

				//指触发故事的是哪一行
				//因为checked是放在某一个cell里面呀，所以要先找到cell的入口
				//用parent方法找到的parent控件的类型是Control，所以用强制类型转换

				//被Check该复选按钮的行信息
				DataGridItem dgi=(DataGridItem)((TableCell)chk.Parent).Parent;

				string sSystemOperateID = dgdSystemOperate.Items[dgi.ItemIndex].Cells[0].Text;

				string sOperateList ;
				if (((CheckBox)sender).Checked == true)
				{
					// Ticking appends ",ID"; with no list yet the null session value concatenates
					// as empty, giving e.g. ",7".
					Session["sOperateList"] = Session["sOperateList"] + "," + sSystemOperateID ;
				}
				else
				{
					// Unticking pads a trailing comma, replaces ",ID," with a single comma and
					// drops the last character: ",3,5" becomes ",3,5,", then ",3,", then ",3".
					sOperateList = Session["sOperateList"].ToString() + "," ;
					sOperateList = sOperateList.Replace("," + sSystemOperateID.ToString() + ",",",") ; 
					sOperateList = sOperateList.Substring(0,sOperateList.Length -1) ;
					Session["sOperateList"] = sOperateList ;
				}
			}
			private void dgdSystemOperate_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
			{
				dgdSystemOperate.CurrentPageIndex = e.NewPageIndex;
				SystemOperateBind() ;
			}
			/// <summary>
			/// Applies to every operation of the page code, not only the visible grid page, then
			/// rebinds so the row checkboxes show the new list.
			/// </summary>
			private void chkSelectAll_CheckedChanged(object sender, System.EventArgs e)
			{
				int i ;
				string sPageCode = txtsPageCode.Text ;
				SystemOperateDB mySystemOperateDB = new SystemOperateDB() ;
				SystemOperateDetail[] mySystemOperateDetail = mySystemOperateDB.GetSystemOperateInfo("*","sOperatePageCode","='"+sPageCode.ToString().Replace("'", "''") + "'") ;
				string sOperateList = "" ;
				if (chkSelectAll.Checked) 
				{
					for(i=0; i<mySystemOperateDetail.Length; i++)
					{
						// With no list yet, "0," is searched; it contains no ",ID,", so the ID is
						// appended and the first append yields ",ID".
						if (Session["sOperateList"] != null)
							sOperateList=Session["sOperateList"].ToString() + "," ;
						else
							sOperateList="0," ;
						if (sOperateList.IndexOf("," + mySystemOperateDetail[i].nSystemOperateID.ToString() + ",") == -1)
							Session["sOperateList"] = Session["sOperateList"] + "," + mySystemOperateDetail[i].nSystemOperateID.ToString();
					}
				}
				else
				{
					for(i=0; i<mySystemOperateDetail.Length; i++)
					{
						if (Session["sOperateList"] != null)
							sOperateList=Session["sOperateList"].ToString() + ",";
						else
							sOperateList="0,";
						// The padded string is what gets stored, so the list keeps a trailing
						// comma; the next pass pads it again and the ",ID," search still matches.
						if (sOperateList.IndexOf("," + mySystemOperateDetail[i].nSystemOperateID.ToString() + ",")!=-1)
							Session["sOperateList"] = sOperateList.Replace("," + mySystemOperateDetail[i].nSystemOperateID.ToString() + ",", ",");
					}
				}
				SystemOperateBind() ;

			}
		}
}
