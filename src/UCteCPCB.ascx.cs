/*
 * Shows the dgdBOMZD rows for one sCPBH and, for the selected or first of them, a dgdBOMLJ grid
 * with editable txtDJ prices from sp_teBOMYLCB and a dgdBOMGX grid, totalling them into txtYLCB,
 * txtJGCB and txtCBHJ. Hidden text boxes carry the product code, quote id, mode, the comma list
 * txtSubList, the '|' list txtPriceList and an update flag across postbacks. myDataGridBindBOMZD
 * must therefore run before the paging and close handlers, which parse what it stored. Other
 * handlers add, update and delete dgdBOMGX rows through teBOMGXDB, recalculate with typed prices,
 * or clear the stored smCPBJYLQD list. SaveCPBJYLQD writes both grids into the quote tables, and
 * closing returns results to the host page according to the mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess.DB;
using DataAccess.Stru ;
using System.Configuration;

namespace Web2004
{
	/// <summary>
	///		UCteCPCB 的摘要说明。
	/// </summary>
	public abstract class UCteCPCB : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.TextBox txtSubList;
		protected System.Web.UI.WebControls.TextBox txtCPBH;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DataGrid dgdBOMLJ;
		protected System.Web.UI.WebControls.DataGrid dgdBOMZD;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtYLCB;
		protected System.Web.UI.WebControls.TextBox txtJGCB;
		protected System.Web.UI.WebControls.TextBox txtCBHJ;
		protected System.Web.UI.WebControls.DropDownList ddlGXMC;
		protected System.Web.UI.WebControls.TextBox txtJGCS;
		protected System.Web.UI.WebControls.TextBox txtJGXH;
		protected System.Web.UI.WebControls.Button btnADD;
		protected System.Web.UI.WebControls.Button btnUpd;
		protected System.Web.UI.WebControls.Button btnDel;
		protected System.Web.UI.WebControls.DataGrid dgdBOMGX;
		protected System.Web.UI.WebControls.Button btnCBJS;
		protected System.Web.UI.WebControls.TextBox txtJJBZ;
		protected System.Web.UI.WebControls.TextBox txtPriceList;
		protected System.Web.UI.WebControls.TextBox txtUpdateFlag;
		protected System.Web.UI.WebControls.TextBox txtnCPBJID;
		protected System.Web.UI.WebControls.Button btnReloadYLCB;
		protected System.Web.UI.WebControls.TextBox txtnResult;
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
			this.dgdBOMZD.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdBOMZD_PageIndexChanged);
			this.dgdBOMZD.SelectedIndexChanged += new System.EventHandler(this.dgdBOMZD_SelectedIndexChanged);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.btnCBJS.Click += new System.EventHandler(this.btnCBJS_Click);
			this.btnADD.Click += new System.EventHandler(this.btnADD_Click);
			this.btnUpd.Click += new System.EventHandler(this.btnUpd_Click);
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			this.txtnCPBJID.TextChanged += new System.EventHandler(this.txtnCPBJID_TextChanged);
			this.dgdBOMLJ.SelectedIndexChanged += new System.EventHandler(this.dgdBOMLJ_SelectedIndexChanged);
			this.dgdBOMGX.SelectedIndexChanged += new System.EventHandler(this.dgdBOMGX_SelectedIndexChanged);
			this.btnReloadYLCB.Click += new System.EventHandler(this.btnReloadYLCB_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Doubles single quotes so the value stays inside its quoted SQL literal; null becomes an
		/// empty string.
		/// </summary>
		private static string SqlQuote(string s)
		{
			return s == null ? "" : s.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Confirm prompts are attached only when no OnClick attribute exists yet; a LangaueVer
			// setting of 2 selects the English text, any other integer the Chinese one, and a
			// false answer from confirm cancels the postback.
			if (btnDel.Attributes["OnClick"] == null) 
			{
				if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
					btnDel.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				else
					btnDel.Attributes["OnClick"]="javascript:return confirm('确认删除？');";
			}
			if (btnReloadYLCB.Attributes["OnClick"] == null) 
			{
				if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
					btnReloadYLCB.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				else
					btnReloadYLCB.Attributes["OnClick"]="javascript:return confirm('重新导入材料将会清除原材料清单，确认？ ');";
			}	
			// The dropdown and the currency text in txtJJBZ are filled only on the first request;
			// postbacks keep their values from view state.
			if (!Page.IsPostBack)  
			{
				MainProc  f=new MainProc();
				f.myBindDropDownList(ddlGXMC, "teGXZL",  "sGXMC", "sGXBH","");
				//币别
				txtJJBZ.Text=f.sGetBWB();  
			}
		}
		/// <summary>
		/// Entry point for the host page: it stores nCPBJID, nResult and sCPBH in text boxes for
		/// later postback handlers, and mode 2 disables every editing button so the control only
		/// displays data.
		/// </summary>
		public  void myDataGridBindBOMZD(int nPageIndex,int nRowIndex,string sCPBH,int nResult,int nCPBJID)
		{
			txtnCPBJID.Text=nCPBJID.ToString();
			txtnResult.Text=nResult.ToString();
			if(nResult==2)
			{
				btnCBJS.Enabled=false;
				btnADD.Enabled=false;
				btnDel.Enabled=false;
				btnUpd.Enabled=false;
				btnReloadYLCB.Enabled=false;
			}
			txtCPBH.Text=sCPBH;
            string sql;
            // Exact match on sCPBH; ordering by nBomZT descending puts the row with the highest
            // nBomZT first, and that row becomes the default below.
            sql  = " SELECT nBOMZDID,sKHJC, sSHRQ, sBBH,sCPBH, sCPJC ,ZWSM,nBomZT " +
                    " FROM v_teBOMZB where  sCPBH = '" + SqlQuote(sCPBH) + "' order by nBomZT desc ,  nBOMZDID";
            PublicAccess da = new PublicAccess();
			DataTable dt=da.PublicSearchDataTable(sql);
			dgdBOMZD.DataSource=dt;
			// PageCount still reflects the previous binding, so if the stored index exceeds the
			// new data DataBind throws and the catch rebinds from page 0.
			if(dgdBOMZD.PageCount>nPageIndex) dgdBOMZD.CurrentPageIndex=nPageIndex;
			else dgdBOMZD.CurrentPageIndex=0;
			try
			{
				dgdBOMZD.DataBind();
			}
			catch
			{
				dgdBOMZD.CurrentPageIndex=0;
				dgdBOMZD.DataBind();
			}
			// With no rows the id stays 0 and txtSubList is left as it was.
			int  nBOMZDID=0;
			if(dgdBOMZD.Items.Count>0)
			{
				txtSubList.Text="";
				nBOMZDID=int.Parse(dgdBOMZD.Items[0].Cells[0].Text);
			} 
			// dgdBOMLJ must bind before dgdBOMGX, because the latter adds the freshly computed
			// txtYLCB into txtCBHJ.
			myDataGridBindBOMLJ( 0,0,nBOMZDID,txtSubList.Text);
			myDataGridBindBOMGX( 0,0);
		}
		/// <summary>
		/// Calls sp_teBOMYLCB with the row id, the comma-terminated txtSubList and the quote id,
		/// binds the result, then fills each row's txtDJ box and recomputes txtYLCB and
		/// txtPriceList.
		/// </summary>
		private  void myDataGridBindBOMLJ(int nPageIndex,int nRowIndex,int nBOMZDID,string sSubList)
		{
            string sql;
			sql=" exec sp_teBOMYLCB "+nBOMZDID.ToString()+",'"+SqlQuote(sSubList)+"','" + SqlQuote(txtnCPBJID.Text) + "'";
            PublicAccess da = new PublicAccess();
			DataTable dt=da.PublicSearchDataTable(sql);
			dgdBOMLJ.DataSource=dt;
			if(dgdBOMLJ.PageCount>nPageIndex) dgdBOMLJ.CurrentPageIndex=nPageIndex;
			else dgdBOMLJ.CurrentPageIndex=0;
			try
			{
				dgdBOMLJ.DataBind();
			}
			catch
			{
				dgdBOMLJ.CurrentPageIndex=0;
				dgdBOMLJ.DataBind();
			}
			string sDJList=txtPriceList.Text;
			txtPriceList.Text="";
			TextBox txtDJ=null;
			decimal   dlDJ  =0.0M;
			decimal   dlDJH =0.0M;;
			decimal   dlYLCB=0.0M;
			for(int i=0;i<dgdBOMLJ.Items.Count;i++)
			{
				txtDJ=(TextBox) dgdBOMLJ.Items[i].Cells[4].FindControl("txtDJ");
				if(txtDJ!=null)
				{
					// Flag 0 takes the price from cell 5 formatted to four decimals, keeping the
					// box's existing text if that cell does not parse; flag 1 consumes the next
					// '|'-terminated entry of the previous price list, so the rows must line up
					// with the list btnCBJS saved and each needs an entry.
					if ( int.Parse(txtUpdateFlag.Text )==0 )
					{
						try
						{
						txtDJ.Text= decimal.Parse(dgdBOMLJ.Items[i].Cells[5].Text).ToString("n4");
						}
						catch
						{
						}
					}
					else
					{
						txtDJ.Text=sDJList.Substring(0,sDJList.IndexOf("|"));
						sDJList=sDJList.Substring(sDJList.IndexOf("|")+1,sDJList.Length-sDJList.IndexOf("|")-1);
					}
					// Each line cost is price times the quantity in cell 3, rounded to four
					// decimals by the n4 round trip before summing: prices 1.5000 and 2.0000 with
					// quantities 3 and 4 give 4.5 + 8, so txtYLCB reads 12.5000 and txtPriceList
					// becomes "1.5000|2.0000|".
					dlDJ  =decimal.Parse(txtDJ.Text) ;
					dlDJH =dlDJ*decimal.Parse(dgdBOMLJ.Items[i].Cells[3].Text);
					dlDJH=decimal.Parse(dlDJH.ToString("n4"));
					dlYLCB+=dlDJH;
					txtPriceList.Text=txtPriceList.Text+txtDJ.Text.Trim()+"|";
				}
			}
			txtYLCB.Text=dlYLCB.ToString("n4");
		}
		/// <summary>
		/// Lists the v_teBOMGX rows for txtCPBH ordered by nJGSX, sums cell 5 into txtJGCB and
		/// writes txtYLCB plus txtJGCB into txtCBHJ, so txtYLCB must already hold a number.
		/// </summary>
		private  void myDataGridBindBOMGX(int nPageIndex,int nRowIndex)
		{
            string sql;
            sql=" SELECT nBOMGXID, nBOMZDID, sCPBH, sGXBH, sGXMC, nJGCS, dlDWCB, dlJGF, nJGSX, "+
                "      sJGBZ, sYHID, dtXTSJ FROM  v_teBOMGX where sCPBH='"+SqlQuote(txtCPBH.Text)+"' order by nJGSX ";
            PublicAccess da = new PublicAccess();
			DataTable dt=da.PublicSearchDataTable(sql);
			dgdBOMGX.DataSource=dt;
			if(dgdBOMGX.PageCount>nPageIndex) dgdBOMGX.CurrentPageIndex=nPageIndex;
			else dgdBOMGX.CurrentPageIndex=0;
			try
			{
				dgdBOMGX.DataBind();
			}
			catch
			{
				dgdBOMGX.CurrentPageIndex=0;
				dgdBOMGX.DataBind();
			}
			decimal  dlJGCB=0;
			for(int i=0;i<dgdBOMGX.Items.Count;i++)
			{
				dlJGCB +=decimal.Parse(dgdBOMGX.Items[i].Cells[5].Text);
			}
			txtJGCB.Text=dlJGCB.ToString("n4");
			txtCBHJ.Text=(decimal.Parse(txtYLCB.Text)+decimal.Parse(txtJGCB.Text)).ToString("n4");
		}

		/// <summary>
		/// Mode 1 hands the selected dgdBOMZD id (the first row's if none is selected, 0 if the
		/// grid is empty), the total and the price list to the host, which must be a
		/// ProductQuotationEditPage; mode 2 only re-shows a CustomerBomPage host.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
			switch  (int.Parse(txtnResult.Text))  
			{
				case 1:
					int nBOMZDID=0;
					if(dgdBOMZD.Items.Count>0) nBOMZDID=int.Parse(dgdBOMZD.Items[0].Cells[0].Text);
					try
					{
						nBOMZDID=int.Parse(dgdBOMZD.SelectedItem.Cells[0].Text);
					}
					catch{}
					((ProductQuotationEditPage)this.Page).setBOMZDID(nBOMZDID.ToString(),txtCBHJ.Text,txtPriceList.Text);
					break;
				//报价部分
				case 2:
					if (this.Page is CustomerBomPage) ((CustomerBomPage)this.Page).setVisible(true);
					break;
			}
		}

		private void dgdBOMZD_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Picking another dgdBOMZD row discards the accumulated txtSubList before rebinding
			// both lower grids.
			txtSubList.Text="";
			int nBOMZDID=int.Parse(dgdBOMZD.SelectedItem.Cells[0].Text);
			myDataGridBindBOMLJ( 0,0,nBOMZDID,txtSubList.Text);
			myDataGridBindBOMGX( 0,0);
		}

		private void dgdBOMLJ_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nBOMZDID=0;
			if(dgdBOMZD.Items.Count>0) nBOMZDID=int.Parse(dgdBOMZD.Items[0].Cells[0].Text);
			try
			{
				nBOMZDID=int.Parse(dgdBOMZD.SelectedItem.Cells[0].Text);
			}
			catch{};
			// Each selection appends the row's cell 1 code and a comma, so clicking P1 then P2
			// passes "P1,P2," to the stored procedure; the list is cleared only when a dgdBOMZD
			// row is picked or that grid is rebound with rows.
			string  sLJBH=dgdBOMLJ.SelectedItem.Cells[1].Text.Trim();
			txtSubList.Text=txtSubList.Text+sLJBH+",";
			myDataGridBindBOMLJ( 0,0,nBOMZDID,txtSubList.Text);
		}

		private void btnADD_Click(object sender, System.EventArgs e)
		{
			// The new row gets nBOMZDID 0; a non-integer txtJGCS falls back to 1 and a non-integer
			// txtJGXH to 0, and the selected ddlGXMC value supplies sGXBH.
			teBOMGXDetail stru=new teBOMGXDetail();
			stru.nBOMZDID=0;
			try
			{
				stru.nJGCS=int.Parse(txtJGCS.Text);
			}
			catch
			{
				stru.nJGCS=1;
			}
			try
			{
				stru.nJGSX=int.Parse(txtJGXH.Text);
			}
			catch
			{
				stru.nJGSX=0;
			}
			stru.sCPBH=txtCPBH.Text;
			stru.sGXBH=ddlGXMC.SelectedItem.Value;
			stru.sJGBZ="";
			teBOMGXDB db =new teBOMGXDB();
			db.InsertRecord(stru);
			myDataGridBindBOMGX( 0,0);
		}

		private void btnUpd_Click(object sender, System.EventArgs e)
		{
			// No selection, or a non-numeric first cell, leaves the id 0 and returns without
			// change; otherwise the stored record is reloaded and overwritten with the same fields
			// and defaults as in btnADD.
			int nBOMGXID=0;
			try
			{
				nBOMGXID=int.Parse(dgdBOMGX.SelectedItem.Cells[0].Text);
			}
			catch{}
			if(nBOMGXID==0)  return;
			teBOMGXDetail stru=new teBOMGXDB().GetteBOMGXInfo(nBOMGXID);
			stru.nBOMZDID=0;
			try
			{
				stru.nJGCS=int.Parse(txtJGCS.Text);
			}
			catch
			{
				stru.nJGCS=1;
			}
			try
			{
				stru.nJGSX=int.Parse(txtJGXH.Text);
			}
			catch
			{
				stru.nJGSX=0;
			}
			stru.sCPBH=txtCPBH.Text;
			stru.sGXBH=ddlGXMC.SelectedItem.Value;
			stru.sJGBZ="";
			new teBOMGXDB().UpdateRecord( stru);
			myDataGridBindBOMGX( 0,0);
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			// Same selection rule as btnUpd; the browser confirm set in Page_Load runs before this
			// postback.
			int nBOMGXID=0;
			try
			{
				nBOMGXID=int.Parse(dgdBOMGX.SelectedItem.Cells[0].Text);
			}
			catch{}
			if(nBOMGXID==0)  return;
			new teBOMGXDB().DeleteRecord( nBOMGXID);
			myDataGridBindBOMGX( 0,0);
		}

		/// <summary>
		/// Recalculates with the prices typed into the txtDJ boxes: they are saved into
		/// txtPriceList and txtUpdateFlag is set to 1 so the rebind restores them instead of the
		/// cell 5 prices; the flag returns to 0 afterwards so later rebinds use stored prices
		/// again, and dgdBOMGX is rebound last to refresh txtCBHJ.
		/// </summary>
		private void btnCBJS_Click(object sender, System.EventArgs e)
		{
			int nBOMZDID=0;
			if(dgdBOMZD.Items.Count>0) nBOMZDID=int.Parse(dgdBOMZD.Items[0].Cells[0].Text);
			try
			{
				nBOMZDID=int.Parse(dgdBOMZD.SelectedItem.Cells[0].Text);
			}
			catch{}
			//先保存原单价
			txtUpdateFlag.Text="1";
			txtPriceList.Text="";
			TextBox txtDJ=null;
			for(int i=0;i<dgdBOMLJ.Items.Count;i++)
			{
				txtDJ=(TextBox) dgdBOMLJ.Items[i].Cells[4].FindControl("txtDJ");
				if(txtDJ!=null)
				{
					txtPriceList.Text=txtPriceList.Text+txtDJ.Text.Trim()+"|";
				}
			}
			myDataGridBindBOMLJ( 0,0,nBOMZDID,txtSubList.Text);
			//绑定结束后置更改标志为非
			txtUpdateFlag.Text="0";
			myDataGridBindBOMGX( 0,0);
		}

		private void dgdBOMGX_SelectedIndexChanged(object sender, System.EventArgs e)
		{	
			int nBOMGXID=0;
			try
			{
				nBOMGXID=int.Parse(dgdBOMGX.SelectedItem.Cells[0].Text);
			}
			catch{}
			if(nBOMGXID==0)  return;
			// Copies the record into the edit fields, including txtCPBH; if no ddlGXMC item has
			// its sGXBH value, FindByValue yields null and the thrown exception is swallowed.
			teBOMGXDetail stru=new teBOMGXDB().GetteBOMGXInfo(nBOMGXID);
			txtJGCS.Text=stru.nJGCS.ToString();
			txtJGXH.Text=stru.nJGSX.ToString();
			txtCPBH.Text=stru.sCPBH;
			try
			{
				ddlGXMC.SelectedIndex=-1;
				ddlGXMC.Items.FindByValue(stru.sGXBH).Selected=true;
			}
			catch{}
		}

		private void txtnCPBJID_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void dgdBOMZD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinds with the values kept by myDataGridBindBOMZD, which also resets the lower
			// grids to the first dgdBOMZD row.
			myDataGridBindBOMZD( e.NewPageIndex,
                                0,
                                (txtCPBH.Text),
                                int.Parse(txtnResult.Text),
                                int.Parse(txtnCPBJID.Text)
                                );
		}

		private void btnReloadYLCB_Click(object sender, System.EventArgs e)
		{
            //清除报价材料清单
            string sql;
            // Deletes the smCPBJYLQD rows for the quote id in txtnCPBJID, then rebinds dgdBOMLJ
            // for the selected or first dgdBOMZD row, clearing txtSubList when that grid has rows;
            // the client confirm warns first.
            sql=" delete smCPBJYLQD where nCPBJID='"+SqlQuote(txtnCPBJID.Text)+"'";
            PublicAccess da = new PublicAccess();
            da.SQLExecute(sql);
            int nBOMZDID=0;
            if(dgdBOMZD.Items.Count>0)
            {
                txtSubList.Text="";
                nBOMZDID=int.Parse(dgdBOMZD.Items[0].Cells[0].Text);
            } 
            try
            {
                nBOMZDID=int.Parse(dgdBOMZD.SelectedItem.Cells[0].Text);
            }
            catch{};
            myDataGridBindBOMLJ( 0,0,nBOMZDID,txtSubList.Text);
		}
        /// <summary>
        /// Persists the current grids for a quote: a non-positive nCPBJID does nothing; otherwise
        /// existing smCPBJYLQD rows are deleted and one row per dgdBOMLJ item is inserted, then
        /// smCPBJGXQD likewise from dgdBOMGX. One record object per table is reused, with every
        /// field overwritten on each iteration.
        /// </summary>
        public  void SaveCPBJYLQD(int nCPBJID,string sCPBH)
        {
            if(nCPBJID<=0)   return;
            TextBox txtDJ;
            //清除报价材料清单，同时清除BOM明细清单
            string sql;
            sql=" delete smCPBJYLQD where nCPBJID="+nCPBJID.ToString();
            PublicAccess da = new PublicAccess();
            da.SQLExecute(sql);
            //写入报价原料清单
            smCPBJYLQDDetail teYLQDStru=new smCPBJYLQDDetail();
            smCPBJYLQDDB teYLQDDB=new smCPBJYLQDDB();
            for( int i=0;i< dgdBOMLJ.Items.Count;i++ )
            {
                teYLQDStru.nCPBJID=nCPBJID;
                teYLQDStru.sYLBH=dgdBOMLJ.Items[i].Cells[1].Text.Trim();
                teYLQDStru.sYLJC=dgdBOMLJ.Items[i].Cells[2].Text.Trim();
                teYLQDStru.dlDWYH=decimal.Parse(dgdBOMLJ.Items[i].Cells[3].Text.Trim());
                txtDJ=(TextBox) dgdBOMLJ.Items[i].Cells[4].FindControl("txtDJ");
                teYLQDStru.dlKCDJ=decimal.Parse(txtDJ.Text.Trim());
                // Unlike the displayed txtYLCB, this cost is not rounded: quantity 3 at 1.2345
                // stores 3.7035.
                teYLQDStru.dlYLCB=teYLQDStru.dlDWYH*teYLQDStru.dlKCDJ;
                teYLQDDB.InsertRecord(teYLQDStru);
            }
            sql=" delete smCPBJGXQD where nCPBJID="+nCPBJID.ToString();
            da.SQLExecute(sql);
            smCPBJGXQDDetail teGXQDStru=new smCPBJGXQDDetail();
            smCPBJGXQDDB teGXQDDB=new smCPBJGXQDDB();
            for( int i=0;i< dgdBOMGX.Items.Count;i++ )
            {
                teGXQDStru.nCPBJID=nCPBJID;
                teGXQDStru.sGXBH=dgdBOMGX.Items[i].Cells[2].Text.Trim();
                teGXQDStru.sGXMC=dgdBOMGX.Items[i].Cells[3].Text.Trim();
                teGXQDStru.sCPBH=sCPBH;
                teGXQDStru.nJGCS=int.Parse(dgdBOMGX.Items[i].Cells[4].Text.Trim());
                teGXQDStru.nJGSX=int.Parse(dgdBOMGX.Items[i].Cells[6].Text.Trim());
                teGXQDStru.dlDWCB=decimal.Parse(dgdBOMGX.Items[i].Cells[7].Text.Trim());
                // dlJGF is dlDWCB from cell 7 times nJGCS from cell 4, so 2.5 at 3 gives 7.5.
                teGXQDStru.dlJGF=teGXQDStru.dlDWCB*teGXQDStru.nJGCS;
                teGXQDDB.InsertRecord(teGXQDStru);
            }
        }
	}
}
