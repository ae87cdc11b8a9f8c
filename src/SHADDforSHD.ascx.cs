/*
 * Lists order rows from v_smXSDD01 that still have ordered quantity nDGSL above the nPESL total
 * already recorded in smSHDPE. The user ticks rows and fills in per-row quantity and packing
 * fields, and the control inserts one smSHDDetail record per ticked row. The host calls
 * setInitData to fill the header boxes and decide whether DeliveryNoTextBox is editable.
 * myDataGridBind builds the filtered query, binds ResultGrid and prefills txtQty on open rows.
 * btnOK_Click reads grid cells and template boxes by fixed index, so it depends on the grid's
 * column layout. Closing hides the control and makes the host page rebind for the current delivery
 * number.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Web2004
{
	/// <summary>
	/// Abstract, so it is only used through a derived class, such as the one ASP.NET generates from
	/// the .ascx markup whose controls fill these protected fields.
	/// </summary>
	public abstract class UCsmXSDDforprSHD : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtDateFM;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtDateTO;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Button btnSearch;

		/// <summary>
		/// Exact-match filter on sNBDDBH in myDataGridBind.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox OrderNoFilter;
		/// <summary>
		/// Serves both as an exact-match sKHBH filter and as the sKHBH written into each inserted
		/// record, upper-cased.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox CustomerCodeBox;

		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Button btnOK;
		/// <summary>
		/// Its text is copied into sSHDBH of every inserted record, and after each insert it is
		/// overwritten with the number read back from the database.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox DeliveryNoTextBox;
		protected System.Web.UI.WebControls.TextBox DeliveryAddressTextBox;
		protected System.Web.UI.WebControls.TextBox txtSHRQ;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnNew;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtYSFS;
		protected System.Web.UI.WebControls.TextBox CustomerOrderNoFilter;

		/// <summary>
		/// Runs on every load, postbacks included. A missing or non-numeric LangaueVer setting
		/// makes int.Parse throw. Value 2 picks the English prompt and anything else picks the
		/// other one. When the browser confirm returns false, the postback is cancelled and
		/// btnOK_Click does not run.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
			else
				this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
			
		}

		/// <summary>
		/// Fills the header boxes and then sets editability of the delivery number. A customer
		/// whose nSHDBH is 0 gets a read-only box. A non-blank prefilled number also forces
		/// read-only. Example: nSHDBH 1 with sSHDBH "" leaves the box editable, while sSHDBH "A01"
		/// locks it.
		/// </summary>
		public void setInitData(string sSHDBH,string sSHDZ,string sSHRQ,string sKHBH,string sYSFS)
		{
		
			this.DeliveryNoTextBox.Text = sSHDBH;
			this.DeliveryAddressTextBox.Text = sSHDZ;
			this.txtSHRQ.Text = sSHRQ;
			this.CustomerCodeBox.Text = sKHBH;
			this.txtYSFS.Text = sYSFS;
			

			DataAccess.Stru.acKHDADetail akhdaD = new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(sKHBH);	
			
			this.DeliveryNoTextBox.ReadOnly = (akhdaD.nSHDBH==0);
			
			if (this.DeliveryNoTextBox.Text.Trim().Length > 0 )
			this.DeliveryNoTextBox.ReadOnly = true;


		}
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			
			// The correlated subquery sums nPESL in smSHDPE for each order id as nYSHSL, giving 0
			// when there are no rows.
			string  sqlstr=  " SELECT  nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH,       nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW, \tisnull((select sum(nPESL)  from smSHDPE where  nDDID = nXSDDID ),0) as nYSHSL ,       ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ FROM v_smXSDD01 ";
            // Excludes status 23 and keeps only rows with quantity still outstanding. It restricts
            // nSYDW to the session's nLeaderID unless that value is 0, which turns the test into
            // "0 = 0" and matches every row. Example: nLeaderID 5 yields "nSYDW =5 or 5 = 0". A
            // missing nLeaderID session value makes ToString throw.
            string sqlstr1 = " where nDDZT <> 23 and nDGSL >isnull((select sum(nPESL)  from smSHDPE where  nDDID = nXSDDID ),0) and ( nSYDW =" + this.Session["nLeaderID"].ToString() + " or " + this.Session["nLeaderID"].ToString() + " = 0 ) ";
            sqlstr = sqlstr + sqlstr1;
			
			// Each filter applies only when its box is non-blank and uses exact equality, with
			// single quotes doubled inside the literal.
			if(this.OrderNoFilter.Text.Trim().Length!= 0)
				sqlstr = sqlstr + " and sNBDDBH = '"+ this.OrderNoFilter.Text.Replace("'", "''") +  "' ";

			if(this.CustomerCodeBox.Text.Trim().Length!= 0)
				sqlstr = sqlstr + " and sKHBH = '"+ this.CustomerCodeBox.Text.Replace("'", "''") +  "' ";

			if(this.CustomerOrderNoFilter.Text.Trim().Length!= 0)
				sqlstr = sqlstr + " and sKHDDBH = '"+ this.CustomerOrderNoFilter.Text.Replace("'", "''") +  "' ";

			// Both dates are parsed only to validate them. If either fails, the exception is
			// swallowed and no date condition is added, so a single date alone never filters. Both
			// bounds are inclusive.
			try
			{
				DateTime dt = System.DateTime.Parse(this.txtDateFM.Text);
				dt = System.DateTime.Parse(this.txtDateTO.Text);

				sqlstr = sqlstr + " and dtDDRQ >= '"+ this.txtDateFM.Text.Replace("'", "''") +  "'";
				sqlstr = sqlstr + " and dtDDRQ <= '"+ this.txtDateTO.Text.Replace("'", "''") +  "'";
			}
			catch{};
		
			sqlstr = sqlstr + " order by  sNBDDBH,nXSDDID ";

			DataAccess.DB.PublicAccess pa = new DataAccess.DB.PublicAccess();
			System.Data.DataTable  sqldrd; 
			sqldrd = pa.PublicSearchDataTable(sqlstr);

			ResultGrid.DataSource = sqldrd;
			// A requested page outside PageCount falls back to 0. If DataBind still throws, for
			// example because the page index is invalid for the new row count, the bind is retried
			// from page 0.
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

            // After binding, each row with a chkSelect compares the cell 3 value against the cell
            // 2 value. If cell 3 is not less, the checkbox is disabled and the row is painted
            // teal. Otherwise txtQty is prefilled with the difference, e.g. cell 2 = 100 and cell
            // 3 = 40 gives 60. decimal.Parse throws when a cell holds non-numeric text.
            for (int i = 0; i < ResultGrid.Items.Count; i++)
            {
                myChk = (CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");

                if (myChk != null)
                {
                    if (decimal.Parse(ResultGrid.Items[i].Cells[3].Text) >= decimal.Parse( ResultGrid.Items[i].Cells[2].Text))
                    {
                        myChk.Enabled = false;
                        ResultGrid.Items[i].BackColor = System.Drawing.Color.Teal;
                    }
                    else
                    {
                        myTxt = (TextBox)ResultGrid.Items[i].Cells[4].FindControl("txtQty");

                        if (myTxt != null)
                            myTxt.Text = (decimal.Parse(ResultGrid.Items[i].Cells[2].Text) - decimal.Parse(ResultGrid.Items[i].Cells[3].Text) ).ToString();
                    }
                }
            }
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Handlers must be attached before base.OnInit, so that Load and the postback events reach
		/// them.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void  ibtSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
		}

		/// <summary>
		/// The filter boxes still hold their posted values, so the new page shows the same filtered
		/// set.
		/// </summary>
		private void dgd_PageIndexChanged(object source,System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			
			myDataGridBind(e.NewPageIndex,0);

		}

		/// <summary>
		/// One smSHDDetail instance is reused across all ticked rows. Header fields are set once,
		/// and per-row fields are overwritten on each pass.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
            
			DataAccess.Stru.smSHDDetail smSHD = new DataAccess.Stru.smSHDDetail();
			smSHD.nSHDZT = 0;
		    smSHD.sYHID = this.Session["nUserID"].ToString();
			// Today carries the date with midnight time.
			smSHD.dtXTSJ = System.DateTime.Today;
			smSHD.sKHBH  = this.CustomerCodeBox.Text.ToUpper();
			smSHD.sSHDZ = this.DeliveryAddressTextBox.Text;

			int nXSDDID = 0;
			string xUser = this.Session["nUserID"].ToString();

           

            CheckBox myChk = null;

            TextBox myTxt = null;

            for (int i = 0; i < ResultGrid.Items.Count; i++)
            {   
               // Each row has its own try. A failure in row i shows an alert and breaks out of the
               // loop. Rows already inserted stay, and the rebind below still runs.
               try
                {
	                myChk = (CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
	                
	                if (myChk != null && myChk.Checked)
	                {
                     

                        // Cell 0 holds the order id as text.
                        nXSDDID = int.Parse(ResultGrid.Items[i].Cells[0].Text);
                          

		                smSHD.nXSDDID = nXSDDID;	
		                smSHD.sSHDBH = this.DeliveryNoTextBox.Text.ToUpper();

		                myTxt = (TextBox)ResultGrid.Items[i].Cells[4].FindControl("txtQty");
		                if (myTxt != null)
		                {
			                // The quantity must parse as an int. Any parse failure in these boxes
			                // writes an alert and returns at once, skipping the rebind and the
			                // read-only lock at the end.
			                try
                                {smSHD.nSHSL  = int.Parse(myTxt.Text);}
			                catch (Exception ee)
			                {
				                string myScript = "<script language= javascript>alert('"+"操作数据库错误："+ee.Message.ToString()+"');</script>";
				                Response.Write(myScript);
				                return;
			                };
		                }
                    
		                myTxt = (TextBox)ResultGrid.Items[i].Cells[5].FindControl("txtDXZL");
		                if (myTxt != null)
		                {
			                try
                                {smSHD.dlBZDXZL = float.Parse(myTxt.Text);}
			                catch (Exception ee)
			                {
				                string myScript ="<script language= javascript>alert('"+"操作数据库错误："+ee.Message.ToString()+"');</script>";
				                Response.Write(myScript);
				                return;
			                };
		                }

		                myTxt = (TextBox)ResultGrid.Items[i].Cells[6].FindControl("txtBZXS");
		                if (myTxt != null)
		                {
			                try
                                {smSHD.nBZXS  = int.Parse(myTxt.Text);}
			                catch (Exception ee)
			                {
				                string myScript ="<script language= javascript>alert('"+"操作数据库错误："+ee.Message.ToString()+"');</script>";
				                Response.Write(myScript);
				                return;
			                };
		                }

		                myTxt = (TextBox)ResultGrid.Items[i].Cells[7].FindControl("txtJZL");
		                if (myTxt != null)
		                {
			                // dlBZJZ depends on nBZXS being set first from cell 6. Example: nBZXS
			                // 10 and txtJZL 2.5 give 25. If txtBZXS is absent, nBZXS keeps the
			                // previous row's value.
			                try
                                {smSHD.dlBZJZ  = smSHD.nBZXS * float.Parse(myTxt.Text);}
			                catch (Exception ee)
			                {
				                string myScript ="<script language= javascript>alert('"+"操作数据库错误："+ee.Message.ToString()+"');</script>";
				                Response.Write(myScript);
				                return;
			                };
		                }
		                myTxt = (TextBox)ResultGrid.Items[i].Cells[8].FindControl("txtZZL");
		                if (myTxt != null)
		                {
			                // dlBZZL uses the same multiplication as the line above, with txtZZL
			                // as the per-unit value.
			                try
                                {smSHD.dlBZZL  = smSHD.nBZXS * float.Parse(myTxt.Text);}
			                catch (Exception ee)
			                {
				                string myScript ="<script language= javascript>alert('"+"操作数据库错误："+ee.Message.ToString()+"');</script>";
				                Response.Write(myScript);
				                return;
			                };
		                }

		                myTxt = (TextBox)ResultGrid.Items[i].Cells[9].FindControl("txtXX");
		                if (myTxt != null)
		                {
			                try
                                {smSHD.sBZXX  = myTxt.Text;}
			                catch (Exception ee)
			                {
				                string myScript ="<script language= javascript>alert('"+"操作数据库错误："+ee.Message.ToString()+"');</script>";
				                Response.Write(myScript);
				                return;
			                };
		                }

		                myTxt = (TextBox)ResultGrid.Items[i].Cells[10].FindControl("txtXH");
		                if (myTxt != null)
		                {
			                try
                                {smSHD.sBZXH  = myTxt.Text;}
			                catch (Exception ee)
			                {
				                string myScript ="<script language= javascript>alert('"+"操作数据库错误："+ee.Message.ToString()+"');</script>";
				                Response.Write(myScript);
				                return;
			                };
		                }
                        // Cell 18 holds the product code.
                        smSHD.sCPBH = ResultGrid.Items[i].Cells[18].Text.Trim();
		                // A txtSHRQ that is not a date throws here and is caught by the per-row
		                // catch.
		                smSHD.dtSHRQ = DateTime.Parse(this.txtSHRQ.Text);
		                smSHD.sYSFS = this.txtYSFS.Text; 

		                // The blank-number check only applies while the box is editable. With a
		                // read-only blank box, the record is inserted with an empty number.
		                if ( (!this.DeliveryNoTextBox.ReadOnly) && this.DeliveryNoTextBox.Text.Trim().Length == 0)
		                {
			                string myScript ="<script language= javascript>alert('"+"请输入送货单号！"+"');</script>";
			                Response.Write(myScript);
			                return;
		                }

		                // InsertRecord returns the new id, and GetsmSHDInfo reads the stored
		                // record back. Its sSHDBH goes into DeliveryNoTextBox, so every later
		                // ticked row in the same click takes that number.
		                int n = new DataAccess.DB.smSHDDB().InsertRecord(smSHD);
		                DataAccess.Stru.smSHDDetail smshdD = new DataAccess.DB.smSHDDB().GetsmSHDInfo(n);
		                this.DeliveryNoTextBox.Text = smshdD.sSHDBH;
	                }
                }
                catch (Exception ee)
                {
	                string myScript ="<script language= javascript>alert('"+"操作数据库错误："+ee.Message.ToString()+"');</script>";
	                Response.Write(myScript);
	                break;
                }
            }
            

            // Rebinding on the current page refreshes outstanding quantities, so rows filled by
            // this click drop out of the result.
            myDataGridBind(this.ResultGrid.CurrentPageIndex, this.ResultGrid.SelectedIndex);

            // After a confirm, the number can only be changed again through btnNew.
            this.DeliveryNoTextBox.ReadOnly = true;
		}

		/// <summary>
		/// Hides the control and passes the current delivery number to the host's rebind. The cast
		/// throws if the control sits on a page that is not smSHDfrm01.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
            ((smSHDfrm01)this.Page).myDataGridBind(0, 0, 0, this.DeliveryNoTextBox.Text);
		}

		/// <summary>
		/// Sets every row's chkSelect, disabled ones included, to the header box state.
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

		/// <summary>
		/// Clears the number for a fresh delivery and recomputes editability from the customer in
		/// CustomerCodeBox. Since the box is now empty, only the nSHDBH test decides.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{

            this.DeliveryNoTextBox.Text = "";
			DataAccess.Stru.acKHDADetail akhdaD = new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(this.CustomerCodeBox.Text);	
			
			this.DeliveryNoTextBox.ReadOnly = (akhdaD.nSHDBH==0);
		}
	}
}
