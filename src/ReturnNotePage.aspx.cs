/*
 * Maintains return records listed from v_prWFTHD in a master–detail form. The grid shows the
 * records whose number contains the search text, and selecting a row loads that record's fields
 * through WebTools, keyed by txtTableName. The UCButtonList buttons drive insert, update, save,
 * delete and cancel, with txtStatus holding the current mode between postbacks. The grid position
 * is kept as text in txtPageIndex and txtItemIndex, so every rebind returns to the same page and
 * row. A work-order picker and a text-change handler fill sWFGZDBH and derive the product code
 * from it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.VisualBasic;
using DataAccess;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// pr车间退料单页面的摘要说明。
	/// </summary>
	public class ReturnNotePage : PageBase
	{
		/// <summary>
		/// Its insert, save, delete, cancel and update buttons are hooked to this page's handlers
		/// in OnInit.
		/// </summary>
		public UCButtonList myUCButtonList;

		protected System.Web.UI.WebControls.DataGrid ItemGrid;
        protected System.Web.UI.WebControls.Label lblCaption;
        /// <summary>
        /// Holds the key that every WebTools call receives.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTableName;
        protected System.Web.UI.WebControls.Table tbInVisable;
        /// <summary>
        /// Holds the grid page as text; many handlers parse it with int.Parse, so it must always
        /// hold an integer.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPageIndex;
        /// <summary>
        /// Holds the selected grid row index as text and is parsed like txtPageIndex.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtItemIndex;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.Button btnSearch;
        /// <summary>
        /// "Insert" sends Save down the insert path; any other value takes the update path.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtStatus;
        /// <summary>
        /// When checked, Insert resets only the line fields and keeps the header fields.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox ckbDetailFlag;
        protected System.Web.UI.WebControls.TextBox sYHID;
        protected System.Web.UI.WebControls.TextBox dtXTSJ;
        protected System.Web.UI.WebControls.TextBox nDDZT;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.Label 采购员;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.TextBox txtBLBH;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.LinkButton WorkOrderLinkButton;
        protected System.Web.UI.WebControls.TextBox sCPBH;
        protected System.Web.UI.WebControls.TextBox sWFTHDBH;
        protected System.Web.UI.WebControls.TextBox nWFTHDZT;
        protected System.Web.UI.WebControls.TextBox nWFTHDID;
        protected System.Web.UI.WebControls.TextBox dtTHRQ;
        protected System.Web.UI.WebControls.TextBox sTHRY;
        protected System.Web.UI.WebControls.TextBox sTHBZ;
        protected System.Web.UI.WebControls.TextBox dlTHSL;
        protected System.Web.UI.WebControls.Label LBLYWY;
        protected System.Web.UI.WebControls.TextBox sWFGZDBH;
        public WorkOrderPicker WorkOrderPicker;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!this.Page.IsPostBack)
			{
				LanguageChange LC = new LanguageChange();
				LC.WriteControlText(this); 
				LC.ReadControlText (this);

				SetEnabled(false);
				// On first load the grid opens at the stored page and row, in ascending id order.
				myDataGridBind(int.Parse (txtPageIndex.Text),int.Parse (txtItemIndex.Text),0);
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
			CALDETEC_PageInit(this);

			// The button-list handlers are attached here because InitializeComponent wires only
			// this page's own controls.
			myUCButtonList.ibtInsert.Click += new System.EventHandler(this.ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new System.EventHandler(this.ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new System.EventHandler(this.ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new System.EventHandler(this.ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new System.EventHandler(this.ibtUpdate_Click);

		}
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.ItemGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.ItemGrid.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
			this.ckbDetailFlag.CheckedChanged += new System.EventHandler(this.ckbDetailFlag_CheckedChanged);
			this.sWFGZDBH.TextChanged += new System.EventHandler(this.sWFGZDBH_TextChanged);
			this.WorkOrderLinkButton.Click += new System.EventHandler(this.lbtnGZDH_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
		#region Page Public Method

		/// <summary>
		/// 绑定数据表格
		/// </summary>
		/// <param name="nPageIndex">DataGrid的当前页码</param>
		/// <param name="nRowIndex">DataGrid的被选择的行</param>
		/// <param name="nOrderby">排序方法</param>
		/// <remarks>调用方法：myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text),0);</remarks>
		private void myDataGridBind (int nPageIndex,int nRowIndex,int nOrderby)
		{
			// The LIKE pattern matches any record number that contains the search text; empty text
			// lists every record.
			string sSQL = "SELECT nWFTHDID, sWFTHDBH, dtTHRQ, sTHRY, sTHBZ, sCPBH, sCPJC, sCPDW,       dlTHSL, sYHID, dtXTSJ, nWFTHDZT,  sWFGZDBH, ZWSM  FROM dbo.v_prWFTHD where  sWFTHDBH like '%"+txtBLBH.Text.Replace("'", "''")+"%' ";
               
            // nOrderby 0 sorts by ascending id and any other value by descending id; the save
            // after an insert passes 1.
            if(nOrderby==0) sSQL = sSQL + "order by nWFTHDID " ;
			else sSQL = sSQL + " order by nWFTHDID desc " ;

			DataTable dt = new PublicAccess().PublicSearchDataTable(sSQL);

			ItemGrid.DataSource=dt;

			// The requested page is kept only when the grid reports more pages than that index;
			// otherwise the first page is used.
			if(this.ItemGrid.PageCount>nPageIndex) ItemGrid.CurrentPageIndex=nPageIndex;
			else ItemGrid.CurrentPageIndex=0;

			try
			{
				// If binding throws, for example on a page index left invalid after rows were
				// removed, binding is retried on page 0.
				ItemGrid.DataBind();
			}
			catch
			{
				ItemGrid.CurrentPageIndex=0;
				ItemGrid.DataBind();
			}

			int nID = 0;

			// When the stored row is beyond the rows on this page, the selection is cleared and
			// nID stays 0.
			if (this.ItemGrid.Items.Count > nRowIndex)
			{
				ItemGrid.SelectedIndex=nRowIndex;
				// Cell 0 holds nWFTHDID.
				nID= int.Parse(ItemGrid.SelectedItem.Cells[0].Text);
			}
			else
				this.ItemGrid.SelectedIndex=-1;
			
			// With no selection this passes 0, the same id Insert uses to load an empty form.
			rGetDetail(nID);
			
			// After every rebind the form is read-only until Insert or Update unlocks it.
			SetEnabled(false);
		}
		/// <summary>
		/// 设置控件是否可用
		/// </summary>
		/// <param name="b">bool型，true--设置为可用，false--设置为不可用</param>
		/// <remarks>调用方法：SetEnabled(false);</remarks>
		private void SetEnabled(bool b)
		{
			// The panel state is set through WebTools for the record type named in txtTableName.
			new WebTools(this.txtTableName.Text, this).SetPanelStatus(b);
		}
		/// <summary>
		/// 根据ID把记录的值读入各控件里。
		/// </summary>
		/// <param name="nID">要输入的记录的ID</param>
		/// <remarks>调用方法：rGetDetail(nID);</remarks>
		private void rGetDetail (int nID)
		{

			new WebTools (this.txtTableName.Text, this).InvokeDBGetDetail (nID);

		}

		#endregion

		#region Page Events

		/// <summary>
		/// 新增一个记录
		/// </summary>
		/// <param name="sender">事件触发对象</param>
		/// <param name="e">触发事件</param>
		private void ibtInsert_Click(object sender, System.EventArgs e)
		{
			// Detail mode keeps the current header and clears only the line fields: id 0, product,
			// quantity 0 and state 0. It unlocks just the product and quantity fields. Otherwise
			// an empty record is loaded, a new number is generated and the whole form is unlocked.
			if(this.ckbDetailFlag.Checked)
			{
				nWFTHDID.Text="0";
				sCPBH.Text="";
				dlTHSL.Text="0";
				this.dtXTSJ.Text = System.DateTime.Today.ToString ("d");
				this.nWFTHDZT.Text="0";
				this.sCPBH.Enabled=true;
				this.dlTHSL.Enabled=true;
			}
			else
			{
				this.rGetDetail(0);
				// A new return number is generated from the coding rule for prWFTHD.
				sWFTHDBH.Text = new CodingRuleDB ().sGetSerial (4,"prWFTHD" );


				SetEnabled(true);
			}
    		// Save reads this mode to choose InsertRecord. sTHRY also needs sUserName in the
    		// session.
    		txtStatus.Text = "Insert";
			sTHRY.Text= Session["sUserName"].ToString();
		}
		/// <summary>
		/// 删除一条记录。
		/// </summary>
		/// <param name="sender">事件触发对象</param>
		/// <param name="e">触发事件</param>
		private void ibtDelete_Click(object sender, System.EventArgs e)
		{
			// Nothing happens when the grid is empty or no row is selected.
			if (ItemGrid.Items.Count == 0 || ItemGrid.SelectedItem == null)
				return;
			int nID = int.Parse (this.ItemGrid.SelectedItem.Cells[0].Text);
			// The log entry is written with the record id before the delete runs.
			new DataDictionaryDB ().WriteLog (Session ["nUserID"].ToString(), this.txtTableName.Text, nID.ToString(), "删除前的值" );

			new WebTools (this.txtTableName.Text, this).InvokeDBDelete(nID );

			// The grid is reloaded at the stored position; if that row no longer exists, the
			// selection falls back as in myDataGridBind.
			myDataGridBind(int.Parse (txtPageIndex.Text),int.Parse (txtItemIndex.Text),0);

		}
		/// <summary>
		/// 修改选中的记录。
		/// </summary>
		/// <param name="sender">事件触发对象</param>
		/// <param name="e">触发事件</param>
		private void ibtUpdate_Click(object sender, System.EventArgs e)
		{
			SetEnabled(true);
			txtStatus.Text = "Update";

		}
		/// <summary>
		/// 保存修改后的信息。
		/// </summary>
		/// <param name="sender">事件触发对象</param>
		/// <param name="e">触发事件</param>
		private void ibtSave_Click(object sender, System.EventArgs e)
		{
			int nReturn=0;
				
			// The search box is set to the saved number, so the rebind that follows lists only
			// matching records.
			this.txtBLBH.Text = this.sWFTHDBH.Text ;
			if (nReturn == -1)
			{
				myUCButtonList.ibtListSaveAndCancel();
			}
			else 
			{
				if (txtStatus.Text != "Insert")
				{
					// A result of -1 calls ibtListSaveAndCancel without rebinding, so the entered
					// values stay on screen; any other result reloads the grid at the stored
					// position.
					nReturn =new WebTools(txtTableName.Text,this).InvokeDBMethod ("UpdateRecord");
					if (nReturn==-1)
						myUCButtonList.ibtListSaveAndCancel();
					else 
						myDataGridBind(int.Parse (txtPageIndex.Text),int.Parse (txtItemIndex.Text),0);

				}
				else
				{
					// The flag is changed before InsertRecord runs and undone only when the insert
					// fails, so a successful insert leaves it checked.
					if (sWFTHDBH.Text.Trim().Length == 0)
						//总表有数据, 明细不放数据
						ckbDetailFlag.Checked = true; 

					// The record is stamped with the session's nUserID.
					this.sYHID.Text = Session["nUserID"].ToString();

					nReturn=new WebTools (txtTableName.Text, this).InvokeDBMethod ("InsertRecord");

					// On success the grid reloads at the stored page, row 0, in descending id
					// order, so the highest id is the one selected.
					if (nReturn==-1)
					{
						myUCButtonList.ibtListSaveAndCancel();
                        //总表有数据产生, 明细才不放数据
						if (sWFTHDBH.Text.Trim().Length == 0)
                            ckbDetailFlag.Checked = false;   
					}
					else
						myDataGridBind(int.Parse (txtPageIndex.Text),0,1);

				}
            }
		}
		/// <summary>
		/// 取消当前的修改或新增操作
		/// </summary>
		/// <param name="sender">事件触发对象</param>
		/// <param name="e">触发事件</param>
		private void ibtCancel_Click(object sender, System.EventArgs e)
		{
			// Cancel discards the edits by reloading the record from the database at the stored
			// position.
			SetEnabled(false);
			myDataGridBind(int.Parse (txtPageIndex.Text),int.Parse (txtItemIndex.Text),0);
		}
		/// <summary>
		/// DataGrid选择项改变事件
		/// </summary>
		/// <param name="sender">事件触发对象</param>
		/// <param name="e">触发事件</param>
		private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The id comes from cell 0, and the page and row are saved so that later rebinds
			// return to this row.
			int nID= int.Parse(ItemGrid.SelectedItem.Cells[0].Text);
			rGetDetail(nID);
			SetEnabled(false);
			txtPageIndex.Text = ItemGrid.CurrentPageIndex.ToString() ;
			txtItemIndex.Text = ItemGrid.SelectedIndex.ToString();

		}
		/// <summary>
		/// DataGrid页面索引改变事件
		/// </summary>
		/// <param name="source">表格</param>
		/// <param name="e">表格页面索引改变事件</param>
		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new page opens at its first row. The position is saved after binding, so it
			// records the page the grid actually shows, which may have fallen back to 0.
			myDataGridBind(e.NewPageIndex,0,0);
			txtPageIndex.Text = ItemGrid.CurrentPageIndex.ToString() ;
			txtItemIndex.Text = ItemGrid.SelectedIndex.ToString();

		}
		#endregion

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// Each search starts at page 0, row 0, in ascending order.
			myDataGridBind(0,0,0);
		}

		private void ckbDetailFlag_CheckedChanged(object sender, System.EventArgs e)
		{
			// Toggling detail mode locks the form and calls ibtListRefresh on the button list.
			SetEnabled(false);
			myUCButtonList.ibtListRefresh();
		}

		private void lbtnGZDH_Click(object sender, System.EventArgs e)
		{
            // The picker is shown and bound with the work order number currently in the box.
            WorkOrderPicker.Visible=true ;
            WorkOrderPicker.myDataGridBind(0,0,this.sWFGZDBH.Text,2) ;

		}
		/// <summary>
		/// Sets the work order number and fills sCPBH from the work order record found by that
		/// number.
		/// </summary>
		public void SetWorkOrderNo(string sResult)
		{
			this.sWFGZDBH.Text = sResult ;
            sCPBH.Text = new prWFGZDDB().GetprWFGZDInfoBysWFGZDBH(sResult).sCPBH;

		}

		/// <summary>
		/// Typing a work order number directly goes through the same lookup as a picker selection.
		/// </summary>
		private void sWFGZDBH_TextChanged(object sender, System.EventArgs e)
		{
			SetWorkOrderNo(this.sWFGZDBH.Text) ;
		}
	}
}
