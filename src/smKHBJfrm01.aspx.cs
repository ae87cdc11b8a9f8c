/*
 * Maintains records of one table: it lists rows of v_smKHBJ filtered by contains-matches and a
 * date range, and loads the selected row into edit fields through WebTools, keyed by the table
 * name in txtTableName. The button list user control drives the insert, update, save, delete and
 * cancel steps; txtStatus holds the mode "Insert" or "Update" between the click that starts an
 * edit and the save. txtPageIndex and txtItemIndex store the grid position, so rebinding after a
 * save, delete or cancel returns to the same page and row. Three selector controls fill the
 * customer code, product code and BOM id through public setters, and btnDC exports the whole
 * unpaged list to Excel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using DataAccess;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// CustomerBomPage 的摘要说明。
	/// </summary>
	public class CustomerBomPage : PageBase
	{
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.DataGrid BomGrid;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.TextBox sBJDH;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox sKHBH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox sCPBH;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox dtBJRQ;
		protected System.Web.UI.WebControls.TextBox nCPBJID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox dlBJDJ;
		protected System.Web.UI.WebControls.TextBox sXSY;
		protected System.Web.UI.WebControls.TextBox sBJBZ;
		protected System.Web.UI.WebControls.TextBox sJHQZQ;
		protected System.Web.UI.WebControls.TextBox nZDDGL;
		protected System.Web.UI.WebControls.LinkButton CustomerCodeLink;
		protected System.Web.UI.WebControls.LinkButton ProductCodeLink;
		protected System.Web.UI.WebControls.LinkButton BomLink;
		protected System.Web.UI.WebControls.TextBox txtBOMZBID;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList sSHDD;
		public ProductSearchControl ProductSelector;
		public CustomerArchiveControl CustomerSelector;
		protected System.Web.UI.WebControls.Label lblCaption;
		public UCteCPCB BomSelector;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox BomNoFilter;
		protected System.Web.UI.WebControls.TextBox txtDateTo;
		protected System.Web.UI.WebControls.TextBox ProductFilter;
		protected System.Web.UI.WebControls.TextBox CustomerFilter;
		protected System.Web.UI.WebControls.TextBox txtDateFm;
		protected System.Web.UI.WebControls.Label txtStatus;
		/// <summary>
		/// On the first request the date range is today to today, and the grid is bound at the
		/// position stored in txtPageIndex and txtItemIndex. Those boxes must hold integer text, or
		/// int.Parse throws. The edit panel starts locked.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
				LanguageChange lc = new LanguageChange();
				lc.WriteControlText(this);
				lc.ReadControlText(this);

				MainProc mp = new MainProc();
				mp.myBindDropDownList(this.sSHDD,"smKHBJ","sSHDD");

				this.txtDateFm.Text=System.DateTime.Today.ToString("d");
				this.txtDateTo.Text=System.DateTime.Today.ToString("d");
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
				SetEnabled(false);
			}
		}

		#region Web Form 设计器生成的代码
		/// <summary>
		/// The button list handlers are attached on every request, because click events on postback
		/// reach only handlers attached at that time.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);

			this.CALDETEC_PageInit(this);

			myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click+= new System.EventHandler(this.ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.BomGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.BomGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.CustomerCodeLink.Click += new System.EventHandler(this.lbtnKHBH_Click);
			this.sCPBH.TextChanged += new System.EventHandler(this.sCPBH_TextChanged);
			this.ProductCodeLink.Click += new System.EventHandler(this.lbtnCPBH_Click);
			this.BomLink.Click += new System.EventHandler(this.lbtnCPCB_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private static string SqlEscape(string s)
		{
			if (s == null) return s;
			return s.Replace("'", "''");
		}

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sql;

			// "where 0=0" lets each optional filter append with " and ...". nCPBJID must stay
			// first because the id is read from Cells[0].
			sql = " SELECT nCPBJID, sBJDH, sKHBH, sKHJC, sCPBH, sCPJC, dlBJDJ, sSKBZ, nZDDGL, "
				+ "       sCPDW, sXSY, dtBJRQ, sYHID, dtXTSJ, sJHQZQ,sSHDD FROM v_smKHBJ where 0=0 ";
			// Each filter applies only when its trimmed text is non-empty, and it matches anywhere
			// in the column (% on both sides).
			if (this.BomNoFilter.Text.Trim().Length > 0) sql = sql + " and sBJDH like '%"+SqlEscape(this.BomNoFilter.Text)+"%'";
			if (this.CustomerFilter.Text.Trim().Length > 0) sql = sql + " and sKHBH like '%"+SqlEscape(this.CustomerFilter.Text)+"%' ";
			if (this.ProductFilter.Text.Trim().Length > 0) sql = sql + " and ( sCPBH like '%"+SqlEscape(this.ProductFilter.Text)+"%' or sCPJC like '%"+SqlEscape(this.ProductFilter.Text)+"%' ) ";

			// Both dates must parse or neither bound is added; e.g. "abc" in either box drops the
			// whole range. The parsed values only serve as the check, and the box text is what
			// goes into the SQL.
			try
			{
				DateTime d1 ;
				DateTime d2 ;
				d1 = DateTime.Parse(txtDateTo.Text);
				d2 = DateTime.Parse(this.txtDateFm.Text);
				sql = sql + " and dtBJRQ >= '"+this.txtDateFm.Text+"'";
				sql = sql + " and dtBJRQ <= '"+this.txtDateTo.Text+"'";
			}
			catch
			{
			}

			sql = sql + " order by dtBJRQ desc , sKHBH,sCPBH ";
			PublicAccess pa = new PublicAccess();
			DataTable dt = pa.PublicSearchDataTable(sql);
			
			BomGrid.DataSource = dt;
			// PageCount still comes from the previous bind, so a page that no longer exists makes
			// DataBind throw, and the catch retries at page 0.
			if (BomGrid.PageCount > nPageIndex) BomGrid.CurrentPageIndex = nPageIndex ;
			else BomGrid.CurrentPageIndex = 0;
			try
			{
				BomGrid.DataBind();
			}
			catch
			{
				BomGrid.CurrentPageIndex=0;
				BomGrid.DataBind();
			}
			
			int nID ;
			nID = 0;
			// A stored row beyond this page's items clears the selection instead of falling back
			// to row 0. For example, stored row 5 on a page of 3 rows gives no selection and loads
			// detail for id 0.
			if  (BomGrid.Items.Count > nRowIndex)
			{
				BomGrid.SelectedIndex = nRowIndex ;
				nID = int.Parse(BomGrid.SelectedItem.Cells[0].Text);
			}
			else
				BomGrid.SelectedIndex=-1;
			
			rGetDetail(nID);
			// Every rebind locks the panel, so any edit in progress ends here.
			SetEnabled(false);
		}
		/// <summary>
		/// Both helpers build a WebTools from txtTableName, so that box must hold the table name
		/// before either is called.
		/// </summary>
		private void SetEnabled(bool b)
		{
			WebTools wt = new WebTools(this.txtTableName.Text,this);
			wt.SetPanelStatus(b);
		}
		private void rGetDetail(int nID)
		{
			WebTools wt = new WebTools(this.txtTableName.Text,this);
			wt.InvokeDBGetDetail(nID);
		}

		/// <summary>
		/// Loads detail for id 0, then fills the salesman field from Session["sUserName"], which
		/// must be set or ToString throws. It clears the BOM id and unlocks the panel in insert
		/// mode.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			rGetDetail(0);
			this.sXSY.Text = Session["sUserName"].ToString();
			SetEnabled(true);
			this.txtStatus.Text = "Insert";
			this.txtBOMZBID.Text = "0";
		}

		/// <summary>
		/// Needs a selected row. The log entry is written before the delete, and the grid then
		/// rebinds at the stored position, where the clamping rule above may leave no selection.
		/// </summary>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if (BomGrid.Items.Count == 0 || BomGrid.SelectedItem == null) return;
			int nID ;
			DataDictionaryDB dd;
			nID = int.Parse(BomGrid.SelectedItem.Cells[0].Text);
			dd = new DataDictionaryDB();
			dd.WriteLog(Session["nUserID"].ToString(),this.txtTableName.Text,nID.ToString(),"删除前的值");
			WebTools wt = new WebTools(this.txtTableName.Text,this);
			wt.InvokeDBDelete(nID);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		/// <summary>
		/// Only unlocks the panel and sets the mode. The fields keep the detail already shown, and
		/// the BOM id is cleared so that any BOM choice must be made again.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			this.txtStatus.Text = "Update";
			this.txtBOMZBID.Text = "0";
		}

		/// <summary>
		/// Stamps the user id and today's date before either save path. On insert the user id is
		/// also copied into whatever control MyFindControl returns for "sYHID".
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			this.sYHID.Text = Session["nUserID"].ToString();
			this.dtXTSJ.Text = System.DateTime.Today.ToString("d");

			int nIns;
			nIns = 0;
			Control ctl;
			if (this.txtStatus.Text =="Insert")
			{
				ctl = this.MyFindControl(this,"sYHID");
				if (ctl != null)
				{
					// The check compares the exact type name, so a TextBox subclass would not
					// match. The empty catch ignores a missing session value.
					switch ( ctl.GetType().ToString() ) 
					{
						case "System.Web.UI.WebControls.TextBox" :
							try
							{
								((TextBox)ctl).Text = Session["nUserID"].ToString();
							}
							catch
							{
							}
							break;
					}
				}
				
				WebTools wt = new WebTools(this.txtTableName.Text,this);
				nIns = wt.InvokeDBMethod("InsertRecord");
				// Only a positive insert result copies the key fields into controls named with the
				// "txt" prefix; each is skipped when MyFindControl returns null.
				if (nIns > 0)
				{
					ctl = this.MyFindControl(this,"txtsBJDH");
					if (ctl != null)
					{
						switch ( ctl.GetType().ToString() ) 
						{
							case "System.Web.UI.WebControls.TextBox" :
								try
								{
									((TextBox)ctl).Text = this.sBJDH.Text;
								}
								catch
								{
								}
								break;
						}
					}
					ctl = this.MyFindControl(this,"txtdtBJRQ");
					if (ctl != null)
					{
						switch ( ctl.GetType().ToString() ) 
						{
							case "System.Web.UI.WebControls.TextBox" :
								try
								{
									((TextBox)ctl).Text = this.dtBJRQ.Text;
								}
								catch
								{
								}
								break;
						}
					}
					ctl = this.MyFindControl(this,"txtsCPBH");
					if (ctl != null)
					{
						switch ( ctl.GetType().ToString() ) 
						{
							case "System.Web.UI.WebControls.TextBox" :
								try
								{
									((TextBox)ctl).Text = this.sCPBH.Text;
								}
								catch
								{
								}
								break;
						}
					}
					ctl = this.MyFindControl(this,"txtsKHBH");
					if (ctl != null)
					{
						switch ( ctl.GetType().ToString() ) 
						{
							case "System.Web.UI.WebControls.TextBox" :
								try
								{
									((TextBox)ctl).Text = this.sKHBH.Text;
								}
								catch
								{
								}
								break;
						}
					}
				}
			}
			else
			{
				// Any status other than "Insert", including an empty one, saves through
				// UpdateRecord.
				nIns = new WebTools(this.txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
			}
			// These two codes call ibtListSaveAndCancel and show an alert instead of rebinding, so
			// the entered values stay on the form. Any other result, including 0 or another
			// negative code, rebinds the grid and locks the panel.
			if (nIns == -10005 || nIns == -10004)
			{
				myUCButtonList.ibtListSaveAndCancel();
				string s1;
				s1 = "<script language= javascript>alert('供应商编号或物料编号不正确!');</script>";
				Response.Write(s1);
			}
			else myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		/// <summary>
		/// Discards edits by rebinding, which reloads the detail of the stored row.
		/// </summary>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
		}

		/// <summary>
		/// Saves the position, so later rebinds after save, delete or cancel come back to this row.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID ;
			nID = int.Parse(BomGrid.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			txtPageIndex.Text = BomGrid.CurrentPageIndex.ToString() ;
			txtItemIndex.Text = BomGrid.SelectedIndex.ToString() ;
		}
		/// <summary>
		/// A new page opens at row 0. The stored values are read after binding, so they reflect any
		/// clamping, e.g. page 0 after a reset or -1 when the page is empty.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
			txtPageIndex.Text = BomGrid.CurrentPageIndex.ToString() ;
			txtItemIndex.Text = BomGrid.SelectedIndex.ToString() ;
		}

		/// <summary>
		/// A new search always starts at the first row of the first page and resets the stored
		/// position.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			txtPageIndex.Text ="0"  ;
			txtItemIndex.Text ="0" ;
			myDataGridBind(0,0);
		}


		/// <summary>
		/// Shows the customer selector and binds it with the current code text as its starting
		/// value.
		/// </summary>
		private void lbtnKHBH_Click(object sender, System.EventArgs e)
		{
			CustomerSelector.Visible = true;
			CustomerSelector.myDataGridBind(0,0,this.sKHBH.Text,7);
		}
		private void lbtnCPBH_Click(object sender, System.EventArgs e)
		{
			ProductSelector.Visible = true;
			ProductSelector.myDataGridBind(0,0,this.sCPBH.Text,5);
		}
		/// <summary>
		/// Public so code outside this class can write a chosen customer code back into the form.
		/// </summary>
		public void setsKHBH(string sResult)
		{
			this.sKHBH.Text = sResult;
		}
		/// <summary>
		/// Looks the text up as either an exact code or an exact short name and replaces the box
		/// with the first match's trimmed code. For example, typing a short name turns it into that
		/// product's code; with no match the text is left unchanged.
		/// </summary>
		public void setsCPBH(string sResult)
		{
			string sql;
			PublicAccess pa;
			DataTable dt;

			sql = " select * from teCPDA where sCPBH ='"+SqlEscape(sResult)+"' or sCPJC ='"+SqlEscape(sResult)+"' ";
			pa = new PublicAccess();
			dt = pa.PublicSearchDataTable(sql);
			if (dt.Rows.Count >0) this.sCPBH.Text = dt.Rows[0]["sCPBH"].ToString().Trim();
		}
		/// <summary>
		/// Hides the sSHDD dropdown while the BOM selector is shown; setVisible can bring it back.
		/// </summary>
		private void lbtnCPCB_Click(object sender, System.EventArgs e)
		{
			BomSelector.Visible = true;
			sSHDD.Visible = false;
			BomSelector.myDataGridBindBOMZD(0,0,sCPBH.Text,2,0);
		}

		#region OCteCPCB控件初始化
		public void setBOMZDID(string sResult)
		{
			this.txtBOMZBID.Text = sResult;
		}
		#endregion

		/// <summary>
		/// Fires on postback when the product box text changed, and normalizes it to a code through
		/// setsCPBH.
		/// </summary>
		private void sCPBH_TextChanged(object sender, System.EventArgs e)
		{
			setsCPBH(this.sCPBH.Text);
		}
		public void setVisible(bool b)
		{
			sSHDD.Visible = b;
		}

		/// <summary>
		/// Turns paging off so the bind puts every row into the grid for the export, and returns
		/// early when nothing matched. The file name is "MRP" plus today's short date. Afterwards
		/// paging is turned back on and the grid rebinds at page 0.
		/// </summary>
		private void btnDC_Click(object sender, System.EventArgs e)
		{
			BomGrid.AllowPaging = false;
			myDataGridBind(0,0);
			if (BomGrid.Items.Count == 0) return;
			ExportExcel.exportToExcel(Response,Server,BomGrid,"MRP"+DateTime.Today.ToString("d"));
			BomGrid.AllowPaging = true;
			myDataGridBind(0,0);
		}
	}
}
