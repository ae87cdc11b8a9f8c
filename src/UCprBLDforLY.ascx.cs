/*
 * Turns the lines of one note, named in txtBLDBH, into stYCLLY issue records. Search looks up the
 * note's person, department and work order, then binds the lines from sp_prBLD_LLXX. Rows whose
 * cell 6 already reaches cell 5 are locked; the others get a suggested quantity. OK inserts one
 * record per checked row, using the shared date, batch number and issue number and a warehouse
 * picked per row. Close hides the control and rebinds the host page, which must be a
 * MaterialIssueHostForm.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.DB;

namespace Web2004
{
	/// <summary> 
	///		UCprBLDforLY 的摘要说明。
	/// </summary>
    public abstract class UCprBLDforLY : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnClose;
		/// <summary>
		/// Holds the note's nGZDID, which mybind uses to fetch the work order code.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox WorkOrderIdBox;
		protected System.Web.UI.WebControls.TextBox OutDateBox;
		protected System.Web.UI.WebControls.TextBox BatchNoBox;
		/// <summary>
		/// Every record inserted by one OK click carries this same issue number.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtLLDBH;
		protected System.Web.UI.WebControls.DataGrid ItemGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnPHSC;
        protected System.Web.UI.WebControls.Label Label8;
		/// <summary>
		/// Filled on first load with the warehouses where nHCLB is 1, filtered by the session's
		/// nLeaderID.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList WarehouseDropDown;
		protected System.Web.UI.WebControls.TextBox WorkOrderCodeBox;
        protected System.Web.UI.WebControls.TextBox txtBLDBH;
		protected System.Web.UI.WebControls.TextBox txtBLRY;
		protected System.Web.UI.WebControls.TextBox txtBLBM;
		protected System.Web.UI.WebControls.Button btnOK;
	
		#region Public Fuctions

		/// <summary>
		/// Sets the issue date to today and draws a new issue number from the coding rule for
		/// stYCLLL; this control itself never calls it.
		/// </summary>
		public void setDataInit ()
		{
			this.OutDateBox.Text = System.DateTime.Today.ToString("d");
			this.txtLLDBH.Text = new CodingRuleDB().sGetSerial (2,"stYCLLL");

		}

		/// <summary>
		/// The steps run in order: the note record supplies nGZDID, nGZDID is needed to look up the
		/// work order code, and then the lines are bound.
		/// </summary>
		private void mybind ()
		{
            DataAccess.Stru.prBLDDetail stru = new prBLDDB().GetprBLDInfoBysBLDBH(this.txtBLDBH.Text);
            this.WorkOrderIdBox.Text = stru.nGZDID.ToString();
            this.txtBLRY.Text = stru.sBLRY;
            this.txtBLBM.Text = stru.sBLBM;
            DataAccess.Stru.prGZDDetail stru1 = new WorkOrderDb().GetprGZDInfo(int.Parse(this.WorkOrderIdBox.Text));
            this.WorkOrderCodeBox.Text = stru1.sGZDBH;

			myDataGridBind(0,0,this.txtBLDBH.Text) ;
		}
        #endregion 
		private void Page_Load(object sender, System.EventArgs e)
		{
            // When LangaueVer is 2 the confirm text is English. A false result from confirm
            // cancels the postback, so btnOK_Click does not run.
            if (int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) == 2)
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
            else
                this.btnOK.Attributes["OnClick"] = "javascript:return confirm('确认？');";


			if (!this.Page.IsPostBack)
			{
				string sqlWhere;
                // For example, with nLeaderID 5 this adds " and ( nFGSID =5 or 5 = 0 ) ", which
                // keeps only branch 5. With nLeaderID 0 the test "0 = 0" is true and every
                // warehouse is listed.
                sqlWhere = " and ( nFGSID =" + this.Session["nLeaderID"].ToString() + " or " + this.Session["nLeaderID"].ToString() + " = 0 ) ";
				new MainProc().myBindDropDownList(this.WarehouseDropDown,"v_stHCDA", "sHCMC", "sHCBH"," where nHCLB=1 "+sqlWhere);

			}
		}

		#region Page Public Methods
		/// <summary>
		/// 根据传入的车间备料单号，将备料信息带入领料界面
		/// </summary>
		/// <param name="sBLDBH">车间备料单号</param>
		public void myDataGridBind (int nPageIndex, int nRowIndex, string sBLDBH)
		{
			// Single quotes in the note number are doubled so it stays inside the string literal.
			string strSQL = " exec sp_prBLD_LLXX '" + sBLDBH.ToString().Replace("'", "''")+"'" ;

			DataTable dt = new PublicAccess().PublicSearchDataTable(strSQL);
			this.ItemGrid.DataSource = dt;
			// The requested page is kept only when the grid reports more pages than that index; if
			// binding throws, it is retried on page 0.
			if(this.ItemGrid.PageCount > nPageIndex) this.ItemGrid.CurrentPageIndex=nPageIndex;
			else this.ItemGrid.CurrentPageIndex=0;
			try
			{
				this.ItemGrid.DataBind();
			}
			catch
			{
				this.ItemGrid.CurrentPageIndex=0;
				this.ItemGrid.DataBind();
			}
		
			System.Web.UI.WebControls.CheckBox ck = null;
			System.Web.UI.WebControls.TextBox tx = null;
			// Each row on the page compares cell 6 with cell 5. When cell 6 is at least cell 5,
			// the checkbox is disabled and the row is colored teal. Otherwise the quantity box is
			// prefilled with cell 5 minus cell 6; for example, 10 and 4 give 6.
			for (int i = 0; i < this.ItemGrid.Items.Count; i++)
			{
				ck = (System.Web.UI.WebControls.CheckBox ) this.ItemGrid.Items[i].Cells[1].FindControl("chkSelect");
				// Rows without a chkSelect checkbox are skipped.
				if (ck!=null)
					if (decimal.Parse(this.ItemGrid.Items[i].Cells[6].Text)>=decimal.Parse(this.ItemGrid.Items[i].Cells[5].Text))
					{
						ck.Enabled=false ;
						this.ItemGrid.Items[i].BackColor = System.Drawing.Color.Teal ;
					}
					else
					{
					
						tx = (System.Web.UI.WebControls.TextBox ) this.ItemGrid.Items[i].Cells[7].FindControl("txtQty");
						if (tx!=null)
							tx.Text=(decimal.Parse(this.ItemGrid.Items[i].Cells[5].Text)-decimal.Parse(this.ItemGrid.Items[i].Cells[6].Text)).ToString();
					}
			}

		}
		
		#endregion
		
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
            this.OutDateBox.TextChanged += new System.EventHandler(this.txtCCRQ_TextChanged);
            this.btnPHSC.Click += new System.EventHandler(this.btnPHSC_Click);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
            this.WarehouseDropDown.SelectedIndexChanged += new System.EventHandler(this.ddlHCBH_SelectedIndexChanged);
            this.ItemGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
        #endregion
       
        #region Page Event

        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
            // A page change reloads the same note and starts at the first row.
            myDataGridBind(e.NewPageIndex, 0, txtBLDBH.Text);
		}
	
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			 int nGZDCLID =0 ;
             string sUserID = this.Session["nUserID"].ToString() ;
			System.Web.UI.WebControls.CheckBox ck = null;
			System.Web.UI.WebControls.TextBox tx = null;
			System.Web.UI.WebControls.RadioButtonList rb = null;
			// With no warehouse in the list, only an alert is written and nothing is inserted.
			if (this.WarehouseDropDown.Items.Count ==0 )
			{
				string script = "<script language= javascript>alert('没有定义主原料仓！');</script>";
				System.Web.HttpContext.Current.Response.Write(script);
			}
			else
			{

			// One struct is reused for every checked row, and each insert takes the values set for
			// that row just before it.
			DataAccess.Stru.stYCLLYDetail stru = new DataAccess.Stru.stYCLLYDetail() ;
			try
			{
				// An unparseable issue date writes an alert and stops before any row is processed.
				stru.dtCCRQ = System.DateTime.Parse (OutDateBox.Text);
			}
			catch
			{
				string script = "<script language= javascript>alert('不是有效的日期类型！');</script>";
				System.Web.HttpContext.Current.Response.Write(script);
				return ;
			}
			// An empty batch number writes an alert and skips every insert.
			if (BatchNoBox.Text.Trim().Length ==0)
			{
				string script = "<script language= javascript>alert('出仓批号不能为空！');</script>";
				System.Web.HttpContext.Current.Response.Write(script);
			}
			else
			{
				for (int i = 0; i < ItemGrid.Items.Count ; i++)
				{
					try
					{
						ck = (System.Web.UI.WebControls.CheckBox)this.ItemGrid.Items[i].Cells[1].FindControl("chkSelect");
						if (ck!=null)
							if (ck.Checked)
							{
								//添加领料单数据（stYCLLYDetail）
								nGZDCLID = int.Parse(this.ItemGrid.Items[i].Cells[0].Text);
								stru.dtXTSJ = System.DateTime.Now;
								stru.nLYLB = 2;
								stru.nTLDID = nGZDCLID;
								stru.sCCPH = this.BatchNoBox.Text;
                                stru.sGZDBH = this.WorkOrderCodeBox.Text;
								stru.sLLDBH =this.txtLLDBH.Text;
								stru.sLYBM = this.txtBLBM.Text;
								stru.sLYRY = this.txtBLRY.Text;
								stru.sYCLBH = this.ItemGrid.Items[i].Cells[12].Text.Trim();
								stru.sYHID = sUserID;
								//指定主原料仓、还是超需求仓
								rb = (System.Web.UI.WebControls.RadioButtonList)this.ItemGrid.Items[i].Cells[2].FindControl("rbtLLFS");
								if ( rb != null)
									if( rb.SelectedIndex ==0)
										stru.sHCBH =  this.WarehouseDropDown.SelectedItem.Value.Trim(); 
									else
									{
										stru.sHCBH = new MainProc().sGetBMCXQC(txtBLBM.Text);
										if (stru.sHCBH.Trim().Length==0) 
										{
											myDataGridBind(this.ItemGrid.CurrentPageIndex, this.ItemGrid.SelectedIndex,this.txtBLDBH.Text);
											string script = "<script language= javascript>alert('没有定义部门的超需求仓！');</script>";
											System.Web.HttpContext.Current.Response.Write(script);
											return;
										}
									}
								//取发料数量
								tx = (System.Web.UI.WebControls.TextBox)this.ItemGrid.Items[i].Cells[7].FindControl("txtQty");
								if (tx!=null)
								{
									try
									{
										// A quantity that float.Parse rejects rebinds the grid,
										// alerts with the exception message and stops the
										// remaining rows.
										stru.dlYLSL = float.Parse(tx.Text);
									}
									catch(System.Exception ex)
									{
                                        this.myDataGridBind(this.ItemGrid.CurrentPageIndex, this.ItemGrid.SelectedIndex, this.txtBLDBH.Text);
                                        string script = "<script language= javascript>alert('操作数据库错误：" + ex.Message.ToString() + "');</script>";
                                        System.Web.HttpContext.Current.Response.Write(script);
										return;
									}
								}

									// Each checked row is inserted at once, so an error on a later
									// row leaves the earlier rows stored.
									new stYCLLYDB().InsertRecord(stru);
							}
					}
					catch(System.Exception ex)
					{
						// Single quotes in the message are escaped so the JavaScript string
						// literal stays intact.
						this.myDataGridBind(this.ItemGrid.CurrentPageIndex, this.ItemGrid.SelectedIndex, this.txtBLDBH.Text);
						string script = "<script language= javascript>alert('操作数据库错误：" + ex.Message.ToString().Replace("'", "\\'") + "');</script>";
						System.Web.HttpContext.Current.Response.Write(script);
						return;
					
					}
				}
                // After all rows are processed, the grid is rebound at the current page, so the
                // lock state and suggested quantities come fresh from the stored procedure.
                myDataGridBind(this.ItemGrid.CurrentPageIndex, this.ItemGrid.SelectedIndex, this.txtBLDBH .Text);
			}
			}
		}

		/// <summary>
		/// The control hides itself and calls myDataGridBind(0, 0) on the host page. The cast
		/// throws when the control sits on any page other than MaterialIssueHostForm.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
            this.Visible = false;
            ((MaterialIssueHostForm)this.Page).myDataGridBind(0, 0);
		}

		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Every row's checkbox is set to match the select-all box, including the ones disabled
			// during binding.
			for (int i= 0; i < ItemGrid.Items.Count ; i++) 
				((System.Web.UI.WebControls.CheckBox)this.ItemGrid.Items[i].Cells[0].FindControl("chkSelect")).Checked = ckbSelectAll.Checked ;
		}

		private void txtCCRQ_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
            // Reloads the header fields and lines for whatever note number is in txtBLDBH.
            mybind();
		}

        private void btnPHSC_Click(object sender, System.EventArgs e)
        {

		
        }

		private void ddlHCBH_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
        #endregion
    }
}
