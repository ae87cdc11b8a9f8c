/*
 * Edits the item list of one BOM header. MaterialGrid lists materials found by a search. The user
 * ticks rows, fills in quantity, count, remark and process, and inserts them as items. BomItemGrid
 * shows the header's current items for update or delete in each row. myDataGridBind must run first
 * because it stores the header id in txtnBOMZDID, and every later handler parses that id back.
 * Each change rebinds the item grid through myDataGridBindBOMLJ, and the cost button passes the
 * chosen item to MaterialPicker.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using DataAccess.DB;
using DataAccess.Stru;
using Licence;
namespace Web2004
{
	public abstract class BomItemControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Button btnClose;
		/// <summary>
		/// Carries the current BOM header id across postbacks. The click and paging handlers parse
		/// it with int.Parse, so it must hold a number before any of those events fire.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtnBOMZDID;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Button btnDelete;
		protected System.Web.UI.WebControls.Button btnAdd;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.DataGrid BomItemGrid;
		protected System.Web.UI.WebControls.DataGrid MaterialGrid;
		protected System.Web.UI.WebControls.Label lblCPDATA;
		protected System.Web.UI.WebControls.Button ProcessCostButton;
		protected System.Web.UI.WebControls.TextBox SearchTextBox;
		protected System.Web.UI.WebControls.Button btnUpdate;
		public BomMaterialDialog MaterialPicker;

		/// <summary>
		/// Doubles every single quote so the value can be placed inside a quoted SQL literal, e.g.
		/// O'Neil becomes O''Neil. A null value becomes an empty string.
		/// </summary>
		private static string SqlText(string value)
		{
			return value==null ? "" : value.Replace("'","''");
		}
			
		#region 窗体初始化

		/// <summary>
		/// Adds a client-side confirm to Add and Delete, so the postback is cancelled when the user
		/// declines. A LangaueVer setting of 2 selects English text. A missing or non-numeric
		/// setting makes this throw.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString()) ==2)
			{
				this.btnAdd.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
				this.btnDelete.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
			}
			else	
			{
				this.btnAdd.Attributes["OnClick"]="javascript:return confirm('确认添加？');";
				this.btnDelete.Attributes["OnClick"]="javascript:return confirm('确认删除？');";
			}
		}
		#endregion

		#region 窗体绑定数据
		/// <summary>
		/// Fills the caption from the header and its product, and saves the header id for later
		/// postbacks. It then binds the material search results and finally rebinds the item grid
		/// from page 0.
		/// </summary>
		public void myDataGridBind(int nPageIndex, int nRowIndex,int nBOMZDID)
		{
			BomHeaderDatabase headerDb=new BomHeaderDatabase();
			teBOMZBDetail header=headerDb.GetteBOMZBInfo(nBOMZDID);
			ProductDatabase productDb=new ProductDatabase();
			// The product is looked up by the product code stored on the header.
			teCPDADetail product=productDb.GetteCPDAInfoBysCPBH(header.sCPBH);
			lblCPDATA.Text ="成品编号："+header.sCPBH+"    成品名称："+product.sCPJC;
			txtnBOMZDID.Text = nBOMZDID.ToString();
			//WL 绑定
			string strSql =" SELECT nYLDAID, sYLBH, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, sWLY, sKCDW,       sCGDW, dlDWZHL, sYLBZ, sYHID, dtXTSJ, nYLZT,sSFHB FROM teYLDA ";
			// Matches materials whose code or short name starts with the search text, so an empty
			// box lists every material outside category RH.
			strSql += " where (sYLBH like '"+SqlText(SearchTextBox.Text)+"%' or sYLJC like '"+SqlText(SearchTextBox.Text)+"%') " ;
				strSql +=" and sYLLB <> 'RH'   order by sYLBH ";

			DataAccess.DB.PublicAccess access=new PublicAccess();
			DataTable dt = access.PublicSearchDataTable(strSql);
			this.MaterialGrid.DataSource =dt;
			// A requested page that is not below PageCount falls back to page 0.
			if( this.MaterialGrid.PageCount>nPageIndex)
			  this.MaterialGrid.CurrentPageIndex =nPageIndex;
			else
				this.MaterialGrid.CurrentPageIndex=0;
			// DataBind can throw when the page index does not fit the new data. Retrying at page 0
			// recovers from that.
			try
			{
				this.MaterialGrid.DataBind();
			}
			catch
			{
				this.MaterialGrid.CurrentPageIndex =0;
				this.MaterialGrid.DataBind();
			}

			//绑定DGDWL工序
			System.Web.UI.WebControls.DropDownList ddlGX=null;
			// Each material row's process list is filled from teGCZL, showing the name and using
			// the code as the value. An empty-valued first entry is added, which the add handler
			// stores as no process.
			for(int i=0;i<this.MaterialGrid.Items.Count;i++)
			{
					ddlGX=(System.Web.UI.WebControls.DropDownList)this.MaterialGrid.Items[i].Cells[8].FindControl("ddlGX");
					if (ddlGX!=null)
					{
						MainProc binder=new MainProc();
						binder.myBindDropDownList(ddlGX,"teGCZL","sGCMC","sGCBH","");
						ddlGX.Items.Insert(0,new ListItem("未指定工序",""));
					}
			}


			//绑定ZJWLLIST
			myDataGridBindBOMLJ(0,0,int.Parse(txtnBOMZDID.Text));
		
		}
		/// <summary>
		/// Binds the items of header nBOMZDID from v_teBOMLJ. It copies each row's usage text from
		/// cell 4 into the row's edit box and fills the row's process list with the stored process
		/// code from cell 12 preselected.
		/// </summary>
		public void myDataGridBindBOMLJ(int nPageIndex, int nRowIndex,int nBOMZDID)
		{
			string strSql =" SELECT nBOMLJID, sZJBH, dlDWYH, nSHL, sYLSM, nZJLB, nBOMZDID, sYHID, dtXTSJ,       sYLJC, sYLMC, sKCDW, sYLGG, sYLLB, sZZCS, sWLY ,sGXBH,sSFHB ";
			strSql +=" FROM v_teBOMLJ where nBOMZDID="+nBOMZDID.ToString()+"  order by sZJBH   ";
			
			PublicAccess access=new PublicAccess();
			
			DataTable dt = access.PublicSearchDataTable(strSql);
			this.BomItemGrid.DataSource =dt;

			if( this.BomItemGrid.PageCount>nPageIndex)
				this.BomItemGrid.CurrentPageIndex =nPageIndex;
			else
				this.BomItemGrid.CurrentPageIndex=0;
			try
			{
				this.BomItemGrid.DataBind();
			}
			catch
			{
				this.BomItemGrid.CurrentPageIndex =0;
				this.BomItemGrid.DataBind();
			}

			//绑定工序
			System.Web.UI.WebControls.TextBox txtBZYL1=null;
			System.Web.UI.WebControls.DropDownList ddlGX1=null;
			string strGXBH="";
			for(int i=0;i<this.BomItemGrid.Items.Count;i++)
			{
				txtBZYL1=(System.Web.UI.WebControls.TextBox)this.BomItemGrid.Items[i].Cells[5].FindControl("txtBZYL1");
				if (txtBZYL1 !=null)
					txtBZYL1.Text=this.BomItemGrid.Items[i].Cells[4].Text;

				ddlGX1=(System.Web.UI.WebControls.DropDownList)this.BomItemGrid.Items[i].Cells[11].FindControl("ddlGX1");
				if (ddlGX1!=null)
				{
					MainProc binder=new MainProc();
					binder.myBindDropDownList(ddlGX1,"teGCZL","sGCMC","sGCBH","");
					ddlGX1.Items.Insert(0,new ListItem("未指定工序",""));
					// The stored process code is read from cell 12, which is not editable in the
					// row.
					strGXBH=this.BomItemGrid.Items[i].Cells[12].Text.Trim();
					try
					{
						// FindByValue returns null when the code is not in the list. The empty
						// catch swallows the resulting exception and leaves the default selection.
						ddlGX1.Items.FindByValue(strGXBH).Selected = true;
					}
					catch
					{
					}
				}
			}
		}
		#endregion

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
			this.MaterialGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdWL_PageIndexChanged);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.ProcessCostButton.Click += new System.EventHandler(this.btnJGCB_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.BomItemGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdBOMLJ_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Hides this control and, when it is hosted on BomFormTwo, asks that page to show its own
		/// content again.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{ 
			this.Visible=false;
			if (this.Page is BomFormTwo) ((BomFormTwo)this.Page).setVisible(true);
		}

		/// <summary>
		/// Inserts one item for each ticked material row. A single teBOMLJDetail instance is filled
		/// and inserted per row, with item kind nZJLB set to 1.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			
			int nBOMZDID=int.Parse(txtnBOMZDID.Text);

			System.Web.UI.WebControls.CheckBox checkSelect=null;
			System.Web.UI.WebControls.TextBox txt=null;
			DataAccess.Stru.teBOMLJDetail item=new DataAccess.Stru.teBOMLJDetail();
			for(int i=0;i<this.MaterialGrid.Items.Count;i++)
			{
				try
				{
					checkSelect=(System.Web.UI.WebControls.CheckBox)this.MaterialGrid.Items[i].Cells[1].FindControl("chkSelect");
					if (checkSelect!=null)
						if( checkSelect.Checked ==true)
					{
						//赋值
						item.dtXTSJ=System.DateTime.Now;
						item.nBOMZDID=nBOMZDID;
						item.nZJLB=1;
						// Requires the session entry nUserID. If it is missing, this throws, and
						// the outer catch stops the loop. The remark box below overwrites this
						// field when that box exists.
						item.sYLSM=this.Session["nUserID"].ToString();
						item.sZJBH=this.MaterialGrid.Items[i].Cells[0].Text.Trim();					
						txt=(System.Web.UI.WebControls.TextBox)this.MaterialGrid.Items[i].Cells[4].FindControl("txtBZYL");
						if (txt!=null)
						{
							try
							{
								// A usage that is not a float shows an alert and returns. Rows
								// inserted earlier stay in the database, and the item grid is not
								// rebound.
								item.dlDWYH=float.Parse(txt.Text);
							}
							catch(Exception e1)
							{
								string s1="<script language= javascript>alert('操作数据库错误：" + e1.Message.ToString() +"');</script>";
								Response.Write(s1);
								return ;
							}
						}
						txt=(System.Web.UI.WebControls.TextBox)this.MaterialGrid.Items[i].Cells[6].FindControl("txtSHL");
						if (txt!=null)
						{
							try
							{
								item.nSHL=int.Parse(txt.Text);
							}
							catch(Exception e1)
							{
								string s1="<script language= javascript>alert('操作数据库错误：" + e1.Message.ToString() +"');</script>";
								Response.Write(s1);
								return ;
							}
						}
						txt=(System.Web.UI.WebControls.TextBox)this.MaterialGrid.Items[i].Cells[7].FindControl("txtYLSM");
						if (txt!=null)
						{
							try
							{
								item.sYLSM=txt.Text;
							}
							catch(Exception e1)
							{
								string s1="<script language= javascript>alert('操作数据库错误：" + e1.Message.ToString() +"');</script>";
								Response.Write(s1);
								return ;
							}
						}
						System.Web.UI.WebControls.DropDownList ddl=null;
						ddl=(System.Web.UI.WebControls.DropDownList)this.MaterialGrid.Items[i].Cells[8].FindControl("ddlGX");
						if (ddl!=null)
							item.sGXBH=ddl.SelectedItem.Value.Trim();
						BomItemDatabase itemDb=new BomItemDatabase();
						itemDb.InsertRecord(item);	
					}
				}
				catch(Exception e1)
				{
					// Any other failure in a row, including the insert, shows an alert and stops
					// the loop. The item grid is still rebound below.
					string s1="<script language= javascript>alert('操作数据库错误：" + e1.Message.ToString() +"');</script>";
					Response.Write(s1);
					break;
				}
			}
			myDataGridBindBOMLJ(0,0,int.Parse(txtnBOMZDID.Text));
		}

		/// <summary>
		/// Deletes the item in the selected row, taking its id from cell 0. Without any rows or a
		/// selection it does nothing.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			//删除记录
			if (this.BomItemGrid.Items.Count==0)
				return ;

			if (this.BomItemGrid.SelectedItem==null)
				return ;

			int nBOMLJID=int.Parse(this.BomItemGrid.SelectedItem.Cells[0].Text);

			BomItemDatabase itemDb=new BomItemDatabase();
			itemDb.DeleteRecord(nBOMLJID);	
			// Keeps the current page. If the delete empties that page, the bind method falls back
			// to page 0.
			myDataGridBindBOMLJ(this.BomItemGrid.CurrentPageIndex,0,int.Parse(txtnBOMZDID.Text));
		}

		private void dgdBOMLJ_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Rebinds the items at the new page. The row index argument is passed but not read by
			// the bind method.
			myDataGridBindBOMLJ(e.NewPageIndex,0,int.Parse(txtnBOMZDID.Text));
		}

		private void dgdWL_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// Paging the material grid reruns the whole bind, which also rebinds the item grid at
			// page 0.
			myDataGridBind(e.NewPageIndex,0,int.Parse(txtnBOMZDID.Text));
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// A new search restarts the material list at page 0.
			myDataGridBind(0,0,int.Parse(txtnBOMZDID.Text));
		}

		/// <summary>
		/// Takes the item code from cell 1 and the item id from cell 0 of the selected row. With no
		/// selection it uses the first row on the page, and with an empty grid the defaults are an
		/// empty string and 0. A null SelectedItem throws inside the try, and the empty catch keeps
		/// the fallback.
		/// </summary>
		private void btnJGCB_Click(object sender, System.EventArgs e)
		{
			//计算加工成本	

			string strBOMZCP="";
			if (this.BomItemGrid.Items.Count >0)
				strBOMZCP=this.BomItemGrid.Items[0].Cells[1].Text ;
			try
			{
				strBOMZCP=this.BomItemGrid.SelectedItem.Cells[1].Text ;
			}
			catch
			{			
			}

			int bomHeaderId=int.Parse(txtnBOMZDID.Text);
			int bomItemId=0;
			if (this.BomItemGrid.Items.Count>0)
				bomItemId=int.Parse(this.BomItemGrid.Items[0].Cells[0].Text);
			try
			{
				bomItemId=int.Parse(this.BomItemGrid.SelectedItem.Cells[0].Text);
			}
			catch
			{
			}

			this.MaterialPicker.Visible =true;
			// Shows the picker and binds it to this header and item, passing mode value 2 through
			// unchanged.
			this.MaterialPicker.myDataGridBind(0,0,bomHeaderId,strBOMZCP,2,bomItemId);
				
		}

		/// <summary>
		/// Reloads the selected item from the database, overlays the edited usage and process, and
		/// writes it back. A non-numeric usage makes float.Parse throw, and nothing here catches
		/// it.
		/// </summary>
		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			if (this.BomItemGrid.Items.Count==0)
				return ;

			if (this.BomItemGrid.SelectedItem==null)
				return ;
			int nBOMLJID=int.Parse(this.BomItemGrid.SelectedItem.Cells[0].Text);
			BomItemDatabase dB=new  BomItemDatabase();
			DataAccess.Stru.teBOMLJDetail item=dB.GetteBOMLJInfo(nBOMLJID);
			System.Web.UI.WebControls.TextBox txtBZYL1=null;
			
			txtBZYL1=(System.Web.UI.WebControls.TextBox)this.BomItemGrid.SelectedItem.Cells[5].FindControl("txtBZYL1");
			if (txtBZYL1 !=null)
				item.dlDWYH=float.Parse(txtBZYL1.Text);

			System.Web.UI.WebControls.DropDownList ddlGX1=null;
			ddlGX1=(System.Web.UI.WebControls.DropDownList)this.BomItemGrid.SelectedItem.Cells[11].FindControl("ddlGX1");
			if (ddlGX1!=null)
				item.sGXBH=ddlGX1.SelectedItem.Value.Trim();
		
			new BomItemDatabase().UpdateRecord(item);	
			myDataGridBindBOMLJ(this.BomItemGrid.CurrentPageIndex,0,int.Parse(txtnBOMZDID.Text));
		
		}
		
	}
}
