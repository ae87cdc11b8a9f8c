/*
 * Maintains runtime parameter rows for the parameter name chosen in ddlField, listed in a pageable
 * grid. The selected grid row fills the caption and value boxes. Insert and Update unlock the
 * boxes and record the mode in txtStatus, which Save reads to decide between inserting a new row
 * and updating the selected one. Delete and Save take the row's ID and name from fixed grid
 * columns, 4 and 0, and the grid is rebound after each change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Stru;
using DataAccess.DB;

namespace Web2004
{
	public class ParameterMaintain : PageBase
	{
		protected System.Web.UI.WebControls.TextBox txtStatus;
		protected System.Web.UI.WebControls.TextBox txtnUserID;
		protected System.Web.UI.WebControls.DropDownList ddlField;
		protected System.Web.UI.WebControls.TextBox txtsParameterCaption;
		protected System.Web.UI.WebControls.TextBox txtssParameterValue;
		protected System.Web.UI.WebControls.DataGrid dgdList;
		protected System.Web.UI.WebControls.Label lblOrderBy;
		protected System.Web.UI.WebControls.TextBox txtOrderBy;
		protected System.Web.UI.WebControls.Label Label1;
		public UCButtonList myUCButtonList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack) dgdListBind(ddlField.SelectedItem.Value);
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			//注册当前页面在权限表中有数据的按钮，根据用户权限自动显示该按钮
			CALDETEC_PageInit(this);
			this.myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlField.SelectedIndexChanged += new System.EventHandler(this.ddlField_SelectedIndexChanged);
			this.dgdList.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdList_PageIndexChanged);
			this.dgdList.SelectedIndexChanged += new System.EventHandler(this.dgdList_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgdListBind(string FieldName)
		{
			try
			{
				// Apostrophes in the name are doubled inside the quoted filter. For example,
				// O'Hara becomes ='O''Hara'. A null name becomes =''.
				RunTimeParameterDetail[] RunTimeParameterInfo=(new RunTimeParameterDB()).GetRunTimeParameterInfo("*","sParameterName","='"+(FieldName==null?"":FieldName.Replace("'","''"))+"'");
				System.Data.DataTable dt=ArraryToDataTable.rConvertArraryToDataTable(RunTimeParameterInfo,typeof(RunTimeParameterDetail));
				dgdList.DataSource=dt;
				dgdList.DataBind();
				// The first row is selected when nothing is selected yet. When the list has no
				// rows, ShowDetail throws on the missing row, and the catch ends the bind.
				if (dgdList.SelectedIndex==-1) dgdList.SelectedIndex=0;
				ShowDetail();
			}
			catch
			{}
		}

		private void ddlField_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			dgdListBind(ddlField.SelectedItem.Value);
			// After the list changes to another parameter name, the selection moves to the first
			// row and the boxes are refilled from it.
			dgdList.SelectedIndex = 0;
			ShowDetail();
		}

		public void ShowDetail()
		{
			// Cell 2 holds the caption and cell 3 holds the value, both trimmed. These positions
			// depend on the grid's column layout.
			txtsParameterCaption.Text=dgdList.SelectedItem.Cells[2].Text.Trim();
			txtssParameterValue.Text=dgdList.SelectedItem.Cells[3].Text.Trim();
		}

		private void dgdList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ShowDetail();
		}

		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			//初始化要置入的字段的信息
			txtsParameterCaption.Text="";
			txtssParameterValue.Text="";
			// The mode flag stays "Insert" until Update sets it to "Update". Save treats any text
			// other than "Insert" as an update.
			txtOrderBy.Text="0";
			txtStatus.Text="Insert";
			txtsParameterCaption.Enabled=true;
			txtssParameterValue.Enabled=true;
			txtOrderBy.Enabled=true;
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			txtStatus.Text="Update";
			txtsParameterCaption.Enabled=true;
			txtssParameterValue.Enabled=true;
			txtOrderBy.Enabled=true;
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Cell 4 is read as the numeric ID. A non-numeric cell throws, and the delete is
				// skipped.
				int nID=int.Parse(dgdList.SelectedItem.Cells[4].Text.Trim());
				string sName=dgdList.SelectedItem.Cells[0].Text.Trim();
				new RunTimeParameterDB().nDeleteRunTimeParameter(nID,sName);
				txtsParameterCaption.Enabled=false;
				txtssParameterValue.Enabled=false;
				txtOrderBy.Enabled=false;
			}
			catch
			{}
			// The list is rebound whether or not the delete succeeded.
			dgdListBind(ddlField.SelectedItem.Value);
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			// Stays 0 on the update path, so the error lookup below applies only to a failed
			// insert.
			int nReturn=0;
			try
			{
				RunTimeParameterDetail struRunTimeParameter=new RunTimeParameterDetail();
				if(txtStatus.Text !="Insert")
				{
					int nID=int.Parse(dgdList.SelectedItem.Cells[4].Text.Trim());
					string sName=dgdList.SelectedItem.Cells[0].Text.Trim();
					string sCaption=txtsParameterCaption.Text.Trim();
					string sValue=txtssParameterValue.Text;
					new RunTimeParameterDB().UpdateRunTimeParameterInfo(nID,sName,sCaption,sValue);
				}
				else
				{
					// A new row takes its name from the selected item's value and its other name
					// field from the item's text. Caption and value come from the boxes.
					struRunTimeParameter.sParameterName=ddlField.SelectedItem.Value;
					struRunTimeParameter.sParameterNameCHN=ddlField.SelectedItem.Text;
					struRunTimeParameter.sParameterCaption=txtsParameterCaption.Text.Trim();
					struRunTimeParameter.sParameterValue1=txtssParameterValue.Text;
					nReturn=new RunTimeParameterDB().nInsertRunTimeParameter(struRunTimeParameter);
				}
				//错误处理
				if (nReturn<0)
				{
					ErrorInformationsDetail InforStru=new ErrorInformationsDB().GetErrorInformationsInfo(nReturn);
					//如果错误报告不为空,则提示出错信息
					if(InforStru != null)
					{
						string ss="<script language= javascript>alert('操作数据库错误："+InforStru.sErrorDescription+"');</script>";
						Response.Write(ss);
						// Returning here leaves the boxes unlocked and skips the rebind, so the
						// user can correct the entry and save again.
						return;
					}
				}

				txtsParameterCaption.Enabled=false;
				txtssParameterValue.Enabled=false;
				txtOrderBy.Enabled=false;
			}
			catch(Exception ex)
			{
				Response.Write("<script language= javascript>alert('操作数据库错误："+ex.Message+"');</script>");
				return;
			}
			// A successful save reloads the list and refreshes the button list. Both are skipped
			// when an error alert was shown.
			dgdListBind(ddlField.SelectedItem.Value);
			myUCButtonList.ibtListRefresh();
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			txtsParameterCaption.Enabled=false;
			txtssParameterValue.Enabled=false;
			txtOrderBy.Enabled=false;
		}

		private void dgdList_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			try
			{
				// The page index and the selection are set before the rebind, so the new page is
				// shown with its first row selected.
				dgdList.CurrentPageIndex=e.NewPageIndex;
				dgdList.SelectedIndex=0;
				dgdListBind(ddlField.SelectedItem.Value);
				ShowDetail();
			}
			catch
			{}
		}
	}
}
