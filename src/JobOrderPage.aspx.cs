/*
 * Maintains job orders whose nMPSID is 0: it lists them in dgd and shows the selected one in edit
 * controls named after its columns. A WebTools instance, built each time from the table name in
 * txtTableName, loads details, toggles the edit panel, and runs insert, update and delete.
 * txtPageIndex and txtItemIndex hold the grid position, so every rebind after save, cancel or
 * delete returns to the same page and row. txtStatus holds "Insert" or "Update" and chooses the
 * save path. The page also opens the BOM detail control and a product lookup control.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
	public class JobOrderPage : PageBase
	{
		public UCButtonList myUCButtonList;
		public BomDetailControl BomListControl;
	
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Label lblDetailCaption;


		protected System.Web.UI.WebControls.TextBox txtTableName, txtPageIndex, txtItemIndex; 
			protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Button btnGZDBL;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox sGZDBH;
		protected System.Web.UI.WebControls.TextBox nMPSID;
		protected System.Web.UI.WebControls.TextBox nDDID;
		protected System.Web.UI.WebControls.TextBox nDDLB;
		protected System.Web.UI.WebControls.TextBox sDDBH;
		protected System.Web.UI.WebControls.TextBox sKHDH;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox sZDRY;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.TextBox sCPBH;
		protected System.Web.UI.WebControls.TextBox nSCSL;
		protected System.Web.UI.WebControls.TextBox sKHJC;
		protected System.Web.UI.WebControls.TextBox dtSCRQ;
		protected System.Web.UI.WebControls.TextBox sDW;
		protected System.Web.UI.WebControls.TextBox nWCSL;
		protected System.Web.UI.WebControls.TextBox nGZDID;
		protected System.Web.UI.WebControls.TextBox dtZDRQ;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox nGZDZT;
		protected System.Web.UI.WebControls.TextBox nBOMZDID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;

		protected System.Web.UI.WebControls.DropDownList nSYDW;
		protected System.Web.UI.WebControls.DropDownList sSCBM;
		protected System.Web.UI.WebControls.TextBox sGZDBZ;
		protected System.Web.UI.WebControls.Label txtStatus;
		protected System.Web.UI.WebControls.LinkButton lbtnCPBH;
		public ProductSearchControl ProductLookupControl;

  

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack) 
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				// nSYDW must be filled first because myBindSCBM reads its selected value.
				myBindFGS(nSYDW);
				myBindSCBM();
				SetEnabled(false);
				// The start position comes from the text of txtPageIndex and txtItemIndex, which
				// must parse as integers.
				myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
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
			// Button-list handlers are attached here, after InitializeComponent and base
			// initialization.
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
			this.btnGZDBL.Click += new System.EventHandler(this.btnGZDBL_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.sCPBH.TextChanged += new System.EventHandler(this.sCPBH_TextChanged);
			this.nSYDW.SelectedIndexChanged += new System.EventHandler(this.nSYDW_SelectedIndexChanged);
			this.lbtnCPBH.Click += new System.EventHandler(this.lbtnCPBH_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Fills sSCBM with departments under the unit selected in nSYDW, limited by " and
		/// DeptType=1 ". If nSYDW is empty, sSCBM is left untouched.
		/// </summary>
		private void myBindSCBM()
		{
			int nDeptID=0;
			if(nSYDW.Items.Count>0)
			{
				nDeptID=int.Parse(nSYDW.SelectedItem.Value);
				new MainProc().DeptBind(sSCBM,nDeptID," and DeptType=1 ");

			}
		}

		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sTable="";
			sTable="v_prGZD";

			string strSQL=" SELECT nGZDID, sGZDBH, nMPSID, nDDID, nDDLB, sDDBH, sKHDH, sCPBH, nSCSL, "+
						  "      sDW, dtSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ, nGZDZT, nBOMZDID, sYHID, "+
						  "      dtXTSJ, nSYDW, ZWSM, sCPJC,sSCDWMC,sCPDW,sSCBM FROM "+sTable;
			// Uses the same nLeaderID rule as the audit page: 0 matches every nSYDW. The added
			// condition keeps only rows with nMPSID = 0.
			string strWhere=" where ( nSYDW ="+Session["nLeaderID"].ToString()+" or "+Session["nLeaderID"].ToString()+" = 0 ) ";
			strSQL=strSQL+strWhere+" and nMPSID = 0 ";
			DataTable dt;
			dt=new PublicAccess().PublicSearchDataTable(strSQL);
			dgd.DataSource=dt;
			// Falls back to page 0 when the requested page is out of range or the bind throws.
			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex =nPageIndex;
			else
				dgd.CurrentPageIndex =0;
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex =0;
				dgd.DataBind();
			}
			// No fallback row here: an out-of-range row index clears the selection, and the detail
			// panel is loaded for ID 0.
			int nID=0;
			if(dgd.Items.Count>nRowIndex)
			{
				dgd.SelectedIndex=nRowIndex;
				nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
				dgd.SelectedIndex=-1;
			
			rGetDetail(nID);
			// Every rebind leaves the panel read-only until Insert or Update is pressed.
			SetEnabled(false);
		}

		private void SetEnabled(bool b)
		{
			new WebTools(this.txtTableName.Text,this).SetPanelStatus(b);
		}

		private void rGetDetail(int nID)
		{
			new WebTools(this.txtTableName.Text,this).InvokeDBGetDetail(nID);
		}


		/// <summary>
		/// Loads the empty detail for ID 0, then stamps the creator name, today's date and the user
		/// ID before enabling edits.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			this.rGetDetail(0);
			this.sZDRY.Text=Session["sUserName"].ToString();
			dtZDRQ.Text=System.DateTime.Today.ToString("d");
			sYHID.Text=Session["nUserID"].ToString();
			SetEnabled(true);
			this.txtStatus.Text="Insert";
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			if(dgd.Items.Count==0 || dgd.SelectedItem==null)
				return;
			int id=int.Parse(this.dgd.SelectedItem.Cells[0].Text);
				
			// The row is logged before deletion, keyed by user, table name and ID.
			new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(), this.txtTableName.Text,id.ToString(),"删除前的值");  
		
			new WebTools(this.txtTableName.Text,this).InvokeDBDelete(id);
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			this.SetEnabled(true);
			this.txtStatus.Text="Update";
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nRetVal=0;
			if(nRetVal==-1)
				myUCButtonList.ibtListSaveAndCancel();
			
			// Any status other than "Insert", including an empty one, saves through UpdateRecord.
			if(this.txtStatus.Text!="Insert")
			{
				nRetVal=new WebTools(this.txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
				if(nRetVal ==-1)
					myUCButtonList.ibtListSaveAndCancel();
		
			}
			else
			{
				// Before inserting, sYHID is set again to the session user ID, but only when that
				// control is a TextBox.
				System.Web.UI.Control ctl =MyFindControl(this,"sYHID");	
				if(ctl != null)
				{
					switch(ctl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
								((System.Web.UI.WebControls.TextBox)ctl).Text=Session["nUserID"].ToString();  
							}
							catch
							{}
							break;	
					}	
				}

				nRetVal=new WebTools(this.txtTableName.Text,this).InvokeDBMethod("InsertRecord");
				if(nRetVal ==-1)
					myUCButtonList.ibtListSaveAndCancel();
			}

			// A -1 result skips the rebind, so the entered values stay on screen.
			if(nRetVal!=-1)
				myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}

		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(this.txtPageIndex.Text),int.Parse(this.txtItemIndex.Text));
		}

		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// Stores the current page and row so later rebinds return to this record.
			int id=int.Parse(dgd.SelectedItem.Cells[0].Text);
			
			rGetDetail(id);
			SetEnabled(false);
			this.txtPageIndex.Text=this.dgd.CurrentPageIndex.ToString();	
			this.txtItemIndex.Text=this.dgd.SelectedIndex.ToString();
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinds at row 0 of the new page and then records the resulting position.
			myDataGridBind(e.NewPageIndex,0);	
			this.txtPageIndex.Text=this.dgd.CurrentPageIndex.ToString();	
			this.txtItemIndex.Text=this.dgd.SelectedIndex.ToString();
		}

		/// <summary>
		/// Needs a non-zero nGZDID; nSCSL must parse as an integer. Both dropdowns are hidden while
		/// the BOM control is shown.
		/// </summary>
		private void btnGZDBL_Click(object sender, System.EventArgs e)
		{
			if(int.Parse(this.nGZDID.Text)==0)
				return ;
			this.setVisible(false);
			int nGZDID=int.Parse(this.nGZDID.Text);
			String sCPBH=this.sCPBH.Text;
			int nSCSL=int.Parse(this.nSCSL.Text);

			this.BomListControl.Visible=true;
			this.BomListControl.myDataGridBindBOMZD(0, 0, sCPBH,nGZDID,nSCSL,1);
		}

		/// <summary>
		/// Stops at the first dropdown it cannot find, so sSCBM is left unchanged when nSYDW is
		/// missing.
		/// </summary>
		public void setVisible(bool b)
		{
			DropDownList ddl =(DropDownList)MyFindControl(this,"nSYDW");
			if(ddl==null)
				return ;

			ddl.Visible=b;

			ddl =(DropDownList)MyFindControl(this,"sSCBM");
			if(ddl==null)
				return ;

			ddl.Visible=b;
		
		}

		private void lbtnCPBH_Click(object sender, System.EventArgs e)
		{
			this.ProductLookupControl.Visible=true;
			this.ProductLookupControl.myDataGridBind(0,0,this.sCPBH.Text,4);
		}

		/// <summary>
		/// Looks up teCPDA by exact code or sCPJC, with quotes doubled. The first match replaces
		/// sCPBH with the stored code and fills sDW from sCPDW, both trimmed. No match leaves both
		/// fields as typed.
		/// </summary>
		public void setsCPBH(string sResult) 
		{
			string sSafeResult=(sResult==null)?null:sResult.Replace("'","''");
			string strSQL=" select * from teCPDA where sCPBH ='"+sSafeResult+"' or sCPJC ='"+sSafeResult+"' ";
			DataTable dt=new PublicAccess().PublicSearchDataTable(strSQL);
			if(dt.Rows.Count>0)
			{
				this.sCPBH.Text=dt.Rows[0]["sCPBH"].ToString().Trim();
				this.sDW.Text=dt.Rows[0]["sCPDW"].ToString().Trim();
			}
		}

		/// <summary>
		/// Text typed as a short name is replaced by the matching product code.
		/// </summary>
		private void sCPBH_TextChanged(object sender, System.EventArgs e)
		{
			setsCPBH(this.sCPBH.Text);
		}

		/// <summary>
		/// A new unit refills the department list for that unit.
		/// </summary>
		private void nSYDW_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myBindSCBM();
		}


	}
}
