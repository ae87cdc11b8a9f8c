/*
 * Maintains payment vouchers. A master grid is read from v_acFKPZ and filtered by the search
 * table, and a detail panel is handled through `WebTools` for the table named in `txtTableName`.
 * Toolbar buttons switch the panel between read-only, "Insert" and "Update" modes, and save
 * through `InvokeDBMethod`. An insert first takes a new voucher number from `CodingRuleDB`. Two
 * picker controls open on demand: `SupplierPicker` for choosing the sFKDXBH code and
 * `PrepaymentPicker` for the selected voucher. Entering a supplier code fills sFKDXMC from
 * `SupplierArchiveDB` and may lock the sFKBZ drop-down to the supplier's own value. The hidden
 * `txtPageIndex` and `txtItemIndex` boxes hold the grid position between postbacks.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;

namespace Web2004
{
	public class PaymentVoucherPage : PageBase
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Only the search table is rebuilt on every request. The grid columns and panel are
			// not initialized here.
			WebTools tools=new WebTools(txtTableName.Text,this);
			
			tools.InitSearchTable(tbSearch);


			if (!IsPostBack) 
			{
				// The drop-downs are filled once. They must be filled before `myDataGridBind`
				// loads a detail into them.
				new MainProc().myBindDropDownList(sFKBZ,"acBZ","sBZMC","sBZDM","");
				new MainProc().myBindDropDownList(nFKFSID,"acFKFS","sFKFSMC","nFKFSID","");
				
				// If a control named txtdtYFRQ exists as a plain TextBox, it starts with today's
				// date in the server's short date format.
				Control dateControl= MyFindControl(this, "txtdtYFRQ");

				if (dateControl!=null)
				{
					switch (dateControl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((TextBox) dateControl).Text = DateTime.Today.ToString("d");
							}
							catch
							{}
							break;
					}
				}
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);

				myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
				SetEnabled(false);
			}
		}

		#region Web 窗体设计器生成的代码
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
		private void InitializeComponent() {
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.MasterGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.MasterGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.PrepaymentActionButton.Click += new System.EventHandler(this.btnYFZKCZ_Click);
			this.sFKDXBH.TextChanged += new System.EventHandler(this.sFKDXBH_TextChanged);
			this.SupplierLinkButton.Click += new System.EventHandler(this.lbtnGYS_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	
		#region 自定义函数
		public UCButtonList myUCButtonList;
		public  System.Web.UI.WebControls.DataGrid MasterGrid;
		/// <summary>
		/// Queries v_acFKPZ with a fixed column list, clamps the page and row, loads the selected
		/// voucher into the panel and leaves it read-only.
		/// </summary>
		public  void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			WebTools tools=new WebTools(txtTableName.Text,this);
			string sWhere=tools.sGetSearchSQL(tbSearch);

			sWhere+=" order by nFKPZID ";
            // The search text is placed straight after the view name. With no criteria, the
            // statement simply ends with " order by nFKPZID ".
            string sqlSelect="SELECT nFKPZID, sFKPZH, dtFKRQ, sFKDXBH, sFKDXMC, nFKFSID, sFKBZ, sFKZY,       dlFKJE, sYHID, dtXTSJ, sZPHM, sZPRQ, sFKLX, sFKPZZ, sYHMC, sYHZH, sJSR,       nFKPZZT,dlCZJE FROM  v_acFKPZ  "+sWhere;

			DataTable dt=new PublicAccess().PublicSearchDataTable(sqlSelect);
			MasterGrid.DataSource = dt;

			// A requested page past the grid's page count falls back to page 0. If binding still
			// throws, it retries on page 0.
			if (MasterGrid.PageCount>nPageIndex) 
				MasterGrid.CurrentPageIndex = nPageIndex;
			else
				MasterGrid.CurrentPageIndex = 0;
			try
			{
				MasterGrid.DataBind();
			}
			catch
			{
				MasterGrid.CurrentPageIndex = 0;
				MasterGrid.DataBind();
			}

			// `id` stays 0 when the requested row is not on the page, so the panel is loaded for
			// id 0 and the selection is cleared.
			int id=0;
			if (MasterGrid.Items.Count > nRowIndex)
			{
				MasterGrid.SelectedIndex = nRowIndex;
				id = int.Parse(MasterGrid.SelectedItem.Cells[0].Text);

			}
			else
				MasterGrid.SelectedIndex=-1;
			rGetDetail(id);
			// Shows again the two drop-downs that `btnYFZKCZ_Click` hides.
			nFKFSID.Visible=true;
			sFKBZ.Visible=true;
			SetEnabled(false);
			
		}

		private void SetEnabled(bool b)
		{

			WebTools tools=new WebTools(txtTableName.Text,this);
			tools.SetPanelStatus(b);

		}

		private void rGetDetail(int nID)
		{
			WebTools tools=new WebTools(txtTableName.Text,this);
			tools.InvokeDBGetDetail(nID);
		}
		#endregion
		
		#region 工具栏处理
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// Unlike the other toolbar handlers, insert does not rebind the grid. It loads the
			// empty detail, enables the panel and fills sJSR from `Session["sUserName"]`, which
			// must be set. sFKBZ stays locked until a supplier is chosen through `setsGYSBH`.
			rGetDetail(0);
			SetEnabled(true);
			txtStatus.Text = "Insert";
		    sJSR.Text=Session["sUserName"].ToString();
		    sFKBZ.Enabled = false;

		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if (MasterGrid.Items.Count == 0 || MasterGrid.SelectedItem == null) return;
			int nid=int.Parse(MasterGrid.SelectedItem.Cells[0].Text);
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nid.ToString(),"删除前的值");

			WebTools tools=new WebTools(txtTableName.Text,this);
			tools.InvokeDBDelete(nid);

			myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{


			// Update only unlocks the panel, keeping sFKBZ locked and the grid as it is.
			SetEnabled(true);
			txtStatus.Text = "Update";
			 sFKBZ.Enabled = false;
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int RetVal = 0;

			// Any status other than "Insert" is saved as an update. A return of -1 calls
			// `ibtListSaveAndCancel` and skips the rebind.
			if (txtStatus.Text != "Insert") {
				WebTools tools=new WebTools(txtTableName.Text,this);
				RetVal=tools.InvokeDBMethod("UpdateRecord");
				if (RetVal == -1) 
					myUCButtonList.ibtListSaveAndCancel();
			}
			else {
				
				// Any typed voucher number is replaced by a serial from `CodingRuleDB` before the
				// insert.
				sFKPZH.Text = new CodingRuleDB().sGetSerial(12,"acFKPZ");

				// A control named sYHID that is exactly a TextBox gets the session user id. Any
				// error while setting it is ignored.
				Control myControl= MyFindControl(this, "sYHID");

				if (myControl!=null)
				{
					switch (myControl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
								{
									((TextBox) myControl).Text = Session["nUserID"].ToString();
								}
								catch
								{}
							break;
					}
				}
				WebTools tools=new WebTools(txtTableName.Text,this);
				RetVal=tools.InvokeDBMethod("InsertRecord");
				if (RetVal == -1) 
					myUCButtonList.ibtListSaveAndCancel();
			}

			// The grid is rebound only after a save that did not return -1.
			if (RetVal != -1)
				myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel locks the panel and reloads the saved position, dropping unsaved edits.
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text), int.Parse(txtItemIndex.Text));
		}
		#endregion
	
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selection here loads the detail and records the position without rebinding the grid.
			int nID=int.Parse(MasterGrid.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);

			txtPageIndex.Text = MasterGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text = MasterGrid.SelectedIndex.ToString();
		}

		private void dgd_PageIndexChanged(object source,System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The position is copied back after the rebind, because the page may fall back to 0
			// and the selection may be -1.
			myDataGridBind(e.NewPageIndex, 0);

			txtPageIndex.Text = MasterGrid.CurrentPageIndex.ToString();
			txtItemIndex.Text = MasterGrid.SelectedIndex.ToString();
		}

		//往来单位号
				private void lbtnGYS_Click(object sender, System.EventArgs e)
		{
			// Shows the supplier picker and binds its first page, passing the code currently in
			// sFKDXBH.
			SupplierPicker.Visible = true;
			this.SupplierPicker.myDataGridBind(0,0,this.sFKDXBH.Text,4);//索引信息
		}

		/// <summary>
		/// Fills the supplier code and short name from the supplier archive. If the supplier has a
		/// non-blank sSKBZ, that value is selected in sFKBZ and the drop-down is locked. If no item
		/// has that value, the lookup throws and the exception is ignored, leaving nothing
		/// explicitly selected. A blank sSKBZ unlocks the drop-down.
		/// </summary>
		public void setsGYSBH(string sResult)
		{
			this.sFKDXBH.Text=sResult;
			DataAccess.Stru.acGYSDADetail info=new SupplierArchiveDB().GetacGYSDAInfoBysGYSBH(sResult);
			this.sFKDXMC.Text =info.sGYSJC;
			if (info.sSKBZ.Trim().Length > 0)
			{
				try
				{
					this.sFKBZ.SelectedIndex = -1;
					this.sFKBZ.Items.FindByValue(info.sSKBZ.Trim()).Selected = true;
				}
				catch
				{}
				this.sFKDXMC.Text =info.sGYSJC;
				this.sFKBZ.Enabled = false;
			}
			else
				this.sFKBZ.Enabled = true;
		}
		private void sFKDXBH_TextChanged(object sender, System.EventArgs e)
		{
			// Runs when a postback carries sFKDXBH text that differs from the previous value.
			setsGYSBH(sFKDXBH.Text);//通过编号设置往来单位

		}

		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Table tbSearch;
	private void btnSearch_Click(object sender, System.EventArgs e) {
			// Requeries from page 0, row 0. It does not update `txtPageIndex` or `txtItemIndex`,
			// so later toolbar rebinds return to the previously stored position.
			myDataGridBind(0,0);
		}
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox PrepaymentId;
		protected System.Web.UI.WebControls.TextBox sFKDXBH;
		protected System.Web.UI.WebControls.TextBox sFKDXMC;
		protected System.Web.UI.WebControls.Label GenericLabel;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox sFPBH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox dtYFRQ;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox nYFZKZT;
		protected System.Web.UI.WebControls.TextBox dlFKJE;
		protected System.Web.UI.WebControls.TextBox dlYFJY;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox nFKPZID;
		protected System.Web.UI.WebControls.DropDownList sFKBZ;
		protected System.Web.UI.WebControls.LinkButton SupplierLinkButton;
		protected System.Web.UI.WebControls.Label txtStatus;
		protected System.Web.UI.WebControls.Button PrepaymentActionButton;
		protected System.Web.UI.WebControls.TextBox sFKPZH;
		protected System.Web.UI.WebControls.TextBox dtFKRQ;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList nFKFSID;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox sZPHM;
		protected System.Web.UI.WebControls.TextBox sZPRQ;
		protected System.Web.UI.WebControls.TextBox sFKLX;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox sFKPZZ;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox sYHMC;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox sYHZH;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox sJSR;
		protected System.Web.UI.WebControls.TextBox sFKZY;
		protected System.Web.UI.WebControls.TextBox nFKPZZT;
		
		/// <summary>
		/// Opens the prepayment picker for the voucher shown in the panel, passing the supplier
		/// code and voucher id. The two drop-downs are hidden before the id check, so when nFKPZID
		/// is 0 they stay hidden until the next `myDataGridBind`. nFKPZID must hold integer text,
		/// or `int.Parse` throws.
		/// </summary>
		private void btnYFZKCZ_Click(object sender, System.EventArgs e)
		{

			int nID=0;
			if (MasterGrid.Items.Count == 0) return;

			nFKFSID.Visible=false;
			sFKBZ.Visible=false;
			nID=int.Parse(nFKPZID.Text);
			if (nID==0) return;
			this.PrepaymentPicker.Visible=true;
			this.PrepaymentPicker.setDataInit(this.sFKDXBH.Text,int.Parse(this.nFKPZID.Text));//索引信息
			this.PrepaymentPicker.myDataGridBind(0,0);
		}
		/// <summary>
		/// `SupplierPicker` and `PrepaymentPicker` are made visible by `lbtnGYS_Click` and
		/// `btnYFZKCZ_Click` respectively.
		/// </summary>
		public SupplierArchiveControl SupplierPicker;
		public PrepaymentLedgerControl PrepaymentPicker;
	}
}
