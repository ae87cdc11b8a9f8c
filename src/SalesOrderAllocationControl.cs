/*
 * Allocates quantities from matching advance orders to one parent sales order and shows the
 * allocations that already exist. setDataInit must be called first: it stores the parent id,
 * customer, product and unit in text boxes that every later query reads back, and it chooses a
 * read-only or editing layout. OrderGrid lists candidate orders with their allocated totals, and
 * selecting one shows in dgdDetail the orders it is allocated to. OK inserts allocations from
 * ticked candidates, Delete runs a stored procedure per ticked detail row, and Close refreshes the
 * host page named by txtResult.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using DataAccess.DB;
using DataAccess.Stru;
using Licence;

namespace Web2004
{
	public abstract class SalesOrderAllocationControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.CheckBox ChkInternalNo;
		protected System.Web.UI.WebControls.TextBox TxtInternalNo;
		protected System.Web.UI.WebControls.CheckBox ChkCustomerOrderNo;
		protected System.Web.UI.WebControls.TextBox TxtCustomerOrderNo;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.DataGrid dgdDetail;
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.DataGrid OrderGrid;
		protected System.Web.UI.WebControls.Label lblCaption;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.TextBox CustomerCodeBox;
		protected System.Web.UI.WebControls.TextBox ProductCodeBox;
		/// <summary>
		/// Holds the parent order id. btnOK_Click and btnDelete_Click parse it with Int32.Parse,
		/// and both bind methods embed it in their SQL.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox ParentOrderIdBox;
		protected System.Web.UI.WebControls.TextBox UnitBox;
		/// <summary>
		/// txtResult = 0 from SalesOrderListPage2  1= from SalesOrderAuditPage
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtResult;
		/// <summary>
		/// Toggles a narrower filter in both grids. Changing it rebinds through
		/// ckbStatus_CheckedChanged.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox ckbStatus;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Panel Panel1;
	
		/// <summary>
		/// Doubles single quotes for use inside quoted SQL literals. A null value becomes an empty
		/// string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}

		#region 公共方法 设置初始化数据
		/// <summary>
		/// An nIsSet of 0 hides OK, Delete, the select column and the quantity column, giving a
		/// read-only view; any other value shows them. nResult tells the close handler which host
		/// page to refresh.
		/// </summary>
		public void setDataInit(int nXSDDID,int nIsSet,int nResult)
		{
			if (nIsSet==0)
			{
				this.btnOK.Visible=false;
				this.btnDelete.Visible=false;
				this.OrderGrid.Columns[1].Visible=false;
				this.OrderGrid.Columns[8].Visible=false;     //txtQty

			}
			else
			{
				this.btnOK.Visible=true;
				this.btnDelete.Visible=true;
				this.OrderGrid.Columns[1].Visible=true;
				this.OrderGrid.Columns[8].Visible=true;

			}
			this.ParentOrderIdBox.Text=nXSDDID.ToString();

			DataAccess.DB.SalesOrderDataAccess orderDb=new DataAccess.DB.SalesOrderDataAccess();
			DataAccess.Stru.smXSDDDetail order=orderDb.GetsmXSDDInfo(nXSDDID);
			// The caption shows the parent's nDGSL value.
			lblCaption.Text="销售数量 ： "+order.nDGSL.ToString();
			CustomerCodeBox.Text=order.sKHBH;
			ProductCodeBox.Text=order.sCPBH;
			UnitBox.Text=order.nSYDW.ToString();
			myDataGridBind(0,0);
			txtResult.Text=nResult.ToString();
		}
		#endregion

		#region 窗体初始化

		/// <summary>
		/// A LangaueVer setting of 2 gives OK an English confirm; any other value gives the other
		/// text.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==2)
				btnOK.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
			else
				btnOK.Attributes["OnClick"]="javascript:return confirm('确认？');";
		}
		#endregion

		#region 窗体绑定数据
		/// <summary>
		/// Lists advance orders with status 1, 23 or 25 that match the stored unit, product and
		/// customer. nHJDY is the sum of all their allocations, or 0 when there are none.
		/// </summary>
		public void myDataGridBind( int nPageIndex, int nRowIndex)
		{
			string strTable="v_smXSDD01";
			string strSql =" SELECT nXSDDID,sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH,       nDGSL, dlDGDJ, dlDDJE, dtJHRQ,nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW,  nHJDY = isnull((select sum(nFPSL) from smXXDDFPB where nXXDDID=nXSDDID ),0) ,      ZWSM, sKHJC, sSKBZ, sCPJC,sCPDW, sDDLB, sSHDZ  FROM "+ strTable
				+ " where sDDLB ='先行订单' and (nDDZT=1 or nDDZT=23 or nDDZT=25) ";
			strSql += " and nSYDW = '"+SqlText(UnitBox.Text)+"' and sCPBH = '"+SqlText(ProductCodeBox.Text)+"'  and sKHBH =  '"+SqlText(CustomerCodeBox.Text)+"' ";
			if( ChkInternalNo.Checked==true)
				strSql += " and sNBDDBH = '"+ SqlText(TxtInternalNo.Text)+"' ";
			// The else below pairs with the inner if. With ckbStatus ticked, the read-only layout
			// keeps only orders already allocated to this parent. The editing layout keeps orders
			// that are still under-allocated or already allocated to this parent.
			if(ckbStatus.Checked)
				if (OrderGrid.Columns[1].Visible==false)
					strSql +=" and exists(select nFPSL from smXXDDFPB where  nXXDDID=nXSDDID and nZSDDID=  '"+SqlText(ParentOrderIdBox.Text) +"')";
				else
					strSql +=" and ( nDGSL > isnull((select sum(nFPSL) from smXXDDFPB where nXXDDID=nXSDDID ),0) or    exists(select nFPSL from smXXDDFPB where  nXXDDID=nXSDDID and nZSDDID=  '"+SqlText(ParentOrderIdBox.Text) +"')) ";

			if( ChkCustomerOrderNo.Checked==true)
				strSql += " and sKHDDBH = '" + SqlText(TxtCustomerOrderNo.Text)+"' ";
			strSql +=" order by sNBDDBH ,nDDHH ";
			DataAccess.DB.PublicAccess access=new PublicAccess();
			DataTable dt = access.PublicSearchDataTable(strSql);
			this.OrderGrid.DataSource =dt;
			// Restores the caller's row selection, so btnOK_Click can pass the current
			// SelectedIndex back after a rebind.
			this.OrderGrid.SelectedIndex=nRowIndex;
			if( this.OrderGrid.PageCount>nPageIndex)
				this.OrderGrid.CurrentPageIndex =nPageIndex;
			else
				this.OrderGrid.CurrentPageIndex=0;
			try
			{
				this.OrderGrid.DataBind();
			}
			catch
			{
				this.OrderGrid.CurrentPageIndex =0;
				this.OrderGrid.DataBind();
			}

			// The detail grid follows the selected order, else the first row on the page, else id
			// 0. A null SelectedItem throws inside the try, and the empty catch keeps that
			// fallback.
			int nDDID=0;
			if (this.OrderGrid.Items.Count>0)
				nDDID=System.Int32.Parse(this.OrderGrid.Items[0].Cells[0].Text);		
			try
			{
				nDDID=System.Int32.Parse(this.OrderGrid.SelectedItem.Cells[0].Text);		
			}
			catch
			{
			}
			myDataGridBindDetail(0,0,nDDID);
		
			//绑定CHECKBOX
			System.Web.UI.WebControls.CheckBox checkSelect=null;
			System.Web.UI.WebControls.TextBox txtQty=null;
			// When cell 7 is at least cell 6, the row cannot be ticked and is shaded teal.
			// Otherwise the quantity box is prefilled with the difference, e.g. 100 and 40 give
			// 60.
			for(int i=0;i<this.OrderGrid.Items.Count;i++)
			{
				checkSelect=(System.Web.UI.WebControls.CheckBox)this.OrderGrid.Items[i].Cells[1].FindControl("chkSelect");
				if (checkSelect!=null)
					if( System.Decimal.Parse(this.OrderGrid.Items[i].Cells[7].Text)>= System.Decimal.Parse(this.OrderGrid.Items[i].Cells[6].Text))
					{
						checkSelect.Enabled=false;
						this.OrderGrid.Items[i].BackColor=Color.Teal;
					}
					else				
					{
						txtQty=(System.Web.UI.WebControls.TextBox)this.OrderGrid.Items[i].Cells[8].FindControl("txtQty");
						if (txtQty!=null)
							txtQty.Text=(System.Decimal.Parse(this.OrderGrid.Items[i].Cells[6].Text)-System.Decimal.Parse(this.OrderGrid.Items[i].Cells[7].Text)).ToString();
					}
		
			}
			#endregion
		}
		/// <summary>
		/// Lists the orders that advance order nDDID is allocated to. nBDDY is the quantity from
		/// nDDID, and nHJDY is each order's total allocated quantity. A ticked ckbStatus restricts
		/// the list to the parent order.
		/// </summary>
		public void myDataGridBindDetail(int nPageIndex, int nRowIndex,int nDDID)
		{
			string strTable="v_smXSDD01";
			string strSql =" SELECT  nXSDDID, sNBDDBH, sKHDDBH, dtDDRQ, sYWYBH, sKHBH, nDDHH, sCPBH,       nDGSL, dlDGDJ, dlDDJE, dtJHRQ, sDDBZ, nBJDID, sYHID, dtXTSJ, nDDZT, nSYDW,  nBDDY = (select sum(nFPSL) from smXXDDFPB where nZSDDID=nXSDDID and nXXDDID="+nDDID.ToString()+"), nHJDY = (select sum(nFPSL) from smXXDDFPB where nZSDDID=nXSDDID ) ,      ZWSM, sKHJC, sKHMC, sSKBZ, sCPJC, sCPMC, sCPDW, sDDLB, sSHDZ FROM  "+ strTable
				+ " where  nXSDDID in (select nZSDDID from smXXDDFPB where nXXDDID = "+nDDID.ToString()+")";

			if (ckbStatus.Checked==true)
				strSql +=" and  nXSDDID=  '"+SqlText(ParentOrderIdBox.Text)+"' ";
			strSql +=" order by sNBDDBH ";
			DataAccess.DB.PublicAccess access=new PublicAccess();
			DataTable dt = access.PublicSearchDataTable(strSql);
			this.dgdDetail.DataSource =dt;
			if( this.dgdDetail.PageCount>nPageIndex)
				this.dgdDetail.CurrentPageIndex =nPageIndex;
			else
				this.dgdDetail.CurrentPageIndex=0;
			try
			{
				this.dgdDetail.DataBind();
			}
			catch
			{
				this.dgdDetail.CurrentPageIndex =0;
				this.dgdDetail.DataBind();
			}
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.ckbStatus.CheckedChanged += new System.EventHandler(this.ckbStatus_CheckedChanged);
			this.UnitBox.TextChanged += new System.EventHandler(this.txtSYDW_TextChanged);
			this.OrderGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.OrderGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdDetail_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		/// <summary>
		/// Paging the candidate grid resets the selection to row 0 of the new page.
		/// </summary>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0);
		}

		/// <summary>
		/// Inserts one allocation for each ticked candidate. Each one links the row's order id
		/// (nXXDDID) to the parent (nZSDDID) with today's date and the typed quantity, reusing one
		/// AllocationDetail for all rows.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int nDDID=0;
			DataAccess.Stru.AllocationDetail allocation=new DataAccess.Stru.AllocationDetail();
			allocation.dtFPRQ=System.DateTime.Today;
			System.Web.UI.WebControls.CheckBox checkSelect=null;
			System.Web.UI.WebControls.TextBox txtQty=null;
			for(int i=0;i<this.OrderGrid.Items.Count;i++)
			{
				try
				{
					checkSelect=(System.Web.UI.WebControls.CheckBox)this.OrderGrid.Items[i].Cells[1].FindControl("chkSelect");
					if (checkSelect!=null)
						if( checkSelect.Checked ==true)
						{
						
							nDDID=System.Int32.Parse(this.OrderGrid.Items[i].Cells[0].Text);		
							allocation.nXXDDID= nDDID;
							allocation.nZSDDID=System.Int32.Parse(this.ParentOrderIdBox.Text);
							txtQty=(System.Web.UI.WebControls.TextBox)this.OrderGrid.Items[i].Cells[8].FindControl("txtQty");
							if (txtQty!=null)
							{
								try
								{
									// A quantity that is not an integer shows an alert and
									// returns. Earlier inserts remain, and the grid is not
									// rebound.
									allocation.nFPSL=System.Int32.Parse(txtQty.Text);
								}
								catch(Exception e1)
								{
									string s1="<script language= 'javascript'>alert('操作数据库错误：" + e1.Message.ToString() +"');</script>";
									Response.Write(s1);
									return;
								}
							}
							AllocationDatabase allocationDb=new AllocationDatabase();
							allocationDb.InsertRecord(allocation);
						}
				}
				catch(Exception e1)
				{
					// Any other failure shows an alert and stops the loop. The rebind below still
					// runs.
					string s1="<script language= 'javascript'>alert('操作数据库错误：" + e1.Message.ToString() +"');</script>";
					Response.Write(s1);
					break;
				}
			}
			// Rebinds while keeping the current page and selection, so the newly allocated totals
			// and row shading update in place.
			myDataGridBind(this.OrderGrid.CurrentPageIndex,this.OrderGrid.SelectedIndex);
		}

		/// <summary>
		/// Hides the control and rebinds the host page chosen by txtResult: 0 casts Page to
		/// smXSDDfrm08 and 1 casts it to SalesOrderAuditPage. The cast throws if the host is
		/// another type. Any other value only hides the control.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible = false;
			switch (int.Parse(this.txtResult.Text))
			{
				case 0:
				((smXSDDfrm08)this.Page).myDataGridBind(-1,-1);
					break;
				case 1:
				((SalesOrderAuditPage)this.Page).myDataGridBind(-1,-1);
					break;
			}
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		}

		/// <summary>
		/// Refreshes the detail grid from page 0 for the newly selected order, or for id 0 when
		/// nothing is selected.
		/// </summary>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nDDID=0;
			if ( this.OrderGrid.SelectedItem !=null)
				nDDID=System.Int32.Parse(this.OrderGrid.SelectedItem.Cells[0].Text);
			myDataGridBindDetail(0,0,nDDID);
		}

		private void txtSYDW_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Reruns the candidate search from page 0 so the new filter applies to both grids.
		/// </summary>
		private void ckbStatus_CheckedChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0);
		
		}

		/// <summary>
		/// Needs a selected candidate. For each ticked detail row it runs
		/// sp_smXXDDFPB_DeleteByXSDDID with the selected candidate's id and the parent id. Those
		/// arguments come from the selection and the parent, not from the ticked row.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if ( this.OrderGrid.Items.Count==0)
				return ;

			if( this.OrderGrid.SelectedItem==null)
				return ;

            int nDDID = System.Int32.Parse( this.OrderGrid.SelectedItem.Cells[0].Text); 

			int nCPDDID =System.Int32.Parse( this.ParentOrderIdBox.Text );

			System.Web.UI.WebControls.CheckBox checkSelect=null;

			string strSql="";


			for(int i=0;i<this.dgdDetail.Items.Count;i++)
			{
				try
				{
					checkSelect=(System.Web.UI.WebControls.CheckBox)this.dgdDetail.Items[i].Cells[1].FindControl("Checkbox1");
					if (checkSelect!=null)
						if( checkSelect.Checked ==true)
						{
							strSql=" exec sp_smXXDDFPB_DeleteByXSDDID "+nDDID.ToString()+","+nCPDDID.ToString();
			                PublicAccess access=new PublicAccess();
							access.SQLExecute(strSql);
						}
				}
				catch(Exception e1)
				{
					// A failed call shows an alert and stops the loop. The detail grid is still
					// rebound below.
					string s1="<script language= 'javascript'>alert('操作数据库错误：" + e1.Message.ToString() +"');</script>";
					Response.Write(s1);
					break;
				}
			}

			// Rebinds the allocations of the selected advance order.
			myDataGridBindDetail(0,0,nDDID);

		}

		/// <summary>
		/// Pages the detail grid while keeping it tied to the selected candidate. It uses 0 when
		/// there are no rows or no selection.
		/// </summary>
		private void dgdDetail_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			int nDDID=0;
			if (this.OrderGrid.Items.Count>0)
				if( this.OrderGrid.SelectedItem!=null )
					nDDID=System.Int32.Parse(this.OrderGrid.SelectedItem.Cells[0].Text);

			myDataGridBindDetail(e.NewPageIndex,0,nDDID);
		}
    }
}
