/*
 * Shows two grids: dgd lists v_paYFZK01 rows with nFKPZID 0, nYFZKZT 1 and dlYFJE unequal to
 * dlFKJE, and Datagrid1 lists the matching v_paYSZK01 rows. The user ticks rows and enters
 * amounts, and btnOK inserts them as acDCPZMXDetail records under one nDCPZID, tagging them
 * category 1 or 2. The host must call setDataInit first; it stores the two party codes and the id
 * in text boxes that later postbacks read back, then binds both grids. btnClose hides the control
 * and calls back into the acDCPZfrm01 host.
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
	public abstract class UCacYFZK_acYSZK : System.Web.UI.UserControl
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
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtSKDXBH;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox Textbox2;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox txtYSRQ;
		protected System.Web.UI.WebControls.DataGrid Datagrid1;
		protected System.Web.UI.WebControls.TextBox txtDCPZID;
		protected System.Web.UI.WebControls.DataGrid dgd;
	
		/// <summary>
		/// Declining the confirm prompt cancels the postback. LangaueVer must exist and parse as an
		/// integer, or every load throws.
		/// </summary>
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
		/// Both queries filter on txtFKDXBH and txtSKDXBH, and btnOK reads txtDCPZID, so these must
		/// be filled before binding or saving.
		/// </summary>
		public void setDataInit(string sGYSBH , string sKHBH , int nDCPZID)
		{
			txtFKDXBH.Text = sGYSBH;
			txtDCPZID.Text = nDCPZID.ToString();
			txtSKDXBH.Text = sKHBH;
			myDataGridBind_YFZK(0,0);
			myDataGridBind_YSZK(0,0);
		}


		private void myDataGridBind_YFZK(int nPageIndex,int nRowIndex)
		{
			string strSql;


			// Each non-blank search box adds one AND clause. sSHDBH and sFPBH match by substring
			// through LIKE '%…%', while sFKDXBH and dtYFRQ match exactly; single quotes are
			// doubled throughout.
			strSql = @"SELECT ZWSM, nYFZKID, sFKDXBH, sFKDXMC, dtYFRQ, dlYFJE, sFKBZ, nSHDID,
       sSHDBH, sFPBH, sYFZKBZ, nYFZKZT, dlFKJE, dlYFJY, sYHID, dtXTSJ,
       nFKPZID FROM dbo.v_paYFZK01 where nFKPZID = 0 and  nYFZKZT=1  and dlYFJE <> dlFKJE ";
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
			
			// The requested page is kept only if the grid reports more pages than that index; for
			// example, with PageCount 3 a request for 5 becomes 0. If binding still throws, for
			// instance because the row count no longer reaches the current page, the grid is
			// rebound from page 0.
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
			// For each row that has the selection checkbox, the text of cell 7 is copied into the
			// amount box in cell 8. Every rebind, including the one after a save, overwrites typed
			// amounts.
			for (int i=0 ; i < dgd.Items.Count;i++)
			{
				checkbox = (CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
				if(checkbox != null)
				{
					txtBox = (TextBox)dgd.Items[i].Cells[8].FindControl("txtBCFK");
					if (txtBox != null)
					{
						txtBox.Text = dgd.Items[i].Cells[7].Text ;
					}
				}
			}
		}



		public void myDataGridBind_YSZK(int nPageIndex,int nRowIndex)
		{
			string strSql;

			// Uses the same scheme as dgd, over nSKPZID, nYSZKZT and dlYSJE against dlSKJE, with
			// Textbox1 and Textbox2 as the substring filters.
			strSql = @"SELECT ZWSM, nYSZKID, sSKDXBH, sSKDXMC, dtYSRQ, dlYSJE, sSKBZ, nSHDID,
       sSHDBH, sFPBH, sYSZKBZ, nYSZKZT, dlSKJE, dlYSJY, sYHID, dtXTSJ,
       nSKPZID,dlSL,sCPJC,sKHDDBH FROM dbo.v_paYSZK01 where nSKPZID = 0 and  nYSZKZT=1 and dlYSJE <> dlSKJE  ";
			if(Textbox1.Text.Trim().Length > 0)
				strSql += " and sSHDBH like '%" + Textbox1.Text.Replace("'", "''") + "%'" ;

			if(txtSKDXBH.Text.Trim().Length > 0)
				strSql += " and sSKDXBH = '" + txtSKDXBH.Text.Replace("'", "''") + "'" ;

			if(Textbox2.Text.Trim().Length > 0)
				strSql += " and sFPBH like '%" + Textbox2.Text.Replace("'", "''") + "%'" ;

			if(txtYSRQ.Text.Trim().Length > 0)
				strSql += " and dtYSRQ = '" + txtYSRQ.Text.Replace("'", "''") + "'" ;

			strSql += " order by sSKDXBH, dtYSRQ ,sFPBH "; 

			DataTable dt=new PublicAccess().PublicSearchDataTable(strSql);
			Datagrid1.DataSource=dt;
			
			if(Datagrid1.PageCount > nPageIndex)
			{
				Datagrid1.CurrentPageIndex = nPageIndex;
			}
			else
			{
				Datagrid1.CurrentPageIndex = 0;
			}
			try
			{
				Datagrid1.DataBind();
			}
			catch
			{
				Datagrid1.CurrentPageIndex = 0;
				Datagrid1.DataBind();
			}
			CheckBox checkbox = null;
			TextBox txtBox = null;
			// Same prefill as above, using Checkbox1 and txtBCSK.
			for (int i=0 ; i < Datagrid1.Items.Count;i++)
			{
				checkbox = (CheckBox)Datagrid1.Items[i].Cells[1].FindControl("Checkbox1");
				if(checkbox != null)
				{
					txtBox = (TextBox)Datagrid1.Items[i].Cells[8].FindControl("txtBCSK");
					if (txtBox != null)
					{
						txtBox.Text = Datagrid1.Items[i].Cells[7].Text ;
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
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.myDataGridBind_YFZK(e.NewPageIndex,0);
		}


		private void btnOK_Click(object sender, System.EventArgs e)
		{

			CheckBox checkbox = null;
			TextBox txtBox = null;
			// One detail object is reused for every inserted row, with each field overwritten
			// before InsertRecord.
			acDCPZMXDetail DetailModel = new acDCPZMXDetail();
			int nYFZKID = 0;

			for (int i=0 ; i < dgd.Items.Count; i++)
			{
				try
				{
					checkbox = (CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");
                
					if ((checkbox  != null) && checkbox.Checked)
					{
						// Cell 0 must hold the numeric row id. A parse failure here falls to the
						// outer catch, which reports a save failure and moves on to the next row.
						nYFZKID = int.Parse(dgd.Items[i].Cells[0].Text);
						txtBox = (TextBox)dgd.Items[i].Cells[8].FindControl("txtBCFK");
						try
						{
							DetailModel.dlDCJE = decimal.Parse(txtBox.Text);
						}
						catch
						{
							// An unparsable amount stops the whole save. Rows already inserted
							// stay inserted, dgd is rebound, and nothing from Datagrid1 is saved.
							new MainProc().ShowMessage(this.Page,"请输入有效的金额！");
							this.myDataGridBind_YFZK(dgd.CurrentPageIndex,dgd.SelectedIndex);
							return ;
						}
						DetailModel.nDCZKID  = nYFZKID;
						// Category 1 marks rows from dgd; rows from Datagrid1 use 2.
						DetailModel.nDCZKLB = 1;
						DetailModel.nDCPZID  = int.Parse(txtDCPZID.Text);
						new acDCPZMXDB().InsertRecord(DetailModel);
					}
				}
				catch
				{
					// Any other failure in a row, such as InsertRecord or a non-numeric txtDCPZID,
					// shows a message and continues with the next row.
					new MainProc().ShowMessage(this.Page,"保存失败！");
				}
			}
			// dgd is rebound on its current page before Datagrid1 is processed; Datagrid1's items
			// are not affected by this.
			this.myDataGridBind_YFZK(dgd.CurrentPageIndex,dgd.SelectedIndex);


			for (int i=0 ; i < Datagrid1.Items.Count; i++)
			{
				try
				{
					checkbox = (CheckBox)Datagrid1.Items[i].Cells[1].FindControl("Checkbox1");
                
					if ((checkbox  != null) && checkbox.Checked)
					{
						// nYFZKID is reused here to hold the Datagrid1 row id.
						nYFZKID = int.Parse(Datagrid1.Items[i].Cells[0].Text);
						txtBox = (TextBox)Datagrid1.Items[i].Cells[8].FindControl("txtBCSK");
						try
						{
							DetailModel.dlDCJE = decimal.Parse(txtBox.Text);
						}
						catch
						{
							new MainProc().ShowMessage(this.Page,"请输入有效的金额！");
							this.myDataGridBind_YSZK(Datagrid1.CurrentPageIndex,Datagrid1.SelectedIndex);
							return ;
						}
						DetailModel.nDCZKID  = nYFZKID;
						DetailModel.nDCZKLB = 2;
						DetailModel.nDCPZID  = int.Parse(txtDCPZID.Text);
						new acDCPZMXDB().InsertRecord(DetailModel);
					}
				}
				catch
				{
					new MainProc().ShowMessage(this.Page,"保存失败！");
				}
			}

			this.myDataGridBind_YSZK(Datagrid1.CurrentPageIndex,Datagrid1.SelectedIndex);

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// The host page must be acDCPZfrm01, or the cast on the next line throws after the
			// control is already hidden.
			Visible=false;
			((acDCPZfrm01)this.Page).setEnable(true);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// Search restarts dgd at page 0; Button1 does the same for Datagrid1.
			myDataGridBind_YFZK(0,0);
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			myDataGridBind_YSZK(0,0);	
		}
	}
}
