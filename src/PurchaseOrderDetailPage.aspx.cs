/*
 * Shows one record read-only: the nCGDID request value is copied into txtnID, table information
 * for the name in txtTableName supplies the caption, WebTools builds the panel in tbDetail and
 * loads the record by that id. The panel is rebuilt and reloaded on every request; only on the
 * first load is it localized and then disabled.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient ;
using DataAccess.DB;
	using DataAccess.Stru;
namespace Web2004
{
	/// <summary>
	/// 采购订单明细界面
	/// </summary>
	public class PurchaseOrderDetailPage : PageBase
	{
		#region 页面属性
		protected System.Web.UI.WebControls.Label lblDetailCaption;
		protected System.Web.UI.WebControls.TextBox txtTableName;
		protected System.Web.UI.WebControls.TextBox txtnID;
		protected System.Web.UI.WebControls.Table tbDetail;
		#endregion

		#region 页面事件处理

		private void Page_Load(object sender, System.EventArgs e)
		{

			
			// Without nCGDID the page stops here; a non-numeric value makes the later int.Parse
			// throw.
			if(Request.Params["nCGDID"] == null) return ;
			else	txtnID.Text = Request.Params["nCGDID"].ToString();

			string sTable = txtTableName.Text ;
			DataDictionaryDetail myDetail = new DataDictionaryDB().GetTableInfo(sTable);
			// Stops before building the panel when no table information exists for the name in
			// txtTableName.
			if(myDetail == null) return ;
	
			//panel caption
			lblDetailCaption.Text = myDetail.sObjectCaptionCn + "--明细";

			//初始化panel
			WebTools myTools = new WebTools(txtTableName.Text,this);
			myTools.InitPanel(tbDetail);

			//明细重新绑定
			rGetDetail(int.Parse( txtnID.Text ));

			
		

			if(!Page.IsPostBack)
			{
				
				LanguageChange languagechange = new LanguageChange();
				languagechange.WriteControlText(this);  //控制显示 
				languagechange.ReadControlText(this);  //获取字典表文本

				// The panel is disabled, and no handler on this page enables it again.
				SetEnabled( false );
			}
			

		}

		protected override void OnInit(EventArgs e)
		{

			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
		}

		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 自定义方法
		/// <summary>
		/// 设置所有的的控件是否可用 
		/// </summary>
		/// <param name="b">是否可用,true=可用</param>
		private void SetEnabled( bool b )
		{
			WebTools myTool = new WebTools(txtTableName.Text,this);
			myTool.SetPanelStatus( b ) ;
		}

		/// <summary>
		/// 根据选择的ID，查询返回明细
		/// </summary>
		/// <param name="nID">数据表的主键ID</param>
		private void rGetDetail(int nID)
		{
		
			WebTools myTool = new WebTools(txtTableName.Text,this);
			myTool.InvokeDBGetDetail(nID);

		}
		#endregion


	}
}
