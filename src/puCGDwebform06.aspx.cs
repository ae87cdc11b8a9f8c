/*
 * Lists purchase orders in a master grid, one row per order, and shows the lines of the selected
 * order in a detail grid. The order code of the current master row is kept in txtMasterCode, which
 * the detail query and every action button read. myDataGridBind always ends by calling
 * myDataGridBindDetail, so the detail grid follows the master selection. Three buttons run stored
 * procedures, for the whole order or for the ticked detail lines, and then rebind both grids at
 * the current page and row.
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
using System.Configuration;

namespace Web2004
{
	/// <summary>
	/// PurchaseOrderWriteOffPage 的摘要说明。
	/// </summary>
	public class PurchaseOrderWriteOffPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox CheckOrderCode;
		protected System.Web.UI.WebControls.TextBox TextOrderCode;
		protected System.Web.UI.WebControls.CheckBox CheckOrderDate;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.CheckBox CheckSupplierCode;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox CheckMaterialFilter;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.TextBox TextOrderDate;
		protected System.Web.UI.WebControls.TextBox TextSupplierCode;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.Button btnZDHX;
		protected System.Web.UI.WebControls.Button btnMXHX;
		protected System.Web.UI.WebControls.Button Button2;
		protected System.Web.UI.WebControls.TextBox TextMaterialFilter;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{

				// If the LangaueVer setting equals 2, the confirm prompts are in English;
				// otherwise the Chinese prompts are used. A missing or non-numeric setting throws
				// here on the first load.
				if ( Int32.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==2)
				{
					// When confirm returns false, the postback is cancelled and the server Click
					// handler never runs.
					btnZDHX.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";  
					btnMXHX.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";  
					Button2.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";  
				}
				else
				{
					btnZDHX.Attributes["OnClick"]="javascript:return confirm('确认整单核消？');";  
					btnMXHX.Attributes["OnClick"]="javascript:return confirm('确认明细核消？');";  
					Button2.Attributes["OnClick"]="javascript:return confirm('确认取消明细？');";  
				}
        
				LanguageChange myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);	
				myLanguageChange.ReadControlText(this);	
			
				// On first load only the date filter is on, set to today in the short date format
				// of the server culture, so the grid opens with today's orders.
				CheckOrderDate.Checked=true;
				TextOrderDate.Text=System.DateTime.Today.ToString("d");
				myDataGridBind(0,0);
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
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.btnZDHX.Click += new System.EventHandler(this.btnZDHX_Click);
			this.btnMXHX.Click += new System.EventHandler(this.btnMXHX_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sView="v_puCGD01";
			// This keeps rows whose nFGSID equals the session value nLeaderID. A session value of
			// 0 turns the test into "0 = 0", which is true for every row, so all rows are shown.
			string sFGSID=" and ( nFGSID ="+ Session["nLeaderID"].ToString() +
				" or "+ Session["nLeaderID"].ToString() +" = 0 ) ";
			
			// The "1=1" lets each optional filter below be appended with a leading "and". The
			// query groups on the header columns and sums dlCGJE, which collapses the line rows
			// into one row per order.
			string sWhere =" SELECT sGYSJC, sCGDH, dtCGDRQ, sCGY, sSHDZ, sSKBZ ,sum(dlCGJE) as dlCGJE "+
				" FROM "+ sView
				+" where 1=1 "+ sFGSID ;
			
			
				
			// Order code and material use prefix matching through a trailing %. Date and supplier
			// must match exactly.
			if (CheckOrderCode.Checked)
				sWhere=sWhere + " and sCGDH  like  '"+TextOrderCode.Text.Replace("'","''")+"%' ";
		
			if (CheckOrderDate.Checked)
				sWhere=sWhere + " and dtCGDRQ = '"+TextOrderDate.Text.Replace("'","''")+"' ";
		
		
			if (CheckSupplierCode.Checked)
				sWhere=sWhere + " and sgysbh = '"+TextSupplierCode.Text.Replace("'","''")+"' ";
		
			if (CheckMaterialFilter.Checked)
				sWhere=sWhere + " and ( sYCLBH like  '"+TextMaterialFilter.Text.Replace("'","''")+"%' or  sYLJC like  '"+TextMaterialFilter.Text.Replace("'","''")+"%'  ) ";
		
		
		
			sWhere= sWhere +" group by sGYSJC, sCGDH, dtCGDRQ, sCGY, sSHDZ, sSKBZ "+
				" order by sCGDH ";
			
			PublicAccess myPublicAccess=new PublicAccess();
			DataTable myDataTable =myPublicAccess.PublicSearchDataTable(sWhere);	

			dgd.DataSource = myDataTable;
			// This clamps a requested page that no longer exists after the data shrank. For
			// example, a request for page 3 when only 2 pages remain falls back to page 0. The
			// catch retries from page 0 if binding still throws.
			if (dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex =nPageIndex;
			else
				dgd.CurrentPageIndex=0;
			try
			{dgd.DataBind();}
			catch
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();
			}
			
			// This restores the previously selected row if it is still in range, and otherwise
			// selects the first row. On an empty grid the selection is left unchanged.
			if (dgd.Items.Count>nRowIndex )
				dgd.SelectedIndex=nRowIndex;
			else
				if (dgd.Items.Count > 0)
				dgd.SelectedIndex=0;

			// The placeholder stays when there are no rows, and the detail query then looks for
			// that text as an order code. Otherwise the first cell of the selected row is used as
			// the order code.
			txtMasterCode.Text ="无";
			if (dgd.Items.Count >0)
				if (dgd.SelectedItem == null)
					txtMasterCode.Text ="无";
				else
					txtMasterCode.Text =dgd.SelectedItem.Cells[0].Text;

			myDataGridBindDetail(0,0);
		
		}
		private void myDataGridBindDetail(int nPageIndex,int nRowIndex)
		{
			// txtMasterCode must already hold the order code before this runs, because it is the
			// only input to the detail query.
			string sMasterCode=txtMasterCode.Text ;
			string sView="v_puCGD01";
			
			string sWhere =" SELECT sGYSJC, nCGDID, sCGDH, sGYSBH, dtCGDRQ, sCGY, sSHDZ, nCGDHH, sYCLBH, sYLJC, "+
				" nCGSL, dlCGDJ, dtJHRQ, sYHID, nCGDZT, ZWSM,sSKBZ,dlCGJE,sCGDW,nSHSL,sSFHB "+
				" FROM  "+ sView
				+" where  sCGDH = '"+ sMasterCode.Replace("'","''")+"' order by nCGDHH " ;
			
			
				
			
			PublicAccess myPublicAccess=new PublicAccess();
			DataTable myDataTable =myPublicAccess.PublicSearchDataTable(sWhere);	

			dgdDetail.DataSource = myDataTable;
			if (dgdDetail.PageCount>nPageIndex)
				dgdDetail.CurrentPageIndex =nPageIndex;
			else
				dgdDetail.CurrentPageIndex=0;
			try
			{dgdDetail.DataBind();}
			catch
			{
				dgdDetail.CurrentPageIndex=0;
				dgdDetail.DataBind();
			}
			
			if (dgdDetail.Items.Count>nRowIndex )
				dgdDetail.SelectedIndex=nRowIndex;
			else
				if (dgdDetail.Items.Count > 0)
				dgdDetail.SelectedIndex=0;
			
		}

		/// <summary>
		/// A new master selection always shows the detail grid from its first page.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtMasterCode.Text =dgd.SelectedItem.Cells[0].Text;
			myDataGridBindDetail(0,0);
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);	
		}
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);	
		}

		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindDetail(e.NewPageIndex,0);
		}

		/// <summary>
		/// The procedure receives 0 in place of a line id, together with the order code. The
		/// per-line button passes each ticked line's id with the same order code.
		/// </summary>
		private void btnZDHX_Click(object sender, System.EventArgs e)
		{
			string strSQLExec=" exec sp_puCGD01_OK 0, '"+txtMasterCode.Text.Replace("'","''")+"'";
			PublicAccess myPublicAccess=new PublicAccess();
			myPublicAccess.SQLExecute(strSQLExec);
			myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);	
		}

		private void btnMXHX_Click(object sender, System.EventArgs e)
		{
			int id=0;
			// Without a selected master row there is no order whose lines could be processed.
			if (dgd.Items.Count ==0)
				return;
			if (dgd.SelectedItem == null)
				return ;
			System.Web.UI.WebControls.CheckBox cb = null; 
			string sSQL="";
			for(int i = 0; i < dgdDetail.Items.Count; i++)
			{
				try
				{
				
					// Each ticked row runs its own procedure call, and its first cell is parsed as
					// the line id. Any exception, such as non-numeric cell text, is swallowed for
					// that row only, so the remaining rows are still processed.
					cb=(System.Web.UI.WebControls.CheckBox)dgdDetail.Items[i].Cells[1].FindControl("chkSelect");   
		
					if(cb != null)
						if(cb.Checked)
						{
							id=Int32.Parse(dgdDetail.Items[i].Cells[0].Text);
							sSQL=" exec sp_puCGD01_OK "+id.ToString()+", '"+txtMasterCode.Text.Replace("'","''")+"'";
							PublicAccess myPublicAccess=new PublicAccess();
							myPublicAccess.SQLExecute(sSQL);
						}
				}		
				catch
				{}
			}

			// Rebinding restores the selection by index and not by order code. If the order no
			// longer matches the filters, a different order may become selected.
			myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);		
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
			int id=0;
			if (dgd.Items.Count ==0)
				return;
			if (dgd.SelectedItem == null)
				return ;
			System.Web.UI.WebControls.CheckBox cb = null; 
			string sSQL="";
			for(int i = 0; i < dgdDetail.Items.Count; i++)
			{
				try
				{
				
					cb=(System.Web.UI.WebControls.CheckBox)dgdDetail.Items[i].Cells[1].FindControl("chkSelect");   
		
					if(cb != null)
						if(cb.Checked)
						{
							id=Int32.Parse(dgdDetail.Items[i].Cells[0].Text);
							// This procedure takes only the line id, with no order code.
							sSQL=" exec sp_puCGD_QX "+id.ToString();
							PublicAccess myPublicAccess=new PublicAccess();
							myPublicAccess.SQLExecute(sSQL);
						}
				}		
				catch
				{}
			}

			myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);		
		}
	}
}
