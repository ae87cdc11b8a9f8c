/*
 * Shows records in a paged grid from one of two views, chosen by rblStatus and filtered by
 * criteria that each take effect only when their checkbox is ticked. The selected row's key is
 * kept in txtMasterCode and drives two detail grids and their cost totals. The audit buttons run a
 * stored procedure for each ticked row on the current page, then rebind. The print and Excel
 * buttons write script that opens report pages for txtMasterCode, and export sends the whole grid
 * to Excel by turning paging off for one bind.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// Web页面的摘要信息ProductQuotationListPage。该类为用户自定义代码。由于网页产生以后我们需要修改aspx文件，故
	/// 需要该类的文件最有不要再修改，而只在对应的aspx文件的有关{Usermethod}下添加或修改相关代码
	/// </summary>

	
	public class ProductQuotationListPage : PageBase
	{
		#region "窗体组件定义"
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox QuoteNoCheck;
		protected System.Web.UI.WebControls.TextBox QuoteNoFilter;
		protected System.Web.UI.WebControls.CheckBox QuoteDateCheck;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
		protected System.Web.UI.WebControls.CheckBox ProductCheck;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox QuoteDateFilter;
		protected System.Web.UI.WebControls.CheckBox CustomerCheck;
		protected System.Web.UI.WebControls.TextBox CustomerFilter;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;

		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.DataGrid ProcessGrid;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox txtCLF;
		protected System.Web.UI.WebControls.TextBox ProcessTotalBox;
		protected System.Web.UI.WebControls.TextBox txtHJ; 
		protected System.Web.UI.WebControls.Button btnPrint;
		protected System.Web.UI.WebControls.Button btnDC;
		protected System.Web.UI.WebControls.Button btnDCExcel;
		protected System.Web.UI.WebControls.RadioButtonList ZtRadioList;
		protected System.Web.UI.WebControls.CheckBox Checkbox1;
		protected System.Web.UI.WebControls.TextBox Textbox4;
		protected System.Web.UI.WebControls.TextBox ProductFilter;
		#endregion

		#region "测试数据"
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!Page.IsPostBack) 
			{
				// An AppSettings value of 2 chooses English confirm texts, and anything else
				// chooses Chinese. Int32.Parse throws if the setting is missing or not numeric.
				if(Int32.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString ())==2)
				{
					// Returning the confirm result from onclick stops the postback when the user
					// declines.
					btnCheck.Attributes ["OnClick"]="javascript:return confirm('Are you sure ？');"; 
					btnCancel.Attributes ["OnClick"]="javascript:return confirm('Are you sure ？');"; 
				}
				else
				{
					btnCheck.Attributes ["OnClick"]="javascript:return confirm('确认核准？');"; 
					btnCancel.Attributes ["OnClick"]="javascript:return confirm('确认取消核准？');"; 
				}
				//语句转换
				LanguageChange myLC =new LanguageChange(); 
				myLC.WriteControlText (this);
				myLC.ReadControlText (this);//从数据字典表显示控件标题
                // The first view is filtered to today's date, written with the culture's short
                // date pattern and compared by equality in the SQL.
                QuoteDateCheck.Checked =true;
				QuoteDateFilter.Text=System.DateTime.Today.ToString("d");

				myDataGridBind (0,0);
			}
		}
		#endregion

		#region 覆写基类属性和方法
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			//用户运行前初始化窗体
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			this.ZtRadioList.SelectedIndexChanged += new System.EventHandler(this.rblZT_SelectedIndexChanged);
			this.btnDCExcel.Click += new System.EventHandler(this.btnDCExcel_Click);
			this.btnDC.Click += new System.EventHandler(this.btnDC_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region "加载数据集"
		private static string SqlText(string sValue)
		{
			return sValue==null ? "" : sValue.Replace("'","''");
		}

		/// <summary>
		/// Escapes text for a quoted JavaScript string inside a script block. Backslashes are
		/// escaped first so later escapes are not doubled. &lt;, &gt; and &amp; become hex escapes,
		/// so the text holds none of them literally, and line breaks, including U+2028 and U+2029,
		/// become escapes; a'b becomes a\'b.
		/// </summary>
		private static string ScriptText(string sValue)
		{
			if(sValue==null) return "";
			return sValue.Replace("\\","\\\\").Replace("'","\\'").Replace("\"","\\\"")
				.Replace("<","\\x3c").Replace(">","\\x3e").Replace("&","\\x26")
				.Replace("\r","\\r").Replace("\n","\\n")
				.Replace("\u2028","\\u2028").Replace("\u2029","\\u2029");
		}

		/// <summary>
		/// Index 0 reads v_smCPBJ, and any other index, -1 included, reads v_smCPBJ01. "where 1=1"
		/// lets every active filter be appended with "and" in any combination. Text filters are
		/// prefix matches, and the date filter is an exact match.
		/// </summary>
		private void myDataGridBind (int nPageIndex,int nRowIndex)
		{
			//来源于视图
			string sView ="v_smCPBJ";
			if(rblStatus.SelectedIndex ==0)
				sView ="v_smCPBJ";
			else
				sView ="v_smCPBJ01";
			string s =" SELECT nCPBJID, sBJDH, sKHBH, sKHJC, sCPBH, sCPJC, dlBJDJ, sSKBZ, nZDDGL,       sCPDW, sXSY, dtBJRQ, sYHID, dtXTSJ, sJHQZQ,dlYLBL,dlJGBL,dlGLFBL FROM   "+sView+" where 1=1 " ;
			if(QuoteNoCheck.Checked ==true)
				s=s+ " and sBJDH  like  '"+SqlText(QuoteNoFilter.Text) +"%' ";
			if(QuoteDateCheck.Checked ==true)
				s=s+ " and dtBJRQ = '"+SqlText(QuoteDateFilter.Text) +"' ";
			if(ProductCheck.Checked ==true)
				s=s+ " and ( sCPBH like  '"+SqlText(ProductFilter.Text) +"%' or  sCPJC like  '"+SqlText(ProductFilter.Text) +"%'  ) ";
			if(CustomerCheck.Checked ==true)
				s=s+ " and sKHBH  like  '"+SqlText(CustomerFilter.Text) +"%' ";
			if(Checkbox1.Checked ==true)
				s=s+ " and sXSY  like  '"+SqlText(Textbox4.Text) +"%' ";


			s=s+"  order by nCPBJID "; 
			DataTable myDT=new PublicAccess().PublicSearchDataTable(s);
			ResultGrid.DataSource =myDT;			
			// Out-of-range pages fall back to page 0; if DataBind still throws, it is retried at
			// page 0.
			if(ResultGrid.PageCount> nPageIndex)
				ResultGrid.CurrentPageIndex=nPageIndex;
			else
				ResultGrid.CurrentPageIndex=0;

			try
			{ResultGrid.DataBind();}
			catch
			{ResultGrid.CurrentPageIndex=0;ResultGrid.DataBind();}

			// If the requested row is past the end, the first row is selected. An empty grid keeps
			// txtMasterCode at "0", so the detail grids bind empty and the totals show 0.0000.
			if(ResultGrid.Items.Count  > nRowIndex)
				ResultGrid.SelectedIndex =nRowIndex ;
			else
				if(ResultGrid.Items.Count >0)
					ResultGrid.SelectedIndex =0;
			txtMasterCode.Text="0";
			
			if(ResultGrid.Items.Count >0)
				if(ResultGrid.SelectedItem ==null)
                    txtMasterCode.Text="0";
				else
					txtMasterCode.Text=ResultGrid.SelectedItem.Cells[0].Text;
			myDataGridBindDetail (int.Parse(txtMasterCode.Text));
			// Auditing is offered only for status index 0; unaudit, print and Excel report are
			// offered only for index 1.
			btnCheck.Enabled=rblStatus.SelectedIndex ==0;
			btnCancel.Enabled=rblStatus.SelectedIndex ==  1;
			btnPrint.Enabled=rblStatus.SelectedIndex ==  1;
			btnDCExcel.Enabled=rblStatus.SelectedIndex ==  1;
		}
		#endregion

		#region "记录操作"
		/// <summary>
		/// Sums the text of cell 6 in each dgdDetail row and cell 4 in each ProcessGrid row, and
		/// decimal.Parse throws on a blank or unparsable cell. The totals are shown with four
		/// decimals: 12.5 and 3 give 15.5000 and 3.0000, with a grand total of 15.5000.
		/// </summary>
		public void myDataGridBindDetail (int nCPBJID)
		{
			decimal dlCLF =new decimal(0);
			decimal dlGGF =new decimal(0);
			string s ="SELECT nYLQDID, nCPBJID, sYLBH, sYLJC, sYLGG, sYLLB, sZZCS, sKCDW, dlDWYH,       dlKCDJ, dlYLCB FROM v_smCPBJYLQD where nCPBJID ="+nCPBJID.ToString ()+" order by sYLBH ";  
			DataTable myDT=new PublicAccess().PublicSearchDataTable(s);
			dgdDetail.DataSource =myDT;
			dgdDetail.DataBind () ;
			for( int i=0;i< dgdDetail.Items.Count  ;i++)//单元格费用合计
				dlCLF +=decimal.Parse(dgdDetail.Items[i].Cells[6].Text ); 

			s =" SELECT nGXQDID, nCPBJID, sCPBH, sGXBH, sGXMC, nJGCS, nJGSX, dlDWCB,       dlJGF FROM smCPBJGXQD where nCPBJID = "+nCPBJID.ToString ()+" order by nJGSX ";  
			myDT=new PublicAccess().PublicSearchDataTable(s);
			ProcessGrid.DataSource =myDT;
			ProcessGrid.DataBind () ;
			for( int i=0;i< ProcessGrid.Items.Count  ;i++)//单元格工序费用合计
				dlGGF +=decimal.Parse(ProcessGrid.Items[i].Cells[4].Text ); 

			txtCLF.Text=dlCLF.ToString ("n4");
			ProcessTotalBox.Text=dlGGF.ToString ("n4");
			txtHJ.Text=(dlGGF+dlCLF).ToString ("n4");
		}	
		#endregion 

		#region "数据链表操作"
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Rebinds only the detail grids; the master grid and its page are left as they are.
			txtMasterCode.Text=ResultGrid.SelectedItem.Cells[0].Text;
			myDataGridBindDetail (int.Parse(txtMasterCode.Text));
		}
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind (e.NewPageIndex,0);
		}
        /// <summary>
        /// Scans only the rows on the current page for a ticked chkSelect in cell 3. Value 1 runs
        /// sp_smCPBJ_Audit with the key and session user name, and 0 runs sp_smCPBJ_UnAudit. Each
        /// row has its own try, so a failure is silently skipped and later rows still run. The grid
        /// then rebinds on the same page at row 0.
        /// </summary>
        private void smCPBJAudit(int nCPBJZT)
		{
			string sUpdate="";
			int nID=0;
			CheckBox ckb =null;
			for(int i=0;i<ResultGrid.Items.Count;i++)
			{
				try
				{
					ckb =(CheckBox)ResultGrid.Items[i].Cells[3].FindControl("chkSelect");
					if(ckb!=null && ckb.Checked  )
					{ 
						nID =int.Parse(ResultGrid.Items[i].Cells[0].Text );
						if(nCPBJZT==0)
							sUpdate =" exec sp_smCPBJ_UnAudit "+nID.ToString ()+" ";
						if(nCPBJZT==1)
							sUpdate =" exec sp_smCPBJ_Audit  "+nID.ToString ()+",'"+SqlText(Session["sUserName"].ToString())+"'  ";
						new  PublicAccess().SQLExecute (sUpdate); 
					}
				}
				catch{}
			} 
			myDataGridBind(ResultGrid.CurrentPageIndex,0);
		}
		#endregion 

		#region "用户自定义程序--Begin"
		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			smCPBJAudit(1);
		}
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			smCPBJAudit(0);
		} 
		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0); 
		}
		/// <summary>
		/// Switching status changes the source view, so the grid restarts at page 0.
		/// </summary>
		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			myDataGridBind(0,0);
		}
		/// <summary>
		/// A "0" key passes the length check. The page number and line count must parse as ints,
		/// and otherwise an alert shows the escaped input. Both values and the key are passed in
		/// the query string of a window named "report".
		/// </summary>
		private void btnPrint_Click(object sender, System.EventArgs e)
		{
		    //成品成本明细表打印预览
			//菜单中的参数
			//主单ID nCPBJID int

			if(txtMasterCode.Text.Trim().Length == 0 )
				return;
			// int 页码
			try
			{int.Parse (txtPageNo.Text);}
			catch
			{
				string sStr="<script language= javascript>alert('Invalid PageNO："+ScriptText(txtPageNo.Text) +"');</script>" ;
				Response.Write (sStr );
				return; 
			}
			// int 行数
			try
			{int.Parse (txtLines.Text);}
			catch
			{
				string sStr="<script language= javascript>alert('Invalid Lines："+ScriptText(txtLines.Text)+"');</script>" ;
				Response.Write (sStr );
				return; 

			}
			string sPath ="<script language='JavaScript'>";
			sPath =sPath+"\twindow.open ('rptCPCBFX.aspx?nCPBJID=" +ScriptText(txtMasterCode.Text) +"&nPageNo="+ScriptText(txtPageNo.Text) +"&nLineNumber="+ScriptText(txtLines.Text)+"', 'report','') </script>";
			Response.Write (sPath );
		}
		/// <summary>
		/// With paging off, the bind puts every filtered row into the grid before export. Paging is
		/// then restored and the grid rebound at page 0. The file name is "CPBJ" plus today's short
		/// date.
		/// </summary>
		private void btnDC_Click(object sender, System.EventArgs e)
		{
			ResultGrid.AllowPaging =false;
			myDataGridBind(0,0);
			ExportExcel.exportToExcel (Response,Server,ResultGrid,"CPBJ"+System.DateTime.Today.ToString("d"));
			ResultGrid.AllowPaging =true;
			myDataGridBind(0,0);      
		}
		private void btnDCExcel_Click(object sender, System.EventArgs e)
		{
			if(txtMasterCode.Text.Trim().Length ==0)
				return;
			string sPath ="<script language='JavaScript'>";
			// Fixed page 1 and 1000 lines are sent, and nZT is ZtRadioList's index, which is -1
			// when nothing is selected.
			sPath =sPath+"\twindow.open ('rptCPCBFXtoExcel.aspx?nCPBJID=" +ScriptText(txtMasterCode.Text) +"&nPageNo=1&nLineNumber=1000&nZT="+ZtRadioList.SelectedIndex .ToString ()+"', 'report','') </script>";
			Response.Write (sPath );		
		}

		private void rblZT_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{

		}
		#endregion
	}
}
