/*
 * Lists, searches and edits user records. On first load it fills ddlEnterprise and
 * ddlsCompanyName, then PageRefresh binds the department grid (dgdCompany) and the user grid
 * (dgdUser). UserBind filters users by the code and name prefixes in TextBox1 and TextBox2, either
 * across all users or within the selected dgdCompany row. It then calls UserDisplay to copy the
 * selected user into the edit boxes. The button-list handlers unlock the boxes through
 * SetUserStatus and store "Insert" or "Update" in txtStatus, which ibtSave_Click reads on a later
 * postback to choose between insert and update. Negative data-layer return codes are looked up and
 * shown in a script alert.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	/// <summary>
	/// 摘要: 用户管理
	/// </summary>
	public class UserManage : Web2004.PageBase
	{
		public Web2004.UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid dgdUser;
		protected System.Web.UI.WebControls.Label lblnUserID;
		protected System.Web.UI.WebControls.TextBox txtnUserID;
		protected System.Web.UI.WebControls.Label lblsUserCode;
		protected System.Web.UI.WebControls.Label lblsName;
		protected System.Web.UI.WebControls.TextBox txtsUserCode;
		protected System.Web.UI.WebControls.TextBox txtsName;
		protected System.Web.UI.WebControls.Label lblsPassword;
		protected System.Web.UI.WebControls.TextBox txtsPassword;
		protected System.Web.UI.WebControls.Label lblsEMailAddress;
		protected System.Web.UI.WebControls.TextBox txtsEMailAddress;
		protected System.Web.UI.WebControls.Label lblsPosition;
		protected System.Web.UI.WebControls.TextBox txtsPosition;
		protected System.Web.UI.WebControls.Label lblsDuty;
		protected System.Web.UI.WebControls.TextBox txtsDuty;
		protected System.Web.UI.WebControls.Label lblnWorkGradeID;
		protected System.Web.UI.WebControls.Label lblsCreateDate;
		protected System.Web.UI.WebControls.TextBox txtsCreateDate;
		/// <summary>
		/// Holds the edit mode across postbacks; ibtSave_Click inserts only when this is exactly
		/// "Insert" and updates in every other case.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtStatus;
		protected System.Web.UI.WebControls.DropDownList ddlsCompanyName;
		protected System.Web.UI.WebControls.Label lblsCompanyName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvsUserCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvsName;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvsPassword;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		/// <summary>
		/// When checked, UserBind searches all users and disables dgdCompany; when unchecked, it
		/// searches only within the selected dgdCompany row.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chkDisplayAll;
		/// <summary>
		/// Bound by CompanyBind from A_Dept; UserBind parses the first cell of its selected row as
		/// the company id.
		/// </summary>
		protected System.Web.UI.WebControls.DataGrid dgdCompany;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtsConfirmPassword;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		/// <summary>
		/// TextBox1 and TextBox2 are prefix filters on sUserCode and sName, used by every search
		/// branch of UserBind.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.Label Label6;
		/// <summary>
		/// Must parse as an int when saving, otherwise the save is abandoned with an alert.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtProjectID;
		protected System.Web.UI.WebControls.Label Label7;
		/// <summary>
		/// Its item values are matched against a user's nLeaderID, and its selected value decides
		/// which items ddlsCompanyName gets.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ddlEnterprise;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.DropDownList ddlnWorkGrade;


		/// <summary>
		/// Runs the setup only on the first request; on postbacks the control contents come back
		/// from view state and the handlers below rebind as needed.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack) 
			{
				// 装入字典
				new Web2004.LanguageChange().WriteControlText(this);
				new Web2004.LanguageChange().ReadControlText(this);

				// Runs before PageRefresh so that UserDisplay can look for the user's nLeaderID
				// among ddlEnterprise's items.
				myBindFGS(ddlEnterprise,0);
				new MainProc().DeptBindForID(ddlsCompanyName,0,"");
				PageRefresh();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// The button-list Click handlers are attached on every request after base.OnInit and
		/// CALDETEC_PageInit, so the clicks on postbacks reach this page.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);

			CALDETEC_PageInit(this);

			myUCButtonList.ibtInsert.Click +=new EventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click +=new EventHandler(ibtSave_Click);
			myUCButtonList.ibtDelete.Click +=new EventHandler(ibtDelete_Click);
			myUCButtonList.ibtCancel.Click +=new EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click +=new EventHandler(ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgdUser.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdUser_PageIndexChanged);
			this.dgdUser.SelectedIndexChanged += new System.EventHandler(this.dgdUser_SelectedIndexChanged);
			this.ddlEnterprise.SelectedIndexChanged += new System.EventHandler(this.ddlEnterprise_SelectedIndexChanged);
			this.dgdCompany.SelectedIndexChanged += new System.EventHandler(this.dgdCompany_SelectedIndexChanged);
			this.chkDisplayAll.CheckedChanged += new System.EventHandler(this.chkDisplayAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region ============= 显示页面数据 =====================================

		/// <summary>
		/// CompanyBind must run first because UserBind reads dgdCompany's items and selected row.
		/// </summary>
		private void PageRefresh()
		{
			CompanyBind();
			UserBind();
		}

		private void WorkGradeBind()
		{
			//绑定职务
			WorkGradeDB myWorkGradeDB = new WorkGradeDB();
			// Asks only for work grades whose nActivityStatus is 1, then converts the array to a
			// DataTable for binding by name and id.
			WorkGradeDetail[] myArrWorkGrade = myWorkGradeDB.GetWorkGradeInfo("*","nActivityStatus","=1");
			DataTable dtbWorkGrade;
			dtbWorkGrade = ArraryToDataTable.rConvertArraryToDataTable(myArrWorkGrade,typeof(DataAccess.Stru.WorkGradeDetail));
			ddlnWorkGrade.DataSource = dtbWorkGrade;
			ddlnWorkGrade.DataTextField = "sWorkGradeName";
			ddlnWorkGrade.DataValueField = "nWorkGradeID";
			ddlnWorkGrade.DataBind();
		}

		//绑定所有用户信息
		private void UserBind()
		{
			// Stays null when the box is unchecked and dgdCompany has no rows, because no query is
			// made then.
			DataAccess.Stru.UsersDetail[] myArrUsers=null;
			if (chkDisplayAll.Checked)
			{
				string[] PFields = new String[1];
				string[] PWhereFields = new String[2];
				string[] PWhereValues = new String[2];
				PFields[0] = "*";
				PWhereFields[0] = "sUserCode" ;
				// Doubling single quotes keeps the typed text inside the SQL literal, and the
				// trailing % makes it a prefix match: "ab" becomes like 'ab%', and an empty box
				// becomes like '%'.
				PWhereValues[0] = "like '" + TextBox1.Text.Replace("'", "''") +"%'";
				PWhereFields[1] = "sName" ;
				PWhereValues[1] = "like '" + TextBox2.Text.Replace("'", "''") +"%'";
				myArrUsers = (new DataAccess.DB.UsersDB()).GetUsersInfo(PFields,PWhereFields,PWhereValues);
				dgdCompany.Enabled = false;
			}
			else
			{
				dgdCompany.Enabled = true;
				// With no department rows there is no company id to filter on, so the query is
				// skipped.
				if (dgdCompany.Items.Count>0)
				{
					string[] PFields = new String[1];
					string[] PWhereFields = new String[3];
					string[] PWhereValues = new String[3];
					PFields[0] = "*";
					PWhereFields[0] = "sUserCode" ;
					PWhereValues[0] = "like '" + TextBox1.Text.Replace("'", "''") +"%'";
					PWhereFields[1] = "sName" ;
					PWhereValues[1] = "like '" + TextBox2.Text.Replace("'", "''") +"%'";
					// A selection left from an earlier binding may point past the rows now
					// present, so it falls back to the first row.
					if (dgdCompany.SelectedIndex == -1 || dgdCompany.SelectedIndex >= dgdCompany.Items.Count)
						dgdCompany.SelectedIndex = 0;
					int CompanyID = int.Parse(dgdCompany.SelectedItem.Cells[0].Text);

					PWhereFields[2] = "nCompanyID" ;
					// The operator travels with the value, e.g. company 5 gives the condition
					// value "=5".
					PWhereValues[2] = "=" + CompanyID.ToString();
					myArrUsers = (new DataAccess.DB.UsersDB()).GetUsersInfo(PFields,PWhereFields,PWhereValues);
				}
			}

			DataTable myDataTable;
			myDataTable = ArraryToDataTable.rConvertArraryToDataTable(myArrUsers,typeof(DataAccess.Stru.UsersDetail));
					
			dgdUser.DataSource = myDataTable.DefaultView;

			// Ceiling division: 45 rows at page size 20 give 2 pages plus 1 for the remainder, so
			// 3 pages; 40 rows give 2; 0 rows give 0.
			int rowsCount = myDataTable.Rows.Count;
			int pagecount;
			int pagesize = this.dgdUser.PageSize;
			if (rowsCount % pagesize  == 0)
				pagecount = rowsCount / pagesize;
			else
				pagecount = rowsCount / pagesize + 1;

			// Binding a paged DataGrid with a CurrentPageIndex outside its pages raises an
			// exception, so an index past the last page or below zero is reset to 0.
			if (pagecount <= this.dgdUser.CurrentPageIndex || this.dgdUser.CurrentPageIndex < 0)
				this.dgdUser.CurrentPageIndex = 0;

			dgdUser.DataBind();

			// With no rows this still sets 0; UserDisplay checks Items.Count before it reads the
			// selection.
			if (dgdUser.SelectedIndex == -1 || dgdUser.SelectedIndex >= dgdUser.Items.Count)
				dgdUser.SelectedIndex = 0;			
				
			UserDisplay();
		}

		//当前用户详细信息
		private void UserDisplay()
		{
			// Rebinds dgdCompany from A_Dept on every display.
			CompanyBind();

			txtProjectID.Text = "0";

			//如果DataGrid中有数据
			if (dgdUser.Items.Count > 0)
			{
				DataAccess.Stru.UsersDetail myUsers;
				int UserID = 0;
				// If the first cell does not parse, UserID stays 0 and the lookup below is made
				// with id 0.
				try{UserID = int.Parse(dgdUser.SelectedItem.Cells[0].Text);}
				catch{}

				myUsers = (new DataAccess.DB.UsersDB()).GetUsersInfo(UserID);

				txtnUserID.Text = myUsers.nUserID.ToString();
				txtsUserCode.Text = myUsers.sUserCode.ToString();
				txtsName.Text = myUsers.sName;
				txtsPassword.Text = myUsers.sPassword;
				txtsEMailAddress.Text = myUsers.sEMailAddress;
				txtsPosition.Text = myUsers.sPosition;
				txtsDuty.Text = myUsers.sDuty;
				txtsCreateDate.Text = myUsers.sCreateDate.ToString();
				txtProjectID.Text = myUsers.nProjectID.ToString();


				// Clears the old selection first. FindByValue returns null when no item has the
				// user's nLeaderID, and the exception from that is swallowed, so the list is left
				// without an explicit match.
				ddlEnterprise.SelectedIndex=-1;
				try
				{
					ddlEnterprise.Items.FindByValue(myUsers.nLeaderID.ToString()).Selected=true;			
				}
				catch{}

				// Stays 0 when ddlEnterprise has no selected item.
				int myDeptID=0;
				// 如果有工厂,才取出工厂ID
				if (ddlEnterprise.SelectedItem!=null)
					myDeptID = int.Parse(ddlEnterprise.SelectedItem.Value);

				// Rebinds the company list for the user's enterprise before selecting nCompanyID,
				// so the match below searches only the items this call leaves in ddlsCompanyName.
				new MainProc().DeptBindForID(ddlsCompanyName,myDeptID,"");
				
				ddlsCompanyName.SelectedIndex=-1;
				try
				{
					ddlsCompanyName.Items.FindByValue(myUsers.nCompanyID.ToString()).Selected=true;			
				}
				catch{}
				myUCButtonList.ibtListRefresh();
			}
			else
			//如果datagrid中没有数据，则为各控件赋空白值
			{
				// An empty grid leaves the form blank, with id 0 and, from above, project id 0.
				txtnUserID.Text = "0";
				txtsUserCode.Text = "";
				txtsName.Text = "";
				txtsPassword.Text = "";
				txtsEMailAddress.Text = "";
				txtsPosition.Text = "";
				txtsDuty.Text = "";
				txtsCreateDate.Text = "";
			}
			// Every display ends with the edit controls locked.
			SetUserStatus(false);
		}
		
		//绑定公司/部门
		private void CompanyBind()
		{
			// Reads every A_Dept row, with DeptID as the first column.
			string mySqlCommand = "   select DeptID ,DeptName from  A_Dept  ";
			PublicAccess MyAccess= new PublicAccess();
			DataTable CompanyDataTable;
			CompanyDataTable = MyAccess.PublicSearchDataTable(mySqlCommand);
			dgdCompany.DataSource = CompanyDataTable;
			dgdCompany.DataBind();
		}
		#endregion
		/// <summary>
		/// txtnUserID is never editable; the flag switches every other edit box and both
		/// drop-downs.
		/// </summary>
		private void SetUserStatus(bool DisplayFlag)
		{
			txtnUserID.Enabled = false;
			txtsUserCode.Enabled = DisplayFlag;
			txtsName.Enabled = DisplayFlag;
			ddlsCompanyName.Enabled = DisplayFlag;
			txtsPassword.Enabled = DisplayFlag;
			txtsEMailAddress.Enabled = DisplayFlag;
			txtsPosition.Enabled = DisplayFlag;
			txtsDuty.Enabled = DisplayFlag;
			txtsCreateDate.Enabled = DisplayFlag;
			txtProjectID.Enabled = DisplayFlag;
			ddlEnterprise.Enabled = DisplayFlag;
		}

		//添加记录
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			//添加数据记录，首先为各控件赋空白值
			UsersDetail myUsers = new DataAccess.Stru.UsersDetail();
			// The id is left blank for a new user, the create date defaults to today's short date,
			// and the project id to 0.
			txtnUserID.Text = "";
			txtsUserCode.Text = "";
			txtsName.Text = "";
			txtsPassword.Text = "";
			txtsEMailAddress.Text = "";
			txtsPosition.Text = "";
			txtsDuty.Text = "";
			txtsCreateDate.Text = System.DateTime.Today.ToShortDateString();
			txtProjectID.Text = "0";
			SetUserStatus(true);
			// Read by ibtSave_Click on the next postback to call nInsertUsers.
			txtStatus.Text = "Insert";
		}
		//删除记录
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// nID stays 0 when the grid is empty, and nDeleteUsers is still called with it.
			int nID = 0;

			if (dgdUser.Items.Count > 0)
				nID = int.Parse(dgdUser.SelectedItem.Cells[0].Text);
					
			int myreturn = (new DataAccess.DB.UsersDB()).nDeleteUsers(nID);
			// A negative return is a code looked up in ErrorInformationsDB; an alert is written
			// only when a description is found, and Response.Write puts it ahead of the rendered
			// page.
			if (myreturn <0)
			{
				ErrorInformationsDB myErrorInformationsDB=new ErrorInformationsDB();
				DataAccess.Stru.ErrorInformationsDetail myErrorInformationsDetail;

				myErrorInformationsDetail=myErrorInformationsDB.GetErrorInformationsInfo(myreturn);
				if (myErrorInformationsDetail != null) 
				{
				string strScript;
				strScript = "<script language= javascript>alert('"
					+ "操作数据库错误："
					+ myErrorInformationsDetail.sErrorDescription
					+ "');</script>";
				Response.Write(strScript);					
				}
			}
			// Runs whether or not the delete succeeded, and reselects within the rebound grid.
			PageRefresh();
		}
		//修改记录
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{	
			// No data is loaded here; the record already displayed is edited in place.
			SetUserStatus(true);
			txtStatus.Text = "Update";
		}
		//保存记录
		private void ibtSave_Click(object sender, System.EventArgs e)		

		{
			DataAccess.Stru.UsersDetail myUsers = new DataAccess.Stru.UsersDetail();
			int myreturn=0;

			myUsers.sUserCode=txtsUserCode.Text;
			myUsers.sName=txtsName.Text;
			try
			{
				// An empty or non-numeric company selection is swallowed, leaving nCompanyID
				// unassigned.
				myUsers.nCompanyID = int.Parse(ddlsCompanyName.SelectedItem.Value);
			}
			catch{}
			myUsers.sPassword=txtsPassword.Text;
			myUsers.sEMailAddress=txtsEMailAddress.Text;
			myUsers.sPosition=txtsPosition.Text;
			myUsers.sDuty=txtsDuty.Text;
			myUsers.sCreateDate=txtsCreateDate.Text;
			
			try
			{
				// A bad project id stops the save before any database call.
				myUsers.nProjectID=int.Parse(txtProjectID.Text);
			}
			catch
			{
				string strScript;
				strScript = "<script language= javascript>alert('"
					+ "ID 别输入有误 ! "
					+ "');</script>";
				Response.Write(strScript);			
				return;
			}

			// The leader id comes from the selected enterprise item.
			myUsers.nLeaderID=int.Parse(ddlEnterprise.SelectedItem.Value);

			//验证两次输入是否一致
			if (txtsConfirmPassword.Text.Equals(txtsPassword.Text)==false)
				{
				// On a mismatch only the alert is written; nothing is saved and the page is not
				// refreshed, so the form stays as posted.
				string strScript;
				strScript = "<script language= javascript>alert('"
					+ "Confirm password invalid ! "
					+ "');</script>";
				Response.Write(strScript);			
				}
				else
				{
				if (txtStatus.Text != "Insert")
				{
					// The update path identifies the row by the id shown in txtnUserID.
					myUsers.nUserID = int.Parse(txtnUserID.Text);
					myreturn = (new DataAccess.DB.UsersDB()).nUpdateUsers(myUsers);
				}
				else
				{	
					// The insert path leaves nUserID unset on myUsers.
					myreturn = (new DataAccess.DB.UsersDB()).nInsertUsers(myUsers);
				}
			

				//检测返回值，如果为负数执行相应错误处理程序
				if (myreturn <0)
				{
					// Negative codes are handled in the same way as in ibtDelete_Click.
					ErrorInformationsDB myErrorInformationsDB=new ErrorInformationsDB();
					DataAccess.Stru.ErrorInformationsDetail myErrorInformationsDetail;

					myErrorInformationsDetail=myErrorInformationsDB.GetErrorInformationsInfo(myreturn);
					if (myErrorInformationsDetail != null) 
					{
						string strScript;
						strScript = "<script language= javascript>alert('"
							+ "操作数据库错误："
							+ myErrorInformationsDetail.sErrorDescription
							+ "');</script>";
						Response.Write(strScript);					
					}
				}
				// Refreshes after both success and failure, and that refresh ends with the fields
				// locked through UserDisplay.
				PageRefresh();
				myUCButtonList.ibtListRefresh();
			}
		}
		//取消操作
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// Reloads the selected user from the database, discarding any edits, and locks the
			// fields; txtStatus is left unchanged.
			UserDisplay();
		}


		private void chkDisplayAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Rebinds the users under the new search scope.
			UserBind();
		}

		private void dgdCompany_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the users of the newly selected department.
			UserBind();
		}

		private void dgdUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the newly selected user into the edit boxes.
			UserDisplay();
		}

		private void dgdUser_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Moves to the new page and its first row before refreshing; UserBind still resets a
			// page index that falls out of range.
			dgdUser.CurrentPageIndex = e.NewPageIndex;
			dgdUser.SelectedIndex = 0;

			PageRefresh();
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// Reruns the search with the current prefixes.
			UserBind();
		}

		private void ddlEnterprise_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds the company choices for the chosen enterprise without reselecting a company.
			new MainProc().DeptBindForID(ddlsCompanyName,int.Parse(ddlEnterprise.SelectedItem.Value),"");
		}

	}
}
