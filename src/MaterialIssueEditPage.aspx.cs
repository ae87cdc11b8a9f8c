/*
 * Lists unposted material issue lines (nYCLLYZT = 0) from v_stTLDYL, limited to departments under
 * the session's nLeaderID, and lets the user post checked lines or change a line's warehouse.
 * myDataGridBind builds the query from the filter controls, binds ResultGrid and copies each row's
 * requested quantity into its editable txtBCGZ box. Every handler that changes data ends by
 * calling it again at page 0, row 0. btnDelete_Click reads the quantity typed in txtBCGZ, posts up
 * to the requested amount through stYCLLYDB, and moves any surplus to the department's
 * production-line warehouse with an automatic transfer record. The handlers share fixed grid cell
 * positions: 0 for the ID, 1 for the checkbox, 7 and 8 for quantities, and 15 as a
 * source-warehouse fallback.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;

using Licence;
using System.Data.SqlClient;

namespace Web2004
{
	/// <summary>
	/// MaterialIssueEditPage 的摘要说明。
	/// </summary>
	public class MaterialIssueEditPage : PageBase
	{
		#region 页面申明

		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox WorkOrderNoBox;
		protected System.Web.UI.WebControls.TextBox OutDateBox;
		protected System.Web.UI.WebControls.TextBox BatchNoBox;
		protected System.Web.UI.WebControls.TextBox txtLYRY;
		protected System.Web.UI.WebControls.TextBox txtLLDBH;
		protected System.Web.UI.WebControls.DropDownList ProductionDeptList;
		protected System.Web.UI.WebControls.CheckBox ProductionDeptCheck;
		protected System.Web.UI.WebControls.DropDownList SourceList;
		protected System.Web.UI.WebControls.CheckBox SourceCheck;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox MaterialCodeBox;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
	
		protected System.Web.UI.WebControls.DropDownList WarehouseList;
		protected System.Web.UI.WebControls.Button UpdateWarehouseButton;
		#endregion
		protected System.Web.UI.WebControls.Label Label7; 
		
		protected System.Web.UI.WebControls.Label lblCaption;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
	
			
				#region 多语言切换
				// LangaueVer set to 2 picks English confirm texts and any other number picks the
				// Chinese ones; a missing or non-numeric setting throws here.
				if ( int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2 )
				{
					// Returning false from confirm cancels the postback, so the server click
					// handler runs only when the user accepts.
					btnDelete.Attributes["OnClick"] ="javascript:return confirm('Are you sure ？');";
					UpdateWarehouseButton.Attributes["OnClick"] ="javascript:return confirm('Are you sure ？');";
				}
				else
				{
					btnDelete.Attributes["OnClick"] ="javascript:return confirm('确认？');";
					UpdateWarehouseButton.Attributes["OnClick"] ="javascript:return confirm('确认更改出仓编号？');";
				}
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				#endregion

				// Defaults the date filter to today in the server culture's short date format;
				// myDataGridBind compares dtCCRQ against this text, so the first listing shows
				// only today's issues.
				OutDateBox.Text = System.DateTime.Today.ToString("d");
				txtLYRY.Text =Session["sUserName"].ToString();
				new DataTools().myBindWLY(SourceList);
				new MainProc().DeptBind(ProductionDeptList, -1 ," and DeptType=1 ");
				// A nLeaderID of 0 makes the second comparison true, so every warehouse is listed;
				// any other value keeps only rows whose nFGSID matches it.
				string strLeader =" and ( nFGSID ="+Session["nLeaderID"].ToString () +" or "+Session["nLeaderID"].ToString () +" = 0 ) ";

				new MainProc().myBindDropDownList(WarehouseList ,"v_stHCDA", "sHCMC", "sHCBH"," where 1=1 "+strLeader);
				myDataGridBind(0,0);
			}
		}



		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the event handlers, including
			// Page_Load, are attached before the page raises Load.
			base.OnInit(e);
			CALDETEC_PageInit (this ) 	;
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.MaterialCodeBox.TextChanged += new System.EventHandler(this.txtYLBH_TextChanged);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.UpdateWarehouseButton.Click += new System.EventHandler(this.btnUpdateHCBH_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Doubles each single quote so a value fits inside a quoted SQL literal, e.g. a'b becomes
		/// a''b; null passes through as null.
		/// </summary>
		private static string SqlText(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private static string ScriptText(string value)
		{
			if (value == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Rebuilds the unposted list from the current filters, then shows page nPageIndex and
		/// selects row nRowIndex, falling back to 0 when either is out of range. After binding it
		/// seeds each row's txtBCGZ box with the requested quantity from cell 7, so btnDelete_Click
		/// posts the full request unless the user edits it.
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			// Keeps only departments whose nFGSID equals the session's nLeaderID; a nLeaderID of 0
			// lets all departments through.
			string strLeader =" and sLYBM in (select Deptcode from a_dept where  ( nFGSID ="+Session["nLeaderID"].ToString () +" or "+Session["nLeaderID"].ToString () +" = 0 ))";
			
			string strSql ;
			strSql  =@" SELECT nYCLLYID, sLYRY, dtCCRQ, sCCPH, sGZDBH, sLLDBH, nTLDID, sYCLBH, dlYLSL,dlYLQKCL,
					sHCBH, sLYBM, sYHID, dtXTSJ, nYCLLYZT, nLYLB, nGZDID, sYLJC, sKCDW, ZWSM,dtJHRQ,sWLYBH,sWLYMC
					,sKHDH,dlDJSL ,dlKCSL = isnull((select sum(dlKCSL) from styclkc where styclkc.sYCLBH=v_stTLDYL.sYCLBH and styclkc.shcbh = v_stTLDYL.shcbh ),0)
					,dlIQCKC = isnull((select sum(nSLSL) from styclsl where styclsl.sYCLBH=v_stTLDYL.sYCLBH and styclsl.shcbh = v_stTLDYL.shcbh ),0)
					,sSFHB FROM v_stTLDYL where nYCLLYZT=0 "+strLeader;

			// Material code matches by prefix on either sYCLBH or sYLJC, while the text filters
			// below match anywhere in the value.
			if (MaterialCodeBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and  ( sYCLBH like '"+SqlText(MaterialCodeBox.Text)+"%' or  sYLJC like '"+SqlText(MaterialCodeBox.Text)+"%' ) ";
			}

			if (txtLLDBH.Text.Trim().Length>0)
			{
				strSql =  strSql +" and sLLDBH like '%"+SqlText(txtLLDBH.Text)+"%'";
			}

			if (BatchNoBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and sCCPH like '%"+SqlText(BatchNoBox.Text)+"%'";
			}

			if (OutDateBox.Text.Trim().Length>0)
			{
				// Exact equality on the date as typed, so the text must be in a form the database
				// converts to the stored dtCCRQ value.
				strSql =  strSql +" and dtCCRQ = '"+SqlText(OutDateBox.Text)+"'";
			}


			if (WorkOrderNoBox.Text.Trim().Length>0)
			{
				strSql =  strSql +" and sGZDBH like '%"+SqlText(WorkOrderNoBox.Text)+"%'";
			}

			// The department and source filters apply only when their checkboxes are ticked,
			// whatever the lists currently show.
			if (ProductionDeptCheck.Checked)
			{
				strSql =  strSql +" and sLYBM = '"+SqlText(ProductionDeptList.SelectedItem.Value)+"'";
			}
			if (SourceCheck.Checked)
			{
				strSql =  strSql +" and sWLYBH = '"+SqlText(SourceList.SelectedItem.Value)+"'";
			}

			strSql=strSql +" order by sCCPH, sYCLBH,dtJHRQ,sWLYBH    ";      
			DataTable dtDataSource = new PublicAccess().PublicSearchDataTable(strSql); 
			ResultGrid.DataSource = dtDataSource;
			// If binding still rejects the page index, the catch below retries at page 0. This
			// happens when a narrower filter shrinks the result, e.g. from 3 pages to 1 while page
			// 2 was shown.
			if (ResultGrid.PageCount>nPageIndex)
				ResultGrid.CurrentPageIndex = nPageIndex;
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
			if (ResultGrid.Items.Count>nRowIndex)
				ResultGrid.SelectedIndex = nRowIndex;				
			else if (ResultGrid.Items.Count>0)		
				ResultGrid.SelectedIndex = 0;		

			CheckBox ckb=null;
			TextBox txtYL =null;
			// Only rows that have a chkSelect control get their box filled; cell 7 text must parse
			// as a decimal in the current culture, or the bind throws.
			for (int i=0;i<ResultGrid.Items.Count;i++)
			{
				ckb=null;
				ckb=(CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
				if (ckb!=null)
				{
					txtYL =null;
					txtYL=(TextBox)ResultGrid.Items[i].Cells[8].FindControl("txtBCGZ");
					txtYL.Text=Decimal.Parse(ResultGrid.Items[i].Cells[7].Text).ToString();
				}
		
			}		
		}
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)		
		{		
			myDataGridBind(e.NewPageIndex,0);		
		}
				

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}


		private void btnSL_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Posts every checked row. The typed quantity is split against the requested dlYLSL:
		/// typing 12 against a request of 10 posts 10 and transfers the remaining 2, while typing 7
		/// posts 7 and transfers nothing. Any failure writes an alert and returns at once, so rows
		/// already posted stay posted and the grid is not rebound.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			int  nYCLLYID = 0;
			string sYCLBH="";
			string sSCBM="";
			string sCCPH="";
			string sHCBH="";
			string SQLCmd;

			CheckBox ckb=null;
			TextBox txtYL =null;
			decimal ncGZSL = 0;
			decimal ncDQKCSL = 0;
			DataTable dtYCLLY=null;
			DataTable dtDept = null;
			string mdhcbh = "";

			int x = 0;
			// One record object is reused for every surplus transfer; each use overwrites the
			// fields set below before inserting.
			stYCLZCDetail stJYMX = new stYCLZCDetail();//多领料换仓单

			for(int i=0;i<ResultGrid.Items.Count;i++)
			{
				ckb=(CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect");
				// Reset so a row whose checkbox is clear or missing carries no surplus over from
				// the previous row.
				ncDQKCSL = 0;
				if (ckb!=null && ckb.Checked )
				{
					nYCLLYID = int.Parse(ResultGrid.Items[i].Cells[0].Text );
					
					txtYL =null;
					txtYL=(TextBox)ResultGrid.Items[i].Cells[8].FindControl("txtBCGZ");
					
					try
					{
						// A blank or invalid entry stops processing with a message; rows handled
						// earlier in this loop stay posted.
						ncDQKCSL = decimal.Parse(txtYL.Text);
					}
					catch
					{
						Response.Write("<script language= javascript>alert('数量输入有误，过帐不成功!');</script>");
						return;
					}

					// Reloads the issue line by its ID, so the posted quantity, department,
					// warehouse and batch come from the table rather than from grid text.
					SQLCmd = " SELECT nYCLLYID, sYCLBH,dlYLSL,sLYBM,sHCBH,sCCPH " + 
						" from  stYCLLY   where nYCLLYID="+nYCLLYID.ToString()+" ";
					dtYCLLY = new PublicAccess().PublicSearchDataTable(SQLCmd);

					// If the ID matches no row, this loop body never runs and the typed quantity
					// reaches the surplus step unchanged.
					for (int j=0;j<dtYCLLY.Rows.Count;j++)
					{
						ncGZSL = 0;
						nYCLLYID = int.Parse(dtYCLLY.Rows[j]["nYCLLYID"].ToString());
						ncGZSL = decimal.Parse(dtYCLLY.Rows[j]["dlYLSL"].ToString());
						sHCBH = dtYCLLY.Rows[j]["sHCBH"].ToString().Trim();
						sSCBM = dtYCLLY.Rows[j]["sLYBM"].ToString().Trim();

						sCCPH = dtYCLLY.Rows[j]["sCCPH"].ToString().Trim();
						sYCLBH = dtYCLLY.Rows[j]["sYCLBH"].ToString().Trim();
						// The department must map to exactly one warehouse with nHCZT = 1; none or
						// several stops the whole run with an alert. That warehouse becomes the
						// surplus transfer target.
						SQLCmd = " select sHCBH from stHCDA where nHCZT=1 and   sSSBMBH = '"+SqlText(sSCBM)+"' ";
						dtDept = new PublicAccess().PublicSearchDataTable(SQLCmd);
						if (dtDept.Rows.Count==1)
							mdhcbh = dtDept.Rows[0]["sHCBH"].ToString().Trim();
						else
						{

							string msg2 = "<script language= javascript>alert('领用部门"+ScriptText(sSCBM)+"所对应的生产线仓库定义有误!');</script>";
							Response.Write(msg2);
							return;
						}
						// ncDQKCSL is consumed row by row: what remains after each posting is
						// available for the next matching row and finally becomes the surplus.
						if (ncDQKCSL >= ncGZSL)
							ncDQKCSL = ncDQKCSL - ncGZSL;
						else
						{
							ncGZSL = ncDQKCSL;
							ncDQKCSL = 0;
						}

						// A result of -101 is reported as the requested quantity exceeding what
						// the warehouse can issue; any other negative value is reported as a
						// general posting failure.
						x = new stYCLLYDB().nstYCLLY_GZ(nYCLLYID,ncGZSL);
						if (x==-101)
						{ 
							string msg2 = "<script language= javascript>alert('领料数量大于该仓库可出库数量，过帐不成功!');</script>";
							Response.Write(msg2);
							return;
						}
						else if (x<0)
						{
							string msg2 = "<script language= javascript>alert('过帐失败!');</script>";
							Response.Write(msg2);
							return;			
						}
					}//end for (int j=0;j<dtYCLLY.Rows.Count;j++)


					#region 多余设置换仓
					// Surplus moves from the line's warehouse to the production-line warehouse
					// found above; when the line has no warehouse, grid cell 15 is used instead.
					if (ncDQKCSL>0)//多余仓库的自动放到仓库中
					{
						// The quantity is narrowed to Single to fit the record's dlZCSL field.
						stJYMX.dlZCSL =(Single)ncDQKCSL;
						stJYMX.dtXTSJ = System.DateTime.Now;
						stJYMX.dtZCRQ = System.DateTime.Today;
						stJYMX.nYCLZCID = 0;
						stJYMX.nZCZT = 0;
						stJYMX.sLYHCBH = sHCBH;
						if (stJYMX.sLYHCBH.Trim().Length==0)
							stJYMX.sLYHCBH = ResultGrid.Items[i].Cells[15].Text.Trim();

						stJYMX.sMDHCBH = mdhcbh;
					
						stJYMX.sYCLBH = sYCLBH;
						stJYMX.sYHID = Session["sUserName"].ToString();
						stJYMX.sZCBZ = "多领料系统自动转仓";
						// A new serial is drawn for each transfer.
						stJYMX.sZCDH = new CodingRuleDB().sGetSerial(3, "stYCLZC");
						stJYMX.sZCPH = sCCPH;
						stJYMX.sZCRY = "系统自动转仓";

						// The ID returned by InsertRecord is passed to sp_stYCLZC_GZ, so the
						// transfer is posted right after it is created.
						x = new stYCLZCDB().InsertRecord(stJYMX);
						SQLCmd = " exec sp_stYCLZC_GZ "+x.ToString();
						new PublicAccess().SQLExecute(SQLCmd);
					}

					#endregion

				}
					
				
			}
			myDataGridBind(0,0);
		}

		private void txtYLBH_TextChanged(object sender, System.EventArgs e)
		{
		
		}

	

		/// <summary>
		/// Sets chkSelect on every row of the current page only, since ResultGrid.Items holds just
		/// the displayed rows; the cast expects each row to have that control.
		/// </summary>
		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			bool selected;
			selected = ckbSelectAll.Checked;
			for(int i=0;i<ResultGrid.Items.Count;i++)
				((CheckBox)ResultGrid.Items[i].Cells[1].FindControl("chkSelect")).Checked = selected;
		}

		/// <summary>
		/// Changes the warehouse of the selected grid row only, and only if that row's checkbox is
		/// also ticked; other checked rows are ignored.
		/// </summary>
		private void btnUpdateHCBH_Click(object sender, System.EventArgs e)
		{
			// With no selected row, nothing is updated and the grid is not rebound.
			if (ResultGrid.SelectedItem == null)
				return;

			 CheckBox ckbSel = null;
			
			ckbSel=(CheckBox)ResultGrid.SelectedItem.Cells[1].FindControl("chkSelect");
			
			
			if (ckbSel != null && ckbSel.Checked )
			{
				int nYCLLYID = int.Parse(ResultGrid.SelectedItem.Cells[0].Text );
				string SQLCmd = " update  stYCLLY  set sHCBH ='"+SqlText(WarehouseList.SelectedItem.Value.Trim())+"'"
					+"  where nYCLLYID="+nYCLLYID.ToString()+" ";

				new PublicAccess().SQLExecute(SQLCmd);
			}

			myDataGridBind(0,0);
		}


	}
}
