/*
 * A web page that lists rows from v_smXSDD in a paged grid and shows the selected row in a detail
 * panel. Grid rows are filtered by a prefix typed into txtDDBH and by the session's nLeaderID.
 * Loading, saving and deleting the detail go through WebTools, keyed by txtTableName. Hidden text
 * boxes carry state across postbacks: txtPageIndex and txtItemIndex hold the grid position, and
 * txtStatus holds the edit mode that Save reads. Lookup controls and text changes call setsKHBH,
 * setsCPBH and setDGDJ, which fill the customer address, the sSHDD choices and the unit price from
 * v_smKHBJ.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web2004
{
	public class smXSDDfrm01 :Web2004.PageBase
	{
		public UCButtonList myUCButtonList;
		public ProductSearchControl UCteCPDA1;
		public CustomerArchiveControl UCacKHDA1;
		public PartPickerControl UCsmCPBJ1;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		/// <summary>
		/// The value is passed to every WebTools call and to WriteLog, so it decides which table
		/// the detail panel reads from and writes to.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.Table tbInVisable;
		/// <summary>
		/// Holds the grid page across postbacks. Page_Load and the rebinds run it through
		/// int.Parse, so its markup text must start out numeric.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtPageIndex;
		protected System.Web.UI.WebControls.TextBox txtItemIndex;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.TextBox txtDDBH;
		protected System.Web.UI.WebControls.Button btnSearch;
		/// <summary>
		/// Holds "Insert" or "Update". ibtSave_Click inserts only when the text is exactly
		/// "Insert", and updates otherwise.
		/// </summary>
		protected System.Web.UI.WebControls.Label txtStatus;
		/// <summary>
		/// When checked, Insert keeps the header fields and clears only the line fields, so a new
		/// line can be added under the same header.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckbDetailFlag;
		protected System.Web.UI.WebControls.TextBox nXSDDID;
		protected System.Web.UI.WebControls.TextBox sYHID;
		protected System.Web.UI.WebControls.TextBox dtXTSJ;
		protected System.Web.UI.WebControls.TextBox dlDDJE;
		protected System.Web.UI.WebControls.TextBox nBJDID;
		protected System.Web.UI.WebControls.TextBox nDDZT;
		protected System.Web.UI.WebControls.TextBox sNBDDBH;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox sKHBH;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.TextBox sKHDDBH;
		protected System.Web.UI.WebControls.TextBox dtDDRQ;
		protected System.Web.UI.WebControls.Label 采购员;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.TextBox sSHDZ;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.TextBox sCPBH;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.TextBox nDDHH;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox nDGSL;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox dlDGDJ;
		protected System.Web.UI.WebControls.TextBox dtJHRQ;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.TextBox sDDBZ;
		protected System.Web.UI.WebControls.Label LBLYWY;
		protected System.Web.UI.WebControls.LinkButton lbtnKHBH;
		protected System.Web.UI.WebControls.LinkButton lbtnCPBH;
		protected System.Web.UI.WebControls.DropDownList sDDLB;
		protected System.Web.UI.WebControls.DropDownList nSYDW;
		protected System.Web.UI.WebControls.LinkButton lbtnDGDJ;
		protected System.Web.UI.WebControls.DropDownList sYWYBH;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.CheckBox ckbKHDH;
		protected System.Web.UI.WebControls.DropDownList sSHDD;
		protected System.Web.UI.WebControls.Label Label6;
	
		
		/// <summary>
		/// On the first request only, the dropdowns are filled before the grid bind, because the
		/// bind loads the detail for the remembered row into them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
                new MainProc().myBindDropDownList(sYWYBH, "smXSDD", "sYWYBH");
                myBindFGS(nSYDW);
                new MainProc().myBindDropDownList(sSHDD, "smKHBJ", "sSHDD");
				SetEnabled(false);
				myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text), 0);
			}
		}

		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load handler and control events
		/// are wired before they can fire. The button list handlers are attached on every request
		/// so that postback clicks reach this page.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);
		}

        private void InitializeComponent()
        {
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.ckbDetailFlag.CheckedChanged += new System.EventHandler(this.ckbDetailFlag_CheckedChanged);
            this.sNBDDBH.TextChanged += new System.EventHandler(this.sNBDDBH_TextChanged);
            this.sKHBH.TextChanged += new System.EventHandler(this.sKHBH_TextChanged);
            this.lbtnKHBH.Click += new System.EventHandler(this.lbtnKHBH_Click);
            this.nSYDW.SelectedIndexChanged += new System.EventHandler(this.nSYDW_SelectedIndexChanged);
            this.sCPBH.TextChanged += new System.EventHandler(this.sCPBH_TextChanged);
            this.lbtnCPBH.Click += new System.EventHandler(this.lbtnCPBH_Click);
            this.sSHDD.SelectedIndexChanged += new System.EventHandler(this.sSHDD_SelectedIndexChanged);
            this.lbtnDGDJ.Click += new System.EventHandler(this.lbtnDGDJ_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }	
	
		#region Data binding
		/// <summary>
		/// Get data
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex, int nOrderby)
		{
			string sSQL;

            // With nLeaderID 5 the clause reads "nSYDW = 5 or 5 = 0", which keeps only nSYDW 5
            // rows. With nLeaderID 0 the "0 = 0" part admits every nSYDW.
            string sDataCondition = " and ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";

            // A row matches when either sNBDDBH or sKHDDBH starts with the search text. An empty
            // search text matches every row.
            sSQL = " SELECT  nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH, "
                + "      nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW,"
                + "       ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ"
                + " FROM v_smXSDD where  ( sNBDDBH like '" + SqlQuote(txtDDBH.Text) + "%' or "
                + " sKHDDBH like '" + SqlQuote(txtDDBH.Text) + "%') " + sDataCondition;

			if (nOrderby==0)
                sSQL = sSQL + "order by nXSDDID  desc ";
			else
                sSQL = sSQL + " order by nXSDDID desc ";

			System.Data.DataTable myDataTable = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);
			dgd.DataSource=myDataTable;
			// A remembered page index that is not below PageCount falls back to the first page.
			if (dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;
			else
				dgd.CurrentPageIndex=0;

			// If the bind fails for any reason, it is retried on page 0.
			try
			{
				dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();
			}
			int nID = 0;
			// When the remembered row is beyond the rows on this page, nID stays 0 and the detail
			// panel is loaded with ID 0, the same ID the insert path uses.
			if (dgd.Items.Count>nRowIndex)
			{
				dgd.SelectedIndex = nRowIndex;
				// The first grid cell holds nXSDDID, which is the ID the detail panel and Delete
				// use.
				nID = int.Parse(dgd.SelectedItem.Cells[0].Text);
			}
			else
				dgd.SelectedIndex=-1;
			rGetDetail(nID);
			SetEnabled(false);
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside its '...' literal; for example,
		/// O'Neil becomes O''Neil. A null value becomes an empty string.
		/// </summary>
		private static string SqlQuote(string sValue)
		{
			if (sValue == null)
				return "";
			return sValue.Replace("'", "''");
		}

		/// <summary>
		/// sSHDD is switched on its own, in addition to the panel status that WebTools sets.
		/// </summary>
		private void SetEnabled(bool b)
		{
			new WebTools(txtTableName.Text,this).SetPanelStatus(b);
			sSHDD.Enabled=b;
		}
		private void rGetDetail(int nID)
		{
			new WebTools(txtTableName.Text,this).InvokeDBGetDetail(nID);
		}
		#endregion
		#region Button events
		/// <summary>
		/// If ckbDetailFlag is checked, the line fields are reset to defaults and enabled while the
		/// header values stay as they are. If it is unchecked, the detail for ID 0 is loaded and
		/// the whole panel is enabled.
		/// </summary>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			if (ckbDetailFlag.Checked)
			{
				nXSDDID.Text="0";
				sCPBH.Text="";
				nDDHH.Text="0";
				nDGSL.Text="";
				dlDGDJ.Text="";
				sDDBZ.Text="";
				dtXTSJ.Text=System.DateTime.Today.ToString("d");
				dlDDJE.Text="0";
				nBJDID.Text="0";
				nDDZT.Text="0";
				sCPBH.Enabled=true;
				nDDHH.Enabled=true;
				nDGSL.Enabled=true;
				dlDGDJ.Enabled=true;
				dtJHRQ.Enabled=true;
				sDDBZ.Enabled=true;
			}
			else
			{
				rGetDetail(0);
				SetEnabled(true);
                try
                {
                    sYWYBH.SelectedIndex = -1;
                    // Preselects the entry whose value equals the session user name. The empty
                    // catch leaves no entry selected when nothing matches or the session value is
                    // missing.
                    sYWYBH.Items.FindByValue(Session["sUserName"].ToString()).Selected = true;
                }
                catch
                {

                }
			}
			txtStatus.Text="Insert";
		}

		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Returns without doing anything when no row is selected.
			if (dgd.Items.Count==0 || dgd.SelectedItem==null) return;
			int myID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			// The log entry is written before the delete, while the record still exists under
			// myID.
			new DataAccess.DB.DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,myID.ToString(),"删除前的值");
			new WebTools(txtTableName.Text,this).InvokeDBDelete(myID);
			// Rebinds at the remembered position. If the deleted row was the last one on its page,
			// the remembered row index can now be past the end, and the ID 0 path in
			// myDataGridBind applies.
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
		}

		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text="Update";
		}

		/// <summary>
		/// The checks run in this order: the order category, then a non-empty sKHDDBH, then the
		/// optional duplicate check. Each rejected path calls ibtListSaveAndCancel without
		/// rebinding the grid, so the entered values stay in the form.
		/// </summary>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			string sDataCondition = " and ( nSYDW =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";

			sYHID.Text=Session["nUserID"].ToString();
			dtXTSJ.Text=System.DateTime.Today.ToString("d");
			int nReturn=0;
            // Index 0 of sDDLB counts as "no category chosen".
            if (sDDLB.SelectedIndex == 0)
            {
                string sScript = "<script language= javascript>alert('请选择订单类别！');</script>";
                Response.Write(sScript);
                myUCButtonList.ibtListSaveAndCancel();
            }
			else if (sKHDDBH.Text.Trim().Length==0)
			{
				new MainProc().ShowMessage(this,"客户单号不可为空！");
				myUCButtonList.ibtListSaveAndCancel();
			}
			else
			{
				// A sKHDDBH value counts as a duplicate if it appears in smXSDD or smXSDD01 under
				// a different sNBDDBH within the same nSYDW scope. Rows with the same sNBDDBH are
				// lines of the same order and are excluded from the check.
				if (ckbKHDH.Checked)
				{
					string sSQL=" select sNBDDBH , * from smXSDD where sKHDDBH = '"+SqlQuote(sKHDDBH.Text)+"' ";
                    sSQL = sSQL + " and sNBDDBH <> '" + SqlQuote(sNBDDBH.Text) + "' " + sDataCondition;
					System.Data.DataTable myDataTable= new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);
					if (myDataTable.Rows.Count>0)
					{
						new MainProc().ShowMessage(this,"客户单号与订单号为－－"+myDataTable.Rows[0]["sNBDDBH"].ToString().Trim()+"－－重复！");
						myUCButtonList.ibtListSaveAndCancel();
						return;
					}

					sSQL=" select sNBDDBH , * from smXSDD01 where sKHDDBH = '"+SqlQuote(sKHDDBH.Text)+"' ";
                    sSQL = sSQL + " and sNBDDBH <> '" + SqlQuote(sNBDDBH.Text) + "' " + sDataCondition;
					myDataTable= new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);
					if (myDataTable.Rows.Count>0)
					{
						new MainProc().ShowMessage(this,"客户单号与订单号为－－"+myDataTable.Rows[0]["sNBDDBH"].ToString().Trim()+"－－重复！");
						myUCButtonList.ibtListSaveAndCancel();
						return;
					}
				}

				// A return value of -1 from WebTools signals failure. On success, the search text
				// is set to this record's sNBDDBH so that the grid narrows to it.
				if (txtStatus.Text!="Insert") 
				{
					nReturn=new WebTools(txtTableName.Text,this).InvokeDBMethod("UpdateRecord");
					if (nReturn==-1)
						myUCButtonList.ibtListSaveAndCancel();
					else
					{
						txtDDBH.Text=sNBDDBH.Text;
						myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
					}
				} 
				else 
				{
					// When sNBDDBH is empty, ckbDetailFlag is checked for the duration of the
					// insert. It is cleared again only if the insert fails.
					if (sNBDDBH.Text.Trim().Length==0)
						ckbDetailFlag.Checked=true;
					sYHID.Text=Session["nUserID"].ToString();
					int nNewID=new WebTools(txtTableName.Text,this).InvokeDBMethod("InsertRecord");
					if (nNewID==-1)
					{
						myUCButtonList.ibtListSaveAndCancel();
						if (sNBDDBH.Text.Trim().Length==0)
							ckbDetailFlag.Checked=false;
					}
					else
					{
						// The new record's sNBDDBH becomes the search text. Row 0 is then
						// selected, which is the match with the highest nXSDDID under the
						// descending order.
						DataAccess.Stru.smXSDDDetail myStru=new DataAccess.DB.SalesOrderDataAccess().GetsmXSDDInfo(nNewID);
						txtDDBH.Text=myStru.sNBDDBH;
						myDataGridBind(int.Parse(txtPageIndex.Text),0,1);
					}
				}
			}
		}

		/// <summary>
		/// Discards edits by reloading the remembered row from the database and locking the panel.
		/// </summary>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			SetEnabled(false);
			myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);
		}
		#endregion
		#region dgd events
		/// <summary>
		/// Stores the page and row position so that later rebinds after Save, Delete or Cancel
		/// return to this row.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int myID=int.Parse(dgd.SelectedItem.Cells[0].Text);
			rGetDetail(myID);
			SetEnabled(false);
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text=dgd.SelectedIndex.ToString();
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The first row of the new page becomes selected, and its position is then stored.
			myDataGridBind(e.NewPageIndex,0,0);
			txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
			txtItemIndex.Text=dgd.SelectedIndex.ToString();
		}
		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search always starts at page 0, row 0.
			myDataGridBind(0,0,0);
		}

		/// <summary>
		/// Toggling the flag locks the panel and refreshes the button list, whatever mode was
		/// active.
		/// </summary>
		private void ckbDetailFlag_CheckedChanged(object sender, System.EventArgs e)
		{
            SetEnabled(false);
			myUCButtonList.ibtListRefresh();
		}

		private void sNBDDBH_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Opens the product picker, using the current sCPBH text as its filter.
		/// </summary>
		private void lbtnCPBH_Click(object sender, System.EventArgs e)
		{
			UCteCPDA1.Visible=true;
			UCteCPDA1.myDataGridBind(0,0,sCPBH.Text,1);
		}

		private void lbtnKHBH_Click(object sender, System.EventArgs e)
		{
			UCacKHDA1.Visible=true;
			UCacKHDA1.myDataGridBind(0,0,sKHBH.Text,1);
		}
		/// <summary>
		/// Sets the customer code and copies that customer's sKHDZ into the delivery address field
		/// sSHDZ. This method also runs whenever the sKHBH text changes.
		/// </summary>
		public void setsKHBH(string sResult)
		{
			sKHBH.Text=sResult;
			DataAccess.Stru.acKHDADetail myStru = new DataAccess.DB.CustomerDataAccess().GetacKHDAInfoBysKHBH(sKHBH.Text);
			sSHDZ.Text = myStru.sKHDZ;

		
		}
		/// <summary>
		/// The value may match either sCPBH or sCPJC. Because AND binds before OR, the sCPLB
		/// &lt;&gt; 'RH' condition applies only to the sCPJC match. If no row matches, sCPBH, sSHDD
		/// and the price are left unchanged.
		/// </summary>
		public void setsCPBH(string sResult)
		{
			string sSQL;
			sSQL = " select * from teCPDA where sCPBH ='"+SqlQuote(sResult)+"' or sCPJC ='"+SqlQuote(sResult)+"'and  sCPLB <> 'RH' ";
            System.Data.DataTable myDataTable= new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);
			if (myDataTable.Rows.Count>0)
			{
                sCPBH.Text=myDataTable.Rows[0]["sCPBH"].ToString().Trim();

				// Refills sSHDD with the distinct sSHDD values for this customer and product. If
				// the list is empty, the price falls back to "0".
				sSQL = " SELECT  distinct sSHDD  FROM v_smKHBJ where sKHBH = '" + SqlQuote(sKHBH.Text) + "' and sCPBH = '" + SqlQuote(sCPBH.Text) + "' order by sSHDD ";
                myDataTable = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);
                sSHDD.Items.Clear();
                sSHDD.DataTextField = "sSHDD";
                sSHDD.DataValueField = "sSHDD";
                sSHDD.DataSource = myDataTable;
                sSHDD.DataBind();
                if (sSHDD.Items.Count > 0)
                {
                    // Takes the price of the newest entry for the first listed sSHDD, ordered by
                    // dtBJRQ and then by nCPBJID. For example, 12.5 is shown as "12.5000".
                    sSQL = " SELECT   dlBJDJ,dtBJRQ ,nCPBJID  FROM v_smKHBJ where sKHBH = '" + SqlQuote(sKHBH.Text) + "' and sCPBH = '" + SqlQuote(sCPBH.Text) + "' and sSHDD='" + SqlQuote(sSHDD.SelectedItem.Value) + "'  order by dtBJRQ desc , nCPBJID desc ";
                    myDataTable = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);
                    if (myDataTable.Rows.Count > 0)
                        dlDGDJ.Text = decimal.Parse(myDataTable.Rows[0]["dlBJDJ"].ToString()).ToString("n4");
                    else dlDGDJ.Text = "0";
                }
                else dlDGDJ.Text = "0";
			}
		}

		/// <summary>
		/// Opens the price picker, filtered by the current customer and product.
		/// </summary>
		private void lbtnDGDJ_Click(object sender, System.EventArgs e)
		{
			UCsmCPBJ1.Visible=true;
			UCsmCPBJ1.myDataGridBind(0,0,sKHBH.Text,sCPBH.Text,1);
		}
		/// <summary>
		/// The value from the picker is stored as given, without the n4 formatting that setsCPBH
		/// applies.
		/// </summary>
		public void setDGDJ(string sResult)
		{
			dlDGDJ.Text=sResult;
			
		}

		private void sKHBH_TextChanged(object sender, System.EventArgs e)
		{
            setsKHBH(sKHBH.Text);
		}

		private void nSYDW_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		private void sCPBH_TextChanged(object sender, System.EventArgs e)
		{
            setsCPBH(sCPBH.Text);
           
		}

		#region sSHDD events
        /// <summary>
        /// Repeats the newest-price lookup from setsCPBH for the sSHDD entry just selected. If no
        /// entry matches, the price becomes "0".
        /// </summary>
        private void sSHDD_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string sSQL;
            sSQL = " SELECT   dlBJDJ,dtBJRQ ,nCPBJID  FROM v_smKHBJ where sKHBH = '" + SqlQuote(sKHBH.Text) + "' and sCPBH = '" + SqlQuote(sCPBH.Text) + "' and sSHDD='" + SqlQuote(sSHDD.SelectedItem.Value) + "'  order by dtBJRQ desc , nCPBJID desc ";
            System.Data.DataTable myDataTable = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSQL);
            if (myDataTable.Rows.Count > 0)
                dlDGDJ.Text = decimal.Parse(myDataTable.Rows[0]["dlBJDJ"].ToString()).ToString("n4");
            else dlDGDJ.Text = "0";
        }
		#endregion
	}
}
