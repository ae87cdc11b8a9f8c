/*
 * Searches invoices in v_smXSFP01 with nFPZT = 1, shows one summed row per invoice, and records a
 * paYSZKDetail receivable for each ticked invoice. myDataGridBind first pins CustomerCodeTextBox
 * to a matching customer code. It then uses that customer's nFPXSW as the decimal places, both in
 * the SQL rounding and in the txtYSJE display format. btnOK_Click rejects an invoice number
 * already present in paYSZK or paYSZK01 and inserts otherwise. A duplicate or error rebinds the
 * grid and stops. Close hides the control and makes the host page rebind.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Web2004
{
	/// <summary>
	/// Abstract, so it is only used through a derived class, such as the one ASP.NET generates from
	/// the .ascx markup.
	/// </summary>
	public abstract class InvoiceReceivableSelector : System.Web.UI.UserControl
	{
		

		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox InvoiceNoTextBox;
		protected System.Web.UI.WebControls.TextBox CustomerCodeTextBox;
		protected System.Web.UI.WebControls.TextBox InvoiceDateTextBox;
		protected System.Web.UI.WebControls.TextBox PaymentNoteTextBox;

		protected System.Web.UI.WebControls.Button btnOK;
		/// <summary>
		/// Runs on every load; LangaueVer 2 picks the English confirm prompt. A cancelled confirm
		/// stops the postback.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

            if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            else
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
			
		}

        /// <summary>
        /// The note is copied into sYSZKBZ of every receivable inserted by btnOK_Click.
        /// </summary>
        public void setInitData(string sSKBZ)
		{
			this.PaymentNoteTextBox.Text = sSKBZ;
			 
		}
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
            ////读取可以收款的小数点位数     
            int nDotPos = 0;
            // This lookup applies the same filters as the main query but returns only sKHBH. If
            // any row matches, the customer box is overwritten with the first row's code, so a
            // partial entry such as "A1" becomes a full code. With no ORDER BY, which row is first
            // is not fixed.
            string sqlstr1 = " select sKHBH   FROM  v_smXSFP01 where nFPZT = 1 ";
            if (this.InvoiceNoTextBox.Text.Trim().Length > 0)
                sqlstr1 = sqlstr1 + " and sFPBH like '%" + this.InvoiceNoTextBox.Text.Replace("'", "''") + "%'";
            if (this.CustomerCodeTextBox.Text.Trim().Length > 0)
                sqlstr1 = sqlstr1 + " and sKHBH like '%" + this.CustomerCodeTextBox.Text.Replace("'", "''") + "%'";
            if (this.InvoiceDateTextBox.Text.Trim().Length > 0)
                sqlstr1 = sqlstr1 + " and dtFPRQ = '" + this.InvoiceDateTextBox.Text.Replace("'", "''") + "'";

            DataAccess.DB.PublicAccess pa1 = new DataAccess.DB.PublicAccess();
            System.Data.DataTable sqldrd1;
            sqldrd1 = pa1.PublicSearchDataTable(sqlstr1);

            if (sqldrd1.Rows.Count > 0)
                this.CustomerCodeTextBox.Text = sqldrd1.Rows[0][0].ToString().Trim();

            // With no rows found, the box keeps the typed text, and that text is used for the
            // lookup.
            nDotPos = new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(this.CustomerCodeTextBox.Text).nFPXSW;



            // nDotPos becomes the scale of decimal(18, n). With 2, each dlFPJE is rounded to two
            // places before summing. Invoice number and customer use substring LIKE matches, and
            // the date uses equality.
            string sqlstr = " SELECT sFPBH, dtFPRQ, sKHBH, sKHJC, sBZ, nFPZT, sum(convert(decimal(18," + nDotPos.ToString() + "),dlFPJE)) as dlFPJE , ZWSM "
                          + " FROM  v_smXSFP01 where nFPZT = 1 ";
			
			if(this.InvoiceNoTextBox.Text.Trim().Length>0)
				sqlstr = sqlstr + " and sFPBH like '%"+this.InvoiceNoTextBox.Text.Replace("'", "''")+"%'";
			if(this.CustomerCodeTextBox.Text.Trim().Length>0)
				sqlstr = sqlstr + " and sKHBH like '%"+this.CustomerCodeTextBox.Text.Replace("'", "''")+"%'";
			if(this.InvoiceDateTextBox.Text.Trim().Length>0)
				sqlstr = sqlstr + " and dtFPRQ = '"+this.InvoiceDateTextBox.Text.Replace("'", "''")+"'";

			// Grouping by every non-summed column collapses invoice lines into one row per
			// invoice.
			sqlstr = sqlstr + " group by  sFPBH, dtFPRQ, sKHBH, sKHJC, sBZ, nFPZT,ZWSM order by dtFPRQ, sFPBH ";

         
			
			DataAccess.DB.PublicAccess pa = new DataAccess.DB.PublicAccess();
			System.Data.DataTable sqldrd; 
			sqldrd = pa.PublicSearchDataTable(sqlstr);

			ResultGrid.DataSource = sqldrd;
			// An out-of-range page falls back to 0, and a failing DataBind is retried from page 0.
			if(ResultGrid.PageCount > nPageIndex)
				ResultGrid.CurrentPageIndex =nPageIndex;
			else
				ResultGrid.CurrentPageIndex = 0;	
		
			try
			{
				ResultGrid.DataBind();
			}
			catch
			{
				ResultGrid.CurrentPageIndex = 0;
				ResultGrid.DataBind();	
			}
            System.Web.UI.WebControls.CheckBox myChk = null;
            System.Web.UI.WebControls.TextBox myTxt = null;

            // Each row's txtYSJE is prefilled from cell 5 with "n" formatting. For example, 1234.5
            // with nDotPos 2 becomes "1,234.50" under a culture using commas. btnOK_Click reads it
            // back with decimal.Parse, whose default number style accepts group separators.
            for (int i = 0; i < ResultGrid.Items.Count; i++)
            {
                myChk = (CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");

                if (myChk != null)
                {
					myTxt =(TextBox)ResultGrid.Items[i].Cells[6].FindControl("txtYSJE");
					if(myTxt !=null)
					myTxt.Text =  decimal.Parse(this.ResultGrid.Items[i].Cells[5].Text.Trim()).ToString("n"+ nDotPos.ToString());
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
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		
	
		/// <summary>
		/// The filter boxes keep their posted values, so paging keeps the current search.
		/// </summary>
		private void dgd_PageIndexChanged(object source,System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
		
			myDataGridBind(e.NewPageIndex,0);

		}

		/// <summary>
		/// One paYSZKDetail instance is reused. Every field is reassigned for each ticked row
		/// before its insert.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
            
		
			
			DataAccess.Stru.paYSZKDetail yszk = new DataAccess.Stru.paYSZKDetail();
			CheckBox myChk = null;
			TextBox  myTxt = null;
			string   sFPBH = "";
	
			
			
			for(int i  = 0;i<ResultGrid.Items.Count; i++)
			{
							try
							{
											myChk = (CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
											
											if(myChk != null && myChk.Checked)
											{
											  
												  sFPBH = ResultGrid.Items[i].Cells[0].Text.Trim();
									  
												  // Delivery-related fields are zeroed or blanked,
												  // because the receivable is tied to an invoice
												  // through sFPBH.
												  yszk.nSHDID    = 0;
												  yszk.dtXTSJ    = System.DateTime.Now;
												  yszk.sYHID     = this.Session["sUserName"].ToString();
												  yszk.sYSZKBZ  = this.PaymentNoteTextBox.Text;
												  // The grid layout is relied on here: cells 7 and 8
												  // give sSKDXBH and sSKDXMC, cell 3 the date and cell
												  // 4 sSKBZ.
												  yszk.sSKDXBH   = ResultGrid.Items[i].Cells[7].Text.Trim();
												  yszk.sSKDXMC   = ResultGrid.Items[i].Cells[8].Text.Trim();
												  yszk.sSHDBH    = "";
												  yszk.sFPBH     = sFPBH;
												  yszk.dlSL      = 0;
												  yszk.dlYSDJ    = 0;
												  
												  myTxt = (TextBox)ResultGrid.Items[i].Cells[6].FindControl("txtYSJE");
												  if(myTxt !=null)
												  {
													try
													    {
														// The same parsed amount goes into both dlYSJY and
														// dlYSJE. A parse failure alerts and returns without
														// rebinding.
														yszk.dlYSJY    = decimal.Parse(myTxt.Text );
                                                        yszk.dlYSJE = decimal.Parse(myTxt.Text); 
                                                        }
													catch(Exception ee)
													    {
															string myScript ="<script language= javascript>alert('"+"操作数据库错误："+ee.Message.ToString()+"');</script>";
															Response.Write(myScript);
														return;
													};
												  }

												  yszk.dtYSRQ    = System.DateTime.Parse(ResultGrid.Items[i].Cells[3].Text.Trim());
												  yszk.sSKBZ     = ResultGrid.Items[i].Cells[4].Text.Trim();
	                                              
												  // The duplicate check covers paYSZK and paYSZK01
												  // rows with this sFPBH and nYSZKID not 0. A hit
												  // rebinds, shows the message and returns, so
												  // invoices inserted earlier in the loop remain.
												  string sqlstr = " select * from paYSZK where sFPBH = '"+ yszk.sFPBH.Replace("'", "''") +"' ";
	                                              sqlstr = sqlstr +" and nYSZKID <> 0 ";

												  DataAccess.DB.PublicAccess pa = new DataAccess.DB.PublicAccess();
												  System.Data.DataTable  sqldrd; 
												  sqldrd = pa.PublicSearchDataTable(sqlstr);
												  if (sqldrd.Rows.Count > 0)
												  {
												      this.myDataGridBind(ResultGrid.CurrentPageIndex,ResultGrid.SelectedIndex);
													  new MainProc().ShowMessage(this.Page, "发票编号－－重复！");
													  return;     
												  }

                                                  sqlstr = " select * from paYSZK01 where sFPBH = '" + yszk.sFPBH.Replace("'", "''") + "' ";
                                                  sqlstr = sqlstr + " and nYSZKID <> 0 ";

                                                  sqldrd = pa.PublicSearchDataTable(sqlstr);
                                                  if (sqldrd.Rows.Count > 0)
                                                  {
                                                      this.myDataGridBind(ResultGrid.CurrentPageIndex, ResultGrid.SelectedIndex);
                                                      new MainProc().ShowMessage(this.Page, "发票编号－－重复！");
                                                      return;
                                                  }
												  new DataAccess.DB.ReceivableDatabase().InsertRecord(yszk);
										}
							}
							catch(Exception ex)
							{
								// Any other failure also rebinds, reports the message and stops
								// processing the remaining rows.
								this.myDataGridBind(ResultGrid.CurrentPageIndex, ResultGrid.SelectedIndex);
								new MainProc().ShowMessage(this.Page, "操作数据库错误：" + ex.Message);
								return;
							}
			}

			
			// The final rebind refreshes the current page after all ticked invoices are inserted.
			myDataGridBind(ResultGrid.CurrentPageIndex,ResultGrid.SelectedIndex);

		}

		/// <summary>
		/// Hides the control and rebinds the host from page 0. The cast throws if the host is not
		/// ReceivableSelectPage.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
            this.Visible = false;
            ((ReceivableSelectPage)this.Page).myDataGridBind(0, 0);
		}

		/// <summary>
		/// Applies the header box state to every row's chkSelect.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			for(int i  = 0;i<ResultGrid.Items.Count; i++)
                ((CheckBox)ResultGrid.Items[i].Cells[0].FindControl("chkSelect")).Checked = this.ckbSelectAll.Checked;
	
		}

	
	

		/// <summary>
		/// A new search always starts from page 0.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
		      myDataGridBind(0,0);
		}

        private void txtFKBZ_TextChanged(object sender, System.EventArgs e)
        {
          

        }

      
	}
}
