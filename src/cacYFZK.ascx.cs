/*
 * Lists v_paYFZK01 rows with nFKPZID 0 and nYFZKZT 1, narrowed by the search boxes. For each
 * ticked row it inserts an acFKPZMXDetail, carrying the entered dlFKJE, under the nFKPZID kept in
 * txtFKPZID. The host calls setDataInit to store the party code and id; paging, saving and
 * searching all rebind through myDataGridBind. btnClose hides the control and rebinds the
 * PaymentVoucherPage MasterGrid at its current page and selection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;
using System.Configuration;

namespace Web2004
{
	public abstract class PrepaymentLedgerControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox txtFKDXBH;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtSHDBH;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtYFRQ;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtFPBH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtFKPZID;
		protected System.Web.UI.WebControls.DataGrid dgd;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			//判断语言版本
			if(int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				btnOK.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";			
			else
				btnOK.Attributes["OnClick"]="javascript:return confirm('确认？');";

			if(!Page.IsPostBack)
			{
			}

		}

		/// <summary>
		/// Stores the filter and id without binding. txtFKDXBH then limits every query to that
		/// exact code unless the user clears it.
		/// </summary>
		public void setDataInit(string sGYSBH , int nFKPZID)
		{
			txtFKDXBH.Text = sGYSBH;
			txtFKPZID.Text = nFKPZID.ToString();
		}


		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string strSql;

				// There is no dlYFJE against dlFKJE test here, so rows whose two amounts already
				// match are listed too.
				strSql = @"SELECT ZWSM, nYFZKID, sFKDXBH, sFKDXMC, dtYFRQ, dlYFJE, sFKBZ, nSHDID,
       sSHDBH, sFPBH, sYFZKBZ, nYFZKZT, dlFKJE, dlYFJY, sYHID, dtXTSJ,
       nFKPZID FROM dbo.v_paYFZK01 where nFKPZID = 0 and  nYFZKZT=1 ";
				// Blank boxes add no clause. sSHDBH and sFPBH use substring matching, and sFKDXBH
				// and dtYFRQ use exact matching.
				if(txtSHDBH.Text.Trim().Length > 0)
					strSql += " and sSHDBH like '%" + txtSHDBH.Text.Replace("'", "''") + "%'" ;

				if(txtFKDXBH.Text.Trim().Length > 0)
					strSql += " and sFKDXBH = '" + txtFKDXBH.Text.Replace("'", "''") + "'" ;

				if(txtFPBH.Text.Trim().Length > 0)
					strSql += " and sFPBH like '%" + txtFPBH.Text.Replace("'", "''") + "%'" ;

				if(txtYFRQ.Text.Trim().Length > 0)
					strSql += " and dtYFRQ = '" + txtYFRQ.Text.Replace("'", "''") + "'" ;

				strSql += " order by sFKDXBH, dtYFRQ ,sFPBH "; 

			DataTable dt=new PublicAccess().PublicSearchDataTable(strSql);
			dgd.DataSource=dt;
			
			// A page index beyond PageCount becomes 0, and a bind that still throws is retried
			// from page 0.
			if(dgd.PageCount > nPageIndex)
			{
				dgd.CurrentPageIndex = nPageIndex;
			}
			else
			{
				dgd.CurrentPageIndex = 0;
			}
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex = 0;
				dgd.DataBind();
			}
			CheckBox checkbox = null;
			TextBox txtBox = null;
			// Rows with chkSelect get cell 7's text copied into txtBCJE, so each rebind resets
			// typed amounts.
			for (int i=0 ; i < dgd.Items.Count;i++)
			{
				checkbox = (CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
				if(checkbox != null)
				{
					txtBox = (TextBox)dgd.Items[i].Cells[8].FindControl("txtBCJE");
					if (txtBox != null)
					{
						txtBox.Text = dgd.Items[i].Cells[7].Text ;
					}
				}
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}


		private void btnOK_Click(object sender, System.EventArgs e)
		{

			CheckBox checkbox = null;
			TextBox txtBox = null;
			// One detail object is reused, with its three fields overwritten for each ticked row.
			acFKPZMXDetail DetailModel = new acFKPZMXDetail();
			int nYFZKID = 0;

			for (int i=0 ; i < dgd.Items.Count; i++)
			{
				try
				{
					checkbox = (CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
                
					if ((checkbox  != null) && checkbox.Checked)
					{
						nYFZKID = int.Parse(dgd.Items[i].Cells[0].Text);
						txtBox = (TextBox)dgd.Items[i].Cells[8].FindControl("txtBCJE");
						try
						{
							DetailModel.dlFKJE = decimal.Parse(txtBox.Text);
						}
						catch
						{
							// An unparsable amount aborts the save after any earlier inserts,
							// rebinding the grid first.
							new MainProc().ShowMessage(this.Page,"请输入有效的金额！");
							this.myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);
							return ;
						}
						DetailModel.nYFZKID  = nYFZKID;
						DetailModel.nFKPZID  = int.Parse(txtFKPZID.Text);
						new acFKPZMXDB().InsertRecord(DetailModel);
					}
				}
				catch
				{
					// Covers bad ids in cell 0, a non-numeric txtFKPZID and insert errors; the
					// save also stops at that row.
					new MainProc().ShowMessage(this.Page,"保存失败！");
					this.myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);
					return ;
				}
			}

			this.myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// The host must be PaymentVoucherPage exposing MasterGrid, or the cast throws after
			// the control is hidden.
			Visible=false;
			((PaymentVoucherPage)this.Page).myDataGridBind(((PaymentVoucherPage)this.Page).MasterGrid.CurrentPageIndex,((PaymentVoucherPage)this.Page).MasterGrid.SelectedIndex);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}
	}
}
