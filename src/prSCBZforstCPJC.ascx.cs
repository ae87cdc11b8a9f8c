/*
 * Lists v_prSCBZ01 rows with nBZZT 20, filtered by optional checkbox-gated text matches and a
 * date, and turns each checked row into an stCPJCDetail record through stCPJCDB.InsertRecord. The
 * date, user and remark written to every record come from the boxes SetInitData fills, and sHCBH
 * comes from MainProc().sGetCPZHCBH(). The grid supplies the per-row IDs, quantity and sCPBH.
 * Closing hides the control and rebinds the host stCPJCfrm01 page.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	/// <summary>
	///	CpjcBatchSelectControl 的摘要说明。
	/// </summary>
	public abstract class CpjcBatchSelectControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox CheckDateBox;
		protected System.Web.UI.WebControls.TextBox txtCCRY;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.DataGrid BatchItemGrid;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.TextBox txtSOCode;
		protected System.Web.UI.WebControls.CheckBox Checkbox5;
		protected System.Web.UI.WebControls.TextBox txtDate;
		protected System.Web.UI.WebControls.CheckBox CheckBox4;
		protected System.Web.UI.WebControls.TextBox txtJobCode;
		protected System.Web.UI.WebControls.CheckBox CheckBox3;
		protected System.Web.UI.WebControls.CheckBox CheckBox2;
		protected System.Web.UI.WebControls.TextBox txtCustomerPO;
		protected System.Web.UI.WebControls.TextBox txtPartNo;
		protected System.Web.UI.WebControls.TextBox InspectionDateBox;
		protected System.Web.UI.WebControls.TextBox txtJCRY;
		protected System.Web.UI.WebControls.TextBox InspectionRemarkBox;
		protected System.Web.UI.WebControls.Panel Panel1;

		/// <summary>
		/// The host should call this before OK is used: btnOK_Click parses InspectionDateBox
		/// outside any try, so an unparsable date throws out of the handler.
		/// </summary>
		public void SetInitData(string sJCRQ, string sJCRY, string sJCBZ)
		{
			InspectionDateBox.Text = sJCRQ;
			txtJCRY.Text = sJCRY;
			InspectionRemarkBox.Text = sJCBZ;
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)			
				btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
			else
				btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
		}

		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string s = "v_prSCBZ01";

			// Each text filter is a substring match (%text%) and applies only while its checkbox
			// is checked, whatever the box holds; the part text is tried against both sCPBH and
			// sCPJC.
			string sql = "SELECT nSCBZID, dtBZRQ, nBZSL, nDXSL, sBZXX, nBZXS, nSRYID, dtXTSJ, sYHID,"+
				"       nGZDID, nBZZT, sQARY, sQARQ, sDDBH, sGZDH, sCPBH, sCPDW, sBZLB, sPKG_1,"+
				"       sPKG_2, sPKG_3, sPKG_4, sBZRY, sBZBZ, nDDID,  sKHDH, sCPJC,"+
				"       sKHJC FROM " + s+ " where nBZZT=20";
			//产品其它条件
			if (CheckBox1.Checked)
				sql = sql + " and sDDBH like '%" + txtSOCode.Text.Replace("'", "''") + "%'";
			if (CheckBox2.Checked)
				sql = sql + " and sKHDH like '%" + txtCustomerPO.Text.Replace("'", "''") + "%' ";
			if (CheckBox3.Checked)
				sql = sql + " and ( sCPBH like '%" + txtPartNo.Text.Replace("'", "''") + "%' or sCPJC like '%" + txtPartNo.Text.Replace("'", "''") + "%' ) ";
			if (CheckBox4.Checked)
				sql = sql + " and sGZDH like '%" + txtJobCode.Text.Replace("'", "''") + "%'";
			// The date filter has no checkbox: it applies whenever txtDate parses, matches dtBZRQ
			// exactly, and uses the text as typed.
			try
			{
				System.DateTime.Parse(txtDate.Text);
				sql = sql + " and dtBZRQ = '" + txtDate.Text + "'";
			}
			catch{}

			// Newest dtBZRQ first, then by sCPBH.
			sql = sql + " order by dtBZRQ desc , sCPBH";

			DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);

			BatchItemGrid.DataSource = dt;
			// Out-of-range page requests fall back to page 0, and a failed bind is retried once on
			// page 0.
			if (BatchItemGrid.PageCount > nPageIndex)
				BatchItemGrid.CurrentPageIndex = nPageIndex;
			else
				BatchItemGrid.CurrentPageIndex = 0;

			try
			{
				BatchItemGrid.DataBind();
			}
			catch
			{
				BatchItemGrid.CurrentPageIndex = 0;
				BatchItemGrid.DataBind();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.BatchItemGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//定义变量
			stCPJCDetail sInfo = new stCPJCDetail();
			sInfo.dtJCRQ = System.DateTime.Parse(InspectionDateBox.Text);
			sInfo.dtXTSJ = System.DateTime.Now;
			sInfo.sYHID = txtJCRY.Text;
			sInfo.sHCBH = new MainProc().sGetCPZHCBH();
			// Without an sHCBH nothing is inserted and the grid is not rebound.
			if(sInfo.sHCBH.Trim().Length == 0)
			{
				string scriptString = "<script language= javascript>alert('没有定义主成品仓！');</script>";
				Response.Write(scriptString);
				return;
			}

			CheckBox chkSelect = null;

			// One stCPJCDetail is reused: the shared fields are set once above, and the per-row
			// fields below are overwritten before each insert.
			for (int i=0;i<BatchItemGrid.Items.Count;i++)
			{
				try
				{
					chkSelect =(CheckBox)BatchItemGrid.Items[i].Cells[1].FindControl("chkSelect");
					if  ((chkSelect !=null) && (chkSelect.Checked))
					{
						//定义对象
						sInfo.nSCBZID = int.Parse(BatchItemGrid.Items[i].Cells[0].Text);
						// The record takes nGZDID from cell 12, nJCSL from cell 7 and sCPBH from
						// cell 13, with sJCDH and sSCBM left empty.
						sInfo.nGZDID = int.Parse(BatchItemGrid.Items[i].Cells[12].Text);
						sInfo.nJCSL = int.Parse(BatchItemGrid.Items[i].Cells[7].Text);
						sInfo.sCPBH = BatchItemGrid.Items[i].Cells[13].Text.Trim().Trim();
						sInfo.sJCBZ = InspectionRemarkBox.Text;
						sInfo.sJCDH = "";
						sInfo.sSCBM = "";


						new stCPJCDB().InsertRecord(sInfo);
					}
				}
				catch(Exception procE)
				{
					// The first failure alerts and breaks out of the loop; rows inserted before it
					// remain, and unlike UCprMPSforGZD the grid is still rebound below.
					string scriptString = "<script language= javascript>alert('操作数据库错误：" + procE.Message.ToString() + "');</script>";
					Response.Write(scriptString);
					break;
				}
			}
			myDataGridBind(BatchItemGrid.CurrentPageIndex, BatchItemGrid.SelectedIndex);

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Hides itself and has the host stCPJCfrm01 rebind from page 0; the cast throws for
			// any other host page.
			this.Visible = false;
			((stCPJCfrm01)this.Page).myDataGridBind(0, 0);
		}

		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sets each row's checkbox on the current page to the header checkbox state.
			for (int i=0;i<BatchItemGrid.Items.Count;i++)
				((CheckBox)BatchItemGrid.Items[i].Cells[0].FindControl("chkSelect")).Checked = ckbSelectAll.Checked;
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0, 0);
		}
	}
}
