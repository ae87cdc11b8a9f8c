/*
 * Lets a user pick one of the teBOMZB records for a given sCPBH, build a comma-separated list from
 * rows of a second grid fed by sp_prGZD_BL, and run that procedure against a nGZDID whose v_prTLD
 * rows show in a third grid. The host calls myDataGridBindBOMZD first: it stores nResult, sCPBH,
 * nGZDID and nSCSL in text boxes, and every later handler parses them back from there on postback,
 * so that call must come before any button or grid event. txtSubList carries the growing list
 * between requests. On close, txtnResult decides which host page type is cast to and refreshed.
 */
using System;
using System.Data;

namespace Web2004
{
	/// <summary>
	///	BomDetailControl 的摘要说明。
	/// </summary>
	public abstract class BomDetailControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.TextBox txtnGZDID;
		protected System.Web.UI.WebControls.TextBox txtSubList;
		protected System.Web.UI.WebControls.TextBox txtSCSL;
		protected System.Web.UI.WebControls.TextBox PartNoBox;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid BomHeaderGrid;
		protected System.Web.UI.WebControls.DataGrid BomLinkGrid;
		protected System.Web.UI.WebControls.DataGrid ToolListGrid;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.TextBox txtnResult;
		protected System.Web.UI.WebControls.Button btnOK;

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
			this.txtnResult.TextChanged += new System.EventHandler(this.txtnResult_TextChanged);
			this.BomHeaderGrid.SelectedIndexChanged += new System.EventHandler(this.dgdBOMZD_SelectedIndexChanged);
			this.BomLinkGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdBOMLJ_PageIndexChanged);
			this.BomLinkGrid.SelectedIndexChanged += new System.EventHandler(this.dgdBOMLJ_SelectedIndexChanged);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.ToolListGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			// A setting value of 2 selects the English confirm prompt and any other number the
			// Chinese one; a missing or non-numeric value throws. When confirm returns false the
			// postback is cancelled, so the Click handler does not run.
			if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)			
				btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
			else
				btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
			if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)			
				btnDelete.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
			else
				btnDelete.Attributes["OnClick"] = "javascript:return confirm('确认清除？');";
		}

		public void myDataGridBindBOMZD(int nPageIndex, int nRowIndex, string sCPBH, int nGZDID, int nSCSL, int nResult)
		{
			txtnResult.Text = nResult.ToString();
			PartNoBox.Text = sCPBH;
			txtnGZDID.Text = nGZDID.ToString();
			txtSCSL.Text = nSCSL.ToString();

			string s = " SELECT nBOMZDID,sKHJC, sSHRQ, sBBH " +
				" FROM teBOMZB where nBOMZT =1  and sCPBH = '" + ("" + sCPBH).Replace("'", "''") + "' order by nBOMZDID";
			DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(s);

			BomHeaderGrid.DataSource = dt;
			// Falls back to the first page when the requested page does not exist; with 3 pages, a
			// request for page 5 shows page 0.
			if (BomHeaderGrid.PageCount > nPageIndex)
				BomHeaderGrid.CurrentPageIndex = nPageIndex;
			else
				BomHeaderGrid.CurrentPageIndex = 0;

			try
			{
				// If binding fails, it is retried once on page 0; a second failure is not caught.
				BomHeaderGrid.DataBind();
			}
			catch
			{
				BomHeaderGrid.CurrentPageIndex = 0;
				BomHeaderGrid.DataBind();
			}

			int nBOMZDID =0;
			// The first header row's key is the default; with no rows, 0 is passed on and the
			// detail grid is bound for nBOMZDID 0.
			if (BomHeaderGrid.Items.Count>0)
			{
				txtSubList.Text = "";
				nBOMZDID = int.Parse(BomHeaderGrid.Items[0].Cells[0].Text);

			}
			// Both dependent grids restart at page 0; txtSCSL and txtnGZDID are read back just
			// after being written above.
			myDataGridBindBOMLJ(0, 0, nBOMZDID, int.Parse(txtSCSL.Text), txtSubList.Text);
			myDataGridBindTLD(0, 0, int.Parse(txtnGZDID.Text));
		}

		private void myDataGridBindBOMLJ(int nPageIndex, int nRowIndex, int nBOMZDID, int nSCSL, string sSubList)
		{
			// Builds a call with 0 as the fourth argument, e.g. nBOMZDID 15, list "A1," and nSCSL
			// 100 give " sp_prGZD_BL 15,'A1,',100,0 "; btnOK_Click sends the same first three
			// arguments with nGZDID in place of the 0.
			string s = " sp_prGZD_BL " + nBOMZDID.ToString() + ",'" + sSubList.Replace("'", "''") + "'," + nSCSL.ToString()+",0 ";
			
			DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(s);

			BomLinkGrid.DataSource = dt;
			if (BomLinkGrid.PageCount > nPageIndex)
				BomLinkGrid.CurrentPageIndex = nPageIndex;
			else
				BomLinkGrid.CurrentPageIndex = 0;

			try
			{
				BomLinkGrid.DataBind();
			}
			catch
			{
				BomLinkGrid.CurrentPageIndex = 0;
				BomLinkGrid.DataBind();
			}

			// OK is enabled only while the current page of this grid has rows.
			btnOK.Enabled = (BomLinkGrid.Items.Count>0);
			
		}


		public void myDataGridBindTLD(int nPageIndex, int nRowIndex, int nGZDID)
		{			
			string s = " SELECT nTLDID, nGZDID, sYLBH,sYLJC, dlBLSL, dlYLSL, sDW, sYLSM,sGXMC "+
				" FROM v_prTLD where nGZDID = " + nGZDID.ToString() +
				" order by sYLBH ";

			DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(s);

			ToolListGrid.DataSource = dt;
			if (ToolListGrid.PageCount > nPageIndex)
				ToolListGrid.CurrentPageIndex = nPageIndex;
			else
				ToolListGrid.CurrentPageIndex = 0;

			try
			{
				ToolListGrid.DataBind();
			}
			catch
			{
				ToolListGrid.CurrentPageIndex = 0;
				ToolListGrid.DataBind();
			}
			// Delete is likewise enabled only when the current page shows rows for this nGZDID.
			btnDelete.Enabled = (ToolListGrid.Items.Count>0);
	
		}
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
			// 1 treats the host as a JobOrderPage and shows it again, 2 treats it as a
			// WorkOrderMasterPage and rebinds its grid for this nGZDID; any other value only hides
			// this control. Each cast throws if the host page is of another type.
			switch (int.Parse(txtnResult.Text))
			{
				case 1:
					((JobOrderPage)this.Page).setVisible(true);
					break;
				case 2:
					((WorkOrderMasterPage)this.Page).myDataGridBindTLD(0, 0, int.Parse(txtnGZDID.Text));
					break;
			}
		}


		private void dgdBOMZD_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Switching header records discards the list built for the previous one.
			txtSubList.Text = "";
			int nBOMZDID = int.Parse(BomHeaderGrid.SelectedItem.Cells[0].Text);
			myDataGridBindBOMLJ(0, 0, nBOMZDID, int.Parse(txtSCSL.Text), txtSubList.Text);
		}

		private void dgdBOMLJ_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sSubList = BomLinkGrid.SelectedItem.Cells[1].Text;			
			// Appends the clicked row's second cell plus a comma, so picking "A1" then "B2" gives
			// "A1,B2,"; picking the same row twice adds it twice.
			txtSubList.Text = txtSubList.Text + sSubList + ",";

			int nBOMZDID = 0;
			if (BomHeaderGrid.Items.Count>0)
				nBOMZDID = int.Parse(BomHeaderGrid.Items[0].Cells[0].Text);
				
			// A selected header row overrides the first-row default; with no selection
			// SelectedItem is null, the exception is swallowed and the default stays.
			try
			{
				nBOMZDID = int.Parse(BomHeaderGrid.SelectedItem.Cells[0].Text);
			}
			catch{}

			myDataGridBindBOMLJ(0, 0, nBOMZDID, int.Parse(txtSCSL.Text), txtSubList.Text);
		}


		private void btnOK_Click(object sender, System.EventArgs e)
		{
			System.Int32 nBOMZDID;
			// Without a selected header row the first row is used; with no rows nothing is
			// executed.
			if (BomHeaderGrid.SelectedItem!=null)
				nBOMZDID =  int.Parse(BomHeaderGrid.SelectedItem.Cells[0].Text);
			else
				if (BomHeaderGrid.Items.Count>0)
					nBOMZDID =  int.Parse(BomHeaderGrid.Items[0].Cells[0].Text);
				else
					return;
			
			string s = " sp_prGZD_BL " + nBOMZDID  
				+ ",'" + txtSubList.Text.Replace("'", "''") + "'," + int.Parse(txtSCSL.Text).ToString() + ", " + int.Parse(txtnGZDID.Text).ToString();
			// After the procedure runs, the third grid is rebound from page 0 to show the result.
			new DataAccess.DB.PublicAccess().SQLExecute(s);
			myDataGridBindTLD(0, 0, int.Parse(txtnGZDID.Text));

		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// Passes only nGZDID, then rebinds the third grid from page 0.
			string s = " sp_prGZD_BL_QC " + int.Parse(txtnGZDID.Text).ToString();
			new DataAccess.DB.PublicAccess().SQLExecute(s);
			myDataGridBindTLD(0, 0, int.Parse(txtnGZDID.Text));
		}

		private void txtnResult_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBindTLD(e.NewPageIndex,0,int.Parse(txtnGZDID.Text));
		}

		private void dgdBOMLJ_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int nBOMZDID = 0;
			if (BomHeaderGrid.Items.Count>0)
				nBOMZDID = int.Parse(BomHeaderGrid.Items[0].Cells[0].Text);
			// Same selection rule as dgdBOMLJ_SelectedIndexChanged, but testing for null instead
			// of catching, and the accumulated list is kept while changing page.
			if (BomHeaderGrid.SelectedItem != null)
				nBOMZDID = int.Parse(BomHeaderGrid.SelectedItem.Cells[0].Text);
			myDataGridBindBOMLJ(e.NewPageIndex, 0, nBOMZDID, int.Parse(txtSCSL.Text), txtSubList.Text);
		}

	}
}
