/*
 * Lets a user pick delivery rows that still have quantity left to post as receivables, edit each
 * row's price and quantity, and insert one receivable detail record per checked row. The host page
 * calls setInitData to supply a note, then calls myDataGridBind to fill the grid. Paging, Search
 * and OK all rebuild the grid through myDataGridBind, so the filters typed into the text boxes
 * stay in force across postbacks. OK checks the inputs of every checked row first, then inserts,
 * then rebinds. Close hides the control and asks the host page to refresh its own grid.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public abstract class UCsmSHDforYSZK : System.Web.UI.UserControl
	{

		protected System.Web.UI.WebControls.Panel Panel1;
		
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtDateFM;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtDateTO;

		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox OrderNoFilterBox;
		protected System.Web.UI.WebControls.TextBox CustomerCodeBox;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox DeliveryNoBox;
		protected System.Web.UI.WebControls.Label Label6;
		/// <summary>
		/// Holds the note passed to setInitData; btnOK_Click copies it into every inserted record's
		/// sYSZKBZ, so it stays empty unless setInitData was called first.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtSKBZ;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox ProductCodeBox;
		protected System.Web.UI.WebControls.TextBox CustomerOrderFilterBox;
		

		public void setInitData(string sSKBZ)
		{
			txtSKBZ.Text = sSKBZ;

		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. ab'c
		/// becomes ab''c.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The OnClick attribute returns the browser confirm result, so cancelling the dialog
			// stops the postback and btnOK_Click never runs; LangaueVer must exist in appSettings
			// and parse as an integer, and 2 selects the English prompt.
			if( System.Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2 ) 
				btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
			else
				btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
		}

		/// <summary>
		/// Rebuilds the query from the filter boxes on every call, binds the grid at the requested
		/// page, then seeds the editable price and quantity boxes of each row.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string t = "v_smSHD01_forYSZK";
			string strSQL;
			
			// The base condition keeps only rows whose nSHSL still exceeds nYSZKSL, together with
			// the fixed nSFYKFP values.
			strSQL = " SELECT nSHDID, sSHDBH, dtSHRQ, sKHBH, sKHJC , ZWSM , sNBDDBH, sKHDDBH , sCPBH,sCPJC, nSHSL,sCPDW, dlBZDXZL,       nBZXS, dlBZJZ, dlBZZL, sBZXX, sBZXH,        sCPMC, dlDGDJ ,dlSHDJE,nYSZKSL,sSKBZ " + " " +
			 " from  " + t +
			 " where nSHSL >nYSZKSL and ( nSFYKFP = 17 or  nSFYKFP = 8 ) ";
			// A filter is added only when its box has non-blank text; delivery, order,
			// customer-order and product filters match by prefix, while the customer code must
			// match exactly.
			if (DeliveryNoBox.Text.Trim().Length != 0)
				strSQL = strSQL + " and sSHDBH like '" + SqlText(DeliveryNoBox.Text) + "%' ";
			if (OrderNoFilterBox.Text.Trim().Length != 0)
				strSQL = strSQL + " and sNBDDBH like '" + SqlText(OrderNoFilterBox.Text) + "%' ";
			if (CustomerCodeBox.Text.Trim().Length != 0)
				strSQL = strSQL + " and sKHBH = '" + SqlText(CustomerCodeBox.Text) + "' ";
			if (CustomerOrderFilterBox.Text.Trim().Length != 0)
				strSQL = strSQL + " and sKHDDBH like '" + SqlText(CustomerOrderFilterBox.Text) + "%' ";

			// The product text is tried against both sCPBH and sCPJC, so a row matches if either
			// column starts with it.
			if (ProductCodeBox.Text.Trim().Length != 0)
				strSQL = strSQL + " and ( sCPBH like '" + SqlText(ProductCodeBox.Text) + "%' or sCPJC like '" + SqlText(ProductCodeBox.Text) + "%' ) ";

			try 
			{
				// Both dates are parsed before either condition is appended, so the range is added
				// only when both boxes hold valid dates; a blank or bad date throws into the empty
				// catch and no date filter is applied at all.
				DateTime.Parse(txtDateFM.Text);
				DateTime.Parse(txtDateTO.Text);
				strSQL = strSQL + " and dtSHRQ >= '" + SqlText(txtDateFM.Text) + "'";
				strSQL = strSQL + " and dtSHRQ <= '" + SqlText(txtDateTO.Text) + "'";
			}
			catch
			{}

			strSQL +=" order by sCPBH, nSHDID  ";
			PublicAccess pu = new PublicAccess();
			DataTable logTable = pu.PublicSearchDataTable(strSQL);
			dgd.DataSource = logTable;
			// A requested page past the end falls back to page 0.
			if (dgd.PageCount > nPageIndex )
				dgd.CurrentPageIndex = nPageIndex;
			else			
				dgd.CurrentPageIndex = 0;
			// DataBind throws when CurrentPageIndex is outside the pages of the bound data, so the
			// catch retries from the first page.
			try
			{
				dgd.DataBind();

			}
			catch
			{
				dgd.CurrentPageIndex = 0;

				dgd.DataBind();
			}
			System.Web.UI.WebControls.CheckBox chk = null;
			System.Web.UI.WebControls.TextBox txt = null;
			// Rows without a chkSelect checkbox are skipped; for the rest, txtDJ is seeded from
			// cell 12 and txtYSZKSL from cell 10 minus cell 13, e.g. 10 and 4 give 6. These cell
			// texts must parse as decimals or Decimal.Parse throws.
			for(int i =0;i<dgd.Items.Count;i++)
			{
				chk = (System.Web.UI.WebControls.CheckBox) dgd.Items[i].Cells[1].FindControl("chkSelect");
				if(chk != null)
				{
					txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[15].FindControl("txtDJ");
					txt.Text = System.Decimal.Parse( dgd.Items[i].Cells[12].Text).ToString();
					txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[14].FindControl("txtYSZKSL");
					txt.Text = (System.Decimal.Parse(  dgd.Items[i].Cells[10].Text) - System.Decimal.Parse(  dgd.Items[i].Cells[13].Text)).ToString();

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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.CustomerCodeBox.TextChanged += new System.EventHandler(this.CustomerCodeBox_TextChanged);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ProductCodeBox.TextChanged += new System.EventHandler(this.ProductCodeBox_TextChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ibtSearch_Click(object sender, ImageClickEventArgs e)
		{
		
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);

		}

		/// <summary>
		/// Validates every checked row before any insert, so a bad price, quantity or date stops
		/// the click with an alert and nothing is written; the second loop then inserts one record
		/// per checked row, and the grid is rebound on its current page.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// One paYSZKDetail instance is reused for every row, so any field that is not
			// reassigned for a row keeps the previous row's value.
			DataAccess.Stru.paYSZKDetail myPA = new DataAccess.Stru.paYSZKDetail();

			System.Web.UI.WebControls.CheckBox chk = null;
			System.Web.UI.WebControls.TextBox txt = null;
			int nID = 0;

			#region 数据检查
			///数据检查
			///
			for(int i =0;i<dgd.Items.Count;i++)
			{
				chk = (System.Web.UI.WebControls.CheckBox) dgd.Items[i].Cells[1].FindControl("chkSelect");
				
				if(chk != null)
				{
					if(chk.Checked)
					{
						#region 数据检查
						///数据检查
						///
						txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[15].FindControl("txtDJ");
						if(txt != null)
						{
							try
							{
								myPA.dlYSDJ = System.Decimal.Parse( txt.Text);
							}	
							catch (Exception ee)
							{
								// Writes an alert script into the response and returns at the
								// first bad value, so the rows after it are not checked.
								string strScript = "<script language= javascript>alert('" +
									"操作数据库错误：" + ee.Message.ToString() + "');</script>";
								Response.Write(strScript);
								return;
							}
						}
						txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[14].FindControl("txtYSZKSL");
						if(txt != null)
						{
							try
							{
								myPA.dlSL = System.Decimal.Parse( txt.Text);

							}	
							catch (Exception ee)
							{
								string strScript = "<script language= javascript>alert('" +
									"操作数据库错误：" + ee.Message.ToString() + "');</script>";
								Response.Write(strScript);
								return;
							}
						}
					
						
						txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[19].FindControl("txtSHRQ");
						if(txt != null)
						{
							try
							{
								// The parsed date is discarded; only whether the text parses
								// matters here.
								DateTime dt = System.DateTime.Parse(txt.Text );
							}
							catch (Exception ee)
							{
								string strScript = "<script language= javascript>alert('" +
									"操作数据库错误：" + ee.Message.ToString() + "');</script>";
								Response.Write(strScript);
								return;
							}
						}
						#endregion
					}
				}
			}
			#endregion
				
			// The second pass fills and inserts the record for each checked row; cell 0 must hold
			// an integer nSHDID.
			for(int i =0;i<dgd.Items.Count;i++)
			{
				chk = (System.Web.UI.WebControls.CheckBox) dgd.Items[i].Cells[1].FindControl("chkSelect");
				
				if(chk != null)
				{
					if(chk.Checked)
					{
						#region 保存
						///保存
						///
						nID = System.Int32.Parse(  dgd.Items[i].Cells[0].Text );
						myPA.nSHDID = nID;
						myPA.dtXTSJ = System.DateTime.Now;
						// Session["sUserName"] must be set, or calling ToString on the missing
						// value throws.
						myPA.sYHID = Session["sUserName"].ToString();

						myPA.sYSZKBZ = txtSKBZ.Text;
						myPA.sSKDXBH = dgd.Items[i].Cells[16].Text.Trim();
						myPA.sSKDXMC = dgd.Items[i].Cells[17].Text.Trim();
						myPA.sSHDBH = dgd.Items[i].Cells[2].Text.Trim();
						// sFPBH is always written as an empty string.
						myPA.sFPBH = "";


						txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[15].FindControl("txtDJ");
						if(txt != null)
						{
							try
							{
								myPA.dlYSDJ = System.Decimal.Parse( txt.Text);
							}	
							catch (Exception ee)
							{
								string strScript = "<script language= javascript>alert('" +
									"操作数据库错误：" + ee.Message.ToString() + "');</script>";
								Response.Write(strScript);
								return;
							}
						}
						txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[14].FindControl("txtYSZKSL");
						if(txt != null)
						{
							try
							{
								myPA.dlSL = System.Decimal.Parse( txt.Text);

							}	
							catch (Exception ee)
							{
								string strScript = "<script language= javascript>alert('" +
									"操作数据库错误：" + ee.Message.ToString() + "');</script>";
								Response.Write(strScript);
								return;
							}
						}
					
						// The amount is price times quantity, e.g. 2.5 × 6 = 15, and dlYSJY starts
						// equal to that amount.
						myPA.dlYSJE =  myPA.dlYSDJ *myPA.dlSL;

						myPA.dlYSJY =  myPA.dlYSJE;
						
						txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[19].FindControl("txtSHRQ");
						if(txt != null)
						{
							try
							{
								myPA.dtYSRQ = System.DateTime.Parse(txt.Text );
							}
							catch (Exception ee)
							{
								string strScript = "<script language= javascript>alert('" +
									"操作数据库错误：" + ee.Message.ToString() + "');</script>";
								Response.Write(strScript);
								return;
							}
						}

						myPA.sSKBZ = dgd.Items[i].Cells[18].Text.Trim();
						
						myPA.sKHDDBH = dgd.Items[i].Cells[6].Text.Trim();
						myPA.sCPJC = dgd.Items[i].Cells[9].Text.Trim();

					    // Each row goes through its own InsertRecord call, and this method opens
					    // no transaction around them.
					    ReceivableDatabase myDB = new ReceivableDatabase(); 
						myDB.InsertRecord(myPA);
						#endregion
					}
				}
			}

			// Rebinding on the current page makes the grid reflect the records just inserted.
			myDataGridBind(dgd.CurrentPageIndex, dgd.SelectedIndex);
		}

		/// <summary>
		/// Hides the control and refreshes the host grid from page 0; any host that is not an
		/// AdvanceReceiptDeletePage is cast to ReceivableSelectPage, so any other page type throws
		/// InvalidCastException.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
			if (this.Page is AdvanceReceiptDeletePage) ((AdvanceReceiptDeletePage)this.Page).myDataGridBind(0, 0);
			else ((ReceivableSelectPage)this.Page).myDataGridBind(0, 0);
		}

		/// <summary>
		/// Sets every row's chkSelect to match the header checkbox.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			for(int i=0;i<dgd.Items.Count;i++)
				((System.Web.UI.WebControls.CheckBox)dgd.Items[i].Cells[0].FindControl("chkSelect")).Checked = ckbSelectAll.Checked;
		}

		/// <summary>
		/// A new search always starts from page 0.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		private void txtJHRQ_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Wired to TextChanged but empty, so an edit here takes effect only on the next bind.
		/// </summary>
		private void CustomerCodeBox_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void ProductCodeBox_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
