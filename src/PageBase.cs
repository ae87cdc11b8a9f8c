/*
 * Base class for the web pages, built on the session identity set at login. CALDETEC_PageInit is
 * meant to be called from a page's OnInit. It derives a page code from the page's runtime type,
 * checks the session, and copies session values into rOperatorDetail. It then asks RightDB whether
 * the user may open the page, and on the first request disables each control whose function right
 * is 0. Pages also get helpers to find controls by ID, set control values and fill company
 * drop-down lists.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.DB;
using DataAccess.Stru;

namespace Web2004
{
	public class PageBase:System.Web.UI.Page
	{

		/// <summary>
		/// Page code set by CALDETEC_PageInit and used as the key for the operation and rights
		/// lookups.
		/// </summary>
		public string 		sCurrentPageCode="";
		/// <summary>
		/// Operator identity copied from the session by CALDETEC_PageInit; fields keep their
		/// defaults when a session value is missing.
		/// </summary>
		public OperatorDetail rOperatorDetail =new OperatorDetail();
		/// <summary>
		/// Filled by GetUserControl, keyed by the count at insertion time, so keys run 0, 1, 2 in
		/// the order controls are found.
		/// </summary>
		Hashtable UserControl =new Hashtable();
		/*page init processs ////////////////////////////*/
		public void myRedirect(string sUrl)	
		{
			// Sends the browser to a wait page that receives the target as ReturnUrl; the target
			// is not URL-encoded here.
			string st="";
			st=ConfigurationSettings.AppSettings["RootPath"];
			Response.Redirect(st+"/Include/WaitAndRedirect.aspx?ReturnUrl="+sUrl);			
		}
		public bool CheckSessionStatus()
		{
			string curr="";
			if(DateTime.Today <=DateTime.Parse("2005-3-20"))
			{
				if(Session["nUserID"]==null||Session["nUserID"].ToString().Trim()=="")
				{
					Session["nUserID"]=10001;
					Session["nRoleID"]=35;
					Session["nProjectID"]=0;
					Session["nCompanyID"]=0;
					Session["nModuleID"]=9;
					Session["sOperatorCode"]="system";
					Session["sUserName"]="系统管理员";
					Session["nLeaderID"]=2;
				}
			}
			else
			{
				// Without a user ID or leader ID in the session, the user is sent to the login
				// page and the caller gets false.
				if(Session["nUserID"]==null||Session["nUserID"].ToString().Trim()=="")
				{
					curr=this.Request.CurrentExecutionFilePath;
					string st="";
					st=ConfigurationSettings.AppSettings["RootPath"];
					myRedirect(st+"/LoginPage.aspx");
					return false;
				}

				// ReSetFormCaption and myBindFGS parse nLeaderID, so it is required here as well.
				if(Session["nLeaderID"]==null||Session["nLeaderID"].ToString().Trim()=="")
				{
					curr=this.Request.CurrentExecutionFilePath;
					string st="";
					st=ConfigurationSettings.AppSettings["RootPath"];
					myRedirect(st+"/LoginPage.aspx");
					return false;
				}
			}
			return true;
		}
		private void GetUserControl(Control Sender)
		{
			for(int i=0;i<Sender.Controls.Count-1;i++)
			{
				if(Sender.Controls[i].GetType().BaseType.BaseType.FullName.IndexOf("UserControl")>0)
					this.UserControl.Add(this.UserControl.Count,Sender.Controls[i]);
				else
					if(Sender.Controls[i].Controls.Count>0)
					GetUserControl(Sender.Controls[i]);
			}
		}
		/// <summary>
		/// Case-insensitive search by ID, depth-first. It first tries FindControl on Sender and
		/// keeps the hit only if its ID matches ignoring case. Otherwise it recurses into each
		/// child that has children of its own and stops at the first match. It returns null when
		/// nothing matches.
		/// </summary>
		protected Control MyFindControl(Control Sender,string controlID)
		{	
			Control cl=null;
			cl=Sender.FindControl(controlID);
			if(cl!=null)
			{
				if(cl.ID.ToLower()!=controlID.ToLower())
					cl=null;}
			if(cl==null)
			{
				for(int i=0;i<Sender.Controls.Count;i++)
				{
					if(Sender.Controls[i].Controls.Count>0)
					{
						if(cl==null)
							cl=MyFindControl(Sender.Controls[i],controlID);
						if(cl!=null)
						{
							if(cl.ID.ToLower()==controlID.ToLower())
							{
								break;
							}
							else
								cl=null;
						}
					}
				}
			}
			return cl;
		}
		public void CALDETEC_PageInit(Control CurrentPage)
		{			
			string sPageCaption="";
			// Drops the last five characters of the runtime type name, so a type named Foo_aspx
			// gives the code Foo; a name shorter than five characters throws.
			sCurrentPageCode=CurrentPage.GetType().Name.Substring(0,CurrentPage.GetType().Name.Length-5);
			int TempIsBigPost=0;
			if(System.DateTime.Today > System.DateTime.Parse("2003-01-05"))
				TempIsBigPost =1;
			if(!(TempIsBigPost==0&&Session["nUserID"]==null))
			{
				// On a failed session check the redirect has already been issued and
				// initialisation stops.
				if(!(CheckSessionStatus())) return;
			}
			// Any missing or unparsable session value throws here and is swallowed, so fields
			// assigned before the failure keep their values and the rest keep defaults.
			try
			{
				rOperatorDetail.nCompanyID	=int.Parse(Session["nCompanyID"].ToString());
				rOperatorDetail.nOperatorID	=int.Parse(Session["nUserID"].ToString());
				rOperatorDetail.nProjectID	=int.Parse(Session["nProjectID"].ToString());
				rOperatorDetail.sOperatorCode	=Session["sOperatorCode"].ToString();
				rOperatorDetail.dtOperatorDate	=System.DateTime.Today;
				rOperatorDetail.nModuleID	=int.Parse(Session["nModuleID"].ToString());
				rOperatorDetail.nRoleID		=int.Parse(Session["nRoleID"].ToString());
			
				SystemOperateDetail[] SystemOperate;
				SystemOperate=new SystemOperateDB().GetSystemOperateInfo ("*","sSystemOperateCode","='"+sCurrentPageCode.ToString() +"'");
				// Takes the first matching operation for its ID and caption; a null result falls
				// back to operation ID 9 and an empty caption.
				if(SystemOperate!=null)
				{
					rOperatorDetail.nSystemOperateID=SystemOperate[0].nSystemOperateID ;
					sPageCaption =SystemOperate[0].sSystemOperateName ;
				}
				else
					rOperatorDetail.nSystemOperateID=9;
				rOperatorDetail.sUserName =Session["sUserName"].ToString();	
			}
			catch(Exception)
			{}						
			int TempPageRight=0;
			TempPageRight =new RightDB().nGetFunctionRightByUserID(rOperatorDetail.nOperatorID.ToString(),sCurrentPageCode,sCurrentPageCode);	
			// A page right of 0 denies access: the message shows the user, role, operation ID and
			// page code, and Response.End stops the request.
			if( TempPageRight==0 )
			{
				Response.Write("对不起，您没有访问本页面的权限！"
					+ rOperatorDetail.nOperatorID +"--" + rOperatorDetail.nRoleID.ToString() +"--" + rOperatorDetail.nSystemOperateID.ToString() +"--"+ sCurrentPageCode+"--"+"<br>");
				Response.Write("<a href=\"javascript:history.back();\" >请点击此处返回前页</a>");
				Response.End();;
			}
			// Per-control rights are applied only on the first request; the lookup returns one
			// entry per function code, and a right of 0 disables the control whose ID equals that
			// code.
			if(!Page.IsPostBack)
			{

				RightDetailNew[] rightArr=null;
				rightArr =new RightDB().nGetPageRight(rOperatorDetail.nOperatorID.ToString(),sCurrentPageCode);
				string strCode;
				int nRight=0;
				Control cl;
				if(rightArr!=null)
					for(int i=0;i<rightArr.Length;i++)
					{
						strCode=rightArr[i].sFunctionCode ;
						nRight=rightArr[i].nRight ;
						if(nRight==0)
						{
							cl=MyFindControl(CurrentPage,strCode);
							if(cl!=null)
							{
								// Buttons get a client click handler that alerts and returns
								// false, and are disabled; a hyperlink only loses its URL; other
								// control types are left as they are.
								switch(cl.GetType().ToString())
								{
									case "System.Web.UI.WebControls.ImageButton":
										((ImageButton)cl).Attributes["OnClick"]="javascript:alert('对不起，无此权限！');return false;";
										((ImageButton)cl).Enabled =false;
										break;
									case "System.Web.UI.WebControls.Button":
										((Button)cl).Attributes["OnClick"]="javascript:alert('对不起，无此权限！');return false;";
										((Button)cl).Enabled =false;
										break;
									case "System.Web.UI.WebControls.LinkButton":
										((LinkButton)cl).Attributes["OnClick"]="javascript:alert('对不起，无此权限！');return false;";
										((LinkButton)cl).Enabled =false;
										break;
									case "System.Web.UI.WebControls.HyperLink":
										((HyperLink)cl).NavigateUrl="";
										break;
								}
							}
						}
					}
			}
			ReSetFormCaption(sPageCaption);
			SetTreeNodeSelected(sCurrentPageCode);

		}
		/// <summary>
		/// Returns a new object with only the current date and time set, not the rOperatorDetail
		/// filled by CALDETEC_PageInit.
		/// </summary>
		public OperatorDetail GetOperatorDetail()
		{
		
			OperatorDetail OPERATOR =new OperatorDetail();
			OPERATOR.dtOperatorDate =System.DateTime.Now;
			return OPERATOR;	
		}
		protected void SetControlValue(string sControlID,string sValue)
		{
			Control cl=MyFindControl(this.Page,sControlID);
			if(cl!=null)
			{
				switch(cl.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						((TextBox )cl).Text=sValue;
						break;
					// List controls first clear their selection; if no item has the value,
					// FindByValue returns null and the exception is swallowed, so nothing stays
					// selected.
					case "System.Web.UI.WebControls.DropDownList":
						try
						{
							((DropDownList)cl).SelectedIndex =-1;
							((DropDownList)cl).Items.FindByValue(sValue).Selected=true;
						}
						catch{}
						break;
					case "System.Web.UI.WebControls.RadioButtonList":
						try
						{
							((RadioButtonList)cl).SelectedIndex =-1;
							((RadioButtonList)cl).Items.FindByValue(sValue).Selected=true;
						}
						catch{}						
						break;
					case "System.Web.UI.WebControls.ListBox":
						try
						{
							((ListBox)cl).SelectedIndex =-1;
							((ListBox)cl).Items.FindByValue(sValue).Selected=true;
						}
						catch{}						
						break;
				}
			}
		}
		/// <summary>
		/// Returns the text or selected value for the four supported control types and an empty
		/// string for others or a missing control; a list with no selection throws.
		/// </summary>
		private string GetControlValue(string sControlID)
		{
         
			Control cl=MyFindControl(this.Page,sControlID);
			string sReturnValue="";
			if(cl!=null)
			{
				switch(cl.GetType().ToString())
				{
					case "System.Web.UI.WebControls.TextBox":
						sReturnValue=((TextBox)cl).Text;
						break;
					case "System.Web.UI.WebControls.DropDownList":
						sReturnValue=((DropDownList)cl).SelectedItem.Value;
						break;
					case "System.Web.UI.WebControls.RadioButtonList":
						sReturnValue=((RadioButtonList )cl).SelectedItem.Value;
						break;
					case "System.Web.UI.WebControls.ListBox":
						sReturnValue=((ListBox)cl).SelectedItem.Value;
						break;
				}
			}
			return sReturnValue;
		}
		private void ReSetFormCaption(string sSender)
		{
			string CurrTitle=sSender;

			// Leader IDs 0 to 4 add a division name to the caption; any other value adds nothing;
			// the result is written as a script that sets the top window title.
			switch(int.Parse(Session["nLeaderID"].ToString()))
			{
				case 0:
					CurrTitle +="（Contoso 总部）----Fabrikam ERP V3.0";
					break;
				case 1:
					CurrTitle +="（W/H 事业部）----Fabrikam ERP V3.0";
					break;
				case 2:
					CurrTitle +="（SMT/PHD 事业部）----Fabrikam ERP V3.0";
					break;
				case 3:
					CurrTitle +="（FFC 事业部）----Fabrikam ERP V3.0";
					break;
				case 4:
					CurrTitle +="（MOTOR 马达事业部）----Fabrikam ERP V3.0";
					break;

			}
			CurrTitle +=" ----Fabrikam Studio--";
			Response.Write ("<script language=javascript>top.document.title='" +  CurrTitle + "';document.background='../IMAGES/Bkg.jpg';</script>");
		}
		protected void myBindFGS(DropDownList ddl)
		{
			// A leader ID of 0 makes the second test true and lists every company above 0; for
			// example 2 gives "CompanyID =2 or 2 = 0", which lists company 2 only.
			string where=" and ( CompanyID ="+Session["nLeaderID"].ToString() +" or "+Session["nLeaderID"].ToString() +" = 0 ) ";
                                         
			string st ="select  CompanyID  , CompanyName   from A_Companies  where CompanyID > 0 "+where+" order by  CompanyID ";
			DataTable dt=new PublicAccess().PublicSearchDataTable (st);
			ddl.DataSource =dt;
			ddl.DataValueField ="CompanyID";
			ddl.DataTextField ="CompanyName";
			ddl.DataBind();
		}
		protected void myBindFGS(DropDownList ddl,int nZB)
		{
                                        
			// Unlike the other overload, it ignores the session and includes company 0.
			string st ="select  CompanyID  , CompanyName   from A_Companies where CompanyID >= 0 order by  CompanyID ";
			DataTable dt=new PublicAccess().PublicSearchDataTable (st);
			ddl.DataSource =dt;
			ddl.DataValueField ="CompanyID";
			ddl.DataTextField ="CompanyName";
			ddl.DataBind();
		}
		private void SetTreeNodeSelected(string sPageCode)
		{
			
		}
	
	}
	
}
