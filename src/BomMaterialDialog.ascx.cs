/*
 * A user control that lets a user pick materials from a searchable grid and add them as components
 * under a header id and link id, or delete existing components. A caller opens it through
 * myDataGridBind, which saves the header id, link id, material code and a caller mode into text
 * boxes. Every later postback handler reads those boxes back, so they must be filled before any
 * button or pager is used. The add, delete and pager handlers rebind the component grid through
 * myDataGridBindBOMLJ, and closing refreshes the host according to the saved mode and then hides
 * the control.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Configuration;

	using DataAccess.Stru;
	using DataAccess.DB;

	/// <summary>
	///		BomMaterialDialog 的摘要说明。
	/// </summary>
	public abstract class BomMaterialDialog : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.TextBox txtnBOMZDID;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.DataGrid dgdBOMLJ;
		protected System.Web.UI.WebControls.DataGrid dgdWL;
		protected System.Web.UI.WebControls.Label lblYYL;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.TextBox txtResult;
		protected System.Web.UI.WebControls.TextBox txtnBOMLJID;
		protected System.Web.UI.WebControls.TextBox txt1;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			int nLanguage = int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString());

			// A setting of 2 gives English confirm prompts and any other number gives the Chinese
			// ones. The value is parsed on every load, so a missing or non-numeric setting throws.
			// When confirm returns false, the postback is cancelled and the click handler never
			// runs.
			if (nLanguage ==2)
			{
				this.btnAdd.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');" ;
				this.btnDelete.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');" ;

			}
			else
			{
				this.btnAdd.Attributes["OnClick"]="javascript:return confirm('确认添加？');" ;
				this.btnDelete.Attributes["OnClick"]="javascript:return confirm('确认删除？');" ;
			}
		}

		/// <summary>
		/// This is the entry point the host uses to open the dialog. nBOMZDID and nBOMLJID choose
		/// the component list, sYLBH the material shown in the label, and nResult the refresh path
		/// taken on close.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex,
			int nBOMZDID,string sYLBH,int nResult,int nBOMLJID) 
		{
			// These values are saved so that the pager, search and close postbacks can rebuild the
			// same call.
			this.txtResult.Text =nResult.ToString() ;
			this.txtnBOMLJID.Text = nBOMLJID.ToString()  ;

			//绑定原料主档：
			teYLDADetail el = new teYLDADB().GetteYLDAInfoByYLBH(sYLBH) ;
			this.lblYYL.Text="原料编号：" + el.sYLBH + "    原料名称：" + el.sYLJC ;
			this.txtnBOMZDID.Text = nBOMZDID.ToString() ;
			this.txtYLBH.Text = sYLBH ;

			// Quotes are doubled before the key goes into the SQL literal. The match is a prefix
			// match on sYLBH or sYLJC, so an empty key lists every row.
			string sKey = this.txt1.Text.Replace("'", "''");
			string SQLstr = 
				" SELECT nYLDAID, sYLBH, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, sWLY, sKCDW, " +
				"       sCGDW, dlDWZHL, sYLBZ, sYHID, dtXTSJ, nYLZT FROM teYLDA " ;
			SQLstr = SQLstr + 
				" where sYLBH like '" + sKey + "%' or sYLJC like '" + sKey + "%'  order by sYLBH " ; 
			PublicAccess PA = new PublicAccess();
			System.Data.DataTable DT = PA.PublicSearchDataTable(SQLstr);
			dgdWL.DataSource = DT;

			// PageCount still reflects the previous binding, so the check can pass for a page the
			// new data lacks. DataBind then throws and the catch rebinds from page 0. Example:
			// with 5 pages before and 2 after, a request for page 3 passes because 5 > 3, DataBind
			// fails, and the index becomes 0.
			if(dgdWL.PageCount > nPageIndex) dgdWL.CurrentPageIndex = nPageIndex ;
			else dgdWL.CurrentPageIndex=0;
			try
			{ dgdWL.DataBind() ;}
			catch 
			{
				dgdWL.CurrentPageIndex = 0 ;
				dgdWL.DataBind();
			}

			//绑定组成列表
			this.myDataGridBindBOMLJ(0,0,int.Parse(this.txtnBOMZDID.Text));

		}
		/// <summary>
		/// Reloads the component grid for the given header id and the link id stored in
		/// txtnBOMLJID. An empty box is written back as 0 and an unparsable one is read as 0, so
		/// the query then filters on link id 0.
		/// </summary>
		private void myDataGridBindBOMLJ(int nPageIndex, int nRowIndex,int nBOMZDID) 
		{
			//绑定组成列表
			if(this.txtnBOMLJID.Text.Trim().Length ==0) this.txtnBOMLJID.Text = "0" ;
			int nBOMLJID = 0;
			int.TryParse(this.txtnBOMLJID.Text.Trim(), out nBOMLJID);
			string SQLstr = 
				" SELECT sYYLBH, nYLDYID, sDYLBH, sYLJC, nBOMZDID, sYHID, dtXTSJ, sDYBZ, " +
				"       dlDWYL, sYLMC, sYLGG, sYLLB, sZZCS, sKCDW FROM dbo.v_teYLDY" +
				" where nBOMZDID=" + nBOMZDID.ToString()+ " and nBOMLJID=" + nBOMLJID.ToString() ;
			
				
			SQLstr = SQLstr + " order by sDYLBH   " ;

			PublicAccess PA = new PublicAccess();
			System.Data.DataTable DT = PA.PublicSearchDataTable(SQLstr);
			dgdBOMLJ.DataSource = DT;

			if(dgdBOMLJ.PageCount > nPageIndex) dgdBOMLJ.CurrentPageIndex = nPageIndex ;
			else dgdBOMLJ.CurrentPageIndex=0;
			try
			{ dgdBOMLJ.DataBind() ;}
			catch 
			{
				dgdBOMLJ.CurrentPageIndex = 0 ;
				dgdBOMLJ.DataBind();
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
			this.txtYLBH.TextChanged += new System.EventHandler(this.txtYLBH_TextChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.dgdWL.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgdWL_PageIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.dgdBOMLJ.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdBOMLJ_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}


		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Mode 1 refreshes the host page's list and mode 2 refreshes the enclosing
			// BomItemControl's list for this header; any other mode only hides the control. Each
			// cast throws if the host is not of that type, and an empty txtResult makes int.Parse
			// throw.
			switch(int.Parse(this.txtResult.Text))
			{
				case 1:
					((BomDetailPage)this.Page).myDataGridBinddgdYLDY(0,0);
					break;
                case 2:
                    ((BomItemControl)this.NamingContainer).myDataGridBindBOMLJ(0, 0, int.Parse(this.txtnBOMZDID.Text));
					break;
			}
			this.Visible=false;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			int nBOMZDID = int.Parse(this.txtnBOMZDID.Text) ;
			CheckBox ChkSave =null;
			TextBox txtYLSM = null;
			teYLDYDetail el = new teYLDYDetail() ;
			// Each checked row in the material grid becomes one inserted component. Cell 0
			// supplies the code, cell 1 holds the checkbox and cell 5 the note box, and the
			// quantity starts at 1.0.
			for(int i=0;i<this.dgdWL.Items.Count;i++)
			{
				try
				{
					ChkSave = (CheckBox)this.dgdWL.Items[i].Cells[1].FindControl("chkSelect");

					if((ChkSave != null)&& (ChkSave.Checked))
					{
						el.dtXTSJ = DateTime.Now;
						el.nBOMZDID = nBOMZDID ;
						el.dlDWYL = (float) 1.0;
						// A failure here, such as a missing sUserName session value, reaches the
						// outer catch, which writes an alert and stops the loop. Rows inserted
						// before the failure stay in the database.
						el.sYHID = Session["sUserName"].ToString() ;
						el.sDYLBH = this.dgdWL.Items[i].Cells[0].Text.Trim();

						txtYLSM = (TextBox)this.dgdWL.Items[i].Cells[5].FindControl("txtYLSM");
						if(txtYLSM !=null)
						{
							try
							{
							el.sDYBZ = txtYLSM.Text;
							}
							catch (Exception E)
							{
								string S = "<scri" + "pt language= javascript>alert('" + "操作数据库错误：" + E.Message.ToString() + "');</scri"+"pt>";
								Response.Write(S); 
								return ;
							}
							
						}
						el.sYYLBH =this.txtYLBH.Text;

						el.nBOMLJID = int.Parse(this.txtnBOMLJID.Text) ;

						new teYLDYDB().InsertRecord(el);
					}
				}
				catch (Exception E)
				{
					string S = "<scri" + "pt language= javascript>alert('" + "操作数据库错误：" + E.Message.ToString() + "');</scri"+"pt>";
					Response.Write(S); 
					break ;
				}
			}
			// The grid is rebound at page 0 even when the loop stopped early, so the list shows
			// what was actually inserted.
			this.myDataGridBindBOMLJ(0,0,int.Parse(this.txtnBOMZDID.Text));
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing happens unless a row is selected, and the first cell of the selected row
			// must hold the numeric record id.
			if(this.dgdBOMLJ.Items.Count==0) return ;
			if(this.dgdBOMLJ.SelectedItem==null) return ;
			int nYLDYID =  int.Parse(this.dgdBOMLJ.SelectedItem.Cells[0].Text) ;
			new teYLDYDB().DeleteRecord(nYLDYID);
			// The grid stays on the current page. If the delete emptied the last page, DataBind
			// fails on the stale index and myDataGridBindBOMLJ falls back to page 0.
			this.myDataGridBindBOMLJ(this.dgdBOMLJ.CurrentPageIndex,0,int.Parse(this.txtnBOMZDID.Text));
		
		}

		

		private void dgdBOMLJ_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.myDataGridBindBOMLJ(e.NewPageIndex,0,int.Parse(this.txtnBOMZDID.Text));
		}

		
		private void dgdWL_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Every argument is rebuilt from the saved text boxes, and this also rebinds the
			// component grid at page 0.
			this.myDataGridBind(e.NewPageIndex,0,int.Parse(this.txtnBOMZDID.Text),				
				this.txtYLBH.Text,int.Parse(this.txtResult.Text),int.Parse(this.txtnBOMLJID.Text));
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0,0,int.Parse(this.txtnBOMZDID.Text),this.txtYLBH.Text,int.Parse(this.txtResult.Text),int.Parse(this.txtnBOMLJID.Text));
		}

		private void txtYLBH_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		
	}
}
