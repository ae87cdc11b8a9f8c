/*
 * Shows a pageable grid of rows that a stored procedure returns for a work order, a material code
 * and a department. The caller invokes myDataGridBind, which keeps its arguments in text boxes so
 * that paging and the OK button can rebind with the same values. Choosing a row hides the control
 * and hands the row's first cell to the host page.
 */
namespace Web2004
{
	using System;

	/// <summary>
	///		BomProcessGridControl 的摘要说明。
	/// </summary>
	public abstract class BomProcessGridControl : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DataGrid ResultGrid;
		protected System.Web.UI.WebControls.Button btnClose;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.TextBox txtGZDID;
		protected System.Web.UI.WebControls.TextBox txtYYLBH;
		protected System.Web.UI.WebControls.TextBox txtSCBM;
		protected System.Web.UI.WebControls.Label label1;
		protected System.Web.UI.WebControls.Label lblYYLBH;

		private void Page_Load(object sender, EventArgs e)
		{

		} 

		private static string SqlText(string s)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'B
			// becomes O''B; null becomes an empty string.
			return s==null ? "" : s.Replace("'","''");
		}

		public void myDataGridBind(int nPageIndex,int nRowIndex,int nGZDID,string sYLBH ,string sSCBM)
		{
			txtGZDID.Text=nGZDID.ToString();
			txtYYLBH.Text=sYLBH.ToString();
			txtSCBM.Text=sSCBM;

			int k=0;
			lblYYLBH.Text=sYLBH;

			k=new DataAccess.DB.WorkOrderDb().GetprGZDInfo(nGZDID).nBOMZDID;
			
			string ssql="";
			// Numbers go in unquoted and text arguments go in single quotes, giving for example "
			// exec sp_teBOMLJDYXX 12 ,5 , 'A1' , 'D2' ".
			ssql=" exec sp_teBOMLJDYXX "+ nGZDID.ToString()  +" ,"+ k.ToString()+" , '"+ SqlText(sYLBH) +"' , '"+ SqlText(sSCBM) +"' ";
			System.Data.DataTable myDataTable=new DataAccess.DB.PublicAccess().PublicSearchDataTable(ssql);
			ResultGrid.DataSource=myDataTable;
			// Keeps the requested page only when the grid reports more pages than that index;
			// otherwise it falls back to the first page.
			if(ResultGrid.PageCount > nPageIndex )
				ResultGrid.CurrentPageIndex=nPageIndex;
			else 
				ResultGrid.CurrentPageIndex=0;
			// If binding throws, the grid is reset to page 0 and bound again.
			try
			{    
				ResultGrid.DataBind();  
			}
			catch
			{
				ResultGrid.CurrentPageIndex=0;
				ResultGrid.DataBind();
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.ResultGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.ResultGrid_PageIndexChanged);
			this.ResultGrid.SelectedIndexChanged += new System.EventHandler(this.ResultGrid_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ResultGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
						// Rebinds with the values stored by the last myDataGridBind; int.Parse
						// throws if txtGZDID does not hold an integer.
						myDataGridBind(e.NewPageIndex,0,int.Parse(txtGZDID.Text),txtYYLBH.Text,txtSCBM.Text);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			myDataGridBind(0,0,int.Parse(txtGZDID.Text),txtYYLBH.Text,txtSCBM.Text);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Visible=false;
		}

		private void ResultGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(ResultGrid.SelectedItem==null) return;
			// Only the trimmed text of the first column is passed on, and the cast below needs the
			// hosting page to be a MaterialIssueHostForm.
			string Str_value=ResultGrid.SelectedItem.Cells[0].Text.Trim();
			this.Visible=false;
			((MaterialIssueHostForm)this.Page).UCprTLDforLY1.setDYCL(txtYYLBH.Text,Str_value);
		}


	}

}
