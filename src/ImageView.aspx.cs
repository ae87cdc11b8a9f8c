/*
 * Displays one image named by the request. On each load, a present sFileName parameter is appended
 * to the ../IMAGES/ folder path and becomes the image control's URL.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Web2004
{
    public class ImageView : PageBase
	{
		

		protected System.Web.UI.WebControls.Image imgJobImage;
		
      
		/// <summary>
		/// Without sFileName, the image keeps whatever URL its markup gives it.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            if (Request.Params["sFileName"] != null)
            imgJobImage.ImageUrl ="../IMAGES/" + Request.Params["sFileName"].ToString() ; 
		}
		

        protected override void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
		}

	}
}
