/*
 * Provides a shared toolbar of insert, update, delete, save and cancel buttons that switches
 * between a browse set and an editing set. Clicking insert or update hides the browse buttons,
 * shows save and cancel, and sets a status message. Save, delete and cancel all return to the
 * browse set through ibtListRefresh. The public ibtList methods let code outside the control apply
 * other layouts, and the buttons are public so outside code can reach them. The LangaueVer app
 * setting selects English text when it parses to 2 and Chinese for any other integer.
 */
namespace Web2004
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	public abstract class UCButtonList : System.Web.UI.UserControl
	{

		public System.Web.UI.WebControls.Button ibtInsert;
		public System.Web.UI.WebControls.Button ibtUpdate;
		public System.Web.UI.WebControls.Button ibtDelete;
		public System.Web.UI.WebControls.Button ibtSave;
		public System.Web.UI.WebControls.Button ibtCancel;
		protected System.Web.UI.WebControls.Label lblStatus;
	
		/// <summary>
		/// Adds a browser confirm prompt to delete and save only when no OnClick attribute is set
		/// yet, so a value assigned earlier is kept. If the user cancels, the script returns false
		/// and the click does not post back. LangaueVer must parse as an integer, or the load
		/// throws.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于页初始化的用户代码
			if (((WebControl)this.ibtDelete).Attributes["OnClick"]==null)
				if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
					((WebControl)this.ibtDelete).Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				else
					((WebControl)this.ibtDelete).Attributes["OnClick"]="javascript:return confirm('确认删除？');";
			//确认按钮
			if (((WebControl)this.ibtSave).Attributes["OnClick"]==null)
				if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
					((WebControl)this.ibtSave).Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				else
					((WebControl)this.ibtSave).Attributes["OnClick"]="javascript:return confirm('确认保存？');";
			string sRootPath=System.Configuration.ConfigurationSettings.AppSettings["RootPath"];
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			this.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
			this.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			this.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			this.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			this.ibtInsert.Visible=false;
			this.ibtUpdate.Visible=false;
			this.ibtDelete.Visible=false;
			this.ibtSave.Visible=true;
			this.ibtCancel.Visible=true;
			// LangaueVer 2 gives the English status and any other integer gives the Chinese one. A
			// missing or non-numeric setting throws.
			if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)		
				this.lblStatus.Text="Editing……";
			else
				this.lblStatus.Text="正在修改……";
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			this.ibtListRefresh();
		}

		/// <summary>
		/// Browse state: insert, update and delete are shown, save and cancel are hidden, and the
		/// status is cleared. Cancel, save and delete clicks all end here.
		/// </summary>
		public void ibtListRefresh()
		{
			this.ibtInsert.Visible=true;
			this.ibtUpdate.Visible=true;
			this.ibtDelete.Visible=true;
			this.ibtSave.Visible=false;
			this.ibtCancel.Visible=false;

				this.lblStatus.Text="";
		}

		/// <summary>
		/// Uses the same layout as clicking update, but the status text is always the Chinese one,
		/// whatever LangaueVer holds.
		/// </summary>
		public void ibtListSaveAndCancel()
		{
			this.ibtInsert.Visible=false;
			this.ibtUpdate.Visible=false;
			this.ibtDelete.Visible=false;
			this.ibtSave.Visible=true;
			this.ibtCancel.Visible=true;
			this.lblStatus.Text="正在修改……";
		}
		/// <summary>
		/// Leaves only update and cancel visible and clears the status.
		/// </summary>
		public void ibtListUpdateAndCancel()
		{
			this.ibtInsert.Visible=false;
			this.ibtUpdate.Visible=true;
			this.ibtDelete.Visible=false;
			this.ibtSave.Visible=false;
			this.ibtCancel.Visible=true;
			this.lblStatus.Text="";
		}
		/// <summary>
		/// Shows update alone, with no cancel to get back to the browse set. Another layout must be
		/// applied to restore the other buttons.
		/// </summary>
		public void ibtListUpdate()
		{
			this.ibtInsert.Visible=false;
			this.ibtUpdate.Visible=true;
			this.ibtDelete.Visible=false;
			this.ibtSave.Visible=false;
			this.ibtCancel.Visible=false;
			this.lblStatus.Text="";
		}

		/// <summary>
		/// Shows insert alone and clears the status.
		/// </summary>
		public void ibtListInsert()
		{
			this.ibtInsert.Visible=true;
			this.ibtUpdate.Visible=false;
			this.ibtDelete.Visible=false;
			this.ibtSave.Visible=false;
			this.ibtCancel.Visible=false;
			this.lblStatus.Text="";
		}
		/// <summary>
		/// Shows update and delete without insert.
		/// </summary>
		public void ibtListUpdateAndDelete()
		{
			this.ibtInsert.Visible=false;
			this.ibtUpdate.Visible=true;
			this.ibtDelete.Visible=true;
			this.ibtSave.Visible=false;
			this.ibtCancel.Visible=false;
			this.lblStatus.Text="";
		}

		/// <summary>
		/// Switches to the editing set and marks the status as inserting in the chosen language.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			this.ibtInsert.Visible=false;
			this.ibtUpdate.Visible=false;
			this.ibtDelete.Visible=false;
			this.ibtSave.Visible=true;
			this.ibtCancel.Visible=true;
			if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				this.lblStatus.Text="Inserting ……";
			else
				this.lblStatus.Text="正在新增……";
		}

		/// <summary>
		/// This handler only resets the buttons and writes no data itself.
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			this.ibtListRefresh();
		}

		/// <summary>
		/// A delete click reaches this handler only after the confirm prompt is accepted, and here
		/// it only restores the browse set.
		/// </summary>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			this.ibtListRefresh();
		}
	}
}
