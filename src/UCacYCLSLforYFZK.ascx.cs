/*
 * Lists rows of v_stCGDSLforYFZK with nSLDZT 6 in a paged, searchable grid and pre-fills each
 * row's edit boxes with an amount, invoice text, remark and due date. On OK it inserts one paYFZK
 * record for each checked row. setInitData sets a remark that every inserted record copies.
 * Binding and saving both address cells by fixed column positions, so the grid's column order in
 * the markup must match these indexes. Closing hides the panel and rebinds the list on the
 * PayableEntryListPage host, so the control must sit on that page type.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess.DB;
	using DataAccess.Stru;	
	
	public abstract class UCacYCLSLforYFZK : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.TextBox txtCGDH;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox txtSLRQ;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtGYSSHDH;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox txtSLDH;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtFKBZ;
		protected System.Web.UI.WebControls.Button btnOK;
		
		/// <summary>
		/// The OK button asks the browser for confirmation on every load; LangaueVer 2 selects the
		/// English prompt.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于页初始化的用户代码
			if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				((WebControl)btnOK).Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
			else
				((WebControl)btnOK).Attributes["OnClick"]="javascript:return confirm('确认？');";

		}

		/// <summary>
		/// The value goes to sYFZKBZ of every record btnOK_Click inserts later.
		/// </summary>
		public void setInitData(string sFKBZ)
		{
			this.txtFKBZ.Text=sFKBZ;
		}
		
		/// <summary>
		/// Builds the query from the four search boxes. The three text fields match anywhere in the
		/// value because the term is wrapped in %. txtSLRQ must equal dtSLRQ exactly, so a date
		/// string the database cannot convert makes the query fail.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex)
		{
			string sSQL;	//SQL语句
			DataTable pdt;
			
			sSQL=" SELECT nYCLSLID, nCGDID, sSLRY, sSLDH, sGYSSHDH, dtSLRQ, sYHID, dtXTSJ, sHCBH, sYCLBH, nSLSL, sSLDW, sSLBZ, nSLDZT, sGYSJC, sCGDH, sGYSBH, dtCGDRQ,       sCGY, nCGDHH, nCGSL, dlCGDJ, dlCGJE, dtJHRQ, sYLJC, sYLMC, sCGDW, sKCDW,       ZWSM FROM v_stCGDSLforYFZK where nSLDZT= 6 ";
			if (this.txtCGDH.Text.Trim().Length>0)
				sSQL=sSQL+" and sCGDH like '%"+this.txtCGDH.Text.Replace("'","''")+"%'";
			if (this.txtGYSSHDH.Text.Trim().Length>0)
				sSQL=sSQL+" and sGYSSHDH like '%"+this.txtGYSSHDH.Text.Replace("'","''")+"%'";
			if (this.txtSLDH.Text.Trim().Length>0)
				sSQL=sSQL+" and sSLDH like '%"+this.txtSLDH.Text.Replace("'","''")+"%'";
			if (this.txtSLRQ.Text.Trim().Length>0)
				sSQL=sSQL+" and dtSLRQ = '"+this.txtSLRQ.Text.Replace("'","''")+"'";
			
            sSQL=sSQL+" order by sCGDH, nCGDHH ";

            DataAccess.DB.PublicAccess pPublicDB =new DataAccess.DB.PublicAccess(); 			
			
            //以表的形式返回结果
			pdt= pPublicDB .PublicSearchDataTable (sSQL);  
			
			//数据绑定
			this.dgd.DataSource=pdt;
			// Keeps the requested page only if it exists. Otherwise, or if DataBind rejects the
			// index, page 0 is bound.
			if(this.dgd.PageCount>nPageIndex)
			{
				this.dgd.CurrentPageIndex=nPageIndex;
			}
			else
				this.dgd.CurrentPageIndex=0;
			try
			{this.dgd.DataBind();}
			catch
			{
				this.dgd.CurrentPageIndex=0;
				this.dgd.DataBind();}
			
			CheckBox ckb=null;
			TextBox txb =null;
			// For each row that holds a chkSelect box, the amount box gets cell 12 and is made
			// read-only, and the invoice box gets cell 10. decimal.Parse throws on a non-numeric
			// cell, including an empty cell rendered as &nbsp;. setdgdTextBoxValue then runs for
			// every row.
			for(int i=0;i<this.dgd.Items.Count;i++)
			{
				ckb = (CheckBox)this.dgd.Items[i].Cells[1].FindControl("chkSelect");
				if(ckb!=null)
				{
					txb = (TextBox)this.dgd.Items[i].Cells[13].FindControl("txtYFJE");
					if(txb!=null)
					{
						txb.Text=decimal.Parse(this.dgd.Items[i].Cells[12].Text.Trim()).ToString();
						txb.ReadOnly=true;
					}
					
					txb = (TextBox)this.dgd.Items[i].Cells[16].FindControl("txtFPHM");
                    if (txb != null)
						txb.Text=this.dgd.Items[i].Cells[10].Text.Trim();
				}
				setdgdTextBoxValue(i);
			}
		}

		/// <summary>
		/// Fills the remark and due-date boxes of row i. The supplier code in cell 8 selects the
		/// supplier record, whose nJSFS selects the record that supplies nJSTS days. The date in
		/// cell 14 moves to the first day of the next month, then nJSTS days are added. For
		/// example, 15 March with nJSTS 10 gives 1 April plus 10 days, which is 11 April.
		/// </summary>
		private void setdgdTextBoxValue(int i)
		{
			SupplierArchiveDB cGYSDA=new SupplierArchiveDB();
			acJSFSDB cJSFS=new acJSFSDB();
			
			string sGYSBH;
			int nJSFS;
			DateTime dYFRQ;
			TextBox txb;

			sGYSBH=this.dgd.Items[i].Cells[8].Text.Trim();
			acGYSDADetail GYSDA=cGYSDA.GetacGYSDAInfoBysGYSBH(sGYSBH);
			nJSFS=GYSDA.nJSFS;
			acJSFSDetail JSFS=cJSFS.GetacJSFSInfo(nJSFS);
			dYFRQ=DateTime.Parse(this.dgd.Items[i].Cells[14].Text.Trim());
			//每月的结算日期都是固定的
			dYFRQ=dYFRQ.AddMonths(1);
			// Rebuilding the date from year, month and day 1 drops the original day and time of
			// day.
			dYFRQ=DateTime.Parse(dYFRQ.Year.ToString()+"-"+dYFRQ.Month.ToString()+"-"+"1");
			dYFRQ=dYFRQ.AddDays(JSFS.nJSTS);
			txb = (TextBox)this.dgd.Items[i].Cells[17].FindControl("txtBZ");
			if(txb!=null)
				txb.Text=GYSDA.sSKBZ;
			//将要应付日期写入
			txb = (TextBox)this.dgd.Items[i].Cells[15].FindControl("txtYFRQ");
			if(txb!=null)
				txb.Text=dYFRQ.ToString("d");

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
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.txtFKBZ.TextChanged += new System.EventHandler(this.txtFKBZ_TextChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.myDataGridBind(e.NewPageIndex,0);
		}

		/// <summary>
		/// Inserts one record per checked row. nSHDID comes from cell 0, quantity from cell 5, unit
		/// price from cell 11, supplier code and name from cells 8 and 9, and sSHDBH from cell 10.
		/// The amount, due date, invoice and remark come from the row's text boxes, and the amount
		/// box fills both dlYFJY and dlYFJE.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			paYFZKDetail paYFZK=new paYFZKDetail();
			CheckBox ckb=null;
			TextBox txb =null;
			int nID;
            DataAccess.DB.paYFZKDB pPayYFZkDb = new DataAccess.DB.paYFZKDB();
            
            for(int i=0;i<this.dgd.Items.Count;i++)
            {
                try
                {
                    ckb = (CheckBox)this.dgd.Items[i].Cells[1].FindControl("chkSelect");
                    if(ckb!=null && ckb.Checked==true)
                    {
                        nID=int.Parse(this.dgd.Items[i].Cells[0].Text);
                        paYFZK.nSHDID=nID;
                        paYFZK.dtXTSJ=DateTime.Now;
                        paYFZK.sYHID=Session["sUserName"].ToString();
                        paYFZK.sYFZKBZ=this.txtFKBZ.Text;
                        //供应商id
                        paYFZK.sFKDXBH=this.dgd.Items[i].Cells[8].Text.Trim();
                        paYFZK.sFKDXMC=this.dgd.Items[i].Cells[9].Text.Trim();
                        paYFZK.sSHDBH = this.dgd.Items[i].Cells[10].Text.Trim();
                        //数量
                        paYFZK.dlSL=decimal.Parse(this.dgd.Items[i].Cells[5].Text.Trim());
                        //单价
                        paYFZK.dlYFDJ=decimal.Parse(this.dgd.Items[i].Cells[11].Text.Trim());
                        //金额
                        txb = (TextBox)this.dgd.Items[i].Cells[13].FindControl("txtYFJE");
                        if(txb!=null)
						{
							// A bad amount or due date writes an alert script and returns at once.
							// Rows already inserted stay inserted, later rows are skipped and the
							// grid is not rebound.
							try
							{
								paYFZK.dlYFJY=decimal.Parse(txb.Text);
								paYFZK.dlYFJE=decimal.Parse(txb.Text);
							}
							catch (Exception ex)
							{
								string script = "<script language= javascript>alert('操作数据库错误：" + ex.Message.ToString() + "');</script>";
								this.Response.Write(script);  
								return;
							}

						}
                        //应付日期
                        txb = (TextBox)this.dgd.Items[i].Cells[15].FindControl("txtYFRQ");
                        if(txb!=null)
						{
							try
							{
								paYFZK.dtYFRQ=DateTime.Parse(txb.Text);
							}
							catch (Exception ex)
							{
								string script = "<script language= javascript>alert('操作数据库错误：" + ex.Message.ToString() + "');</script>";
								this.Response.Write(script);  
								return;
							}

						}
                        //发票号
                        txb = (TextBox)this.dgd.Items[i].Cells[16].FindControl("txtFPHM");
                        if(txb!=null)
						{
							try
							{
								paYFZK.sFPBH=txb.Text;
							}
							catch (Exception ex)
							{
								string script = "<script language= javascript>alert('操作数据库错误：" + ex.Message.ToString() + "');</script>";
								this.Response.Write(script);  
								return;
							}
						}
                        //备注
                        txb = (TextBox)this.dgd.Items[i].Cells[17].FindControl("txtBZ");
                        if(txb!=null)
						{
							try
							{
								paYFZK.sFKBZ=txb.Text;
							}
							catch (Exception ex)
							{
								string script = "<script language= javascript>alert('操作数据库错误：" + ex.Message.ToString() + "');</script>";
								this.Response.Write(script);  
								return;
							}
						}
						// Inserts the record only after every field on this row has been read
						// without error.
						pPayYFZkDb.InsertRecord(paYFZK);
                    }
                }
                catch (Exception ex)
                {
                    // Any other failure, including one in InsertRecord or parsing a cell, alerts
                    // and leaves the loop. Unlike the inner returns, this path still rebinds the
                    // grid below.
                    string script = "<script language= javascript>alert('操作数据库错误：" + ex.Message.ToString() + "');</script>";
                    this.Response.Write(script);
                    break;
                }
            }
			// Reruns the search on the current page so the grid is rebuilt after the inserts.
			this.myDataGridBind(this.dgd.CurrentPageIndex,this.dgd.SelectedIndex);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Hides this panel, then has the host page rebind its own list from page 0.
			this.Visible=false;
            ((PayableEntryListPage)this.Page).myDataGridBind(0, 0);
		}

		/// <summary>
		/// Sets every row's chkSelect to the state of the select-all box.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckBox ckb ;
			for(int i=0;i<this.dgd.Items.Count;i++)
			{
				ckb = (CheckBox)this.dgd.Items[i].Cells[0].FindControl("chkSelect");
				ckb.Checked =this.ckbSelectAll.Checked;
			}
		}

		/// <summary>
		/// A new search always starts again from page 0.
		/// </summary>
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			this.myDataGridBind(0, 0);
		}

		private void txtFKBZ_TextChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
