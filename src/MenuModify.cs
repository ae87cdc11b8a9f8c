/*
 * Edits either one module record or one menu record, chosen by the query string on first load. A
 * nModuleID or nMenuID parameter is copied into a read-only ID box, the matching panel is shown,
 * and the row is loaded into text boxes through ModulesDB or MenuDictionaryDB with every field
 * locked. The shared button list then drives the record: Update unlocks the fields, Save locks
 * them and writes all boxes back, and Cancel reloads the row from the database. On postback, the
 * panel left visible on first load decides whether each button acts on the module or on the menu.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Stru;
using DataAccess.DB;

namespace Web2004
{
	public class MenuModify : PageBase
	{
		public UCButtonList myUCButtonList;
		protected System.Web.UI.WebControls.TextBox txtnModuleID;
		protected System.Web.UI.WebControls.TextBox txtnMenuID;
		protected System.Web.UI.WebControls.Panel pnlModule;
		protected System.Web.UI.WebControls.Label lblnModuleID;
		protected System.Web.UI.WebControls.Label lblsModuleName;
		protected System.Web.UI.WebControls.TextBox txtsModuleName;
		protected System.Web.UI.WebControls.Label lblsHeadImage1;
		protected System.Web.UI.WebControls.TextBox txtsHeadImage2;
		protected System.Web.UI.WebControls.TextBox txtsHeadImage3;
		protected System.Web.UI.WebControls.TextBox txtsHeadImage4;
		protected System.Web.UI.WebControls.Label lblsHeadImage2;
		protected System.Web.UI.WebControls.Label lblsHeadImage4;
		protected System.Web.UI.WebControls.Label lblsHeadImage3;
		protected System.Web.UI.WebControls.Label lblsHeadBackColor;
		protected System.Web.UI.WebControls.Label lblsFootImage;
		protected System.Web.UI.WebControls.TextBox txtsHeadBackColor;
		protected System.Web.UI.WebControls.TextBox txtsFootImage;
		protected System.Web.UI.WebControls.TextBox txtsHeadImage1;
		protected System.Web.UI.WebControls.Label lbslSelectForceColor;
		protected System.Web.UI.WebControls.TextBox txtsSelectForceColor;
		protected System.Web.UI.WebControls.Label lblnMenuID;
		protected System.Web.UI.WebControls.Label lblsMenuName;
		protected System.Web.UI.WebControls.TextBox txtsMenuName;
		protected System.Web.UI.WebControls.Label lblMenusModuleID;
		protected System.Web.UI.WebControls.TextBox txtMenusModuleID;
		protected System.Web.UI.WebControls.Label lblMenusModuleName;
		protected System.Web.UI.WebControls.TextBox txtMenusModuleName;
		protected System.Web.UI.WebControls.Label lblsMenuPicture;
		protected System.Web.UI.WebControls.Label lblsDisableMenuPicture;
		protected System.Web.UI.WebControls.Label lblnMenuOrder;
		protected System.Web.UI.WebControls.Label lblnMenuLevel;
		protected System.Web.UI.WebControls.Label lblnParentMenuID;
		protected System.Web.UI.WebControls.Label lblnRootID;
		protected System.Web.UI.WebControls.Label lblnMenuStatus;
		protected System.Web.UI.WebControls.TextBox txtsMenuPicture;
		protected System.Web.UI.WebControls.TextBox txtsDisableMenuPicture;
		protected System.Web.UI.WebControls.TextBox txtnMenuOrder;
		protected System.Web.UI.WebControls.TextBox txtnMenuLevel;
		protected System.Web.UI.WebControls.TextBox txtnParentMenuID;
		protected System.Web.UI.WebControls.TextBox txtnRootID;
		protected System.Web.UI.WebControls.TextBox txtnMenuStatus;
		protected System.Web.UI.WebControls.Label lblnSystemOperateID;
		protected System.Web.UI.WebControls.TextBox txtnSystemOperateID;
		protected System.Web.UI.WebControls.Panel pnlMenu;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.Page.IsPostBack)
			{
				// ModuleDisplay parses this text with int.Parse, so a non-numeric nModuleID throws
				// a FormatException instead of showing the panel.
				if(Request.Params["nModuleID"]!=null)
				{
					txtnModuleID.Text=Request.Params["nModuleID"].ToString();
					pnlModule.Visible=true;
					pnlMenu.Visible=false;
					ModuleDisplay();
				}
				// This check runs after the module check, so when both parameters are present the
				// menu panel is the one left visible and the buttons act on the menu.
				if(Request.Params["nMenuID"]!=null)
				{
					txtnMenuID.Text=Request.Params["nMenuID"].ToString();
					pnlModule.Visible=false;
					pnlMenu.Visible=true;
					MenuDisplay();
				}

			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The button handlers are attached here, during Init, so clicks raised after Load in
			// the same postback reach them.
			base.OnInit(e);

			//注册当前页面在权限表中有数据的按钮，根据用户权限自动显示该按钮
			CALDETEC_PageInit(this);

			//权限控制
			myUCButtonList.ibtListUpdate();


			//注册myUCButtonList按钮事件
			myUCButtonList.ibtSave.Click+=new EventHandler(ibtSave_Click);
			myUCButtonList.ibtCancel.Click+=new EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click+=new EventHandler(ibtUpdate_Click);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Reads the ID from the text box, not from the query string, so Cancel can call it again
		/// on a postback. The form is always left read-only afterwards.
		/// </summary>
		private void ModuleDisplay()
		{
			int nModuleID=int.Parse(txtnModuleID.Text);
			ModulesDetail MyOptions=new ModulesDB().GetModulesInfo(nModuleID);
			txtsModuleName.Text=MyOptions.sModuleName;
			txtsHeadImage1.Text=MyOptions.sHeadImage1;
			txtsHeadImage2.Text=MyOptions.sHeadImage2;
			txtsHeadImage3.Text=MyOptions.sHeadImage3;
			txtsHeadImage4.Text=MyOptions.sHeadImage4;
			txtsHeadBackColor.Text=MyOptions.sHeadBackColor;
			txtsFootImage.Text=MyOptions.sFootImage;
			// The box named SelectForce is mapped to the sSelectedForeColor field, both here and
			// in ModuleSave.
			txtsSelectForceColor.Text=MyOptions.sSelectedForeColor;
			
			SetModuleStatus(false);

		}

		/// <summary>
		/// The ID box is disabled whichever flag is passed, so the key of the module being edited
		/// cannot be changed from the form.
		/// </summary>
		private void SetModuleStatus(bool DisplayFlag)
		{
			txtnModuleID.Enabled=false;
			txtsModuleName.Enabled=DisplayFlag;
			txtsHeadImage1.Enabled=DisplayFlag;
			txtsHeadImage2.Enabled=DisplayFlag;
			txtsHeadImage3.Enabled=DisplayFlag;
			txtsHeadImage4.Enabled=DisplayFlag;
			txtsHeadBackColor.Enabled=DisplayFlag;
			txtsFootImage.Enabled=DisplayFlag;
			txtsSelectForceColor.Enabled=DisplayFlag;
		}

		/// <summary>
		/// Writes every box back in one update keyed by the ID box. Only a negative return is
		/// treated as an error. Zero or a positive value shows nothing.
		/// </summary>
		private void ModuleSave()
		{
			//构造Modules结构
			DataAccess.Stru.ModulesDetail struModules=new DataAccess.Stru.ModulesDetail();
			struModules.nModuleID=int.Parse(txtnModuleID.Text);
			struModules.sModuleName=txtsModuleName.Text;
			struModules.sHeadImage1=txtsHeadImage1.Text;
			struModules.sHeadImage2=txtsHeadImage2.Text;
			struModules.sHeadImage3=txtsHeadImage3.Text;
			struModules.sHeadImage4=txtsHeadImage4.Text;
			struModules.sHeadBackColor=txtsHeadBackColor.Text;
			struModules.sFootImage=txtsFootImage.Text;
			struModules.sSelectedForeColor=txtsSelectForceColor.Text;

			//执行置入操作
			int nReturn=new ModulesDB().nUpdateModules(struModules);

			//错误处理
			if (nReturn<0)
			{
				// The negative code itself is the lookup key. For example, a return of -3 fetches
				// the error row for -3. If no row is found, the failure is not reported.
				ErrorInformationsDetail InforStru=new ErrorInformationsDB().GetErrorInformationsInfo(nReturn);
				//如果错误报告不为空,则提示出错信息
				if(InforStru != null)
				{
					string ss="<script language= javascript>alert('操作数据库错误："+InforStru.sErrorDescription+"');</script>";
					Response.Write(ss);
				}
			}

		}

		/// <summary>
		/// Replaces the ID box with the ID of the loaded record and ends with the fields locked.
		/// </summary>
		private void MenuDisplay()
		{
			int nMenuID=int.Parse(txtnMenuID.Text);
			MenuDictionaryDetail MyOptions=new MenuDictionaryDB().GetMenuDictionaryInfo(nMenuID);
			txtnMenuID.Text=MyOptions.nMenuID.ToString();
			txtsMenuName.Text=MyOptions.sMenuName;
			txtMenusModuleID.Text=MyOptions.nModuleID.ToString();
			txtMenusModuleName.Text=MyOptions.sModuleName;
			txtsMenuPicture.Text=MyOptions.sMenuPicture;
			txtsDisableMenuPicture.Text=MyOptions.sDisableMenuPicture;
			txtnMenuOrder.Text=MyOptions.nMenuOrder.ToString();
			txtnMenuLevel.Text=MyOptions.nMenuLevel.ToString();
			txtnParentMenuID.Text=MyOptions.nParentMenuID.ToString();
			txtnRootID.Text=MyOptions.nRootID.ToString();
			txtnMenuStatus.Text=MyOptions.nMenuStatus.ToString();
			txtnSystemOperateID.Text=MyOptions.nSystemOperateID.ToString();

			SetMenuStatus(false);
		}

		/// <summary>
		/// Like the module panel, the menu ID box is always disabled, whatever the flag, so the
		/// key of the row being edited cannot change.
		/// </summary>
		private void SetMenuStatus(bool DisplayFlag)
		{
			txtnMenuID.Enabled=false;
			txtsMenuName.Enabled=DisplayFlag;
			txtMenusModuleID.Enabled=DisplayFlag;
			txtMenusModuleName.Enabled=DisplayFlag;
			txtsMenuPicture.Enabled=DisplayFlag;
			txtsDisableMenuPicture.Enabled=DisplayFlag;
			txtnMenuOrder.Enabled=DisplayFlag;
			txtnMenuLevel.Enabled=DisplayFlag;
			txtnParentMenuID.Enabled=DisplayFlag;
			txtnRootID.Enabled=DisplayFlag;
			txtnMenuStatus.Enabled=DisplayFlag;
			txtnSystemOperateID.Enabled=DisplayFlag;
			
			// Both picture fields are hidden first and shown again only when the request carries
			// Level=1. MenuSetting adds that value only to links for menus directly under a
			// module.
			lblsMenuPicture.Visible=false;
			txtsMenuPicture.Visible=false;
			lblsDisableMenuPicture.Visible=false;
			txtsDisableMenuPicture.Visible=false;
			// This reads the request on every call, so the same rule applies after Update, Save
			// and Cancel postbacks.
			if(Request.Params["Level"]!=null && Request.Params["Level"].ToString()=="1" )
			{
				lblsMenuPicture.Visible=true;
				txtsMenuPicture.Visible=true;
				lblsDisableMenuPicture.Visible=true;
				txtsDisableMenuPicture.Visible=true;
			}
		}

		/// <summary>
		/// Eight of the boxes go through int.Parse. If any one of them is empty or not a number, an
		/// exception ends the method before the update call, and nothing is written.
		/// </summary>
		private void MenuSave()
		{

			//构造MenuDictionary结构
			DataAccess.Stru.MenuDictionaryDetail struMenuDictionary=new DataAccess.Stru.MenuDictionaryDetail();

			//填充结构字段
			struMenuDictionary.nMenuID=int.Parse(txtnMenuID.Text);
			struMenuDictionary.sMenuName=txtsMenuName.Text;
			struMenuDictionary.nModuleID=int.Parse(txtMenusModuleID.Text);
			struMenuDictionary.sModuleName=txtMenusModuleName.Text;
			struMenuDictionary.sMenuPicture=txtsMenuPicture.Text;
			struMenuDictionary.sDisableMenuPicture=txtsDisableMenuPicture.Text;
			struMenuDictionary.nMenuOrder=int.Parse(txtnMenuOrder.Text);
			struMenuDictionary.nMenuLevel=int.Parse(txtnMenuLevel.Text);
			struMenuDictionary.nParentMenuID=int.Parse(txtnParentMenuID.Text);
			struMenuDictionary.nRootID=int.Parse(txtnRootID.Text);
			struMenuDictionary.nMenuStatus=int.Parse(txtnMenuStatus.Text);
			struMenuDictionary.nSystemOperateID=int.Parse(txtnSystemOperateID.Text);

			//执行置入操作
			int nReturn=new MenuDictionaryDB().nUpdateMenuDictionary(struMenuDictionary);

			//错误处理
			if (nReturn<0)
			{
				ErrorInformationsDetail InforStru=new ErrorInformationsDB().GetErrorInformationsInfo(nReturn);
				//如果错误报告不为空,则提示出错信息
				if(InforStru != null)
				{
					string ss="<script language= javascript>alert('操作数据库错误："+InforStru.sErrorDescription+"');</script>";
					Response.Write(ss);
				}
			}
		}

		/// <summary>
		/// The visible panel picks which set of fields to unlock. When the module panel is hidden,
		/// the menu fields are assumed.
		/// </summary>
		private void ibtUpdate_Click(object sender, EventArgs e)
		{
			//控制字段可用
			if(pnlModule.Visible ==true)
				SetModuleStatus(true);
			else
				SetMenuStatus(true);
		}

		private void ibtSave_Click(object sender, EventArgs e)
		{
			//权限控制
			myUCButtonList.ibtListUpdate();
			if(pnlModule.Visible ==true)
			{
				// Locking the fields first does not affect the save, because the save still reads
				// the Text of each box.
				SetModuleStatus(false);
				ModuleSave();
			}
			else
			{
				SetMenuStatus(false);
				MenuSave();
			}
		}

		private void ibtCancel_Click(object sender, EventArgs e)
		{
			//权限控制
			myUCButtonList.ibtListUpdate();
			if(pnlModule.Visible ==true)
			{
				// Reloading from the database discards any unsaved edits in the boxes.
				ModuleDisplay();
				SetModuleStatus(false);
			}
			else
			{
				MenuDisplay();
				SetMenuStatus(false);
			}
		}
	}
}
