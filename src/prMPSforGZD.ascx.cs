/*
 * Lists v_prMPS01 rows whose nJHSYSL is still above the summed nPESL in prGZDPE, narrowed by text
 * filters, a date range and the session's nLeaderID, and creates one record per checked row
 * through WorkOrderDb.InsertRecord. myDataGridBind builds and runs the query, then prepares each
 * grid row: some rows are locked, the others get a default quantity, date and department list.
 * btnOK_Click reads those per-row inputs back, fills a prGZDDetail from prMPSDB,
 * SalesOrderDataAccess and ProductDatabase lookups, inserts it, and rebinds. Closing hides the
 * control and rebinds the host WorkOrderMasterPage.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	/// <summary>
	///	UCprMPSforGZD 的摘要说明。
	/// </summary>
	public abstract class UCprMPSforGZD : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtDateFM;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox txtDateTO;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.DataGrid MpsGrid;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox OrderNoFilterBox;
		protected System.Web.UI.WebControls.TextBox PartFilterBox;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox DispatcherBox;
		protected System.Web.UI.WebControls.TextBox CustomerOrderFilterBox;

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
			this.MpsGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)			
				btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
			else
				btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";
			// Dates default to today only on the first request, so values the user typed survive
			// postbacks; ToString("d") uses the current culture's short date format.
			if (!Page.IsPostBack)
			{
				txtDateFM.Text = System.DateTime.Today.ToString("d");
				txtDateTO.Text = System.DateTime.Today.ToString("d");
			}
		}

		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			// Restricts rows to nSYDW equal to the session's nLeaderID unless that ID is 0, which
			// turns the clause into "0 = 0" and lets every unit through; a missing session value
			// throws.
			string s1 = " and ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";
			// nYKGDSL is the summed nPESL for the row's nMPSID, 0 when none exist; the WHERE
			// clause drops rows where that sum has reached nJHSYSL, so 100 planned with 100 summed
			// is excluded while 100 with 60 summed stays.
			string s = "select nMPSID, sJHRY, dtPDRQ, dtJHSCRQ, dtJHCHRQ, sHZRY, sHZRQ, nDDID, sCPBH,"+
			"       nJHSYSL, nMPSZT, nJHLB, sJHBZ, sYHID, dtXTSJ, nSYDW, sNBDDBH, sKHDDBH,  " +
			" nYKGDSL = isnull((select sum(nPESL) from prGZDPE where prGZDPE.nMPSID = v_prMPS01.nMPSID ),0) ," +
			"       sKHBH, nDGSL, dtJHRQ, sCPDW, sCPJC, sCPMC,ZWSM,sKHJC,CompanyName "+
				" FROM v_prMPS01 where  nJHSYSL > isnull((select sum(nPESL) from prGZDPE where prGZDPE.nMPSID = v_prMPS01.nMPSID ),0) ";

				s += s1;

			// Order number, part and customer order filters are prefix matches (text followed by
			// %), and the part text is tried against both sCPBH and sCPJC. Emptiness is tested on
			// the trimmed text, but the untrimmed text goes into the pattern.
			if (OrderNoFilterBox.Text.Trim().Length>0)
				s = s + " and sNBDDBH like '" + OrderNoFilterBox.Text.Replace("'", "''") + "%' ";

			if (PartFilterBox.Text.Trim().Length>0)
				s = s + " and ( sCPBH like '" + PartFilterBox.Text.Replace("'", "''") + "%' or sCPJC like '" + PartFilterBox.Text.Replace("'", "''") + "%' ) ";


			if (CustomerOrderFilterBox.Text.Trim().Length>0)
				s = s + " and sKHDDBH like '" + CustomerOrderFilterBox.Text.Replace("'", "''") + "%'";

			// The dispatcher filter is an exact match on sJHRY.
			if (DispatcherBox.Text.Trim().Length>0)
				s = s + " and sJHRY ='" + DispatcherBox.Text.Replace("'", "''") + "' ";
			// Both dates must parse before either is added; if one fails, no date limit applies.
			// The dtJHCHRQ range is inclusive at both ends and uses the text as typed.
			try
			{
				System.DateTime.Parse(txtDateFM.Text);
				System.DateTime.Parse(txtDateTO.Text);
				s = s + " and dtJHCHRQ >= '" + txtDateFM.Text + "'";
				s = s + " and dtJHCHRQ <= '" + txtDateTO.Text + "'";
			}
			catch{}
			s = s + " order by dtPDRQ, sNBDDBH ";
			DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(s);
			
			MpsGrid.DataSource = dt;
			
			// Out-of-range page requests fall back to page 0, and a failed bind is retried once on
			// page 0.
			if (MpsGrid.PageCount > nPageIndex)
				MpsGrid.CurrentPageIndex = nPageIndex;
			else
				MpsGrid.CurrentPageIndex = 0;
			try
			{
				MpsGrid.DataBind();
			}
			catch
			{
				MpsGrid.CurrentPageIndex = 0;
				MpsGrid.DataBind();
			}

			CheckBox chkSelect = null;
			TextBox txtQty = null;
			DropDownList ddlDepts = null;
			int nSYDW = 0;
			for (int i=0;i<MpsGrid.Items.Count;i++)
			{
				//复选框设置为不可选
				chkSelect =(CheckBox)MpsGrid.Items[i].Cells[1].FindControl("chkSelect");
				// When cell 7 is at least cell 5 the row cannot be chosen and is colored teal, so
				// 100 and 100 lock it.
				if  (chkSelect !=null)
					if (decimal.Parse(MpsGrid.Items[i].Cells[7].Text) >= decimal.Parse(MpsGrid.Items[i].Cells[5].Text))
					{
						chkSelect.Enabled = false;
						MpsGrid.Items[i].BackColor = System.Drawing.Color.Teal;
					}
					else
					{
						//生产数量默认
						txtQty =(TextBox)MpsGrid.Items[i].Cells[8].FindControl("txtQty");
						// The default quantity is cell 5 minus cell 7, so 100 and 30 give 70.
						if  (txtQty !=null)
							txtQty.Text = (decimal.Parse(MpsGrid.Items[i].Cells[5].Text) - decimal.Parse(MpsGrid.Items[i].Cells[7].Text)).ToString() ;
						//生产日期
						txtQty =(TextBox)MpsGrid.Items[i].Cells[9].FindControl("txtSCRQ");
						if  (txtQty !=null)
							txtQty.Text = MpsGrid.Items[i].Cells[13].Text;
						//生产部门
						ddlDepts =(DropDownList)MpsGrid.Items[i].Cells[8].FindControl("ddlSCBM");
						if  (ddlDepts !=null)
						{
							// Cell 18 supplies the nSYDW used to fill this row's department list,
							// narrowed by the extra " and DeptType=1 " condition.
							nSYDW = int.Parse(MpsGrid.Items[i].Cells[18].Text);
							new MainProc().DeptBind(ddlDepts, nSYDW," and DeptType=1 ");
						}
					}
			}
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		/// <summary>
		/// One prGZDDetail instance is reused for every checked row, each row overwriting the same
		/// fields before its insert. Any failure shows an alert with the exception message and
		/// returns, which also skips the rebind at the end.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			//定义变量
			int nDDLB = 0;
			string sSCBM="";
			string sSCRQ = System.DateTime.Today.ToString("d");
			string sCLBZ = Session["sUserName"].ToString();
			int nSCSL = 0;
			string sMPSID = "";
			string sGZDID = "";
			string sGZDBZ = Session["nUserID"].ToString();
			CheckBox chkSelect = null;
			TextBox txtQty = null;
			DropDownList ddlDepts = null;
			prGZDDetail prGZDInfo = new prGZDDetail();
			prMPSDetail prMPSInfo = new prMPSDetail();
			smXSDDDetail smXSDDInfo = new smXSDDDetail();
			teCPDADetail cpdaInfo = new teCPDADetail();
			string sSCGDBH = "";
			for (int i=0;i<MpsGrid.Items.Count;i++)
			{
				try
				{
					chkSelect =(CheckBox)MpsGrid.Items[i].Cells[1].FindControl("chkSelect");
					if  ((chkSelect !=null) && (chkSelect.Checked))
					{
						//定义对象
						int nMPSID = int.Parse(MpsGrid.Items[i].Cells[0].Text);
						prMPSInfo = new prMPSDB().GetprMPSInfo(nMPSID);
						smXSDDInfo = new SalesOrderDataAccess().GetsmXSDDInfo(prMPSInfo.nDDID);
						prGZDInfo.nMPSID = prMPSInfo.nMPSID;
						prGZDInfo.sYHID = Session["sUserName"].ToString();
						prGZDInfo.dtXTSJ = System.DateTime.Today;
						prGZDInfo.dtZDRQ = System.DateTime.Today;
						prGZDInfo.nDDID = prMPSInfo.nDDID;
						prGZDInfo.nDDLB=0;
						prGZDInfo.sKHJC = MpsGrid.Items[i].Cells[16].Text.Trim();
						prGZDInfo.nSYDW = prMPSInfo.nSYDW;
						prGZDInfo.sCPBH = prMPSInfo.sCPBH;						
						prGZDInfo.sDDBH =smXSDDInfo.sNBDDBH;
						cpdaInfo = new ProductDatabase().GetteCPDAInfoBysCPBH( prMPSInfo.sCPBH);
						prGZDInfo.sDW = cpdaInfo.sCPDW;
						prGZDInfo.sKHDH=smXSDDInfo.sKHDDBH;
						prGZDInfo.sZDRY = Session["sUserName"].ToString();	

						txtQty =(TextBox)MpsGrid.Items[i].Cells[7].FindControl("txtQty");
						if  (txtQty !=null)
						{
							try
							{
								// A quantity that is not an integer stops the whole batch with an
								// alert.
								nSCSL = int.Parse(txtQty.Text);
								prGZDInfo.nSCSL=nSCSL;
							}
							catch(Exception procE)
							{
								string scriptString = "<script language= javascript>alert('操作数据库错误：" + procE.Message.ToString() + "');</script>";
								Response.Write(scriptString);
								return;
							}
						}
						txtQty =(TextBox)MpsGrid.Items[i].Cells[8].FindControl("txtSCRQ");
						if  (txtQty !=null)
						{
							try
							{
								// The typed date is normalized through the short date format and
								// parsed again before being stored.
								sSCRQ = System.DateTime.Parse(txtQty.Text).ToString("d");
								prGZDInfo.dtSCRQ=System.DateTime.Parse(sSCRQ);
							}
							catch(Exception procE)
							{
								string scriptString = "<script language= javascript>alert('操作数据库错误：" + procE.Message.ToString() + "');</script>";
								Response.Write(scriptString);
								return;
							}
						}
						ddlDepts =(DropDownList)MpsGrid.Items[i].Cells[8].FindControl("ddlSCBM");
						if  (ddlDepts !=null)
						{
							try
							{
								// An empty list has no SelectedItem; the resulting exception lands
								// in the catch, which reports that no valid department is defined.
								sSCBM = ddlDepts.SelectedItem.Value;
								prGZDInfo.sSCBM=sSCBM;
							}
							catch
							{
								string scriptString = "<script language= javascript>alert('未定义有效的生产部门！');</script>";
								Response.Write(scriptString);
								return;
							};
						}
						txtQty =(TextBox)MpsGrid.Items[i].Cells[8].FindControl("txtGZDBZ");
						if  (txtQty !=null)
						{
							try
							{
								prGZDInfo.sGZDBZ = txtQty.Text;
							}
							catch(Exception procE)
							{
								string scriptString = "<script language= javascript>alert('操作数据库错误：" + procE.Message.ToString() + "');</script>";
								Response.Write(scriptString);
								return;
							}
						}


						// Each checked row is inserted on its own call, so rows processed before a
						// later failure stay inserted.
						new WorkOrderDb().InsertRecord(prGZDInfo);
					}
				}
				catch(Exception procE)
				{
					string scriptString = "<script language= javascript>alert('操作数据库错误：" + procE.Message.ToString() + "');</script>";
					Response.Write(scriptString);
					return;
				}
			}
			// Rebinding on the current page re-runs the query and resets each row's defaults.
			myDataGridBind(MpsGrid.CurrentPageIndex, MpsGrid.SelectedIndex);

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Hides itself and has the host WorkOrderMasterPage rebind from page 0; the cast
			// throws on any other host page.
			this.Visible = false;
			((WorkOrderMasterPage)this.Page).myDataGridBind(0, 0);
		}

		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sets each row's checkbox on the current page to the header checkbox state, including
			// rows disabled by myDataGridBind.
			for (int i=0;i<MpsGrid.Items.Count;i++)
				((CheckBox)MpsGrid.Items[i].Cells[0].FindControl("chkSelect")).Checked = ckbSelectAll.Checked;
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search starts from the first page.
			myDataGridBind(0, 0);
		}
	}
}
