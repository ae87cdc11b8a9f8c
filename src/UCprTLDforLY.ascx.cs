/*
 * A user control that lists a work order's rows, as returned by the stored procedure sp_prTLD_LLXX
 * for a chosen production department and process, and saves one stYCLLYDetail record for each
 * ticked row. The host calls setDataInit first to fill the header fields and department lists. A
 * search or a department change then runs mybind, which looks up the work order, reloads the
 * process list and binds the grid through myDataGridBind. txtGZDID carries the work order id
 * across postbacks, and every later rebind parses it. txtYYLBH and txtDYLBH build up comma lists
 * through setDYCL, and these lists are passed to the procedure.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using DataAccess.DB;
	using DataAccess.Stru;
	using Web2004;

    
    /// <summary>
    ///		UCprTLDforLY 的摘要说明
    /// </summary>
	public abstract class UCprTLDforLY : UserControl
    {
        #region Web 窗体设计器生成的代码
        protected   System.Web.UI.WebControls.Panel Panel1; 
        
        #endregion

        protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.TextBox txtGZDID;
		protected System.Web.UI.WebControls.TextBox txtCCRQ;
		protected System.Web.UI.WebControls.TextBox txtCCPH;
		protected System.Web.UI.WebControls.TextBox txtLYRY;
		protected System.Web.UI.WebControls.TextBox txtGZDH;
		protected System.Web.UI.WebControls.TextBox txtLLDBH;
		protected System.Web.UI.WebControls.DataGrid DetailGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnPHSC;
		protected System.Web.UI.WebControls.DropDownList ProductionDeptDropDown;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.DropDownList MainWarehouseDropDown;
		protected System.Web.UI.WebControls.Button btnSYDYCL;
		protected System.Web.UI.WebControls.TextBox txtYYLBH;
		protected System.Web.UI.WebControls.TextBox txtDYLBH;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.DropDownList ProcessDropDown;
        protected DropDownList IssueDeptDropDown;
        /// <summary>
        /// Nested grid control, hidden until btnSYDYCL_Click shows it and binds it to the selected
        /// row's column 13 value.
        /// </summary>
        public BomProcessGridControl BomDetailControl;
        protected System.Web.UI.WebControls.Label Label10;
	
        /// <summary>
        /// Prepares the header; the host calls it before any search. An empty date becomes today's
        /// short date and an empty person becomes the session user. Every call draws a fresh issue
        /// number from CodingRuleDB.
        /// </summary>
        public void setDataInit(string sCCRQ,string sCCPH,string sLYRY,string sGZDH,string sLLDBH)
		{
			this.txtCCRQ.Text =sCCRQ ;
			this.txtCCPH.Text = sCCPH;
			this.txtLYRY.Text = sLYRY;
			
			if(this.txtCCRQ.Text.Length ==0)
				this.txtCCRQ.Text = System.DateTime.Today.ToString("d");
			
			if(this.txtLYRY.Text.Length == 0)
				this.txtLYRY.Text = Session["sUserName"].ToString();

			
			this.txtGZDH.Text = sGZDH;
			
			this.txtLLDBH.Text = new CodingRuleDB().sGetSerial(2,"stYCLLL");
			
			int nFGSID = int.Parse(Session["nLeaderID"].ToString());
			MainProc mp =new MainProc();
			// Both department lists keep DeptType 1 only. A session nLeaderID of 5 yields
			// "nFGSID=5 or 0=5", so only company 5 matches; a value of 0 yields "0=0", which
			// matches every company.
			mp.DeptBind(this.ProductionDeptDropDown,-1,"  and ( nFGSID=" + nFGSID.ToString() + " or 0=" + nFGSID.ToString() + ") and DeptType=1 ");
            mp.DeptBind(this.IssueDeptDropDown, -1, "  and ( nFGSID=" + nFGSID.ToString() + " or 0=" + nFGSID.ToString() + ") and DeptType=1 ");
		}
 
		/// <summary>
		/// Does nothing until a production department is selected. It looks the work order up by
		/// the number in txtGZDH.
		/// </summary>
		private void mybind()
		{
			if(this.ProductionDeptDropDown.SelectedItem == null)
				return;
			prGZDDetail prGZD = new WorkOrderDb().GetprGZDInfoBysGZDBH(this.txtGZDH.Text);
			// Keeps the chosen process code before myddlBind clears the list. If that code is
			// missing from the new list, FindByValue returns null, the exception is swallowed, and
			// the list's default item stays selected.
			string sGC = "";
			if( this.ProcessDropDown.Items.Count > 0)
				sGC = this.ProcessDropDown.SelectedItem.Value.Trim();
			myddlBind(prGZD.nGZDID);
			try
			{
				this.ProcessDropDown.Items.FindByValue(sGC).Selected=true;
			}
			catch
			{}
			this.txtGZDID.Text = prGZD.nGZDID.ToString();
			// Only a work order whose nGZDZT is 1 gets the department-named headers and a fresh
			// grid; otherwise the grid keeps its earlier contents.
			if(prGZD.nGZDZT == 1)
			{
				this.DetailGrid.Columns[10].HeaderText = this.ProductionDeptDropDown.SelectedItem.Text + "库存(已扣除预约数)";
				this.DetailGrid.Columns[11].HeaderText = this.ProductionDeptDropDown.SelectedItem.Text + "预约";

                this.myDataGridBind(this.DetailGrid.CurrentPageIndex, this.DetailGrid.SelectedIndex, Int32.Parse(this.txtGZDID.Text));
			}
		}
        
		private void Page_Load(object sender, System.EventArgs e)
		{


            // Sets the confirm prompt's language from the LangaueVer setting on every request,
            // including postbacks.
            if (Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            else
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";

            // The main warehouse list is filled on the first load only and then kept by view
            // state. It uses the same company filter as setDataInit, restricted to nHCLB 1.
            if (this.Page.IsPostBack) return;
            String sExt = " and ( nFGSID =" + this.Session["nLeaderID"].ToString() + " or " +
                this.Session["nLeaderID"].ToString() + " = 0 ) ";
            MainProc m = new MainProc();
            m.myBindDropDownList(this.MainWarehouseDropDown, "v_stHCDA", "sHCMC", "sHCBH", " where nHCLB=1 " + sExt);

		}

		/// <summary>
		/// Rebinds the grid for a work order and restores the page if it still exists. An id of 0
		/// only clears txtGZDID's number and leaves the grid untouched.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex, int nGZDID)
		{
			this.txtGZDID.Text = nGZDID.ToString();
			if( nGZDID == 0)
				return;

			string sGC = "";
			if(this.ProcessDropDown.Items.Count>0)
				sGC = ProcessDropDown.SelectedItem.Value.Trim();

			// The text arguments have their single quotes doubled so they stay inside the SQL
			// literals; the id is an integer.
			string sSql = " exec sp_prTLD_LLXX " + nGZDID.ToString() + ",'" + this.txtYYLBH.Text.Replace("'", "''") 
				+ "','" + this.txtDYLBH.Text.Replace("'", "''") + "','" + ProductionDeptDropDown.SelectedItem.Value.Trim().Replace("'", "''") + "','" + sGC.Replace("'", "''") + "'"; 
			

			DataTable dt = new PublicAccess().PublicSearchDataTable(sSql);
			
			this.DetailGrid.DataSource = dt;
			
			if(this.DetailGrid.PageCount > nPageIndex)
				this.DetailGrid.CurrentPageIndex = nPageIndex;
			else
				this.DetailGrid.CurrentPageIndex = 0;
			// If binding at the requested page throws, for example when fewer rows now exist, the
			// grid is bound again at page 0.
			try
			{
				this.DetailGrid.DataBind();
			}
			catch
			{
				this.DetailGrid.CurrentPageIndex = 0;
				this.DetailGrid.DataBind();
			}
	


			CheckBox chkGroupSelect = null;
			TextBox txtQty = null;
			for( int i = 0; i < this.DetailGrid.Items.Count; i ++)
			{
				chkGroupSelect = (CheckBox) this.DetailGrid.Items[i].Cells[1].FindControl("chkSelect");
				if( chkGroupSelect != null)
					if( decimal.Parse(DetailGrid.Items[i].Cells[6].Text) >= decimal.Parse(DetailGrid.Items[i].Cells[5].Text) )
					{
						chkGroupSelect.Enabled = false;
						DetailGrid.Items[i].BackColor = Color.Teal;
					}
					else
					{
						txtQty = (TextBox) this.DetailGrid.Items[i].Cells[7].FindControl("txtQty");
						if( txtQty != null)
							txtQty.Text = (decimal.Parse(DetailGrid.Items[i].Cells[5].Text) - decimal.Parse(DetailGrid.Items[i].Cells[6].Text)).ToString();
					}
				// A row whose column 15 is blank (a DataGrid renders an empty cell as "&nbsp;") is
				// never selectable. This test runs after the quantity check, so such a row stays
				// disabled and dark green even when it still has quantity owed.
				if((this.DetailGrid.Items[i].Cells[15].Text.Trim().Length == 0 || this.DetailGrid.Items[i].Cells[15].Text.Trim()== "&nbsp;"))
				{
							chkGroupSelect.Enabled = false;
							DetailGrid.Items[i].BackColor = Color.DarkGreen;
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
			this.ProcessDropDown.SelectedIndexChanged += new System.EventHandler(this.ddlGC_SelectedIndexChanged);
			this.txtDYLBH.TextChanged += new System.EventHandler(this.txtDYLBH_TextChanged);
			this.txtYYLBH.TextChanged += new System.EventHandler(this.txtYYLBH_TextChanged);
			this.txtCCRQ.TextChanged += new System.EventHandler(this.txtCCRQ_TextChanged);
			this.btnPHSC.Click += new System.EventHandler(this.btnPHSC_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.ProductionDeptDropDown.SelectedIndexChanged += new System.EventHandler(this.ddlSCBM_SelectedIndexChanged);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnSYDYCL.Click += new System.EventHandler(this.btnSYDYCL_Click);
			this.MainWarehouseDropDown.SelectedIndexChanged += new System.EventHandler(this.ddlHCBH_SelectedIndexChanged);
			this.DetailGrid.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e) => myDataGridBind(e.NewPageIndex, 0, int.Parse(this.txtGZDID.Text));
        /// <summary>
        /// Checks for a main warehouse, a parseable date and a batch number before it saves
        /// anything. Then it inserts one record per ticked row.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
		{

			int nTLDID= 0;
			string sRegDate = System.DateTime.Today.ToString("d");
			string sRegUserName = Session["sUserName"].ToString();
			string sRegUserID = Session["nUserID"].ToString();

			int RecordCnt = this.MainWarehouseDropDown.Items.Count;
			if( RecordCnt == 0)
			{
                string sRet = "<script language= javascript>alert('没有定义主原料仓！');</script>";
                Response.Write(sRet);
				return;
			}
			CheckBox chk = null;
			TextBox txtQty = null;
			RadioButtonList rbt = null;
			// A single detail object serves every row; each ticked row overwrites its fields
			// before the insert.
			stYCLLYDetail m_Detail = new stYCLLYDetail();
			try
			{
				m_Detail.dtCCRQ = System.DateTime.Parse(this.txtCCRQ.Text);
			}
			catch
			{
                string sRet = "<script language= javascript>alert('不是有效的日期类型！');</script>";
                Response.Write(sRet);
				return;
			}
			if( this.txtCCPH.Text.Trim().Length== 0)
			{
                string sRet = "<script language= javascript>alert('出仓批号不能为空！');</script>";
                Response.Write(sRet);
				return;
			}
			for(int i=0;i< this.DetailGrid.Items.Count;i++)
			{
               
				// Any failure on one row, including the insert, stops the issue and shows a
				// message. Rows saved before a failure stay saved.
				try
				{
					chk = (CheckBox) this.DetailGrid.Items[i].Cells[1].FindControl("chkSelect");
					if( chk != null)
						if (chk.Checked)
						{
							nTLDID = int.Parse(this.DetailGrid.Items[i].Cells[0].Text);
							m_Detail.dtXTSJ = System.DateTime.Now;
							m_Detail.nLYLB = 1;
							m_Detail.nTLDID = nTLDID;
							m_Detail.sCCPH = this.txtCCPH.Text;
							m_Detail.sGZDBH = this.txtGZDH.Text;
							m_Detail.sLLDBH = this.txtLLDBH.Text;
                            m_Detail.sLYBM = this.IssueDeptDropDown.SelectedItem.Value;
							m_Detail.sLYRY = this.txtLYRY.Text;
							m_Detail.sYCLBH = DetailGrid.Items[i].Cells[13].Text.Trim();
							m_Detail.sYHID = Session["sUserName"].ToString();
							rbt =(RadioButtonList) DetailGrid.Items[i].Cells[2].FindControl("rbtLLFS");
							if( rbt != null)
							{
								// Radio index 0 takes the main warehouse. Any other index,
								// including -1 when nothing is chosen, takes the production
								// department's warehouse from sGetBMCXQC.
								if( rbt.SelectedIndex == 0)
									m_Detail.sHCBH = this.MainWarehouseDropDown.SelectedItem.Value.Trim();
								else
								{
									MainProc mp = new MainProc();
									m_Detail.sHCBH = mp.sGetBMCXQC(this.ProductionDeptDropDown.SelectedItem.Value);
									// A blank department warehouse stops the loop at this row. The
									// grid is rebound first so the page shows current rows and
									// colours under the alert.
									if(m_Detail.sHCBH.Trim().Length == 0)
									{
										this.myDataGridBind(this.DetailGrid.CurrentPageIndex,this.DetailGrid.SelectedIndex,int.Parse(this.txtGZDID.Text));
					                    string sRet = "<script language= javascript>alert('没有定义部门的超需求仓！');</script>";
					                    Response.Write(sRet);
										return;
									}
								}
							}
							txtQty = (TextBox) this.DetailGrid.Items[i].Cells[7].FindControl("txtQty");

							if( txtQty != null)
							{
								try
								{
									m_Detail.dlYLSL = float.Parse(txtQty.Text);
								}
								catch(Exception ex)
								{
									this.myDataGridBind(this.DetailGrid.CurrentPageIndex,this.DetailGrid.SelectedIndex,int.Parse(this.txtGZDID.Text));
                                    string sRet = "<script language= javascript>alert('操作数据库错误：" + ex.Message.ToString() + "');</script>";
                                    Response.Write(sRet);
									return;
								}
							}
							new stYCLLYDB().InsertRecord(m_Detail);
						}
				}
				catch(Exception ex)
				{
					this.myDataGridBind(this.DetailGrid.CurrentPageIndex,this.DetailGrid.SelectedIndex,int.Parse(this.txtGZDID.Text));
					// Quotes and line breaks are escaped so the message cannot end the JavaScript
					// string literal early.
					string sRet = "<script language= javascript>alert('操作数据库错误：" + ex.Message.Replace("'", "\\'").Replace("\r", " ").Replace("\n", " ") + "');</script>";
					Response.Write(sRet);
					return;
				}
			}
			// After the last row the grid is reloaded at the current page.
			this.myDataGridBind(this.DetailGrid.CurrentPageIndex,this.DetailGrid.SelectedIndex,int.Parse(this.txtGZDID.Text));

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
            // Hides this control and makes the host rebind its own grid at page 0. The cast needs
            // the host page to be a MaterialIssueHostForm.
            this.Visible = false;
            ((MaterialIssueHostForm)this.Page).myDataGridBind(0, 0);

		}

		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Copies the select-all state only to enabled checkboxes, so rows disabled by
			// myDataGridBind stay unticked.
			for(int i=0;i < this.DetailGrid.Items.Count ; i++)			
				if( ((CheckBox)DetailGrid.Items[i].Cells[0].FindControl("chkSelect")).Enabled == true)
					((CheckBox)DetailGrid.Items[i].Cells[0].FindControl("chkSelect")).Checked = this.ckbSelectAll.Checked;

				
		}

		private void txtCCRQ_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search clears both accumulated code lists, so the procedure gets empty strings
			// for them.
			this.txtYYLBH.Text = "";
			this.txtDYLBH.Text = "";
            this.mybind();

		}

		private void btnPHSC_Click(object sender, System.EventArgs e)
		{
		}

		private void ddlHCBH_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}



		private void ddlSCBM_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.mybind();
		}
		/// <summary>
		/// Appends one pair of codes, each ending in a comma, then shows the process list and
		/// rebinds. Calling it with ("A","B") and then ("C","D") leaves "A,C," and "B,D,".
		/// </summary>
		public void setDYCL(string sYYLBH,string sDYLBH)
		{
			this.txtYYLBH.Text = this.txtYYLBH.Text + sYYLBH + ",";
			this.txtDYLBH.Text = this.txtDYLBH.Text + sDYLBH + ",";
			this.ProcessDropDown.Visible = true;
			this.mybind();

		}
		private void txtDYLBH_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void txtYYLBH_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Needs a selected grid row with a non-blank column 13. It hides the process list and
		/// binds the nested control to that value, the work order id and the production department.
		/// </summary>
		private void btnSYDYCL_Click(object sender, System.EventArgs e)
		{
			string sDYLBH = "";
			if( DetailGrid.SelectedItem == null)
				return;
			sDYLBH = DetailGrid.SelectedItem.Cells[13].Text;
			if(sDYLBH.Trim().Length==0)
				return;
			this.ProcessDropDown.Visible=false;
			this.BomDetailControl.Visible = true;
			this.BomDetailControl.myDataGridBind(0,0,int.Parse(this.txtGZDID.Text),sDYLBH,this.ProductionDeptDropDown.SelectedItem.Value);

		}

		/// <summary>
		/// Changing the process reloads the grid at its first page.
		/// </summary>
		private void ddlGC_SelectedIndexChanged(object sender, System.EventArgs e) => myDataGridBind(0, 0, int.Parse(this.txtGZDID.Text));

        /// <summary>
        /// Fills the process list with the distinct code and name pairs that v_prTLD01 holds for
        /// the work order, replacing the earlier items.
        /// </summary>
        private void myddlBind(int nGZDID)
		{
			string sView="v_prTLD01";
			
			string sSql = " select distinct sGXBH , sGXMC  FROM " + 
				sView + " where nGZDID = " +  nGZDID.ToString() ; 
			DataTable dt = new PublicAccess().PublicSearchDataTable(sSql);
			this.ProcessDropDown.Items.Clear();
			this.ProcessDropDown.DataSource = dt;
			this.ProcessDropDown.DataTextField = "sGXMC";
			this.ProcessDropDown.DataValueField = "sGXBH";
			this.ProcessDropDown.DataBind();

		}
	}
}
