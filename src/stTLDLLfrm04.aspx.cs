/*
 * An ASP.NET page that lists rows of v_stTLDYL with nYCLLYZT = 0, grouped by material, filtered by
 * a date, a department, a batch text and a warehouse keeper. It posts the quantities typed into
 * the grid against the underlying records and moves any leftover to the department's warehouse
 * through a transfer record. It can also reassign sHCBH for the selected row. Page_Load fills the
 * lists and binds once. Every action re-checks the date, builds SQL with SqlText escaping and the
 * session nLeaderID scope, then rebinds through myDataGridBind(0,0). Grid cells are read by fixed
 * index, so the column order in the markup must stay as the code expects.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public class stTLDLLfrm04 : PageBase
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtCCRQ;
		protected System.Web.UI.WebControls.TextBox txtCCPH;
		protected System.Web.UI.WebControls.DropDownList ddlSCBM;
		protected System.Web.UI.WebControls.DropDownList ddlWLY;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.CheckBox ckbSelectAll;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.DropDownList ddlHCBH;
		protected System.Web.UI.WebControls.Button btnUpdateHCBH;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label lblCaption;

		#region  页面初始化

		/// <summary>
		/// Runs its setup only on the first request; postbacks rely on view state to keep the
		/// dropdown items and grid rows.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{

				// An AppSettings value of 2 selects English confirm prompts and any other integer
				// selects Chinese; a missing or non-numeric value makes int.Parse throw.
				if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				{
					// When confirm returns false the click is cancelled in the browser, so the
					// server-side Click handler never runs.
					btnDelete.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
					btnUpdateHCBH.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				}
				else
				{
					btnDelete.Attributes["OnClick"]="javascript:return confirm('确认？');";
					btnUpdateHCBH.Attributes["OnClick"]="javascript:return confirm('确认更改出仓编号？');";
				}

				LanguageChange ctl=new LanguageChange();
				ctl.WriteControlText(this);
				ctl.ReadControlText(this);

				// The date is formatted with the culture's short "d" pattern, and the text is
				// later put straight into SQL as a dtCCRQ literal.
				this.txtCCRQ.Text=System.DateTime.Today.ToString("d");
				DataTools dt=new DataTools();
				dt.myBindWLY(this.ddlWLY); 

				MainProc wfp=new MainProc();
				wfp.DeptBind(this.ddlSCBM,-1," and DeptType=1 ");   

				// With nLeaderID 5 this yields "nFGSID =5 or 5 = 0", which limits rows to that
				// value; with 0 the "0 = 0" clause is true and every row passes.
				string ssSCOPE=" and ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ) ";
				wfp.myBindDropDownList(ddlHCBH,"v_stHCDA","sHCMC","sHCBH"," where 1=1 " +  ssSCOPE);  
				myDataGridBind(0,0);

			}
		}

		#endregion

		#region Web Form Designer generated code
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
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{	
			this.txtYLBH.TextChanged += new System.EventHandler(this.txtYLBH_TextChanged);
			this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.ckbSelectAll_CheckedChanged);
			this.btnUpdateHCBH.Click += new System.EventHandler(this.btnUpdateHCBH_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		#region 页面代码开始   
		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, for example a'b
		/// becomes a''b; null becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		/// <summary>
		/// Rebuilds the query from the current filters, binds the grid, restores the requested page
		/// and row, then pre-fills each row's txtBCGZ box.
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
           
			try
			{
				// The parse only validates the date and its result is discarded; an invalid date
				// writes an alert and leaves the grid unchanged.
				System.DateTime.Parse(this.txtCCRQ.Text).ToString("d");
			}
			catch
			{
				string ss="<script language= javascript>alert('"+ "请输入有效的　日期格式!"+"');</script>";
				Response.Write(ss);
				return;
			}
			
			string ssCCRQ=this.txtCCRQ.Text;
			string ssSCBM=this.ddlSCBM.SelectedItem.Value.Trim();
			string ssWLY =this.ddlWLY.SelectedItem.Value.Trim();
			string ssccph =this.txtCCPH.Text.Trim();


			string ss1Scope=" and sLYBM in (select Deptcode from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))";
			string sqlstr="";

			System.Data.DataTable dt=null;
			// Sums dlYLSL and dlDJSL per group; two correlated subqueries add totals from styclkc
			// and styclsl matched on sYCLBH and shcbh, and isnull turns no match into 0.
			sqlstr=" select  sYCLBH , sYLJC ,dtCCRQ,sCCPH,sWLYMC , sKCDW, sLYBM ,sHCBH,";
			sqlstr=sqlstr+"  sum(dlYLSL) as dlYLSL,sum(dlDJSL) as  dlDJSL ,";
			sqlstr=sqlstr+"dlKCSL = isnull((select sum(dlKCSL) from styclkc where styclkc.sYCLBH=v_stTLDYL.sYCLBH and styclkc.shcbh = v_stTLDYL.shcbh ),0),";
			sqlstr=sqlstr+"dlIQCKC = isnull((select sum(nSLSL) from styclsl where styclsl.sYCLBH=v_stTLDYL.sYCLBH and styclsl.shcbh = v_stTLDYL.shcbh ),0),";
			sqlstr=sqlstr+"sSFHB from v_stTLDYL   ";
			sqlstr=sqlstr+" where  nYCLLYZT=0 and dtCCRQ = '" + SqlText(ssCCRQ)+ "'  and  sLYBM ='" +SqlText(ssSCBM) + "' ";
			if (txtYLBH.Text.Trim().Length >0)
			{
				// A prefix match on either sYCLBH or sYLJC; an empty box skips this filter.
				sqlstr=sqlstr+" and ( sYCLBH like '"+  SqlText(this.txtYLBH.Text)+ "%' or sYLJC like '"+  SqlText(this.txtYLBH.Text)+ "%' ) ";				
			}
			// sCCPH is always compared for equality, so a blank batch only matches rows whose
			// sCCPH is empty, as on the first load.
			sqlstr=sqlstr+" and sCCPH='" +SqlText(ssccph) + "'";
		  			
			sqlstr=sqlstr+ss1Scope;
			
			sqlstr=sqlstr+" and sWLY ='" +SqlText(ssWLY) + "' ";
			sqlstr=sqlstr+" group by sYCLBH , sYLJC ,dtCCRQ,sCCPH,sWLYMC , sKCDW, sLYBM ,sHCBH,sSFHB order by  sYCLBH ";
			PublicAccess pa=new PublicAccess();
			dt=pa.PublicSearchDataTable(sqlstr);

			this.dgd.DataSource=dt;
		
			// PageCount is taken from the new DataSource before binding; a page index past the end
			// falls back to 0.
			if(this.dgd.PageCount>nPageIndex)
				this.dgd.CurrentPageIndex=nPageIndex;
			else
				this.dgd.CurrentPageIndex=0;
            
			// DataBind can throw when CurrentPageIndex does not fit the new data, so it is retried
			// on page 0.
			try
			{
             this.dgd.DataBind();
			}
			catch
			{
				this.dgd.CurrentPageIndex=0;
				this.dgd.DataBind();	
			}
			// Selects the requested row if it exists, otherwise the first row; an empty grid keeps
			// its old SelectedIndex.
			if(this.dgd.Items.Count>nRowIndex)
				this.dgd.SelectedIndex=nRowIndex;
			else if(this.dgd.Items.Count>0)
				this.dgd.SelectedIndex=0;

			CheckBox chk=null; 
			TextBox txt=null; 
			for (int i = 0; i < this.dgd.Items.Count; i++)
			{
				chk=(CheckBox)this.dgd.Items[i].Cells[1].FindControl("chkSelect");
				if(chk!=null)
				{
					txt=(TextBox)this.dgd.Items[i].Cells[7].FindControl("txtBCGZ");
					// Copies the summed quantity in cell 6 into the editable box; decimal.Parse
					// throws if that cell is not a number in the current culture.
					txt.Text=decimal.Parse(this.dgd.Items[i].Cells[6].Text).ToString();
				}

			}
		}

	 	private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

  #endregion

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Paging always selects the first row of the new page.
			myDataGridBind(e.NewPageIndex,0);
		
		}

  #region  操作函数

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
						try
			{
				System.DateTime.Parse(this.txtCCRQ.Text).ToString("d");
			}
			catch
			{
				string ss="<script language= javascript>alert('"+ "请输入有效的　日期格式!"+"');</script>";
				Response.Write(ss);
				return;
			}
			// A blank batch shows an alert and does not rebind the grid.
			if (this.txtCCPH.Text.Trim().Length ==0)
			{
				string ss="<script language= javascript>alert('请输入有效的出仓批号!');</script>";
				Response.Write(ss);
			}
			else
			         myDataGridBind(0,0);
		}

		 private void btnSL_Click(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// For each checked row, spreads the typed quantity over the matching records through
		/// nstYCLLY_GZ, then sends any remainder to the department's warehouse as a posted
		/// stYCLZCDetail transfer.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.DateTime.Parse(this.txtCCRQ.Text).ToString("d");
			}
			catch
			{
				string ss="<script language= javascript>alert('"+ "请输入有效的　日期格式!"+"');</script>";
				Response.Write(ss);
				return;
			}			
			string ssCCRQ=this.txtCCRQ.Text;
			string ssSCBM=this.ddlSCBM.SelectedItem.Value.Trim();
			string ssWLY =this.ddlWLY.SelectedItem.Value.Trim();
			string ssccph =this.txtCCPH.Text.Trim();



			string sql;
			string ss1Scope=" and sLYBM in (select Deptcode from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))";
			int k=0,j=0;
			string ssYCLBH="";
			string ssLYBM="";
			string ssHCBH="";
			CheckBox chk=null; 
			TextBox txt=null; 
			string ssHCBH1="";
			decimal dlZCSL=0;
			decimal dlyl=0;
			System.Data.DataTable dt=null;
			
			System.Data.DataTable dtLYSL=null;
			string hcbh="";
			int TSRESULT=0;
			// One detail object is reused for every row; all of its fields are set again before
			// each insert.
			stYCLZCDetail st=new stYCLZCDetail();
			for (int i = 0; i < this.dgd.Items.Count; i++)
			{
                try
                {
				 // Any exception in a row shows a failure alert; the remaining rows are skipped
				 // and the grid is not rebound.
				 chk=(CheckBox)this.dgd.Items[i].Cells[1].FindControl("chkSelect");
				dlZCSL=0;
				if(chk!=null && chk.Checked )
				{

					ssYCLBH=this.dgd.Items[i].Cells[0].Text.Trim();
					// Cell 11 holds the grouped row's sHCBH, which narrows the record query below
					// and becomes the transfer source.
					ssHCBH=this.dgd.Items[i].Cells[11].Text.Trim();
					txt=(TextBox)this.dgd.Items[i].Cells[7].FindControl("txtBCGZ");
					try
					{
						dlZCSL=decimal.Parse(txt.Text);
					}
					catch
					{
						string ss="<script language= javascript>alert('"+ "请输入有效的数量!" +"');</script>";
						Response.Write(ss);	
						return;
					}
		
					// Exactly one stHCDA row with nHCZT = 1 must exist for the department; zero or
					// several rows abort with an alert.
					sql=" select sHCBH from stHCDA where nHCZT=1 and   sSSBMBH = '" +SqlText(ssSCBM)+ "' " ;
					dtLYSL=new PublicAccess().PublicSearchDataTable(sql);
					if (dtLYSL.Rows.Count==1)
						hcbh=dtLYSL.Rows[0]["sHCBH"].ToString().Trim();
					else
					{
						string ss="<script language= javascript>alert('"+ "领用部门" + ssSCBM + "所对应的生产线仓库定义有误!" +"');</script>";
						Response.Write(ss);	
						return;
					}
					// Records are ordered by ascending dlYLSL, so the smallest ones are filled
					// first.
					sql=" SELECT nYCLLYID, dlYLSL,sLYBM,sHCBH,sCCPH  from  v_stTLDYL   where nYCLLYZT=0 and dtCCRQ = '" + SqlText(ssCCRQ)+ "'  and  sLYBM ='" +SqlText(ssSCBM) + "' ";
					sql=sql+" and sYCLBH ='" + SqlText(ssYCLBH) + "' ";
					sql=sql+" and sCCPH='" +SqlText(ssccph) + "'" ;
					sql=sql+" and sHCBH ='" + SqlText(ssHCBH) + "' " ;
					sql=sql+ss1Scope;
					
					sql=sql+" and sWLY ='" +SqlText(ssWLY) + "' order by dlYLSL ";
					dt=new PublicAccess().PublicSearchDataTable(sql);	
					for(j=0;j<dt.Rows.Count;j++)
					{
						dlyl=0; 
						k=int.Parse(dt.Rows[j]["nYCLLYID"].ToString());
						dlyl=decimal.Parse(dt.Rows[j]["dlYLSL"].ToString());
						ssLYBM=dt.Rows[j]["sLYBM"].ToString().Trim();
						ssccph=dt.Rows[j]["sCCPH"].ToString().Trim();
						// With 10 typed and records of 3, 4 and 5, it posts 3 and 4, leaves 3, and
						// posts 3 against the 5. With 15 typed, all three post fully and 3 is left
						// over. Records reached after the amount is used up are posted with 0.
						if (dlZCSL>=dlyl)
							dlZCSL=dlZCSL-dlyl;
						else
						{
							dlyl=dlZCSL;
							dlZCSL=0;
						}
						TSRESULT=new stYCLLYDB().nstYCLLY_GZ(k,dlyl);
						// -101 gets its own message and any other negative result a generic one;
						// both stop further processing.
						if (TSRESULT== - 101)
						{
							string ss="<script language= javascript>alert('"+ "领料数量大于该仓库可出库数量，过帐不成功!" +"');</script>";
							Response.Write(ss);	
							return;
						}
						else if (TSRESULT<0)
						{
							string ss="<script language= javascript>alert('"+ "过帐失败!" +"');</script>";
							Response.Write(ss);	
							return;
						}
					
						//自动转出差额到固定仓库
					
					}
					// A positive remainder becomes a transfer from sHCBH to the department's
					// warehouse, numbered by sGetSerial(3, "stYCLZC").
					if (dlZCSL>0 )
					{
						st.dlZCSL=(float)dlZCSL;
						st.dtXTSJ=System.DateTime.Now;
						st.dtZCRQ=System.DateTime.Today;
						st.nYCLZCID=0;
						st.nZCZT=0;
						st.sLYHCBH=ssHCBH;
						st.sMDHCBH=hcbh;
						st.sYCLBH=ssYCLBH;
						st.sYHID=Session["sUserName"].ToString();
						st.sZCBZ="多领料系统自动转仓";
						st.sZCDH=new CodingRuleDB().sGetSerial(3, "stYCLZC");
						// ssccph now holds the last record's sCCPH, which the query forced to
						// equal the filter value.
						st.sZCPH=ssccph;
						st.sZCRY="系统自动转仓";
						// j is reused to hold the value returned by InsertRecord, which is passed
						// to sp_stYCLZC_GZ.
						j=new stYCLZCDB().InsertRecord(st);

						sql=" exec sp_stYCLZC_GZ " + j.ToString();
						new PublicAccess().SQLExecute(sql);
					
					}
				}
                }
                catch
                {
					string ss="<script language= javascript>alert('"+ "过帐失败!" +"');</script>";
					Response.Write(ss);	
					return;
				}
			}
			// Rebinds once after every checked row has been processed.
			myDataGridBind(0,0);
		}

		private void txtYLBH_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void ckbSelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
		 // Sets chkSelect in every row on the current page to match the header box.
		 bool ss=ckbSelectAll.Checked;
			for (int i = 0; i < this.dgd.Items.Count; i++)
				((CheckBox)this.dgd.Items[i].Cells[1].FindControl("chkSelect")).Checked=ss;
	
		}

		/// <summary>
		/// Acts only on the selected row, and only if its box is checked. It sets sHCBH in stYCLLY
		/// to the ddlHCBH value for every matching record. This query does not filter on sHCBH, so
		/// records of every warehouse for that material change.
		/// </summary>
		private void btnUpdateHCBH_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.DateTime.Parse(this.txtCCRQ.Text).ToString("d");
			}
			catch
			{
				string ss="<script language= javascript>alert('"+ "请输入有效的　日期格式!"+"');</script>";
				Response.Write(ss);
				return;

			}
		
			string ssCCRQ=this.txtCCRQ.Text;
			string ssSCBM=this.ddlSCBM.SelectedItem.Value.Trim();
			string ssWLY =this.ddlWLY.SelectedItem.Value.Trim();
			string ssccph =this.txtCCPH.Text.Trim();

			string ss1Scope=" and sLYBM in (select Deptcode from a_dept where  ( nFGSID =" + Session["nLeaderID"].ToString() + " or " + Session["nLeaderID"].ToString() + " = 0 ))";

			// With no selected row it returns without rebinding.
			if(this.dgd.SelectedItem==null)
				return;

			CheckBox chk=null; 
			int k=0;
			string sql="",ssYCLBH="";
			System.Data.DataTable dt=null;

			chk=(CheckBox)this.dgd.SelectedItem.Cells[1].FindControl("chkSelect");
			if(chk!=null && chk.Checked )
			{
				ssYCLBH=this.dgd.SelectedItem.Cells[0].Text.Trim();
				sql=" SELECT nYCLLYID, dlYLSL,sLYBM,sHCBH,sCCPH  from  v_stTLDYL   where nYCLLYZT=0 and dtCCRQ = '" + SqlText(ssCCRQ)+ "'  and  sLYBM ='" +SqlText(ssSCBM) + "' ";
				sql=sql+" and sYCLBH ='" + SqlText(ssYCLBH) + "' ";
				sql=sql+" and sCCPH='" +SqlText(ssccph) + "'" ;
				sql=sql+ss1Scope;
					
				sql=sql+" and sWLY ='" +SqlText(ssWLY) + "' order by dlYLSL ";
				dt=new PublicAccess().PublicSearchDataTable(sql);	
				for(int j=0;j<dt.Rows.Count;j++)
				{
					
					k=int.Parse(dt.Rows[j]["nYCLLYID"].ToString());
					sql=" update  stYCLLY  set sHCBH ='" +SqlText(this.ddlHCBH.SelectedItem.Value.Trim()) + "'  where nYCLLYID=" + k.ToString()  + " " ; 
					new PublicAccess().SQLExecute(sql);	
				}
			}
			myDataGridBind(0,0);
		}
		public stTLDLLfrm04()
		{
		}
}
}
#endregion
