/*
 * Page for producing database code. It lists tables from tools.getDataDictTables, optionally
 * filtered by module. Most buttons pass the selected table name to a tools method and show the
 * returned text in txtCode. Other buttons write dictionary or table data into txtCode, run txtCode
 * as SQL, or redirect to other pages.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;


namespace Web2004
{
	/// <summary>
	/// FrmMain 的摘要说明。
	/// </summary>
	public class FrmMain : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label lb_ModuleName;
	
		protected System.Web.UI.WebControls.Label lb_TableName;
		protected System.Web.UI.WebControls.DropDownList dropTables;
		protected System.Web.UI.WebControls.Button btnConn;
		protected System.Web.UI.WebControls.Button btnDetailFile;
		protected System.Web.UI.WebControls.Button btnDBFile;
		protected System.Web.UI.WebControls.Button btnCreateTable;
		protected System.Web.UI.WebControls.Button btnStoreProc_Ins;
		protected System.Web.UI.WebControls.Button btnStoreProc_Del;
		protected System.Web.UI.WebControls.Button btnStoreProc_Update;
		protected System.Web.UI.WebControls.Button btnStoreProc_GetDetail;
		protected System.Web.UI.WebControls.Button btnClipBoard;
		protected System.Web.UI.WebControls.TextBox txtCode;
		protected System.Web.UI.WebControls.Button btnMenu;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button btnGetMenuData;
		protected System.Web.UI.WebControls.Button btnGetSysOpData;
		protected DropDownList ddlModule;
		protected TextBox TextBox1;
		protected TextBox txtTableName;
		protected ListBox lstTable;
		protected Button btnSysdata;
		protected TextBox TextBox2;
		protected Button Button2;
		protected Button btnExec ;

	#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers, including the Load handler, are attached before base.OnInit, so Page_Load and
		/// the button events are wired for this request.
		/// </summary>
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
			this.ddlModule.SelectedIndexChanged+=new EventHandler(ddlModule_SelectedIndexChanged);
			this.btnConn.Click += new System.EventHandler(this.btn_Conn_Click);
			this.btnClipBoard.Click += new System.EventHandler(this.btnClipBoard_Click);
			this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
			this.btnDBFile.Click += new System.EventHandler(this.btnDBFile_Click);
			this.btnDetailFile.Click += new System.EventHandler(this.btn_DetailFile_Click);
			this.btnStoreProc_Del.Click += new System.EventHandler(this.btnStoreProc_Del_Click);
			this.btnStoreProc_Ins.Click += new System.EventHandler(this.btnStoreProc_Ins_Click);
			this.btnStoreProc_Update.Click += new System.EventHandler(this.btnStoreProc_Update_Click);
			this.btnStoreProc_GetDetail.Click += new System.EventHandler(this.btnStoreProc_GetDetail_Click);
			this.btnCreateTable.Click += new System.EventHandler(this.btnCreateTable_Click);
			this.btnExec.Click += new System.EventHandler(this.btnExec_Click);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.btnGetMenuData.Click += new System.EventHandler(this.btnGetMenuData_Click);
			this.btnGetSysOpData.Click += new System.EventHandler(this.btnGetSysOpData_Click);
			this.txtCode.TextChanged += new System.EventHandler(this.txtCode_TextChanged);
			this.btnSysdata.Click+=new EventHandler(btnSysdata_Click);
			this.Button2.Click+=new EventHandler(btnCopyData_Click);
            
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		private void Page_Load(object sender, System.EventArgs e)
		{
		    // The table list is loaded only on the first request, and postbacks leave the list as
		    // it is.
		    if ( !this.Page.IsPostBack )
			{
				//获取数据库中的数据表
				string[] strTables=tools.getDataDictTables("");				
				dropTables.Items.Clear();
				for(int i=0;i<strTables.Length;i++)
				{
					dropTables.Items.Add(strTables[i]);
				}
				
			}
		}

		/// <summary>
		/// Reloads the table list with an empty filter, the same as the first page load.
		/// </summary>
		private void btn_Conn_Click(object sender, System.EventArgs e)
		{	
			string[] strTables=tools.getDataDictTables("");				
			dropTables.Items.Clear();
			for(int i=0;i<strTables.Length;i++)
			{
				dropTables.Items.Add(strTables[i]);
			}		
		}
		private void btn_DetailFile_Click(object sender, System.EventArgs e)
		{
			DetailFile tmpDF=new DetailFile();
			tmpDF.setTableName(dropTables.SelectedValue.ToString());
			tmpDF.setAuthor("BRIDEREN");
			// The namespace value includes the keyword itself, so it is passed on as a complete
			// declaration line.
			tmpDF.setNameSpace("namespace  DataAccess.Stru");
			this.txtCode.Text =tools.createDetailFile(tmpDF);	
		}
		private void btnDBFile_Click(object sender, System.EventArgs e)
		{
			this.txtCode.Text =tools.createDBFile(dropTables.SelectedValue.ToString());	
		}
		private void btnCreateTable_Click(object sender, System.EventArgs e)
		{			
			this.txtCode.Text =tools.createTableSQL(dropTables.SelectedValue.ToString());	
		}
		private void btnStoreProc_Ins_Click(object sender, System.EventArgs e)
		{
			this.txtCode.Text =tools.createInsertProc(dropTables.SelectedValue.ToString());	
		}
		private void btnStoreProc_Del_Click(object sender, System.EventArgs e)
		{			
			this.txtCode.Text =tools.createDeleteProc(dropTables.SelectedValue.ToString());	
		}
		private void btnStoreProc_Update_Click(object sender, System.EventArgs e)
		{			
			this.txtCode.Text =tools.createUpdateProc(dropTables.SelectedValue.ToString());	
		}
		private void btnStoreProc_GetDetail_Click(object sender, System.EventArgs e)
		{			
			this.txtCode.Text =tools.createGetDetailProc(dropTables.SelectedValue.ToString());	
		}
		private void btnClipBoard_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("Manage.aspx");
		}
		private void btnExec_Click(object sender, System.EventArgs e)
		{
			// Whatever txtCode holds is executed as-is, whether it is generated code or hand-typed
			// SQL, and no result is shown.
			string sql=txtCode.Text;
			new PublicAccess().SQLExecute(sql);
		}
		private void txtCode_TextChanged(object sender, System.EventArgs e)
		{
			
		}
		private void btnMenu_Click(object sender, System.EventArgs e)
		{	
			Response.Redirect("wFmMenuInfo.aspx");
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			string sname = txtTableName.Text;
			// Reads the table name from txtTableName, not from the dropDown, unlike the generator
			// buttons.
			this.txtCode.Text = new DataDictionaryDB().sGetDictionaryData(sname);	
		}
        private void btnGetMenuData_Click(object sender, System.EventArgs e)
		{
			this.txtCode.Text = new DataDictionaryDB().sGetTableData("A_MenuDictionary");	
		}
        private void btnGetSysOpData_Click(object sender, System.EventArgs e)
		{
			this.txtCode.Text = new DataDictionaryDB().sGetTableData("A_SystemOperate");	
		}
		private void ddlModule_SelectedIndexChanged(object sender, EventArgs e)
		{
			string sCon="";
			// Index 0 means no module filter, so a single space is passed.
			if(ddlModule.SelectedIndex==0)
				sCon=" ";
			else
				sCon=" and  ModuleCode = '"+ddlModule.SelectedItem.Value.Replace("'","''")+"'";
			string[] strTables=tools.getDataDictTables(sCon);				
			dropTables.Items.Clear();
			for(int i=0;i<strTables.Length;i++)
			{
				dropTables.Items.Add(strTables[i]);
			}
		}
		private void btnSysdata_Click(object sender, EventArgs e)
		{
			txtCode.Text="";
			string temptable="";
			// Dictionary data for an empty name comes first. Then table data for each lstTable
			// item is appended in list order, using a new DataDictionaryDB per table.
			this.txtCode.Text = new DataDictionaryDB().sGetDictionaryData("");	
			for(int i=0;i<lstTable.Items.Count;i++)
			{
                 temptable=lstTable.Items[i].Value;
				 this.txtCode.Text+= new DataDictionaryDB().sGetTableData(temptable);
			}
		}
		private void btnCopyData_Click(object sender, EventArgs e)
		{
			string temptable="";
			// Clearing first means the += leaves only this one table's data in the box.
			txtCode.Text="";
			temptable=TextBox2.Text;
			this.txtCode.Text+= new DataDictionaryDB().sGetTableData(temptable);
		}
	}
}
