/*
 * Lists job orders in JobOrderGrid, filtered by optional checkbox criteria and by the status
 * chosen in rblStatus, and shows the material rows of the selected order in MaterialGrid,
 * optionally narrowed to one group from GroupDropDown. myDataGridBind builds and runs the order
 * query, picks a page and row, and stores the selected order's ID (cell 0) as text in
 * txtMasterCode. It then rebuilds the group list and the material grid for that ID. txtMasterCode
 * is the state shared by every later handler: audit and unaudit, printing, material paging, group
 * changes and file viewing all read the order ID from it. An audit or unaudit runs a stored
 * procedure and then refilters the grid to that order under its new status.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using DataAccess.DB;

namespace Web2004
{
	public class JobOrderAuditPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid JobOrderGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.CheckBox OrderCodeCheckBox;
		protected System.Web.UI.WebControls.TextBox OrderCodeBox;
		protected System.Web.UI.WebControls.CheckBox ProductionDateCheckBox;
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected System.Web.UI.WebControls.TextBox TextBox2;
	
		protected System.Web.UI.WebControls.CheckBox ProductCheckBox;
		protected System.Web.UI.WebControls.TextBox TextBox3;
		protected System.Web.UI.WebControls.RadioButtonList rblStatus;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnCheck;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.TextBox txtMasterCode;
		protected System.Web.UI.WebControls.TextBox ProductionDateBox;
		protected System.Web.UI.WebControls.CheckBox CustomerCodeCheckBox;
		protected System.Web.UI.WebControls.TextBox CustomerCodeBox;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid MaterialGrid;
		protected System.Web.UI.WebControls.CheckBox JobCodeCheckBox;
		protected System.Web.UI.WebControls.TextBox JobCodeBox;
		protected System.Web.UI.WebControls.Button btnPrintTLD;
		protected System.Web.UI.WebControls.TextBox txtLines;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox txtPageNo;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.Button ViewMaterialInfoButton;
		protected System.Web.UI.WebControls.CheckBox GroupCheckBox;
		protected System.Web.UI.WebControls.DropDownList GroupDropDown;
		protected System.Web.UI.WebControls.Button btnViewFile;
		protected System.Web.UI.WebControls.TextBox ProductBox;
	

 

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if(!this.Page.IsPostBack) 
			{
				// Attributes are set only on the first request because they persist in view state.
				// When confirm returns false, the postback is cancelled and the server Click
				// handler does not run. A setting value of 2 selects the first pair of prompt
				// texts; any other number selects the second pair.
				if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
				{
					btnCheck.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
					btnCancel.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				}
				else
				{
					btnCheck.Attributes["OnClick"]="javascript:return confirm('确认核准？');";
					btnCancel.Attributes["OnClick"]="javascript:return confirm('确认取消核准？');";
				}
				new LanguageChange().WriteControlText(this);
				new LanguageChange().ReadControlText(this);
				// The default filter is today's production date, written with the current
				// culture's short date pattern. The query compares this text exactly against
				// dtSCRQ.
				this.ProductionDateCheckBox.Checked =true;
				this.ProductionDateBox.Text=System.DateTime.Today.ToString("d");
				myDataGridBind(0,0);
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.JobOrderGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.JobOrderGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
			this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnPrintTLD.Click += new System.EventHandler(this.btnPrintTLD_Click);
			this.ViewMaterialInfoButton.Click += new System.EventHandler(this.btnYLXX_Click);
			this.GroupDropDown.SelectedIndexChanged += new System.EventHandler(this.ddlGC_SelectedIndexChanged);
			this.btnViewFile.Click += new System.EventHandler(this.btnViewFile_Click);
			this.MaterialGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Rebinds the order grid at the requested page and row, falling back to 0 for either one.
		/// It then cascades into the group list and the material grid for the order it selects.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sTable="";
			// Status index 0 reads v_prGZD. Every other index, including a third one, reads
			// v_prGZD01.
			if(this.rblStatus.SelectedIndex==0)
				sTable="v_prGZD";
			else
				sTable="v_prGZD01";
			
			string strSQL=" SELECT nGZDID, sGZDBH, nMPSID, nDDID, nDDLB, sDDBH, sKHDH, sCPBH, nSCSL, "+
						  "      sDW, dtSCRQ, sKHJC, nWCSL, sZDRY, dtZDRQ, nGZDZT, nBOMZDID, sYHID, "+
						  "      dtXTSJ, nSYDW, ZWSM, sCPJC,sSCDWMC,sCPDW,sSCBM,dtJHRQ  FROM "+sTable;
			// Restricts rows to nSYDW equal to the session's nLeaderID, unless that value is 0,
			// which matches every row. For example, nLeaderID 5 gives "where ( nSYDW =5 or 5 = 0
			// )".
			string strWhere=" where ( nSYDW ="+Session["nLeaderID"].ToString()+" or "+Session["nLeaderID"].ToString()+" = 0 ) ";
			strSQL=strSQL+strWhere;

			// Each checked criterion adds an AND prefix match with single quotes doubled. For
			// example, "AB" becomes "like 'AB%'".
			if(this.JobCodeCheckBox.Checked)
				strSQL=strSQL+" and sGZDBH  like  '"+JobCodeBox.Text.Replace("'","''")+"%' ";

			if(this.OrderCodeCheckBox.Checked)
				strSQL=strSQL+" and sDDBH  like  '"+OrderCodeBox.Text.Replace("'","''")+"%' ";
		

			// The production date is matched exactly, not as a prefix.
			if(this.ProductionDateCheckBox.Checked)
				strSQL=strSQL+" and dtSCRQ = '"+ProductionDateBox.Text.Replace("'","''")+"' ";

		
			if(this.ProductCheckBox.Checked)
			{
				// Product text is matched as a prefix against either the code column or the sCPJC
				// column.
				strSQL=strSQL+" and ( sCPBH like  '"+ProductBox.Text.Replace("'","''")+"%' or  sCPJC like  '"+ProductBox.Text.Replace("'","''")+"%'  ) ";
			}
			if(this.CustomerCodeCheckBox.Checked)
				strSQL=strSQL+" and sKHDH  like  '"+CustomerCodeBox.Text.Replace("'","''")+"%' ";
			strSQL=strSQL+"  order by sGZDBH ";

			DataTable dt;
			dt=new PublicAccess().PublicSearchDataTable(strSQL);
			JobOrderGrid.DataSource=dt;
			// The requested page is used only when it is below PageCount. If DataBind still
			// throws, for example because fewer rows now exist than the current page index needs,
			// the bind is retried at page 0.
			if(JobOrderGrid.PageCount>nPageIndex)
				JobOrderGrid.CurrentPageIndex =nPageIndex;
			else
				JobOrderGrid.CurrentPageIndex =0;
			try
			{
				JobOrderGrid.DataBind();
			}
			catch
			{
				JobOrderGrid.CurrentPageIndex =0;
				JobOrderGrid.DataBind();
			}

			// A row index past the end falls back to the first row. With no rows, SelectedIndex is
			// left unchanged.
			if(JobOrderGrid.Items.Count>nRowIndex)
				JobOrderGrid.SelectedIndex=nRowIndex;
			else
			if(JobOrderGrid.Items.Count>0)
				JobOrderGrid.SelectedIndex=0;

			// Holds "0" when the grid is empty. In that case the group list and the material grid
			// are queried with nGZDID = 0.
			txtMasterCode.Text="0";
			if(JobOrderGrid.Items.Count>0)
				if(JobOrderGrid.SelectedItem==null)
					txtMasterCode.Text="0";
				else
					txtMasterCode.Text=JobOrderGrid.SelectedItem.Cells[0].Text;

			myddlBind(int.Parse(txtMasterCode.Text));
			myDataGridBindTLD(0,0,int.Parse(txtMasterCode.Text));
			// Approval is possible only under status 0. Cancelling approval and printing are
			// possible only under status 1.
			this.btnCheck.Enabled=this.rblStatus.SelectedIndex==0;
			this.btnCancel.Enabled=this.rblStatus.SelectedIndex==1;
			this.btnPrintTLD.Enabled=this.rblStatus.SelectedIndex==1;

		}

		/// <summary>
		/// Fills GroupDropDown with the distinct sGXBH/sGXMC pairs of one order. The status index
		/// picks the view, and v_prTLD01 is used for any index outside 0 to 2.
		/// </summary>
		private void myddlBind(int nGZDID)
		{
			DataTable dt;
			string sTable="v_prTLD01";
			
			switch(this.rblStatus.SelectedIndex)
			{
				case 0:
					sTable="v_prTLD";
					break;
				case 1:
					sTable="v_prTLD01";
					break;
				case 2:
					sTable="v_prTLD02";
					break;
			}
			string strSQL=" select distinct sGXBH , sGXMC  FROM "+sTable+" where nGZDID = "+nGZDID.ToString();
			dt=new PublicAccess().PublicSearchDataTable(strSQL);

			// Old items are cleared so that groups of the previously selected order do not remain.
			this.GroupDropDown.Items.Clear();
			this.GroupDropDown.DataSource=dt;
			this.GroupDropDown.DataTextField="sGXMC";
			this.GroupDropDown.DataValueField="sGXBH";

			this.GroupDropDown.DataBind();
		}


		/// <summary>
		/// The material view depends on status: index 0 reads v_prTLD, and any other index reads
		/// v_prTLD01.
		/// </summary>
		public void myDataGridBindTLD(int nPageIndex,int nRowIndex,int nGZDID)
		{
			string sTable="";
			if(this.rblStatus.SelectedIndex==0)
				sTable="v_prTLD";
			else
				sTable="v_prTLD01";
			
			string strSQL=" SELECT nTLDID, nGZDID, sYLBH,sYLJC, dlBLSL, dlYLSL, sDW, sYLSM,dlWGZSL,sGXMC,sSFHB  FROM "+ sTable+" where nGZDID = "+nGZDID.ToString();
			
			// The group filter applies only when the checkbox is on and the list has items. It
			// then uses the selected item, which after a fresh bind is the first group.
			if(this.GroupCheckBox.Checked&&this.GroupDropDown.Items.Count>0)
				strSQL=strSQL+" and sGXBH='"+this.GroupDropDown.SelectedItem.Value.Replace("'","''")+"' ";

			strSQL=strSQL+" order by sYLBH ";
			DataTable dt;
			dt=new PublicAccess().PublicSearchDataTable(strSQL);
			MaterialGrid.DataSource=dt;
			// Uses the same page fallback and retry-at-page-0 rule as the order grid.
			if(MaterialGrid.PageCount>nPageIndex)
				MaterialGrid.CurrentPageIndex =nPageIndex;
			else
				MaterialGrid.CurrentPageIndex =0;
			try
			{
				MaterialGrid.DataBind();
			}
			catch
			{
				MaterialGrid.CurrentPageIndex =0;
				MaterialGrid.DataBind();
			}
		}

		/// <summary>
		/// The group list is rebuilt before the material grid, so any group filter uses a group
		/// that belongs to the newly selected order. Materials restart at page 0.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtMasterCode.Text=JobOrderGrid.SelectedItem.Cells[0].Text;
			myddlBind(int.Parse(txtMasterCode.Text));
			myDataGridBindTLD(0,0,int.Parse(txtMasterCode.Text));
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.myDataGridBind(e.NewPageIndex,0);	
		}

		/// <summary>
		/// nDDZT 1 runs the audit procedure and 0 runs the unaudit procedure; any other value
		/// leaves the command empty. Both procedures receive the order ID and the session user
		/// name. Afterwards the job-code filter is set to this order's sGZDBH and rblStatus is set
		/// to nDDZT. For example, auditing from status 0 switches the list to status 1 and shows
		/// that order from v_prGZD01.
		/// </summary>
		private void GZDAudit(int nDDZT)
		{
			string sSql="";
			if(nDDZT==0)
			{
				sSql=" exec sp_prGZD_UnAudit '"+txtMasterCode.Text.Replace("'","''")+"','"+Session["sUserName"].ToString().Replace("'","''")+"' ";
			}

			if(nDDZT==1)
			{
				sSql=" exec sp_prGZD_Audit '"+txtMasterCode.Text.Replace("'","''")+"','"+Session["sUserName"].ToString().Replace("'","''")+"' ";
			}

			new PublicAccess().SQLExecute(sSql);

			this.JobCodeCheckBox.Checked=true;

			JobCodeBox.Text=new WorkOrderDb().GetprGZDInfo(int.Parse(this.txtMasterCode.Text)).sGZDBH;
			this.rblStatus.SelectedIndex=nDDZT;
			myDataGridBind(this.JobOrderGrid.CurrentPageIndex,0);

		}


		private void btnCheck_Click(object sender, System.EventArgs e)
		{
			// Counts only the material rows bound on the current page after any group filter. A
			// group with no rows therefore also blocks approval.
			if(MaterialGrid.Items.Count==0)
			{
				new MainProc().ShowMessage(this,"此工作单无备料，不可做核准操作！");
			}
			else
				GZDAudit(1);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			GZDAudit(0);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Requires a non-empty order ID, and both the page number and the line count must parse as
		/// integers; otherwise an alert is written and nothing opens. Then one window.open script
		/// is written per group in GroupDropDown. Each window is named "report" plus the loop
		/// index, so each group opens in its own window. An empty group list opens nothing.
		/// </summary>
		private void btnPrintTLD_Click(object sender, System.EventArgs e)
		{
			int nPageNo;
			int nLines;
			if(this.txtMasterCode.Text.Trim().Length==0)
				return ;

			try
			{
				nPageNo=int.Parse(this.txtPageNo.Text);
			}
			catch
			{
				string sScript="<script language= javascript>alert('Invalid PageNO："+JsStringEncode(this.txtPageNo.Text)+"');</script>";
				Response.Write(sScript);
				return ;
			}

			try
			{
				nLines=int.Parse(this.txtLines.Text);
			}
			catch
			{
				string sScript="<script language= javascript>alert('Invalid Lines："+JsStringEncode(this.txtLines.Text)+"');</script>";
				Response.Write(sScript);
				return ;
			}
			string sScript1="";

			string sGXBH="";
			for(int i=0;i<GroupDropDown.Items.Count;i++)
			{
				sGXBH=this.GroupDropDown.Items[i].Value.Trim();
			
				sScript1= "<script language='JavaScript'>";
				// Values are URL-encoded first and then JavaScript-escaped. In the browser the
				// escapes decode back to the URL-encoded text.
				sScript1=sScript1+"\twindow.open ('../Report/rptJobDetail.aspx?nGZDID="
						+JsStringEncode(HttpUtility.UrlEncode(txtMasterCode.Text))+"&nPageNo="
						+JsStringEncode(HttpUtility.UrlEncode(this.txtPageNo.Text))
						+"&nLineNumber="
						+JsStringEncode(HttpUtility.UrlEncode(this.txtLines.Text))
						+"&sGXBH="+JsStringEncode(HttpUtility.UrlEncode(sGXBH))+"', 'report"+i.ToString()+"','"+"') </script>";
			
				Response.Write(sScript1);
			}
		}

		private static string JsStringEncode(string s)
		{
			if(s==null)
				return "";
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			foreach(char c in s)
			{
				if(c<128 && char.IsLetterOrDigit(c))
					sb.Append(c);
				else
					sb.Append("\\u").Append(((int)c).ToString("x4"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Takes the order ID from txtMasterCode, not from the grid, so the page stays tied to the
		/// order last bound.
		/// </summary>
		private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.myDataGridBindTLD(e.NewPageIndex,0,int.Parse(txtMasterCode.Text));	
		}

		/// <summary>
		/// Uses the selected order, or the first row if none is selected. An ID of 0 or an empty
		/// grid opens nothing.
		/// </summary>
		private void btnYLXX_Click(object sender, System.EventArgs e)
		{
			int nGZDID=0;
			if(JobOrderGrid.SelectedItem != null)
				nGZDID=int.Parse(this.JobOrderGrid.SelectedItem.Cells[0].Text);
			else
			if(JobOrderGrid.Items.Count>0)
				nGZDID=int.Parse(this.JobOrderGrid.Items[0].Cells[0].Text);

			if(nGZDID==0)
				return ;
			new MainProc().OpenGZDYLXX(this,nGZDID);
		
		}

		/// <summary>
		/// Changing the group restarts the material grid at page 0 for the current order.
		/// </summary>
		private void ddlGC_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.myDataGridBindTLD( 0, 0, int.Parse(txtMasterCode.Text));
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			
		}

		/// <summary>
		/// Looks up the order's nBOMZDID and passes it to the file viewer.
		/// </summary>
		private void btnViewFile_Click(object sender, System.EventArgs e)
		{
			int nBOMZDID=new WorkOrderDb().GetprGZDInfo(int.Parse(txtMasterCode.Text)).nBOMZDID;
			new MainProc().OpenCPJGT(this.Response,nBOMZDID);
		}

	}
}
