/*
 * Lists pending rows of v_stTLDYL (nYCLLYZT = 0), limited to the departments allowed by the
 * session's nLeaderID and narrowed by the search boxes and two checkbox-gated dropdowns. Search,
 * paging, delete and export all end in myDataGridBind, which rebuilds the SQL from the current
 * control values, binds dgd and picks a page and row. btnLY and btnBTDLY each show a user control
 * and hide ddlSCBM and ddlWLY until the next bind. btnPrintLYB opens a report window with the
 * filter values.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess.DB;
using DataAccess.Stru ;
using DataAccess;

namespace Web2004
{
	/// <summary>
	/// MaterialIssueHostForm 的摘要说明。
	/// </summary>
	public class MaterialIssueHostForm : PageBase
	{
        public UCprTLDforLY UCprTLDforLY1;
		public Web2004.UCprBLDforLY UCprBLDforLY1;

		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.DataGrid dgd;
		
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtGZDH;
		protected System.Web.UI.WebControls.TextBox txtCCRQ;
		protected System.Web.UI.WebControls.TextBox txtCCPH;
		protected System.Web.UI.WebControls.TextBox txtLYRY;
		protected System.Web.UI.WebControls.Button btnLY;
		protected System.Web.UI.WebControls.TextBox txtLLDBH;
        protected System.Web.UI.WebControls.DropDownList ddlSCBM;
		protected System.Web.UI.WebControls.CheckBox ckbSCBM;
		protected System.Web.UI.WebControls.DropDownList ddlWLY;
		protected System.Web.UI.WebControls.CheckBox ckbWLY;
		protected System.Web.UI.WebControls.Button btnPrintLYB;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.Button btnBTDLY;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.Label lblCaption;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
		if (!this.Page.IsPostBack)
		{
			 

			// Only the setting value 2 gives the English prompt and any other number gives the
			// Chinese one; a missing or non-numeric value throws here.
			if( int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())  ==2 )
			 this.btnDelete .Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
			 else
			this.btnDelete .Attributes["OnClick"]="javascript:return confirm('确认删除？');";


		   //语言	 	
			  LanguageChange mlanguage = new LanguageChange();
			  mlanguage.WriteControlText(this);
			  mlanguage.ReadControlText(this);


			// Today's date in the current culture's short format becomes the default filter, so
			// the first bind shows only rows whose dtCCRQ equals today.
			txtCCRQ.Text =System.DateTime.Today.ToString("d"); 
			txtLYRY.Text =Session["sUserName"].ToString ();

			new  DataTools().myBindWLY(ddlWLY);
			//绑定生产部门
			new MainProc().DeptBind(this.ddlSCBM ,-1," and DeptType=1 ");	
			myDataGridBind(0,0);
		}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
			this.CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.txtGZDH.TextChanged += new System.EventHandler(this.txtGZDH_TextChanged);
			this.ckbSCBM.CheckedChanged += new System.EventHandler(this.ckbSCBM_CheckedChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnLY.Click += new System.EventHandler(this.btnSL_Click);
			this.btnBTDLY.Click += new System.EventHandler(this.btnBTDLY_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.btnPrintLYB.Click += new System.EventHandler(this.btnPrintLYB_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// 绑定记录
		/// </summary>
		public void myDataGridBind(int nPageIndex,int nRowIndex)
		{
		   //启动部门和物料员
			this.ddlSCBM.Visible =true;this.ddlWLY.Visible =true;

			string stDBSqlCmd;
			DataTable dt;


			//dgd绑定
			string stRight1=" and sLYBM in (select Deptcode from a_dept where  ( nFGSID ="+Session["nLeaderID"].ToString() +" or "+Session["nLeaderID"].ToString() +" = 0 ))" ;
			
			 // stRight1 keeps rows whose sLYBM is a department with nFGSID equal to the session's
			 // nLeaderID; when nLeaderID is 0 its second test reads 0 = 0 and every department
			 // passes.
			 stDBSqlCmd=" SELECT nYCLLYID, sLYRY, dtCCRQ, sCCPH, sGZDBH, sLLDBH, nTLDID, sYCLBH, dlYLSL,dlYLQKCL, sHCBH, sLYBM, sYHID, dtXTSJ, nYCLLYZT, nLYLB, nGZDID, sYLJC, sKCDW, ZWSM, dtJHRQ,sWLYBH ,sWLYMC,sKHDH ,dlDJSL,sSFHB  FROM v_stTLDYL where nYCLLYZT=0 "+stRight1;
			// txtYLBH is a prefix match on sYCLBH or sYLJC, the other text filters match anywhere
			// in the value, and txtCCRQ must equal dtCCRQ exactly.
			if (this.txtYLBH .Text.Trim ().Length>0)
				stDBSqlCmd=stDBSqlCmd+ " and  ( sYCLBH like '"+this.txtYLBH.Text.Replace("'","''")+"%' or  sYLJC like '"+this.txtYLBH.Text.Replace("'","''")+"%' ) ";
	
			if (this.txtLLDBH .Text.Trim ().Length>0)
				stDBSqlCmd=stDBSqlCmd+ " and sLLDBH like '%"+this.txtLLDBH.Text.Replace("'","''")+"%'";

			if (this.txtCCPH .Text.Trim ().Length>0)
				stDBSqlCmd=stDBSqlCmd+ " and sCCPH like '%"+this.txtCCPH.Text.Replace("'","''")+"%'";

			if (this.txtCCRQ .Text.Trim ().Length>0)
				stDBSqlCmd=stDBSqlCmd+ " and dtCCRQ = '"+this.txtCCRQ.Text.Replace("'","''")+"'";
			if (this.txtGZDH .Text.Trim ().Length>0)
				stDBSqlCmd=stDBSqlCmd+ " and sGZDBH like '%"+this.txtGZDH.Text.Replace("'","''")+"%'";			

			if (this.ckbSCBM.Checked ==true)
				stDBSqlCmd=stDBSqlCmd+ " and sLYBM = '"+this.ddlSCBM.SelectedItem.Value.Replace("'","''")+"'";			

			if (this.ckbWLY.Checked ==true)
				stDBSqlCmd=stDBSqlCmd+ " and sWLYBH = '"+this.ddlWLY.SelectedItem.Value.Replace("'","''")+"'";			

			stDBSqlCmd=stDBSqlCmd+" order by sCCPH, sYCLBH,dtJHRQ,sWLYBH    ";

			dt=new PublicAccess().PublicSearchDataTable(stDBSqlCmd);
			dgd.DataSource=dt;
			

			// PageCount is read before DataBind, so it still reflects the previous binding; when
			// the requested page does not exist in the new result, DataBind throws and the catch
			// retries on page 0.
			if(dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex=nPageIndex;
			else
				dgd.CurrentPageIndex=0;

			try
			{
			  dgd.DataBind();
			}
			catch
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();
			}
			// Falls back to row 0 when nRowIndex is past the end of the page, and leaves
			// SelectedIndex unchanged on an empty page. Example: nRowIndex 5 with 3 items selects
			// row 0.
			if (dgd.Items.Count>nRowIndex)
				dgd.SelectedIndex=nRowIndex;
            else if( dgd.Items.Count>0 )
				dgd.SelectedIndex=0;
			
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
		  // Hands the current filter texts to UCprTLDforLY1; the next myDataGridBind makes the
		  // hidden dropdowns visible again.
		  UCprTLDforLY1.setDataInit(this.txtCCRQ.Text ,this.txtCCPH.Text ,this.txtLYRY .Text ,this.txtGZDH.Text ,this.txtLLDBH.Text );
			this.UCprTLDforLY1.Visible  =true;
			this.ddlSCBM .Visible =false;
			this.ddlWLY.Visible=false;

		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
		  
			int nID=0;
			System.Web .UI .WebControls.CheckBox  cbSelect=null;			
			
			// The checkbox is looked up in cell 1 and the ID is read from cell 0. An exception on
			// one row is swallowed, so the remaining checked rows are still logged and deleted.
			for(int i=0;i<dgd.Items.Count;i++)
			{
				try
				{
					cbSelect=(CheckBox)dgd.Items[i].Cells[1].FindControl ("chkSelect");
					
					if (cbSelect!=null  && cbSelect.Checked==true )
					{
						nID=int.Parse(dgd.Items[i].Cells[0].Text);

						//更新日志
						new DataDictionaryDB().WriteLog(Session["nUserID"].ToString() ,"stYCLLY"  ,nID.ToString (),"删除前的值");

						new stYCLLYDB().DeleteRecord (nID);
							
					}
				}
				catch
				{}

			}

			myDataGridBind(0,0);

		}

		private void ckbSCBM_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		private void txtGZDH_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void btnPrintLYB_Click(object sender, System.EventArgs e)
		{
			 // pageNo must parse and be at least 1, while lines only has to parse; each failure
			 // writes an alert with the typed text passed through JsEncode and stops.
			 int pageNo=0  ;
			try
			{
				 pageNo=int.Parse (this.txtPageNo.Text );			
			}
			catch
			{
				string stOut="<script language= javascript>alert('Invalid PageNO："+JsEncode(this.txtPageNo .Text) +"');</script>";
				Response.Write(stOut);
				return;
			}
			 int lines=0  ;
			try
			{
				 lines=int.Parse (this.txtLines .Text )  ;	
                
			}
			catch
			{
				string stOut="<script language= javascript>alert('Invalid Lines："+JsEncode(this.txtLines.Text)  +"');</script>";
				Response.Write(stOut);
				return;
			}
			if (pageNo <1)
			{
				string stOut="<script language= javascript>alert('Invalid PageNO："+JsEncode(this.txtPageNo .Text) +"');</script>";
				Response.Write(stOut);
				return;
			}

			string stClass="";
			/////打印
			string stParameter="?dtDate="+HttpUtility.UrlEncode(this.txtCCRQ .Text)+"&sMaterialerCode="+this.ddlWLY .SelectedItem.Value  .Trim() ;				
			stParameter=stParameter+ "&lblClass="+stClass+"&nPageNo="+pageNo.ToString ()+"&nLineNumber="+lines.ToString ()+"&sREF_NO="+HttpUtility.UrlEncode(this.txtCCPH .Text) ;
			stParameter=stParameter+	 "&sDept="+this.ddlSCBM .SelectedItem .Value.Trim();
			stParameter=stParameter+	 "&sMaterialer="+this.ddlWLY .SelectedItem .Text .Trim();
			
			
			string stOut2="<script language='JavaScript'>";
			// JsEncode is applied because the URL sits inside a single-quoted script literal; the
			// target name 'report' makes later prints reuse one window.
			stOut2=stOut2+"	window.open ('rptStockOutSum.aspx"+JsEncode(stParameter)+"', 'report') </script>";
			Response.Write(stOut2);
		}

        
		/// <summary>
		/// Escapes text for a quoted JavaScript literal inside a script block. Backslashes are
		/// doubled first so that the backslashes added by the later replacements are not doubled
		/// again. The characters &lt; and &gt; become \x3c and \x3e so the text cannot close the
		/// script element. Example: a'&lt;b becomes a\'\x3cb, and null gives an empty string.
		/// </summary>
		private static string JsEncode(string s)
		{
			if (s == null) return "";
			return s.Replace("\\","\\\\").Replace("'","\\'").Replace("\"","\\\"").Replace("<","\\x3c").Replace(">","\\x3e").Replace("\r","\\r").Replace("\n","\\n");
		}

		private void btnBTDLY_Click(object sender, System.EventArgs e)
		{
		 
		   UCprBLDforLY1.setDataInit() ;
			this.UCprBLDforLY1.Visible  =true;
			this.ddlSCBM .Visible =false;
			this.ddlWLY.Visible=false;

			
		}
		private void btnDC_Click(object sender, System.EventArgs e)
		{
			// With paging off, the rebind loads every matching row into dgd for the export, which
			// is named TLD plus today's short date. Paging is then restored and the grid rebound
			// from page 0. With no rows the method returns before exporting.
			dgd.AllowPaging =false;
			myDataGridBind(0,0);
			if (dgd .Items .Count ==0)
				return;
			ExportExcel.exportToExcel(Response,Server ,dgd,"TLD"+System.DateTime.Today.ToString("d"));
			dgd.AllowPaging =true;
			myDataGridBind(0,0);
		}
		
		
	}
}
