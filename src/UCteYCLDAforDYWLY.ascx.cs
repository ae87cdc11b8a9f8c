/*
 * A user control that filters material records by any mix of code, short name, sWLY value and
 * category. It also sets the sWLY of checked rows in bulk to the value chosen in ddlWLY.
 * myDataGridBind stores the caller mode and code in text boxes that the pager, search and dropdown
 * handlers read back. The bulk update writes each checked row separately and then rebinds the
 * current page so the new values show.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using DataAccess.Stru;
	using DataAccess.DB;

	/// <summary>
	///		UCteYCLDAforDYWLY 的摘要说明。物料档案用户控制
	/// </summary>
	public abstract class UCteYCLDAforDYWLY : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.CheckBox CheckBox2;
		protected System.Web.UI.WebControls.CheckBox CheckBox3;
		protected System.Web.UI.WebControls.DropDownList ddlWLY;
		protected System.Web.UI.WebControls.TextBox txtYLJC;
		protected System.Web.UI.WebControls.CheckBox ckbYLJC;
		protected System.Web.UI.WebControls.CheckBox ckbYLBH;
		protected System.Web.UI.WebControls.CheckBox cbkWLY;
		protected System.Web.UI.WebControls.Button btnPLDYWLY;
		protected System.Web.UI.WebControls.CheckBox ckbWLLB;
		protected System.Web.UI.WebControls.TextBox txtWLLB;
		protected System.Web.UI.WebControls.TextBox txtResult;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				// The list is filled only on the first load so the user's choice survives
				// postbacks. The entry inserted at index 0 has an empty value.
				new MainProc().myBindDropDownList(this.ddlWLY,"stWLY","sWLYMC","sWLYBH","");
				this.ddlWLY.Items.Insert(0,new ListItem("未定义",""));
			}
			
		}
		public void myDataGridBind(int nPageIndex, int nRowIndex,string sYLBH,int nResult) 
		{
			this.txtResult.Text =nResult.ToString() ;
			this.txtYLBH.Text = sYLBH.ToString() ;

			// The constant 1=1 lets each ticked checkbox append its condition with and, so with
			// none ticked every row is listed. Code and short name are substring matches, while
			// sWLY and category are exact matches.
			string SQLstr = " SELECT nYLDAID, sYLBH, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, sWLY, sKCDW, " +
				"     sCGDW, dlDWZHL, sYLBZ, sYHID, dtXTSJ, nYLZT,sWLYMC  FROM v_teYLDA " +	
				" where 1=1 " ;
			
			// The code filter reads txtYLBH, which was just overwritten with the sYLBH argument.
			if(this.ckbYLBH.Checked)
				SQLstr +=" and	sYLBH like '%" + this.txtYLBH.Text.Replace("'", "''") + "%' " ;
			if(this.ckbYLJC.Checked)
				SQLstr += " and	sYLJC like '%" + this.txtYLJC.Text.Replace("'", "''") + "%' " ;
			if(this.cbkWLY.Checked)
				SQLstr += " and sWLY = '" + this.ddlWLY.SelectedItem.Value.Replace("'", "''") + "' " ;
			if(this.ckbWLLB.Checked)
				SQLstr +=" and sYLLB = '" + this.txtWLLB.Text.Replace("'", "''") +"' " ;

			SQLstr += " order by sYLBH " ;
			
			PublicAccess PA = new PublicAccess();
			System.Data.DataTable DT = PA.PublicSearchDataTable(SQLstr);
			dgd.DataSource = DT;

			if(dgd.PageCount > nPageIndex) dgd.CurrentPageIndex = nPageIndex ;
			else dgd.CurrentPageIndex=0;
			try
			{ dgd.DataBind() ;}
			catch 
			{
				dgd.CurrentPageIndex = 0 ;
				dgd.DataBind();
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
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.ddlWLY.SelectedIndexChanged += new System.EventHandler(this.ddlWLY_SelectedIndexChanged);
			this.btnPLDYWLY.Click += new System.EventHandler(this.btnPLDYWLY_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion

		private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			this.myDataGridBind(e.NewPageIndex,0,this.txtYLBH.Text,int.Parse(this.txtResult.Text));
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0,0,this.txtYLBH.Text,int.Parse(this.txtResult.Text));
	
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible =false ;
			// No mode calls back into the host; every value just leaves the control hidden.
			switch(int.Parse(this.txtResult.Text))
			{
				case 1:
					break;

				case 2:
					break;
			}
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{			
		}
		private void ddlWLY_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0,0,this.txtYLBH.Text,int.Parse(this.txtResult.Text));
		}

		private void btnPLDYWLY_Click(object sender, System.EventArgs e)
		{
			// The value chosen in ddlWLY is written to every checked row.
			string wlyBH = this.ddlWLY.SelectedItem.Value;
			string sSQL="";
			int nYLDAID=0;
			CheckBox ckbSelect = null;
			for(int i=0;i<this.dgd.Items.Count;i++)
			{
				try
				{
				// The checkbox sits in cell 2 and the record id in cell 1. A row whose id fails to
				// parse or whose update throws is skipped without notice, and the loop carries on.
				ckbSelect = (CheckBox)this.dgd.Items[i].Cells[2].FindControl("chkSelect");

				if((ckbSelect != null) && (ckbSelect.Checked))
				{
					nYLDAID = int.Parse(this.dgd.Items[i].Cells[1].Text);
					//物料切换 
					sSQL = " update teYLDA set sWLY = '" + wlyBH.Replace("'", "''")  + "'" + 
						" where nYLDAID =" + nYLDAID.ToString() ;
					
					new PublicAccess().SQLExecute(sSQL);
					
				}
				}
				catch
				{
				}
			}
		
			// The grid is rebound at the current page so the updated rows stay in view.
			myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex,this.txtYLBH.Text,int.Parse(this.txtResult.Text));
			
		}
	
	}
}
