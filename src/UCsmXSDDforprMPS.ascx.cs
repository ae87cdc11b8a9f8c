/*
 * Lists open sales orders that still have unplanned quantity and lets the user turn checked rows
 * into production plan entries through a stored procedure. myDataGridBind builds the filtered
 * query, binds the grid, and then either locks each row or seeds its quantity box. btnOK_Click
 * reads the quantity and two dates of each checked row, calls sp_prMPS_Insert_FromXSDDToMPS once
 * per row, then rebinds. Paging and Search rebind using the same filter boxes, and Close hides the
 * control and refreshes the host MpsAuditPage2.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Configuration;
using DataAccess.DB;

namespace Web2004
{
	public abstract class UCsmXSDDforprMPS : System.Web.UI.UserControl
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
		protected System.Web.UI.WebControls.TextBox ProductFilterBox;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox DeliveryDateFromBox;
		protected System.Web.UI.WebControls.TextBox DeliveryDateToBox;
		protected System.Web.UI.WebControls.TextBox CustomerOrderFilterBox;


		private static string SqlText(string sValue)
		{
			return sValue.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if( System.Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2 ) 
				btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
			else
				btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
		}

		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string strSQL;
			// Correlated subqueries add nYJHSL, the sum of prDDPE.nPESL for the order where nJHLB
			// = 0, and nKCSL, the stock of the same product in stCPKC rows with sHCBH 'PG'; isnull
			// turns a missing sum into 0. The where clause keeps orders with nDDZT = 1 whose nDGSL
			// exceeds both nSHSL and that planned sum.
			strSQL = " SELECT  nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH,       nDGSL ,nSHSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW,  isnull((select sum(nPESL)  from prDDPE where nJHLB = 0 and nDDID = nXSDDID ),0) as nYJHSL ,  isnull((select sum(nKCSL) from stCPKC where stCPKC.sCPBH = v_smXSDD01.sCPBH  and stCPKC.sHCBH = 'PG'),0) as nKCSL " + 
				" ,      ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ " +
				" FROM v_smXSDD01  where  nDGSL > nSHSL and nDDZT=1 and nDGSL>isnull((select sum(nPESL)  from prDDPE where nJHLB = 0 and nDDID = nXSDDID ),0)";
			string strWhere;
			// With nLeaderID 0 the second term reads "0 = 0", so rows from every unit pass;
			// otherwise only nSYDW equal to it pass.
			strWhere = " and ( nSYDW =" + Session["nLeaderID"].ToString() + " or "
				+ Session["nLeaderID"].ToString() + " = 0 ) ";
			strSQL += strWhere;
			if (OrderNoFilterBox.Text.Trim().Length != 0)
				strSQL = strSQL + " and sNBDDBH like '" + SqlText(OrderNoFilterBox.Text) + "%' ";
			if (CustomerCodeBox.Text.Trim().Length != 0)
				strSQL = strSQL + " and sKHBH = '" + SqlText(CustomerCodeBox.Text) + "' ";
			if (CustomerOrderFilterBox.Text.Trim().Length != 0)
				strSQL = strSQL + " and sKHDDBH like '" + SqlText(CustomerOrderFilterBox.Text) + "%' ";

			if (ProductFilterBox.Text.Trim().Length != 0)
				strSQL = strSQL + " and ( sCPBH like '" + SqlText(ProductFilterBox.Text) + "%' or  sCPJC like '" + SqlText(ProductFilterBox.Text) + "%' ) ";

			// The order-date range on dtDDRQ is added only when both boxes parse; a blank or bad
			// date drops the whole range.
			try 
			{
				DateTime.Parse(txtDateFM.Text);
				DateTime.Parse(txtDateTO.Text);
				strSQL = strSQL + " and dtDDRQ >= '" + SqlText(txtDateFM.Text) + "'";
				strSQL = strSQL + " and dtDDRQ <= '" + SqlText(txtDateTO.Text) + "'";
			}
			catch
			{}
			// The delivery-date range on dtJHRQ is handled the same way, independently of the
			// order-date range.
			try 
			{
				DateTime.Parse(DeliveryDateFromBox.Text);
				DateTime.Parse(DeliveryDateToBox.Text);
				strSQL = strSQL + " and dtJHRQ >= '" + SqlText(DeliveryDateFromBox.Text) + "'";
				strSQL = strSQL + " and dtJHRQ <= '" + SqlText(DeliveryDateToBox.Text) + "'";
			}
			catch
			{}
			
			strSQL +=" order by  sNBDDBH,nXSDDID ";
			PublicAccess pu = new PublicAccess();
			DataTable logTable = pu.PublicSearchDataTable(strSQL);
			dgd.DataSource = logTable;
			// A requested page past the end falls back to page 0, and a bind that throws is
			// retried from page 0.
			if (dgd.PageCount > nPageIndex )
				dgd.CurrentPageIndex = nPageIndex;
			else			
				dgd.CurrentPageIndex = 0;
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
			for(int i =0;i<dgd.Items.Count;i++)
			{
				chk = (System.Web.UI.WebControls.CheckBox) dgd.Items[i].Cells[1].FindControl("chkSelect");
				if(chk != null)
				{
					// A row whose cell 6 value is at least its cell 5 value gets a disabled
					// checkbox and a teal background; otherwise txtQty is seeded with the
					// difference, e.g. 100 and 40 give 60.
					if(  System.Decimal.Parse( dgd.Items[i].Cells[6].Text) >= System.Decimal.Parse( dgd.Items[i].Cells[5].Text))
					{
						chk.Enabled = false;
						dgd.Items[i].BackColor = Color.Teal;
					}
					else
					{
						txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[7].FindControl("txtQty");
						if(txt != null)
							txt.Text = (System.Decimal.Parse(  dgd.Items[i].Cells[5].Text) - System.Decimal.Parse(  dgd.Items[i].Cells[6].Text)).ToString();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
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
		/// Each checked row is sent in its own stored-procedure call. An error outside input
		/// parsing is alerted and the loop moves on to the next row, while a bad quantity or date
		/// returns at once, skipping the later rows and the rebind.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string strSQL = "";
			int nID = 0;
			// Today's date and both plan dates use the "d" short-date pattern of the current
			// culture before being placed in the call.
			string strDateTime = System.DateTime.Today.ToString("d");
			string strUserName = Session["sUserName"].ToString();
			// dlPlanSL, sJHSCRQ and sJHCHRQ live outside the loop, so a row missing one of its
			// boxes sends the previous row's value.
			int dlPlanSL = 0;
			string strScript;
			string sJHSCRQ = "";
			string sJHCHRQ = "";
			string strUserID = Session["nUserID"].ToString();
			
			System.Web.UI.WebControls.CheckBox chk = null;
			System.Web.UI.WebControls.TextBox txt = null;

			for(int i =0;i<dgd.Items.Count;i++)
			{
				try
				{
					chk = (System.Web.UI.WebControls.CheckBox) dgd.Items[i].Cells[1].FindControl("chkSelect");
				
					if(chk != null)
					{
						if(chk.Checked)
						{
							nID = System.Int32.Parse(  dgd.Items[i].Cells[0].Text );
						
							txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[7].FindControl("txtQty");
							if(txt != null)
							{
								try
								{
									// The quantity goes through Int32.Parse, so a decimal entry
									// such as 60.5 fails and stops the click.
									dlPlanSL = System.Int32.Parse( txt.Text);
								}	
								catch (Exception ee)
								{
									strScript = "<script language= javascript>alert('" +
										"操作数据库错误：" + ee.Message.ToString() + "');</script>";
									Response.Write(strScript);
									return;
								}
							}
							txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[8].FindControl("txtJHSCRQ");
							if(txt != null)
							{
								try
								{
									sJHSCRQ = System.DateTime.Parse(txt.Text).ToString("d");
								}	
								catch (Exception ee)
								{
									strScript = "<script language= javascript>alert('" +
										"操作数据库错误：" + ee.Message.ToString() + "');</script>";
									Response.Write(strScript);
									return;
								}
							}
							txt = (System.Web.UI.WebControls.TextBox) dgd.Items[i].Cells[9].FindControl("txtJHCHRQ");
							if(txt != null)
							{
								try
								{
									sJHCHRQ = System.DateTime.Parse(txt.Text).ToString("d");
								}	
								catch (Exception ee)
								{
									strScript = "<script language= javascript>alert('" +
										"操作数据库错误：" + ee.Message.ToString() + "');</script>";
									Response.Write(strScript);
									return;
								}
							}

							// The call text is the procedure name followed by comma-separated
							// arguments: order id and quantity, then the quoted production date,
							// delivery date, user name, user id and today's date.
							strSQL = " sp_prMPS_Insert_FromXSDDToMPS " + nID.ToString() 
								+ " , " + dlPlanSL.ToString()
								+ "";

							strSQL = strSQL + " , '" + sJHSCRQ 
								+ "','" + sJHCHRQ
								+ "','" + SqlText(strUserName)
								+ "','" + SqlText(strUserID) 
								+ "','" + strDateTime + "'";
				
							PublicAccess pu = new PublicAccess();
				
							pu.SQLExecute (strSQL);
				
						}
					}
				}
				catch (Exception ee)
				{
					strScript = "<script language= javascript>alert('" +
						"操作数据库错误：" + ee.Message.ToString() + "');</script>";
					Response.Write(strScript);
				}
			}
			myDataGridBind(dgd.CurrentPageIndex, dgd.SelectedIndex);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
			// The host page must be an MpsAuditPage2 or the cast throws InvalidCastException.
			MpsAuditPage2 myCWHH = (MpsAuditPage2)this.Page;
			myCWHH.myDataGridBind(0, 0);
		}

		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sets every row's chkSelect to match the header checkbox.
			for(int i=0;i<dgd.Items.Count;i++)
				((System.Web.UI.WebControls.CheckBox)dgd.Items[i].Cells[0].FindControl("chkSelect")).Checked = ckbSelectAll.Checked;
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}
	}
}
