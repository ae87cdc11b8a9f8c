/*
 * Backs a page that lists material demand rows from one of four views (picked by the dropdown
 * `nFGSID`) and turns the rows the user ticks into purchase-order lines. `myDataGridBind` builds
 * the query from the filter checkboxes, binds the grid and pre-fills each row's quantity, delivery
 * date and price boxes. `btnQD_Click` reads those boxes back, inserts one order line per ticked
 * row, and marks the demand row with the new id. The supplier link and `setsGYSBH` hide and
 * restore the header dropdowns around the supplier picker. The other buttons open report windows
 * for the selected or first row's material.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Stru;
using DataAccess.DB;
using System.Configuration;
namespace Web2004
{
	/// <summary>
	/// PurchaseOrderFromDemandPage 的摘要说明。
	/// </summary>
	public class PurchaseOrderFromDemandPage : PageBase
	{
		/// <summary>
		/// Supplier picker control; `lbtnGYS_Click` shows it and binds it with the current supplier
		/// code.
		/// </summary>
		public SupplierArchiveControl SupplierPicker;
		protected System.Web.UI.WebControls.DataGrid dgd;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Table tbInVisable;
		protected System.Web.UI.WebControls.Label lblDetail;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.TextBox TextOrderCode;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.TextBox TextOrderDate;
		protected System.Web.UI.WebControls.TextBox TextSupplierCode;
		protected System.Web.UI.WebControls.DropDownList DropDownDeliveryAddress;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.LinkButton LinkSupplier;
		protected System.Web.UI.WebControls.DropDownList DropDownOrderType;
		protected System.Web.UI.WebControls.DropDownList DropDownBuyer;
		/// <summary>
		/// Its selected value chooses the view in `myDataGridBind` and is copied into each inserted
		/// order line, so it must be bound before the grid.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList nFGSID;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.Label lbl;
		protected System.Web.UI.WebControls.LinkButton lbtnCGDH;
		protected System.Web.UI.WebControls.CheckBox CheckSupplierFilter;
		protected System.Web.UI.WebControls.TextBox TextMinQuantity;
		protected System.Web.UI.WebControls.CheckBox CheckMinQuantity;
		protected System.Web.UI.WebControls.TextBox TextMaterialCode;
		protected System.Web.UI.WebControls.CheckBox CheckMaterialCode;
		protected System.Web.UI.WebControls.Button ButtonGenerate;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.CheckBox CheckMaterialName;
		protected System.Web.UI.WebControls.TextBox TextMaterialName;
		protected System.Web.UI.WebControls.TextBox txtMRPDate;
		protected System.Web.UI.WebControls.Button ButtonPriceList;
		protected System.Web.UI.WebControls.Button ButtonDemandDetail;
		/// <summary>
		/// Paired with `Textbox1`: when ticked, rows are limited to materials whose `teYLDA` record
		/// has `sZZCS` equal to that text.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox Checkbox1;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.CheckBox CheckPurchasedQuantity;
		protected System.Web.UI.WebControls.TextBox TextPurchasedQuantity;
		protected System.Web.UI.WebControls.TextBox TextRemark;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				// Runs only on the first request, and the confirm prompt is attached only if none
				// is set yet; a `LangaueVer` setting of 2 picks the English wording.
				if (ButtonGenerate.Attributes["OnClick"] == null)
					if ( Int32.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==2)
						ButtonGenerate.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";  
					else
						ButtonGenerate.Attributes["OnClick"]="javascript:return confirm('确生成采购单？');";  
			
		
				LanguageChange myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);	
				myLanguageChange.ReadControlText(this);	
			
				// The MRP date must hold a parsable date before `myDataGridBind` runs, because
				// that method parses it without a fallback.
				txtMRPDate.Text = System.DateTime.Today.ToString("d");

				new MainProc().myBindDropDownList(DropDownOrderType,"puCGD","sCGDLX");
				new MainProc().myBindDropDownList(DropDownBuyer,"puCGD","sCGY");
				new MainProc().myBindDropDownList(DropDownDeliveryAddress,"puCGD","sSHDZ");
				TextOrderDate.Text  = System.DateTime.Today.ToString("d");
				// The company list is filled before the first grid bind, since `myDataGridBind`
				// reads its selected value.
				this.myBindFGS(nFGSID);
				this.myDataGridBind(0,0);	
						
			}
		}

        #region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// `InitializeComponent` runs first so the `Load` handler and control events are wired
			// before the base page initialises.
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.TextOrderCode.TextChanged += new System.EventHandler(this.sCGDH_TextChanged);
			this.TextSupplierCode.TextChanged += new System.EventHandler(this.sGYSBH_TextChanged);
			this.LinkSupplier.Click += new System.EventHandler(this.lbtnGYS_Click);
			this.txtMRPDate.TextChanged += new System.EventHandler(this.txtMRPDate_TextChanged);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.ButtonDemandDetail.Click += new System.EventHandler(this.btnXQMX_Click);
			this.Textbox1.TextChanged += new System.EventHandler(this.Textbox1_TextChanged);
			this.ButtonGenerate.Click += new System.EventHandler(this.btnQD_Click);
			this.ButtonPriceList.Click += new System.EventHandler(this.btnBJQD_Click);
			this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		/// <summary>
		/// Rebinds the grid, keeping `nPageIndex` and `nRowIndex` when they are still in range and
		/// falling back to 0 otherwise.
		/// </summary>
		private void myDataGridBind(int nPageIndex,int nRowIndex)
		{
			string sView="v_plWLFDXQB_W_forCGD";
			
			// Values 1 to 4 map to their own view; any other value keeps the default set just
			// above.
			switch (Int32.Parse( nFGSID.SelectedItem.Value))
			{
				case 1:
					sView="v_plWLFDXQB_W_forCGD";
					break;
				case 2:
					sView="v_plWLFDXQB_S_forCGD";
					break;
				case 3:
					sView="v_plWLFDXQB_F_forCGD";
					break;
				case 4:
					sView="v_plWLFDXQB_M_forCGD";
					break;
			}
			
			System.DateTime dtDate=System.DateTime.Parse(txtMRPDate.Text);
			System.DateTime dtXQQSRQ= System.DateTime.Today;
			System.DateTime dtFXRQ= System.DateTime.Today;
			System.DateTime dtJHRQ = System.DateTime.Today;


			// Finds the latest demand date not after the entered date, so the grid shows the most
			// recent run up to that day.
			string sWhere= "SELECT max( dtWLXQRQ) as dtWLXQRQ  FROM    "+ sView+" where dtWLXQRQ <= '"+dtDate.ToString("d")+"' ";
			PublicAccess myPublicAccess=new PublicAccess();
			DataTable myDataTable=myPublicAccess.PublicSearchDataTable(sWhere);	
			// With no such date the entered date is kept, and the delivery-date base stays today.
			if (myDataTable.Rows[0][0] != DBNull.Value)
			{
				dtDate=System.DateTime.Parse(myDataTable.Rows[0][0] .ToString());
				dtXQQSRQ=System.DateTime.Parse(myDataTable.Rows[0][0] .ToString());
				dtFXRQ=System.DateTime.Parse(myDataTable.Rows[0][0] .ToString());
				dtJHRQ=System.DateTime.Parse(myDataTable.Rows[0][0] .ToString());
			}

			sWhere="SELECT nWLFDXQID, sYLBH, dlZXQSL, dlXQ0, dlXQ1, dlXQ2, dlXQ3, dlXQ4, dlXQ5, dlXQ6,	"+
				"      dlXQ7, dlXQ8, dlXQ9, dlXQ10, dtWLXQRQ, nXQZT, nYLBJID, sGYSBH, dlBJDJ,	"+
				"      nZDCGL, dtBJRQ, nJHQZQ, sGYSJC, sYLJC, sKCDW, sCGDW, dlXQ11, dlXQ12, dlXQ13, dlXQ14 "+
				"FROM    "+ sView+" ";

			sWhere =sWhere+" where dtWLXQRQ = '"+dtDate.ToString("d")+"' ";
	
			// Each ticked filter adds one condition; single quotes in the typed text are doubled
			// before being placed in the SQL string.
			if (CheckMaterialCode.Checked)
				sWhere=sWhere+" and  sYLBH like  '%"+TextMaterialCode.Text.Replace("'","''")+"%'   ";
		
			if (CheckMaterialName.Checked)
				sWhere=sWhere+" and   sYLJC like  '%"+TextMaterialName.Text.Replace("'","''")+"%'   ";
		
			if (CheckMinQuantity.Checked)
				sWhere=sWhere+" and dlZXQSL > '"+TextMinQuantity.Text.Replace("'","''")+"' ";
		
			if (CheckPurchasedQuantity.Checked)
				sWhere=sWhere+" and dlXQ0+dlXQ1+dlXQ2+ dlXQ3+dlXQ4 > '"+TextPurchasedQuantity.Text.Replace("'","''")+"' ";

			if (CheckSupplierFilter.Checked)
				sWhere=sWhere+" and sGYSBH =  '"+TextSupplierCode.Text.Replace("'","''")+"' ";
		
			if (Checkbox1.Checked)
				sWhere=sWhere+" and sYLBH in (select sYLBH from teYLDA where sZZCS='"+Textbox1.Text.Replace("'","''")+"' ) ";
				
		
			sWhere=sWhere+" order by sYLBH  ";
			int i;
			// Heads columns 14 to 28 with weekly dates from the demand date, e.g. 3 March gives
			// 3月3日, 3月10日, and so on for 15 columns.
			for( i=14 ;i <=28;i++)
			{
				dgd.Columns[i].HeaderText=dtDate.Month.ToString()+"月"+dtDate.Day.ToString()+"日";
				dtDate=dtDate.AddDays(7);
			}

			myDataTable=myPublicAccess.PublicSearchDataTable(sWhere);	

			dgd.DataSource = myDataTable;
			// Grid paging is checked against the new data source; the catch rebinds at page 0 if
			// binding at the kept index still fails.
			if (dgd.PageCount>nPageIndex)
				dgd.CurrentPageIndex =nPageIndex;
			else
				dgd.CurrentPageIndex=0;
			try
			{dgd.DataBind();}
			catch
			{
				dgd.CurrentPageIndex=0;
				dgd.DataBind();
			}
			
			if (dgd.Items.Count>nRowIndex )
				dgd.SelectedIndex=nRowIndex;
			else
				if (dgd.Items.Count > 0)
				dgd.SelectedIndex=0;

			float nJQS=0F;
			float nDWZHL=1F;
			string sYLBH="";

			CheckBox cbSelect;
			TextBox txt;
			int j ;
			int k;
			for(i = 0; i < dgd.Items.Count; i++)
			{
				cbSelect=(CheckBox) dgd.Items[i].Cells[1].FindControl("chkSelect");
				if (cbSelect != null)
				{
					// A positive value in cell 29 disables the row's checkbox and colours it teal,
					// so it cannot be selected for a new order.
					if (Int32.Parse(dgd.Items[i].Cells[29].Text) > 0)
					{
						cbSelect.Enabled =false;
						dgd.Items[i].BackColor =Color.Teal;

					}
					else
					{
						// The suggested quantity is the sum of the first five weekly columns,
						// cells 14 to 18.
						nJQS=0;
						//dlXQ0+dlXQ1+dlXQ2+ dlXQ3+dlXQ4 
						nJQS=Int32.Parse(dgd.Items[i].Cells[14].Text)+Int32.Parse(dgd.Items[i].Cells[15].Text)
							+Int32.Parse(dgd.Items[i].Cells[16].Text)+Int32.Parse(dgd.Items[i].Cells[17].Text)+Int32.Parse(dgd.Items[i].Cells[18].Text);
						sYLBH=dgd.Items[i].Cells[2].Text.Trim();
						nDWZHL=new teYLDADB().GetteYLDAInfoByYLBH(sYLBH).dlDWZHL ;
						// A zero conversion factor is treated as 1 to avoid dividing by zero.
						if (nDWZHL==0)
							nDWZHL=1;
						try{
							// Rounds through the "n0" format, e.g. 250 / 12 = 20.83 becomes 21; if
							// parsing fails the unrounded value is kept.
							nJQS=float.Parse((nJQS/nDWZHL).ToString("n0"));
						}
						catch{}

						//nCGSL（采购数量）

						txt=(TextBox)dgd.Items[i].Cells[6].FindControl("txtCGSL");
						if (txt!=null)
							txt.Text=(nJQS).ToString();
						//dtJHRQ采购单交货日
						//按周取交货日
			
						dtXQQSRQ=dtFXRQ;
						// The delivery date starts 35 days after the demand date, which is the
						// date heading cell 19.
						dtJHRQ=dtFXRQ;
						dtJHRQ=dtJHRQ.AddDays(35);
						j=19;
						// Each positive cell moves the date back by 7 × (j − k), which telescopes
						// to 7 × (kmin − 14) days after the demand date. Here kmin is the lowest
						// cell from 14 to 19 with demand. A first demand in cell 16 gives +14
						// days; no demand leaves +35.
						for( k=19 ;k >=14;k--)
						{
							if (Int32.Parse(dgd.Items[i].Cells[k].Text) > 0)
							{
								dtJHRQ=dtJHRQ.AddDays(-7*(j-k));
								j=k;
							}
							dtXQQSRQ=dtXQQSRQ.AddDays(7);
						}

						txt=(TextBox)dgd.Items[i].Cells[7].FindControl("txtJHRQ");
						if (txt!=null)
							txt.Text=dtJHRQ.ToString("d");

						//采购单价格

						txt=(TextBox)dgd.Items[i].Cells[8].FindControl("txtCGDJ");
						if (txt!=null)
						{
							try
							{
								// Shows cell 30 as a price with four decimals; a non-numeric cell
								// leaves the box unchanged.
								txt.Text=decimal.Parse(dgd.Items[i].Cells[30].Text.Trim()).ToString("n4");
							}
							catch{}
						}
					}

				}
			}		
		}

		private void ibtSave_Click(object sender, System.EventArgs e)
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

		private void lbtnGYS_Click(object sender, System.EventArgs e)
		{

			SupplierPicker.Visible=true;
			// The dropdowns are hidden while the picker is open; `setsGYSBH` shows them again.
			SupplierPicker.myDataGridBind(0,0,TextSupplierCode.Text,5);

			DropDownBuyer.Visible=false;
			nFGSID.Visible=false;
			DropDownDeliveryAddress.Visible=false;
			DropDownOrderType.Visible=false;
		}
		/// <summary>
		/// Writes the chosen supplier code into the header box and makes the four dropdowns visible
		/// again.
		/// </summary>
		public void setsGYSBH(string sResult)
		{
			
			TextSupplierCode.Text=sResult;

			DropDownBuyer.Visible=true;
			nFGSID.Visible=true;
			DropDownDeliveryAddress.Visible=true;
			DropDownOrderType.Visible=true;
		}
		
		private void sGYSBH_TextChanged(object sender, System.EventArgs e)
		{
			setsGYSBH(TextSupplierCode.Text);
			
		}

		private void btnQD_Click(object sender, System.EventArgs e)
		{
		
			CheckBox cbSelect;
			TextBox txt;
			puCGDDetail myInfo=new puCGDDetail();

			int nWLFDXQID=0;
			// An unparsable order date stops the whole action before any row is inserted.
			try
			{
				myInfo.dtCGDRQ=DateTime.Parse(TextOrderDate.Text );
			}
			catch(Exception err)
			{				
				string sMessage="<script language= javascript>alert('操作数据库错误："+ err.Message.ToString()+"');</script>";
				Response.Write (sMessage);	
				return;
			}
			myInfo.sGYSBH =TextSupplierCode.Text ;
			myInfo.sGFWLBH =  "";
			myInfo.sGYSJQHF ="";
			myInfo.dtXTSJ=System.DateTime.Now ;
			myInfo.nCGDHH =0;
			myInfo.nCGDID =0;
			myInfo.nCGDZT=0;
			// Header fields are set once, and the same object is reused for every ticked row,
			// overwriting only the per-row fields.
			myInfo.nFGSID =Int32.Parse( nFGSID.SelectedItem.Value );
			myInfo.sCGDBZ =TextRemark.Text;
			myInfo.sCGDLX =DropDownOrderType.SelectedItem.Value ;
			myInfo.sCGY =DropDownBuyer.SelectedItem.Value ;
			myInfo.sSHDZ =DropDownDeliveryAddress.SelectedItem.Value ;
			myInfo.sYHID =Session["nUserID"].ToString();
		
			for(int i = 0; i < dgd.Items.Count; i++)
			{
				
				try
				{
					cbSelect=(CheckBox)dgd.Items[i].Cells[1].FindControl("chkSelect");   
		
					if (cbSelect != null)
						if (cbSelect.Checked)
						{	
							// After the first successful insert, the order-code box holds the code
							// read back from the database, so later rows in the same click use
							// that code.
							myInfo.sCGDH=TextOrderCode.Text  ;
							nWLFDXQID=Int32.Parse(dgd.Items[i].Cells[0].Text);
							myInfo.sYCLBH=dgd.Items[i].Cells[2].Text.Trim() ;
							txt=(TextBox)dgd.Items[i].Cells[6].FindControl("txtCGSL");   
							if (txt!=null)
								{
								try
								{
									// A quantity that is not a whole number, e.g. "20.5", rebinds
									// the grid and returns. Rows inserted earlier in the loop stay
									// saved.
									myInfo.nCGSL =Int32.Parse(txt.Text);
								}
								catch(Exception err)
								{				
									myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);
									string sMessage="<script language= javascript>alert('操作数据库错误："+ err.Message.ToString()+"');</script>";
									Response.Write (sMessage);	
									return;
								}
						
								}
							txt=(TextBox)dgd.Items[i].Cells[7].FindControl("txtJHRQ");   
							if (txt!=null)
								myInfo.dtJHRQ = DateTime.Parse(txt.Text);
							txt=(TextBox)dgd.Items[i].Cells[8].FindControl("txtCGDJ");   
							if (txt!=null)
								myInfo.dlCGDJ =float.Parse(txt.Text );
							int res =new puCGDDB().InsertRecord(myInfo);
							// A positive result is taken as the new record id and written into the
							// demand row's `nXQZT`.
							if (res >0 )
							{				
								string sSQL= " update plWLFDXQB_W set nXQZT = "+res.ToString()+" where nWLFDXQID="+nWLFDXQID.ToString();
								PublicAccess myPublicAccess=new PublicAccess();
								myPublicAccess.SQLExecute(sSQL);
					
								puCGDDetail myInfo1 =new puCGDDB().GetpuCGDInfo(res);
								TextOrderCode.Text = myInfo1.sCGDH; 
							}
						}
				}
				catch(Exception err)
				{
					string sMessage="<script language= javascript>alert('操作数据库错误："+ err.Message.ToString()+"');</script>";
					Response.Write (sMessage);
					// Any other error shows an alert and stops at that row; the grid is still
					// rebound afterwards.
					break;
				}
			}		
			// Rebinding refreshes the rows' enabled state and colours and pre-fills, keeping the
			// current page and selection.
			myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);		

		}

		private void sCGDH_TextChanged(object sender, System.EventArgs e)
		{
		
		}
		private void sSetCGDH(string sCGDH)
		{
			
		}

		private void txtMRPDate_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void btnBJQD_Click(object sender, System.EventArgs e)
		{
			string sYLBH="";
			if (dgd.Items.Count ==0)
				return;
			// Uses the first row's material code unless a row is selected.
			sYLBH =dgd.Items[0].Cells[2].Text;
			if (dgd.SelectedItem != null)
				sYLBH =dgd.SelectedItem.Cells[2].Text;

			MainProc myMainProc =new MainProc();
			myMainProc.OpenYLBJQD(this,sYLBH);

		}

		private void btnXQMX_Click(object sender, System.EventArgs e)
		{
			string sYLBH="";
			if (dgd.Items.Count ==0)
				return;
			sYLBH =dgd.Items[0].Cells[2].Text.Trim();
			if (dgd.SelectedItem != null)
				sYLBH =dgd.SelectedItem.Cells[2].Text.Trim();

			
			string sCustomerCode="";
			string sProductCode="";
			string sMaterialCode=sYLBH;
			
			// Customer, product and sales-order parameters are sent empty; only the material code
			// and company id are filled.
			string sParam="?sCustomerCode=" + sCustomerCode + 
				"&sProductCode="+ sProductCode + 
				"&sMaterialCode=" + sMaterialCode+	"&sSaleOrderCode=&nFGSID="+nFGSID.SelectedItem.Value;
	
			

			string s ;
			s="<script language='JavaScript'>";
			// Opens the report in a window named 'report' by writing a script into the response,
			// so repeated clicks reuse that window.
			s=s+"\twindow.open ('../mrp/rptMaterialInfoForSaleOrderA.aspx"+sParam+"', 'report') </script>";
			Response.Write (s);	
			
		}

		private void Textbox1_TextChanged(object sender, System.EventArgs e)
		{
		
		}

	}
}
