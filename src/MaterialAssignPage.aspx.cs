/*
 * Lists material records from v_teYLDA with optional filters, each switched on by its own check
 * box, and reassigns the sWLY value of the ticked rows in bulk. Both drop-downs are filled from
 * stWLY on the first request, and each has an empty-valued entry at index 0. myDataGridBind builds
 * the query, writes its code and result arguments back to txtYLBH and txtResult so that later
 * postbacks reuse them, and pages the grid. btnPLDYWLY_Click updates each ticked row on the
 * current page and then rebinds at the same position.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public class MaterialAssignPage : PageBase
	{
		protected System.Web.UI.WebControls.DataGrid MaterialGrid;
		protected System.Web.UI.WebControls.Button btnPLDYWLY;
		protected System.Web.UI.WebControls.DropDownList MaterialDropDown;
		protected System.Web.UI.WebControls.CheckBox cbkWLY;
		protected System.Web.UI.WebControls.TextBox txtWLLB;
		protected System.Web.UI.WebControls.CheckBox ckbWLLB;
		/// <summary>
		/// Must hold integer text, because every rebind parses it back into nResult.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtResult;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox txtYLJC;
		protected System.Web.UI.WebControls.CheckBox ckbYLJC;
		protected System.Web.UI.WebControls.TextBox txtYLBH;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.DropDownList TargetMaterialDropDown;
		protected System.Web.UI.WebControls.CheckBox MaterialCodeCheckBox;

		
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)// 首次访问页面
			{
				
				//初始化
				LanguageChange TheTools = new LanguageChange();
				TheTools.WriteControlText(this);
				TheTools.ReadControlText(this);

				// The drop-downs show sWLYMC and use sWLYBH as the value. The empty entry inserted
				// below means a target left at index 0 writes an empty sWLY.
				new MainProc().myBindDropDownList(MaterialDropDown,"stWLY","sWLYMC","sWLYBH","");
				new MainProc().myBindDropDownList(TargetMaterialDropDown,"stWLY","sWLYMC","sWLYBH","");
				MaterialDropDown.Items.Insert(0,new ListItem("未定义",""));
				TargetMaterialDropDown.Items.Insert(0,new ListItem("未定义",""));
				myDataGridBind(0,0,txtYLBH.Text,Int32.Parse(txtResult.Text));;
			}
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			//初始化用户权限
			CALDETEC_PageInit(this);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.MaterialDropDown.SelectedIndexChanged += new System.EventHandler(this.ddlWLY_SelectedIndexChanged);
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnPLDYWLY.Click += new System.EventHandler(this.btnPLDYWLY_Click);
			this.MaterialGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="s">原始字符串</param>
		private static string SqlText(string s)
		{
			// A null input becomes an empty string, and each quote is doubled so it stays inside a
			// SQL literal: a'b becomes a''b.
			if (s == null) return "";
			return s.Replace("'","''");
		}
		
		/// <summary>
		/// 确定查询
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0,txtYLBH.Text,Int32.Parse(txtResult.Text));
		}
		/// <summary>
		/// 绑定DATAGRID
		/// </summary>
		/// <param name="nPageIndex">显示第几页</param>
		/// <param name="nRowIndex">在此页中的第几行</param>
		/// <param name="sYLBH">原料编号</param>
		/// <param name="nResult">那一项查询出来的</param>
		public void myDataGridBind(int nPageIndex, int nRowIndex,string sYLBH,int nResult)
		{
			// Both arguments are written back to the boxes so that paging and filter changes
			// repeat the same search. A null sYLBH would throw here.
			txtResult.Text = nResult.ToString();
			txtYLBH.Text = sYLBH.ToString();

			// The "1=1" condition lets every optional filter below be appended with a plain "and".
			string sql	= @" SELECT nYLDAID, sYLBH, sYLJC, sYLMC, sYLGG, sYLLB, sZZCS, sWLY, sKCDW, 
     sCGDW, dlDWZHL, sYLBZ, sYHID, dtXTSJ, nYLZT,sWLYMC
  FROM v_teYLDA  where 1=1 ";
			// The code and short-name filters match anywhere in the text because of the "%" on
			// both sides. The source and category filters require an exact match.
			if (MaterialCodeCheckBox.Checked) sql +=  " and	sYLBH like '%" + SqlText(txtYLBH.Text) + "%' ";
			if (ckbYLJC.Checked) sql +=  " and	sYLJC like '%" + SqlText(txtYLJC.Text)+ "%' ";
			if (cbkWLY.Checked) sql +=  " and sWLY = '" + SqlText(MaterialDropDown.SelectedItem.Value) + "' ";
			if (ckbWLLB.Checked) sql +=  " and sYLLB = '"+ SqlText(txtWLLB.Text) + "' ";
			sql = sql + " order by sYLBH ";
			PublicAccess da = new PublicAccess();
			DataTable dt = da.PublicSearchDataTable(sql);
			MaterialGrid.DataSource = dt;
			// An out-of-range page falls back to 0; if DataBind still throws, the catch retries at
			// page 0.
			if (MaterialGrid.PageCount > nPageIndex) MaterialGrid.CurrentPageIndex = nPageIndex;
			else MaterialGrid.CurrentPageIndex = 0;
			try
			{
				MaterialGrid.DataBind();
			}
			catch
			{
				MaterialGrid.CurrentPageIndex=0;
				MaterialGrid.DataBind();
			}
		}

		private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			myDataGridBind(e.NewPageIndex,0,txtYLBH.Text ,Int32.Parse(txtResult.Text));
		}

		private void ddlWLY_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0,txtYLBH.Text,Int32.Parse(txtResult.Text));
		}

		private void btnPLDYWLY_Click(object sender, System.EventArgs e)
		{
			string sWLY ;
			sWLY = TargetMaterialDropDown.SelectedItem.Value;
			string sql;
			int n = 0;
			CheckBox chkTemp = null;
			// Items holds only the rows of the current grid page, so ticked rows on other pages
			// are not updated.
			for (int i=0;i< MaterialGrid.Items.Count;i++)
			{
				try
				{
					// The selection check box sits in cell 2 and the record ID in cell 1. A
					// failure on one row is caught so the remaining rows are still processed.
					chkTemp = (CheckBox)MaterialGrid.Items[i].Cells[2].FindControl("chkSelect");
					if ( chkTemp!=null  && chkTemp.Checked)
					{
						n = Int32.Parse(MaterialGrid.Items[i].Cells[1].Text);
						sql = " update teYLDA set sWLY = '" + SqlText(sWLY) +"' where nYLDAID =" + n.ToString();
						new PublicAccess().SQLExecute(sql);
					}
				}
				catch
				{
				}
			}
			// Rebinds at the current page and selection so the user sees the new values in place.
			myDataGridBind(MaterialGrid.CurrentPageIndex,MaterialGrid.SelectedIndex,txtYLBH.Text,Int32.Parse(txtResult.Text));
		}
	}
}
