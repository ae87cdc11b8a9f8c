/*
 * Edits one kind of record listed from the v_prWFGZD view: a grid shows rows limited by the
 * session's nLeaderID and by nMPSID = 0, and the selected row's id goes to
 * WebTools.InvokeDBGetDetail, keyed by the table name in txtTableName, to fill the page's fields.
 * The button list's insert, update, save, cancel and delete handlers lock and unlock those fields
 * through the same WebTools object, with txtStatus telling save whether to insert or update. The
 * hidden txtPageIndex and txtItemIndex boxes carry the grid position across postbacks, so each
 * rebind after save, cancel or delete returns to the same page and row. Link buttons open picker
 * controls, whose public set methods write the picked work order, sales order or product back into
 * the fields.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DataAccess;
using DataAccess.DB;
using DataAccess.Stru;
using Licence;

namespace Web2004
{
	/// <summary>
	/// WorkOrderHostForm 的摘要说明。
	/// </summary>
	public class WorkOrderHostForm : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		/// <summary>
		/// Table name given to every WebTools instance this page creates.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// Grid page and row index kept as text; they must always hold integers, because each
		/// rebind parses them with Int32.Parse.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.TextBox sGZDBZ;
		/// <summary>
		/// "Insert" sends the next save to InsertRecord; any other text, including one left over
		/// after a cancel, sends it to UpdateRecord.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;
		protected System.Web.UI.WebControls.LinkButton lbtnCPBH;
		protected System.Web.UI.WebControls.TextBox sWFGZDBH;
		protected System.Web.UI.WebControls.TextBox dtWFSCRQ;
		protected System.Web.UI.WebControls.DropDownList sWFSCDW;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox nWFSCSL;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox dlGGDJ;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox dlCLDJ;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox dlQTFY;
		protected System.Web.UI.WebControls.DropDownList sJSBZ;
		protected System.Web.UI.WebControls.TextBox sWFGZDBZ;
		protected System.Web.UI.WebControls.TextBox nWFGZDID;
		protected System.Web.UI.WebControls.TextBox nWFGZDZT;
		protected System.Web.UI.WebControls.DropDownList nWFLB;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.DropDownList nFGSID;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.TextBox sGZDH;
		protected System.Web.UI.WebControls.LinkButton lbtnDD;
		protected System.Web.UI.WebControls.LinkButton lbtnGZD;
		protected System.Web.UI.WebControls.Button btnGZDBL;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.TextBox sZDRY;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox dtZDRQ;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox sKHJC;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox sDDBH;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox sCPBH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox nMPSID;
		protected System.Web.UI.WebControls.TextBox nDDID;
		protected System.Web.UI.WebControls.TextBox nWCSL;
		protected System.Web.UI.WebControls.TextBox nBOMZDID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.Label Label14;
		public BomDetailControl UCprGZDBL1;
		public OrderPickerControl UCprGZD1;
		public SalesOrderSelector UCsmXSDD1;
		public WorkOrderBomPage UCprWFGZDBL1;
		public ProductSearchControl UCteCPDA1;

		#region Web 窗体设计器生成的代码
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化控件的用户代码

			if (!Page.IsPostBack)
			{
				// First request only: control texts are set, and the factory list is bound before
				// the production department list because myBindSCBM reads the selected factory.
				// The grid is then bound read-only at the stored position.
				LanguageChange LanguageChange1 = new LanguageChange();
                LanguageChange1.WriteControlText(this);
				LanguageChange1.ReadControlText(this);
				
				//绑定工厂所
				this.myBindFGS(this.nFGSID);
				//绑定外发类别
                MainProc MainProc1 = new MainProc();
                MainProc1.myBindDropDownList(this.nWFLB, 12, 0);

                //绑定加色标志
                MainProc1.myBindDropDownList(this.sJSBZ, "acBZ", "sBZMC", "sBZDM", "");

                //绑定生产部门
                this.myBindSCBM();

                this.SetEnabled(false);
                this.myDataGridBind(System.Int32.Parse(this.txtPageIndex.Text) ,System.Int32.Parse(this.txtItemIndex.Text));
			}	
		
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            this.CALDETEC_PageInit(this);
			// The shared button list's handlers are attached on every request, after base.OnInit
			// and CALDETEC_PageInit, so its clicks reach this page when postback events are
			// raised.
			this.myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			this.myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			this.myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			this.myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			this.myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);

		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnGZDBL.Click += new System.EventHandler(this.btnGZDBL_Click);
			this.nFGSID.SelectedIndexChanged += new System.EventHandler(this.nFGSID_SelectedIndexChanged);
			this.sDDBH.TextChanged += new System.EventHandler(this.sDDBH_TextChanged);
			this.lbtnDD.Click += new System.EventHandler(this.lbtnDD_Click);
			this.sGZDH.TextChanged += new System.EventHandler(this.sGZDH_TextChanged);
			this.lbtnGZD.Click += new System.EventHandler(this.lbtnGZD_Click);
			this.sCPBH.TextChanged += new System.EventHandler(this.sCPBH_TextChanged);
			this.lbtnCPBH.Click += new System.EventHandler(this.lbtnCPBH_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		#region 自定义函数
		private void myBindSCBM()
		{
			int nFGSID_Value = 0;
			// With no factories bound, sWFSCDW keeps its current items; otherwise it is rebound
			// with the selected factory's departments, limited by DeptType=2.
			if( this.nFGSID.Items.Count>0)
			{
				nFGSID_Value = int.Parse(this.nFGSID.SelectedItem.Value);
				MainProc MainProc1 = new MainProc();
				MainProc1.DeptBind(this.sWFSCDW,nFGSID_Value," and DeptType=2 ");
			}
		}

		#region 绑定DataGrid
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			String SqlText ="v_prWFGZD";

			string TableView ="SELECT nWFGZDID, sWFGZDBH, nMPSID, nDDID, nWFLB, sDDBH, sGZDH, sCPBH,       sCPJC, sCPMC, sCPDW, nWFSCSL, dtWFSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ,       nWFGZDZT, ZWSM, nBOMZDID, sYHID, dtXTSJ, sWFSCDW, sWFGZDBZ, dlGGDJ,       dlCLDJ, dlQTFY,dlHJJE, sJSBZ,nFGSID FROM  "+SqlText;
			// A session nLeaderID of 0 makes the second test true for every row, so all factories
			// are listed; any other value, say 3, keeps only rows whose nFGSID is 3.
			string swhere = " where ( nFGSID =" +Session["nLeaderID"].ToString() + " or "+Session["nLeaderID"].ToString()+" = 0 ) ";
			TableView = TableView + swhere +" and nMPSID = 0 ";
			PublicAccess PublicAccess1 = new PublicAccess();
			DataTable dt1 = PublicAccess1.PublicSearchDataTable(TableView);
			this.dgd.DataSource = dt1;

			// The requested page is kept only if it is below the grid's page count, else page 0 is
			// used; if DataBind still throws, the grid falls back to page 0 and binds again.
			// Asking for page 4 when there are 2 pages shows page 0.
			if(this.dgd.PageCount > nPageIndex)
				this.dgd.CurrentPageIndex = nPageIndex;
			else
				this.dgd.CurrentPageIndex = 0;

			try
			{
				this.dgd.DataBind();
			}
			catch
			{
				this.dgd.CurrentPageIndex = 0;
				this.dgd.DataBind();
			}

			int nID =0;
			// The first cell of a row holds the record id. When the page has no row at nRowIndex,
			// nothing is selected and id 0 goes to rGetDetail; the fields are locked either way.
			if (this.dgd.Items.Count >nRowIndex)
			{
				this.dgd.SelectedIndex = nRowIndex;
				nID =System.Int32.Parse(this.dgd.SelectedItem.Cells[0].Text);
			}
			else
				this.dgd.SelectedIndex=-1;

			this.rGetDetail(nID);
			this.SetEnabled(false);
		}
		#endregion
		private void SetEnabled(bool b)
		{
			// Each call builds a new WebTools for the table named in txtTableName and sets the
			// enabled state of the fields it manages.
			WebTools WebTools1 =new WebTools(this.txtTableName.Text,this);
			WebTools1.SetPanelStatus(b);
		}
		
		
		private void rGetDetail(int nID)
		{
			WebTools WebTools1 =new WebTools(this.txtTableName.Text,this);
			WebTools1.InvokeDBGetDetail(nID);
		}
		#endregion

		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// Detail for id 0 is loaded, as the grid binding does when no row is selected. The
			// creator name, today's date and the user id are then taken from the session before
			// the fields are unlocked.
			this.rGetDetail(0);
			this.sZDRY.Text = Session["sUserName"].ToString();
			this.dtZDRQ.Text =System.DateTime.Today.ToString("d");
			this.sYHID.Text = Session["nUserID"].ToString();
			this.SetEnabled(true);
			this.txtStatus.Text = "Insert";
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing happens without a selected row. The log entry is written before
			// InvokeDBDelete runs, and the grid is then rebound at the stored position; if the
			// deleted row was the last one on its page, the stored row index falls outside the
			// page and no row is selected.
			if(dgd.Items.Count==0 || dgd.SelectedItem==null)
				return;

			int nID = int.Parse(this.dgd.SelectedItem.Cells[0].Text);
			DataDictionaryDB DataDictionaryDB1 = new DataDictionaryDB();
            DataDictionaryDB1.WriteLog(Session["nUserID"].ToString(),this.txtTableName.Text ,nID.ToString(), "删除前的值");				


			WebTools WebTools1 =new WebTools(this.txtTableName.Text,this);
			WebTools1.InvokeDBDelete(nID);
			
			this.myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));

		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			// Only unlocks the fields and sets the mode; the record already loaded stays in them.
			this.SetEnabled(true);
			this.txtStatus.Text = "Update";
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nd=0;

			WebTools WebTools1 =new WebTools(this.txtTableName.Text,this);
			// Only a return of -1 from either method calls ibtListSaveAndCancel; any other value
			// leaves the button list as it is. The grid is rebound in both cases, which reloads
			// the detail and locks the fields again.
			if(this.txtStatus.Text!="Insert")
			{
				nd = WebTools1.InvokeDBMethod("UpdateRecord");
				if(nd==-1)
					this.myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				nd = WebTools1.InvokeDBMethod("InsertRecord");
				if(nd==-1)
					this.myUCButtonList.ibtListSaveAndCancel();
			}

			this.myDataGridBind(int.Parse(this.txtPageIndex.Text) ,int.Parse(this.txtItemIndex.Text));


		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// Locks the fields and reloads the grid and the stored row's detail.
			this.SetEnabled(false);
			this.myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the clicked row's record read-only and stores the grid position, so later
			// rebinds return to it.
			int nID =System.Int32.Parse(this.dgd.SelectedItem.Cells[0].Text);
			this.rGetDetail(nID);
			this.SetEnabled(false);                  
			this.txtPageIndex.Text=this.dgd.CurrentPageIndex .ToString() ;
			this.txtItemIndex.Text =this.dgd.SelectedIndex .ToString() ;
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{

			// A page change always selects the first row of the new page, and the page and row
			// actually shown are then stored.
			this.myDataGridBind(e.NewPageIndex,0);
			this.txtPageIndex.Text=this.dgd.CurrentPageIndex .ToString() ;
			this.txtItemIndex.Text =this.dgd.SelectedIndex .ToString() ;
		}	

		private void btnGZDBL_Click(object sender, System.EventArgs e)
		{
			// Returns when the id field holds 0. Otherwise int.Parse throws if the id or quantity
			// box does not hold an integer. The four dropdowns are hidden while UCprWFGZDBL1 is
			// shown and bound with the product number, record id and quantity.
			if(int.Parse(this.nWFGZDID.Text)==0)
				return;

			this.setVisible(false);

			int nWFGZDID = int.Parse(this.nWFGZDID.Text);
			string sCPBH = this.sCPBH.Text;
			int nWFSCSL = int.Parse(this.nWFSCSL.Text);

			this.UCprWFGZDBL1.Visible=true;

			this.UCprWFGZDBL1.myDataGridBindBOMZD(0,0,sCPBH,nWFGZDID, nWFSCSL, 1);
	
		}

		public void setVisible(bool b)
		{
			// Hides or shows the four dropdown lists together.
			this.sWFSCDW.Visible = b;
			this.nFGSID.Visible =b;
			this.sJSBZ.Visible = b;
			this.nWFLB.Visible = b;
		}

		private void lbtnCPBH_Click(object sender, System.EventArgs e)
		{
			// Opens the product picker at page 0, row 0, searching with the text already in the
			// product box.
			this.UCteCPDA1.Visible =true;
			this.UCteCPDA1.myDataGridBind(0,0,this.sCPBH.Text ,8);
		}
		
		public void setsCPBH(string sResult)
		{
			// Single quotes are doubled so the value stays inside the SQL literals, and null
			// becomes an empty string. A match on either the product number or the short name
			// replaces the box with the first row's trimmed sCPBH; with no match, the text is left
			// as typed.
			string sSafeResult = (sResult == null) ? "" : sResult.Replace("'", "''");
			String teCPDASQL= " select * from teCPDA where sCPBH ='"+ sSafeResult +"' or sCPJC ='"+ sSafeResult +"' ";
			PublicAccess PublicAccess1 = new PublicAccess();
			DataTable dt = PublicAccess1.PublicSearchDataTable(teCPDASQL);
			if(dt.Rows.Count>0)
				this.sCPBH.Text= dt.Rows[0]["sCPBH"].ToString().Trim();
		}

		/// <summary>
		/// Typing in the product box runs the same lookup as a pick, so a short name becomes the
		/// product number.
		/// </summary>
		private void sCPBH_TextChanged(object sender, System.EventArgs e)
		{
			this.setsCPBH(this.sCPBH.Text);
		}

		private void nFGSID_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//绑定生产部门
			this.myBindSCBM();
		}

		private void lbtnGZD_Click(object sender, System.EventArgs e)
		{
			// Opens the work order picker, searching with the current sGZDH text.
			this.UCprGZD1.Visible =true;
			this.UCprGZD1.myDataGridBind(0,0,this.sGZDH.Text ,4);
		}
		
		public void setsGZDBH(string sResult)
		{
			// Copies the number, customer, product, sales order and nBOMZDID of the work order
			// found for sResult into the form.
			prGZDDetail prGZD = new DataAccess.DB.WorkOrderDb().GetprGZDInfoBysGZDBH(sResult);
			
			this.sGZDH.Text = prGZD.sGZDBH;
			this.sKHJC.Text = prGZD.sKHJC;
			this.sCPBH.Text = prGZD.sCPBH;
			this.sDDBH.Text = prGZD.sDDBH;
			this.nBOMZDID.Text = prGZD.nBOMZDID.ToString();
			// nDDID follows the work order's sales order, the one whose number sDDBH now shows.
			this.nDDID.Text = prGZD.nDDID.ToString();

		}

		/// <summary>
		/// Typing a work order number runs the same fill as picking one.
		/// </summary>
		private void sGZDH_TextChanged(object sender, System.EventArgs e)
		{
			this.setsGZDBH(this.sGZDH.Text);
		}

		private void lbtnDD_Click(object sender, System.EventArgs e)
		{
			// Opens the sales order picker, searching with the current sDDBH text.
			this.UCsmXSDD1.Visible =true;
			this.UCsmXSDD1.myDataGridBind(0,0,this.sDDBH.Text ,1);
		}
		
		public void setsDDBH(string sResult,string skhjc)
		{
			// sResult must be a numeric sales order id, because it is parsed with int.Parse. A
			// pick clears sGZDH, takes the customer short name from the caller, and shows the
			// order's sNBDDBH in sDDBH with its nXSDDID in nDDID.
			smXSDDDetail smXSDD = new DataAccess.DB.SalesOrderDataAccess().GetsmXSDDInfo(int.Parse(sResult));

			this.sGZDH.Text = "";
			this.sKHJC.Text = skhjc;

			this.sCPBH.Text = smXSDD.sCPBH;
			this.sDDBH.Text = smXSDD.sNBDDBH;
			this.nDDID.Text = smXSDD.nXSDDID.ToString();
		}

		private void sDDBH_TextChanged(object sender, System.EventArgs e)
		{
			// Typed edits to the sales order number are refused: an alert script is written to the
			// response and the box is cleared, so it is filled through the picker or the work
			// order lookup instead.
			string strMessage1 = "<script language= javascript>alert('请用查询进行选择!');</script>";
			Response.Write(strMessage1);

			this.sDDBH.Text = "";


		}


	}
}
