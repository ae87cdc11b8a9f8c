/*
 * Lists production records from v_prSCRB in a paged grid filtered by the search controls, and
 * shows the selected record in a detail panel that the button list can insert, update, delete or
 * save. On the first request, Page_Load fills the department and work center lists and calls
 * PageRefresh. That leads to myDataGridBind, which builds the query, binds the grid, selects a
 * row, loads it through rGetDetail and locks the fields. State between postbacks lives in
 * controls: txtID holds the current record id, where 0 means a new one. A work order is chosen by
 * typing into JOCODE or through WorkOrderPicker, and setsGZDBH copies its fields into the panel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public class ProductionRecordForm : PageBase
	{
		/// <summary>
		/// Supplies the insert, save, delete, cancel and update buttons whose clicks OnInit wires
		/// to this page.
		/// </summary>
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtMadeOrder;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.TextBox txtFM;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.TextBox txtTO;
		protected System.Web.UI.WebControls.CheckBox ckbDeptName;
		protected System.Web.UI.WebControls.DropDownList ddlDeptName;
		protected System.Web.UI.WebControls.CheckBox ckbWC;
		protected System.Web.UI.WebControls.DropDownList ddlWCSelect;

		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox txtPartNO;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lblCount;

		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid RecordGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtInputID;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox PRODUCEDDATE;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.DropDownList DEPTNAME;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.DropDownList ddlWC;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox JOCODE;
		protected System.Web.UI.WebControls.LinkButton lbtnGZDBH;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.TextBox PARTNO;
		protected System.Web.UI.WebControls.TextBox txtPartName;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox WASTEQTY;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox PRODUCEDQTY;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox txtJobQty;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		/// <summary>
		/// Holds the text of the last query myDataGridBind built; after a bind it ends as the sum
		/// query, not the grid query.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSql;
		/// <summary>
		/// Id of the record in the detail panel; 0 means nothing is loaded or a new record is being
		/// entered, and ibtSave_Click uses it to choose insert or update.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtID;



		/// <summary>
		/// Work order id for the number in JOCODE, filled by rGetDetail or setsGZDBH and parsed on
		/// save.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtGZDID;
		
		public OrderPickerControl WorkOrderPicker;

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, and turns null
		/// into an empty string; for example O'Neil becomes O''Neil.
		/// </summary>
		private static string SqlText(string s)
		{
			return s==null ? "" : s.Replace("'","''");
		}

		/// <summary>
		/// Runs its setup only on the first request; both date boxes start at today, so the first
		/// grid shows only today's records.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (! Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				txtInputID.Text =Session["nProjectID"].ToString();
                
				this.txtFM.Text=System.DateTime.Today.ToShortDateString();
				this.txtTO.Text=System.DateTime.Today.ToShortDateString();
				

				// Limits departments to nFGSID equal to the session's nLeaderID, or to all of them
				// when it is 0: nLeaderID 5 gives "nFGSID =5 or 5 = 0", while 0 gives "0 = 0",
				// which every row passes.
				string sDepts = " and ( nFGSID =" +
					Session["nLeaderID"].ToString()+ " or "+
					Session["nLeaderID"].ToString()+ " = 0 ) ";


				string strsql;     
				System.Data.DataTable dtb;

				strsql=" select  rtrim(DeptCode) as DeptCode    , rtrim( DeptName) as DeptName from a_dept where depttype=1 "+sDepts+"  order by DeptCode ";
				dtb = new PublicAccess().PublicSearchDataTable(strsql);
				// One table feeds both the detail list and the search list, with DeptName as value
				// and text, so stored sSCBM values are names, not codes; the placeholder goes in
				// at index 0 after binding.
				this.DEPTNAME.Items.Clear();
                this.DEPTNAME.DataSource=dtb;
				this.DEPTNAME.DataValueField="DeptName";
				this.DEPTNAME.DataTextField="DeptName";
				this.DEPTNAME.DataBind();
				this.DEPTNAME.Items.Insert(0,new System.Web.UI.WebControls.ListItem("-请选择-","-请选择-"));	


				this.ddlDeptName.Items.Clear();
				this.ddlDeptName.DataSource=dtb;
				this.ddlDeptName.DataValueField="DeptName";
				this.ddlDeptName.DataTextField="DeptName";
				this.ddlDeptName.DataBind();
				this.ddlDeptName.Items.Insert(0,new System.Web.UI.WebControls.ListItem("-请选择-","-请选择-"));	
						
				// The grid is bound before ddlWCSelect is filled; the grid query reads that list
				// only when ckbWC is checked.
				this.PageRefresh();

				// No placeholder is added here, so the first work center is selected by default.
				strsql=" select rtrim(sGZZXMC) AS sGZZXMC ,sGZZXBH from prGZZX  order by sGZZXBH ";
				dtb = new PublicAccess().PublicSearchDataTable(strsql);
				this.ddlWCSelect.Items.Clear();
				this.ddlWCSelect.DataSource=dtb;
				this.ddlWCSelect.DataValueField="sGZZXMC";
				this.ddlWCSelect.DataTextField="sGZZXMC";
				this.ddlWCSelect.DataBind();

			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Event wiring must run on every request, postbacks included, because handlers are not
		/// kept between requests; the button list handlers are attached after base.OnInit.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			this.CALDETEC_PageInit(this);
			
			InitializeComponent();
			base.OnInit(e);
			this.myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.RecordGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.RecordGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.DEPTNAME.SelectedIndexChanged += new System.EventHandler(this.DEPTNAME_SelectedIndexChanged);
			this.JOCODE.TextChanged += new System.EventHandler(this.JOCODE_TextChanged);
			this.lbtnGZDBH.Click += new System.EventHandler(this.lbtnGZDBH_Click);
		
		}
		#endregion
		/// <summary>
		/// Rebinds from the first page and selects its first row.
		/// </summary>
		private void PageRefresh()
		{
			myDataGridBind(0,0);
		}
		/// <summary>
		/// Refills ddlWC with the work centers of one department name, with the placeholder at
		/// index 0, so a department's stored sSCXZ can be found in the list.
		/// </summary>
		private void myBindddlWC(string sDeptName)
		{
			string strsql="";
				  
			System.Data.DataTable dtb;

			strsql=" select rtrim(sGZZXMC) AS sGZZXMC  from v_prGZZX WHERE DeptName='"+SqlText(sDeptName)+"' ";
			dtb = new PublicAccess().PublicSearchDataTable(strsql);
			this.ddlWC.Items.Clear();
			this.ddlWC.DataSource=dtb;
			this.ddlWC.DataValueField="sGZZXMC";
			this.ddlWC.DataTextField="sGZZXMC";
			this.ddlWC.DataBind();
			this.ddlWC.Items.Insert(0,new System.Web.UI.WebControls.ListItem("-请选择-","-请选择-"));
			
		}
		
		/// <summary>
		/// Binds the grid at page nPageIndex, selects row nRowIndex and shows it in the panel. The
		/// filters are a prefix on part number or short name, an optional department prefix, an
		/// optional exact work center, a work order prefix and an inclusive date range.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sDepts = " and sSCBM in (select DeptName from a_dept where  ( nFGSID =" +
				Session["nLeaderID"].ToString()+ " or "+
				Session["nLeaderID"].ToString()+ " = 0 ))";
			txtSql.Text =" SELECT nSCRBID,sSCBM,dtSCRQ,sSCXZ, sSCBB ,sYHID,  sCPJC,nGZDSL, sCPBH  , nSCSL ,nFPSL, sGZDH  from v_prSCRB where 1=1 "+sDepts;
			txtSql.Text+=" and ( sCPBH like '" + SqlText(this.txtPartNO.Text)+"%' or  sCPJC like '" + SqlText(this.txtPartNO.Text)+"%' ) ";
			

			if(ckbDeptName.Checked==true)
				txtSql.Text+=" and sSCBM like '" + SqlText(ddlDeptName.SelectedItem.Value) +"%'";

			if(ckbWC.Checked==true)
				txtSql.Text+=" and sSCXZ = '" + SqlText(ddlWCSelect.SelectedItem.Text) +"'";

			txtSql.Text+=" and sGZDH like '" + SqlText(this.txtMadeOrder.Text) +"%'";
		
			// A date that fails to parse is skipped silently: a bad txtFM adds no date clause at
			// all, and a valid txtFM with an empty txtTO adds only the lower bound.
			try
			{
				txtSql.Text+=" and dtSCRQ >= '"+DateTime.Parse(txtFM.Text).ToShortDateString()+"'";
				txtSql.Text+=" and dtSCRQ <= '"+DateTime.Parse(txtTO.Text).ToShortDateString()+"'";
			}
			catch
			{
			}

			txtSql.Text+=" order by dtSCRQ desc ";

			string strsql;
			System.Data.DataTable dtb;
		
			strsql=txtSql.Text;
			dtb = new PublicAccess().PublicSearchDataTable(strsql);
			RecordGrid.DataSource=dtb;
			// A requested page beyond PageCount falls back to 0; if DataBind still throws, it
			// retries once from page 0.
			if(RecordGrid.PageCount>nPageIndex)
				RecordGrid.CurrentPageIndex=nPageIndex;
			else
				RecordGrid.CurrentPageIndex=0;
			try
			{
				RecordGrid.DataBind();
			}
			catch
			{
				RecordGrid.CurrentPageIndex=0;
				RecordGrid.DataBind();
			}
		
			// nID stays 0 when the page has no row at nRowIndex, for example on an empty result,
			// so rGetDetail then just clears the panel; cell 0 holds nSCRBID.
			int nID=0;
			if(RecordGrid.Items.Count>nRowIndex)
			{
		
				RecordGrid.SelectedIndex=nRowIndex;
				nID=int.Parse(RecordGrid.SelectedItem.Cells[0].Text);
			}

			rGetDetail(nID);
			SetEnabled(false);

			// Repeats the same filters without paging or order to sum nSCSL over every matching
			// row, not just the current page.
			txtSql.Text =" SELECT sum( nSCSL) as nSCSL  from v_prSCRB  where 1=1 "+sDepts;
			txtSql.Text+=" and ( sCPBH like '" + SqlText(this.txtPartNO.Text)+"%' or  sCPJC like '" + SqlText(this.txtPartNO.Text)+"%' ) ";
			

			if(ckbDeptName.Checked==true)
				txtSql.Text+=" and sSCBM like '" + SqlText(ddlDeptName.SelectedItem.Value) +"%'";

			if(ckbWC.Checked==true)
				txtSql.Text+=" and sSCXZ = '" + SqlText(ddlWCSelect.SelectedItem.Text) +"'";

			txtSql.Text+=" and sGZDH like '" + SqlText(this.txtMadeOrder.Text) +"%'";
		
			try
			{
				txtSql.Text+=" and dtSCRQ >= '"+DateTime.Parse(txtFM.Text).ToShortDateString()+"'";
				txtSql.Text+=" and dtSCRQ <= '"+DateTime.Parse(txtTO.Text).ToShortDateString()+"'";
			}
			catch
			{
			}

			strsql=txtSql.Text;
			// When no row matches, the sum is DBNull, whose text is empty, so the label shows its
			// prefix with no number.
			lblCount.Text="合计：0";
			
			dtb = new PublicAccess().PublicSearchDataTable(strsql);
			if(dtb.Rows.Count>0)
				lblCount.Text="合计："+dtb.Rows[0][0].ToString();

		}
		/// <summary>
		/// Locks or unlocks the editable detail fields; every load locks them, while insert and
		/// update unlock them.
		/// </summary>
		private void SetEnabled(bool b)
		{
			DEPTNAME.Enabled=b;
			PRODUCEDDATE.Enabled=b;
			JOCODE.Enabled=b;
			PARTNO.Enabled=b;
			PRODUCEDQTY.Enabled=b;
			WASTEQTY.Enabled=b;
			ddlWC.Enabled=b;
			ddlType.Enabled=b;
			txtRemark.Enabled=b;
		}
		/// <summary>
		/// Clears the panel and records nID in txtID, then fills the fields from v_prSCRB when nID
		/// is above 0. PRODUCEDDATE and txtJobQty are not cleared, so they keep earlier values when
		/// nID is 0.
		/// </summary>
		private void rGetDetail(int nID)
		{
			this.JOCODE.Text="";
			this.PARTNO.Text="";
			this.PRODUCEDQTY.Text="0";
			this.WASTEQTY.Text="0";
			this.txtPartName.Text="";
			this.txtRemark.Text="";
			this.txtID.Text=nID.ToString();
			if (nID >0 )
			{	
				string strsql=" SELECT nSCRBID,sSCBM,dtSCRQ,sSCXZ, sSCBB ,sYHID,  sCPJC,nGZDSL, sCPBH  , nSCSL ,nFPSL, sGZDH ,sSCBZ from v_prSCRB  where  nSCRBID = " + nID.ToString();
				System.Data.DataTable dtb = new PublicAccess().PublicSearchDataTable(strsql);
				if(dtb.Rows.Count>0)
				{
					
					this.PRODUCEDDATE.Text = DateTime.Parse(dtb.Rows[0]["dtSCRQ"].ToString().Trim()).ToShortDateString();
					this.JOCODE.Text = dtb.Rows[0]["sGZDH"].ToString().Trim();
					// The work order id is looked up by number so that a later save can parse it
					// from txtGZDID.
					this.txtGZDID.Text = new WorkOrderDb().GetprGZDInfoBysGZDBH(this.JOCODE.Text).nGZDID.ToString();
					
					try				
					{
						// Selection is cleared first; FindByValue returns null for a value not in
						// the list, and the catch then leaves the list with no explicit selection.
						this.DEPTNAME.SelectedIndex=-1;
						this.DEPTNAME.Items.FindByValue(dtb.Rows[0]["sSCBM"].ToString().Trim()).Selected=true;
					}
					catch
					{}
		
					try				
					{
						this.ddlType.SelectedIndex=-1;
						this.ddlType.Items.FindByValue(dtb.Rows[0]["sSCBB"].ToString().Trim()).Selected=true;
					}
					catch
					{}

					// ddlWC is rebuilt for the record's department before its sSCXZ is selected,
					// because the list holds only that department's work centers.
					myBindddlWC(dtb.Rows[0]["sSCBM"].ToString().Trim());

					try				
					{
						this.ddlWC.SelectedIndex=-1;
						this.ddlWC.Items.FindByValue(dtb.Rows[0]["sSCXZ"].ToString().Trim()).Selected=true;
					}
					catch
					{}

					this.PARTNO.Text = dtb.Rows[0]["sCPBH"].ToString().Trim();
					this.PRODUCEDQTY.Text = dtb.Rows[0]["nSCSL"].ToString().Trim();
					this.WASTEQTY.Text = dtb.Rows[0]["nFPSL"].ToString().Trim();
					this.txtPartName.Text = dtb.Rows[0]["sCPJC"].ToString().Trim();
					this.txtJobQty.Text =dtb.Rows[0]["nGZDSL"].ToString().Trim();
					this.txtRemark.Text = dtb.Rows[0]["sSCBZ"].ToString().Trim();
				}
			}
			

		}
		/// <summary>
		/// Setting txtID to 0 makes the next save an insert; the date, department, work center and
		/// type keep their current values.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			this.txtID.Text="0";
			this.JOCODE.Text="";
			this.PARTNO.Text="";
			this.PRODUCEDQTY.Text="0";
			this.WASTEQTY.Text="0";
			this.txtPartName.Text="";
			this.txtRemark.Text="";
			this.SetEnabled(true);

		}

		/// <summary>
		/// If txtID does not parse, nID stays 0; afterward the grid is rebound from the first page
		/// and row.
		/// </summary>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			string strsql="";
			int nID=0;
			try
			{
				nID=int.Parse(this.txtID.Text);
			}
			catch
			{
			}
			strsql = " delete  FROM prSCRB where nSCRBID = " + nID.ToString() ;
			new PublicAccess().SQLExecute(strsql);
			this.myDataGridBind(0,0);
		}

		/// <summary>
		/// Only unlocks the fields; txtID keeps the loaded id, so the next save updates that
		/// record.
		/// </summary>
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled(true);
		}

		/// <summary>
		/// Needs PARTNO to be filled, which a looked-up work order does, then copies the panel into
		/// a prSCRBDetail. Parse errors in the numeric or date boxes are not caught. An insert
		/// reselects row 0 of the current page, while an update reselects the same row.
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			if (this.PARTNO.Text.Trim().Length==0)
			{
				new MainProc().ShowMessage(this,"工作单号不存在！");
				return;
			}

			// An empty input id becomes 0 so that the int.Parse below does not throw.
			if (this.txtInputID.Text.Trim().Length==0)
				this.txtInputID.Text = "0" ;

			prSCRBDetail rDetail = new prSCRBDetail();
			rDetail.dtSCRQ = DateTime.Parse(this.PRODUCEDDATE.Text);
			rDetail.dtXTSJ = DateTime.Now;
			rDetail.nFPSL = int.Parse(this.WASTEQTY.Text);
			rDetail.nSCSL = int.Parse(this.PRODUCEDQTY.Text);
			rDetail.nSRYID = int.Parse(this.txtInputID.Text);
			rDetail.nGZDID =int.Parse(this.txtGZDID.Text);
			rDetail.nSCRBID=int.Parse(this.txtID.Text);
			rDetail.sGZDH=this.JOCODE.Text;
			rDetail.sSCBM=this.DEPTNAME.SelectedItem.Value;
			rDetail.sSCXZ = this.ddlWC.SelectedItem.Value;
			rDetail.sYHID = Session["sUserName"].ToString();
			rDetail.sSCBZ=this.txtRemark.Text;
			rDetail.sSCBB=this.ddlType.SelectedItem.Value;

			if (int.Parse(this.txtID.Text)==0)
			{
				new prSCRBDB().InsertRecord(rDetail);
				myDataGridBind(RecordGrid.CurrentPageIndex,0);
			}
			else
			{
				new prSCRBDB().UpdateRecord(rDetail);
				myDataGridBind(RecordGrid.CurrentPageIndex,RecordGrid.SelectedIndex);
			}
			myUCButtonList.ibtListRefresh();
		}

		/// <summary>
		/// Discards edits by reloading the stored record when one is loaded, then locks the panel
		/// again.
		/// </summary>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			if (int.Parse(this.txtID.Text)>0)
				rGetDetail(int.Parse(this.txtID.Text));
			this.SetEnabled(false);
		}

		/// <summary>
		/// Reads the record id from cell 0 of the clicked row.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nID=int.Parse(RecordGrid.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false );
		}


		


		/// <summary>
		/// Moving to a page always selects that page's first row.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.myDataGridBind(e.NewPageIndex,0);
		}
		/// <summary>
		/// Uses the item's text, which equals its value here because both are bound to DeptName.
		/// </summary>
		private void DEPTNAME_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.myBindddlWC(this.DEPTNAME.SelectedItem.Text);
		}

		/// <summary>
		/// Applies the current filters from the first page.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			
			this.PageRefresh();
		}



		

		/// <summary>
		/// Looks up the work order by number in v_prGZD01 and, when it is found, copies its id,
		/// number, part, short name and nSCSL (into txtJobQty). When it is not found, those fields
		/// stay as they were. The dropdowns are made visible again in either case.
		/// </summary>
		public void setsGZDBH(string sGZDBH)
		{
			string strsql;
			strsql=" SELECT nGZDID, sGZDBH, sCPBH, nSCSL,    sCPJC, sCPDW  FROM v_prGZD01 where sGZDBH= '"+SqlText(sGZDBH.ToString())+"'";
			System.Data.DataTable dtb = new PublicAccess().PublicSearchDataTable(strsql);
			if(dtb.Rows.Count>0)
			{

				txtGZDID.Text=dtb.Rows[0]["nGZDID"].ToString().Trim();
				this.JOCODE.Text=dtb.Rows[0]["sGZDBH"].ToString().Trim();
				this.PARTNO.Text=dtb.Rows[0]["sCPBH"].ToString().Trim();
				this.txtPartName.Text=dtb.Rows[0]["sCPJC"].ToString().Trim();
				this.txtJobQty.Text =dtb.Rows[0]["nSCSL"].ToString().Trim();
			}

			this.setddlVisible(true);
		}

		/// <summary>
		/// Typing a work order number runs the same lookup as choosing one in the picker.
		/// </summary>
		private void JOCODE_TextChanged(object sender, System.EventArgs e)
		{
			this.setsGZDBH(this.JOCODE.Text);		
		}

		/// <summary>
		/// Hides the dropdowns while the picker is open and binds it from page 0 using the current
		/// JOCODE text.
		/// </summary>
		private void lbtnGZDBH_Click(object sender, System.EventArgs e)
		{
			setddlVisible(false);
			WorkOrderPicker.Visible=true;
            WorkOrderPicker.myDataGridBind(0,0,this.JOCODE.Text,1);

		}

		/// <summary>
		/// Shows or hides all five dropdowns together, both search and detail.
		/// </summary>
		public void setddlVisible(bool b)
		{
			this.ddlDeptName.Visible=b;
			this.ddlType.Visible=b;
			this.ddlWC.Visible=b;
			this.ddlWCSelect.Visible=b;
			this.DEPTNAME.Visible=b;

		}

	}
}
