/*
 * Builds ASP.NET WebForms screens for one table from its data-dictionary field descriptions, and
 * calls a matching DataAccess DB class through reflection. The constructor fixes the page, the
 * trimmed table name and the DataAccess assembly path. InitDataGrid, InitPanel and InitSearchTable
 * create grid columns, edit controls and search text boxes, and sGetSearchSQL turns the search
 * boxes into a where clause. The InvokeDB methods look up a method on "DataAccess.DB.<table>DB" by
 * name, build its arguments either from page controls or from a key number, and invoke it;
 * InvokeDBGetDetail copies the returned fields back into controls. Control values are matched to
 * struct fields by control ID, found by searching the whole page, so the panel must exist before
 * those calls can read or set anything.
 */
using System;
using DataAccess;
using DataAccess.Stru;
using DataAccess.DB;
using Microsoft.Web.UI.WebControls;
using Microsoft.VisualBasic;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Reflection;
using System.Data;

namespace Web2004
{
	public class WebTools
	{
		/// <summary>
		/// Root for every control lookup by ID, and the response that conversion-error alerts are
		/// written to.
		/// </summary>
		private Page myPage;
		/// <summary>
		/// Built from dllpath; GetDBMethod and GetMethodParam load the table's DB class through it
		/// to list method and parameter names.
		/// </summary>
		private ClassInfor clInfo=null;
		/// <summary>
		/// Trimmed table name; it forms the class name "DataAccess.DB.&lt;name&gt;DB", the detail
		/// method name and every data-dictionary lookup.
		/// </summary>
		private string sTableName="";
		/// <summary>
		/// Path from the "DataAccess" app setting; it is also loaded with Assembly.LoadFrom
		/// whenever a DB or Stru type is created.
		/// </summary>
		private string dllpath="";

		public WebTools(string Sender,Page rPage)
		{
			myPage=rPage;
			sTableName =Sender.Trim();
			dllpath = System.Configuration.ConfigurationSettings.AppSettings["DataAccess"];

		    clInfo=new ClassInfor(dllpath);
		}
        /// <summary>
        /// Replaces the grid's columns with one column per enabled field; disabled fields get no
        /// column at all. The first field that is both enabled and visible becomes a "Select"
        /// ButtonColumn, and bEdit keeps it the only one; all later enabled fields become
        /// BoundColumns, hidden when not visible. Example: A(visible), B(hidden), C(visible) gives
        /// a button for A, a hidden bound B and a bound C.
        /// </summary>
        public	void InitDataGrid(System.Web.UI.WebControls.DataGrid dgd)
		{
         	DataDictionaryDetail[] DetailList =new DataDictionaryDB().GetFieldListByIndex(sTableName);
			dgd.Columns.Clear();

		    	dgd.AutoGenerateColumns = false;
			BoundColumn dgc=null;
            ButtonColumn btnCmd=null;

			bool bEdit=false;
			for (int i=0;i<DetailList.Length ;i++)
			if (DetailList[i].nIsEnable==1)
				if (DetailList[i].nIsVisible ==1 && bEdit==false)
				{
						btnCmd = new ButtonColumn ();
		                btnCmd.CommandName ="Select";
		                btnCmd.DataTextField =DetailList[i].sObjectName.Trim();
		                btnCmd.HeaderText   =DetailList[i].sObjectCaptionCn;
		                btnCmd.HeaderStyle.Width  =DetailList[i].nObjectDisplayWidth;

					// datetime shows as a short date; float uses the field's decimal count, so
					// nObjectDotLength 2 gives "{0:n2}" and 1234.5 shows as 1,234.50 in an en-US
					// culture. Other types are not formatted.
					switch(DetailList[i].sObjectDataType)
					{
						case ("datetime"):
							btnCmd.DataTextFormatString="{0:d}";
							break;
						case ("float"):
							btnCmd.DataTextFormatString="{0:n" + DetailList[i].nObjectDotLength + "}";
							break;
					}
						dgd.Columns.Add(btnCmd);
						bEdit=true;
				
				}
			    else
			{
				// Hidden fields still get a column so their values stay bound to the grid.
				dgc=new BoundColumn();
				dgc.Visible=(DetailList[i].nIsVisible ==1);
				dgc.DataField=DetailList[i].sObjectName.Trim();
				dgc.HeaderText=DetailList[i].sObjectCaptionCn;
				dgc.HeaderStyle.Width =DetailList[i].nObjectDisplayWidth;
				dgd.Columns.Add(dgc);
			}
		}

		/// <summary>
		/// Creates the input control for one field, places it in cell c and returns it. Its ID is
		/// the field name, which GetControlValue, SetControlValue, SetPanelStatus and the
		/// validators depend on.
		/// </summary>
		private Control getControls(DataDictionaryDetail rDetail,TableCell c)
		{
			System.Web.UI.Control MyControl=null;
			DataTable dt=new DataTable();

			// Only fields with a lookup table run a query; otherwise list controls bind to an
			// empty DataTable and have no items.
			if (rDetail.sLookupTable.Trim().Length>0)
			{
				// Example: return field nID, view field sName, table T and condition "where x=1"
				// give "select rtrim(nID) as nID,sName from T  where x=1".
				string sSQL="select rtrim("+rDetail.sLookupReturnField+") as "+rDetail.sLookupReturnField+"," + ""
					+rDetail.sLookupViewField+ " from " + rDetail.sLookupTable 
					+"  "+rDetail.sLookupCondition;
				if (sSQL.IndexOf ("order")==0)
					sSQL=sSQL + " order by "+rDetail.sLookupReturnField;
				dt=new PublicAccess().PublicSearchDataTable(sSQL);
			}
			// Types 0 to 4 are TextBox, DropDownList, RadioButtonList, CheckBox and ListBox; any
			// other value leaves MyControl null, so setting ID below throws
			// NullReferenceException.
			switch (rDetail.nControlType)
			{
				case 0:
					MyControl = new System.Web.UI.WebControls.TextBox();
					break;
				case 1:
                    MyControl = new System.Web.UI.WebControls.DropDownList();
					((System.Web.UI.WebControls.DropDownList)MyControl).DataTextField=rDetail.sLookupViewField;
					((System.Web.UI.WebControls.DropDownList)MyControl).DataValueField=rDetail.sLookupReturnField;
					((System.Web.UI.WebControls.DropDownList)MyControl).DataSource=dt;
					((System.Web.UI.WebControls.DropDownList)MyControl).DataBind();
					break;
				case 2:
                    MyControl = new System.Web.UI.WebControls.RadioButtonList();
					((System.Web.UI.WebControls.RadioButtonList)MyControl).DataTextField=rDetail.sLookupViewField;
					((System.Web.UI.WebControls.RadioButtonList)MyControl).DataValueField=rDetail.sLookupReturnField;
					((System.Web.UI.WebControls.RadioButtonList)MyControl).DataSource=dt;
					((System.Web.UI.WebControls.RadioButtonList)MyControl).DataBind();
					((System.Web.UI.WebControls.RadioButtonList)MyControl).RepeatDirection=System.Web.UI.WebControls.RepeatDirection.Horizontal;
					break;
				case 3:
					MyControl = new System.Web.UI.WebControls.CheckBox();
					break;
				case 4:
					MyControl = new System.Web.UI.WebControls.ListBox();
					((System.Web.UI.WebControls.ListBox)MyControl).DataTextField=rDetail.sLookupViewField;
					((System.Web.UI.WebControls.ListBox)MyControl).DataValueField=rDetail.sLookupReturnField;
					((System.Web.UI.WebControls.ListBox)MyControl).DataSource=dt;
					((System.Web.UI.WebControls.ListBox)MyControl).DataBind();
					break;
			}
			MyControl.ID=rDetail.sObjectName;

			// Sizes by exact runtime type name; CheckBox has no case and keeps its default size.
			switch (MyControl.GetType().ToString())
			{
				case ("System.Web.UI.WebControls.TextBox"):
					((System.Web.UI.WebControls.TextBox)MyControl).Width=rDetail.nObjectDisplayWidth;
					((System.Web.UI.WebControls.TextBox)MyControl).ReadOnly =rDetail.nIsReadOnly ==1;
					// The display width is first applied, then narrow fields are widened: 50 or
					// less becomes 60, 51 to 100 becomes 100. Wider text boxes keep their width
					// and become 3-row multiline when nObjectLength is 200 or more, e.g. width 150
					// and length 250.
					if (rDetail.nObjectDisplayWidth <=50)
					((System.Web.UI.WebControls.TextBox)MyControl).Width=60;
					else
					if (rDetail.nObjectDisplayWidth <=100)
					((System.Web.UI.WebControls.TextBox)MyControl).Width=100;
					else
					if (rDetail.nObjectLength>=200)
					{
					((System.Web.UI.WebControls.TextBox)MyControl).TextMode= System.Web.UI.WebControls.TextBoxMode.MultiLine;
					((System.Web.UI.WebControls.TextBox)MyControl).Rows=3;
					}
					break;
				case ("System.Web.UI.WebControls.DropDownList"):
					((System.Web.UI.WebControls.DropDownList)MyControl).Width=rDetail.nObjectDisplayWidth;
					if (rDetail.nObjectDisplayWidth <=50)
					((System.Web.UI.WebControls.DropDownList)MyControl).Width=60;
					else
					if (rDetail.nObjectDisplayWidth <=100)
					((System.Web.UI.WebControls.DropDownList)MyControl).Width=100;
					break;
				case ("System.Web.UI.WebControls.RadioButtonList"):
					((System.Web.UI.WebControls.RadioButtonList)MyControl).Width=rDetail.nObjectDisplayWidth;
					if (rDetail.nObjectDisplayWidth <=50)
					((System.Web.UI.WebControls.RadioButtonList)MyControl).Width=60;
					else
					if (rDetail.nObjectDisplayWidth <=100)
					((System.Web.UI.WebControls.RadioButtonList)MyControl).Width=100;
					break;
				case ("System.Web.UI.WebControls.ListBox"):
					((System.Web.UI.WebControls.ListBox)MyControl).Width=rDetail.nObjectDisplayWidth;
					if (rDetail.nObjectDisplayWidth <=50)
					((System.Web.UI.WebControls.ListBox)MyControl).Width=60;
					else
					if (rDetail.nObjectDisplayWidth <=100)
					((System.Web.UI.WebControls.ListBox)MyControl).Width=100;
					break;
			}
			// The control is still added when hidden, so it can be found by ID and keep its value.
			MyControl.Visible=(rDetail.nIsVisible==1);
            c.Controls.Add(MyControl);
			return MyControl;
		}
		/// <summary>
		/// Creates the caption label, visible only when the field is.
		/// </summary>
		private Label getLabel(DataDictionaryDetail rDetail)
		{
			Label lbl = new Label();
			lbl.Text=rDetail.sObjectCaptionCn;
			lbl.Visible=(rDetail.nIsVisible==1);
			return lbl;
		}
      
		/// <summary>
		/// Adds one table row made of nCols slots, each slot being a label cell, a control cell and
		/// a 20-wide spacer cell. It returns the index of the next unplaced field, and InitPanel
		/// uses that value to loop.
		/// </summary>
		private int getTableRow(Table tbDetail,DataDictionaryDetail[] rDetail, int nIndex,int nCols)
		{
			TableRow r;
			TableCell c;
			Label lbl=null;
			Control MyControl=null;

			r = new TableRow();
			int i=0;	
			int nWidth=0;
			while (i<nCols)
			  if (nIndex >= rDetail.Length)//大于总个数
			{	
				c = new TableCell ();
				r.Cells.Add(c);
				c = new TableCell ();
				r.Cells.Add(c);
				c = new TableCell ();
				r.Cells.Add(c);
				i++;
			}
			else
			{

				nWidth = rDetail[nIndex].nObjectDisplayWidth;

				// A field 200 or less wide takes exactly one slot.
				if (nWidth <=200)//Label,TextBox,Spance;如果要测试输入框大于200 则不加i值
				{
					c = new TableCell ();
					lbl=getLabel(rDetail[nIndex]);
					c.Controls.Add(lbl);
					r.Cells.Add(c);
					c = new TableCell ();
					MyControl=getControls(rDetail[nIndex],c);
					r.Cells.Add(c);
					c = new TableCell ();
					c.Width=20;
					r.Cells.Add(c);
					nIndex++;
					i++;//其中i的大小应该根据nCols而定
				}
				else
					if (nWidth >200 && i==0)
				{//Label,TextBox,Spance; 直接合并
					c = new TableCell ();
					lbl=getLabel(rDetail[nIndex]);
					c.Controls.Add(lbl);
					r.Cells.Add(c);
					c = new TableCell ();
					// i is 0 here, so the span is 1+3*(nCols-1); with nCols 3 the control cell
					// spans 7, and label+7+spacer equals the 9 cells of three slots.
					c.ColumnSpan=1+3*(nCols-1-i);//合并到最后一个元素上去
					MyControl=getControls(rDetail[nIndex],c);
					r.Cells.Add(c);
					c = new TableCell ();
					c.Width=20;
					r.Cells.Add(c);
					nIndex++;
					// Leaves the while loop; the row is complete.
					break;
				}
				else
					if (nWidth >200)
				{
					c = new TableCell ();
					r.Cells.Add(c);
					c = new TableCell ();
					r.Cells.Add(c);
					c = new TableCell ();
					r.Cells.Add(c);
					i++;
				}
			}
			tbDetail.Rows.Add(r);
			return nIndex;
		}
		/// <summary>
		/// Chooses the column count from the number of visible fields: 15 or more gives 3, 8 to 14
		/// gives 2, fewer gives 1. Example: 10 narrow fields make 2 columns and 5 rows. Each row
		/// begins at slot 0, where a field is always placed, so the loop ends; an empty field list
		/// adds no rows.
		/// </summary>
		public void InitPanel(Table tbDetail)
		{  
			DataDictionaryDetail[] rDetail= new DataDictionaryDB().GetFieldListByVisible(sTableName);

			int nIndex=0;
			int nCols=rDetail.Length; 
			if (nCols>=15)
				nCols=3;
			else
				if (nCols>=8)
				nCols=2;
			else
				nCols=1;

			while (nIndex<rDetail.Length)
                nIndex=getTableRow(tbDetail,rDetail,nIndex,nCols);
		}
		/// <summary>
		/// Enables or disables the control of every dictionary field found anywhere on the page.
		/// CheckBox controls have no case and keep their current state.
		/// </summary>
		public void SetPanelStatus(bool b)
		{
			Control MyControl;
			string sObjectName="";
			foreach(DataDictionaryDetail rDetail in new DataDictionaryDB().GetFieldListByIndex(sTableName))
			{
				sObjectName=rDetail.sObjectName;
                MyControl=MyFindControl(((Control)myPage),sObjectName);
				if (MyControl!=null)
				switch (MyControl.GetType().ToString())
				{
					case ("System.Web.UI.WebControls.TextBox"):
						((System.Web.UI.WebControls.TextBox)MyControl).Enabled =b;
						break;
					case ("System.Web.UI.WebControls.DropDownList"):
						((System.Web.UI.WebControls.DropDownList)MyControl).Enabled =b;
						break;
					case ("System.Web.UI.WebControls.RadioButtonList"):
						((System.Web.UI.WebControls.RadioButtonList)MyControl).Enabled =b;
						break;
					case ("System.Web.UI.WebControls.ListBox"):
						((System.Web.UI.WebControls.ListBox)MyControl).Enabled =b;
						break;

				}
			}
		}

        /// <summary>
        /// Returns the control with this ID, ignoring case, or null. Sender.FindControl only
        /// searches within the naming container, so when it finds nothing with exactly this ID the
        /// method searches each child that has children, depth first, and stops at the first exact
        /// match.
        /// </summary>
        public System.Web.UI.Control MyFindControl(Control Sender,string controlID)
		{
			System.Web.UI.Control returnControl = null;
            returnControl = Sender.FindControl(controlID);
            if (returnControl != null)
				if(returnControl.ID.ToLower() != controlID.ToLower())
                    returnControl = null;
			if (returnControl == null)
			{
				for (int i = 0; i < Sender.Controls.Count; i++)
					if (Sender.Controls[i].Controls.Count > 0)
					{
						if (returnControl == null)
							returnControl = MyFindControl(Sender.Controls[i] , controlID);
						if (returnControl != null)
						{
							//检查查询出来的是不是控件本身
							if (returnControl.ID.ToLower() == controlID.ToLower())
								break;
							else
                                returnControl = null;
						}
					}
 			}
			return returnControl;
		}
		/// <summary>
		/// Returns the name of the first method of the table's DB class whose text contains
		/// sMethodName after its first character and that is none of GetHashCode, GetType, Equals
		/// or ToString. Each entry is expected as text, a space, then the name, so "Int32
		/// DeleteRecord" yields "DeleteRecord". If nothing matches, str stays empty, IndexOf
		/// returns -1 and Substring throws ArgumentOutOfRangeException.
		/// </summary>
		private string GetDBMethod(string sMethodName)
		{
			string str="";
			clInfo.InstanceClass("DataAccess.DB."+ sTableName +"DB");
			string[] s=clInfo.GetMethodsName();
			for (int i=0;i<s.Length;i++)
			{
				string sMethod=s[i].Substring(s[i].IndexOf(" ",0,s[i].Length),s[i].Length-s[i].IndexOf(" ",0,s[i].Length)).Trim();
				if (s[i].IndexOf("GetHashCode") <0 &&
					s[i].IndexOf("GetType") <0 &&
					s[i].IndexOf("Equals") <0 &&
					s[i].IndexOf("ToString") <0 &&
					s[i].IndexOf(sMethodName) >0)
				{
					str=s[i];
					break;
				}
			}
			str=str.Substring(str.IndexOf(" "),str.Length-str.IndexOf(" ")).Trim();
			return str;
		}
		/// <summary>
		/// Gets the parameter descriptions of the resolved method, each as "type name", which
		/// GetParamObject and GetParamObjectByZJ split at the first space.
		/// </summary>
		private string[] GetMethodParam(string sMethodName)
		{
			string[] s;
			string sMethod=GetDBMethod(sMethodName);
			clInfo.InstanceClass("DataAccess.DB."+ sTableName +"DB");
			s=clInfo.GetParams(sMethod);
			return s;
		}
		/// <summary>
		/// Reads a control's value as text; a missing control or an unhandled type gives "". A
		/// CheckBox gives "1" or "0".
		/// </summary>
		private string GetControlValue(string sFieldName)
		{
           Control MyControl=MyFindControl(myPage,sFieldName);
			string sValue="";
			if (MyControl!=null)
			 switch (MyControl.GetType().ToString())
			{
				case ("System.Web.UI.WebControls.TextBox"):
					sValue=((System.Web.UI.WebControls.TextBox)MyControl).Text;
					break;
				case ("System.Web.UI.WebControls.DropDownList"):
					// A DropDownList with no items has no SelectedItem, so this read throws
					// NullReferenceException.
					sValue=((System.Web.UI.WebControls.DropDownList)MyControl).SelectedItem.Value;
					break;
					case ("System.Web.UI.WebControls.RadioButtonList"):
					sValue=((System.Web.UI.WebControls.RadioButtonList)MyControl).SelectedValue;
					break;
					case ("System.Web.UI.WebControls.ListBox"):
					sValue=((System.Web.UI.WebControls.ListBox)MyControl).SelectedValue;
					break;
				case ("System.Web.UI.WebControls.CheckBox"):
					if (((System.Web.UI.WebControls.CheckBox)MyControl).Checked==true)
						sValue="1";
					else
						sValue="0";
					break;
			}
			return sValue;
		}
		/// <summary>
		/// Shows a field value in the control with the same ID, using the field's type name to
		/// format text boxes.
		/// </summary>
		private void SetControlValue(string sFieldName,string sValue,string sTypeName)
		{
			Control MyControl=MyFindControl(myPage,sFieldName);
			if (MyControl!=null)
			switch (MyControl.GetType().ToString())
			{
				case ("System.Web.UI.WebControls.TextBox"):
					((System.Web.UI.WebControls.TextBox)MyControl).Text=sValue;
					switch (sTypeName)
					{
						// The value is parsed again; a value that is not an integer throws out of
						// this method.
						case ("System.Int32"):
							((System.Web.UI.WebControls.TextBox)MyControl).Text=int.Parse(sValue).ToString();
							break;
						// Both parses are tried and the later one that succeeds wins, so "3.50"
						// shows as "3.50" from decimal and not as "3.5" from float.
						case ("System.Single"):
							try{
								((System.Web.UI.WebControls.TextBox)MyControl).Text=float.Parse(sValue).ToString();
							}
							catch{}
							try{
								((System.Web.UI.WebControls.TextBox)MyControl).Text=decimal.Parse(sValue).ToString();
							}
							catch{}
							break;
						case ("System.DateTime"):
							((System.Web.UI.WebControls.TextBox)MyControl).Text=System.DateTime.Parse(sValue).ToString("d");
							break;

					}
					break;
				case ("System.Web.UI.WebControls.DropDownList"):
                    // Clears the selection and then selects the item with the trimmed value; when
                    // no item matches, FindByValue returns null, the exception is swallowed and
                    // nothing stays selected. The two list cases below work the same way.
                    try{
					((System.Web.UI.WebControls.DropDownList)MyControl).SelectedIndex=-1;
					((System.Web.UI.WebControls.DropDownList)MyControl).Items.FindByValue(sValue.Trim()).Selected=true;
                    }
                    catch{}
					break;
				case ("System.Web.UI.WebControls.RadioButtonList"):
					   try{
					((System.Web.UI.WebControls.RadioButtonList)MyControl).SelectedIndex=-1;
					((System.Web.UI.WebControls.RadioButtonList)MyControl).Items.FindByValue(sValue.Trim()).Selected=true;
					   }
					   catch{}
					break;
				case ("System.Web.UI.WebControls.ListBox"):
					try{
					((System.Web.UI.WebControls.ListBox)MyControl).SelectedIndex=-1;
					((System.Web.UI.WebControls.ListBox)MyControl).Items.FindByValue(sValue.Trim()).Selected=true;
					}
					catch{}
					break;
				case ("System.Web.UI.WebControls.CheckBox"):
					((System.Web.UI.WebControls.CheckBox)MyControl).Checked=(sValue=="1");
					break;
			}
		}
		/// <summary>
		/// Builds arguments that each carry the key nZJ: String parameters get its text and other
		/// types get the boxed int. Example: ["Int32 nID"] with 5 gives {5}. The type is looked up
		/// as "System.&lt;type&gt;", so a non-System type makes tp null and throws. Array types
		/// leave their slot null, which makes the method return null and its callers return -1.
		/// </summary>
		private object[] GetParamObjectByZJ(string[] sparam,int nZJ)
		{
			object[] oParams=new object[sparam.Length];
			
			for (int i=0;i<sparam.Length;i++)
			{
			  string sType=sparam [i].Substring(0,sparam [i].IndexOf(" ",0,sparam [i].Length));
			  string sName=sparam [i].Substring(sparam [i].IndexOf(" ",0,sparam [i].Length),sparam [i].Length-sparam [i].IndexOf(" ",0,sparam [i].Length));
			  Type tp=Type.GetType("System."+ sType); 
			  if (tp.HasElementType==false)
			  {
				  if (tp.Name.IndexOf("String")>=0)
				      oParams[i]=nZJ.ToString();
				  else
				  {
					// The created instance is replaced by nZJ on the next line.
					oParams[i]=Activator.CreateInstance(tp);
					oParams[i]=nZJ;
				  }
			  }

				if (oParams[i]==null)
					return null;
			}
			return oParams;
		}
		/// <summary>
		/// Builds one argument per parameter through CreateTypeof and returns null as soon as one
		/// cannot be built, which stops InvokeDBMethod with -1.
		/// </summary>
		private object[] GetParamObject(string[] sparam)
		{
			object[] oParams=new object[sparam.Length];

			for (int i=0;i<sparam.Length;i++)
			{
				string sType=sparam [i].Substring(0,sparam [i].IndexOf(" ",0,sparam [i].Length));
				string sName=sparam [i].Substring(sparam [i].IndexOf(" ",0,sparam [i].Length),sparam [i].Length-sparam [i].IndexOf(" ",0,sparam [i].Length));
                   oParams[i]=CreateTypeof(sType,sName.Trim ());
				
				if (oParams[i]==null)
					return null;
			}
			 return oParams;
		}
		/// <summary>
		/// A type found under System returns a bare new object, not a value of that type. Otherwise
		/// the DataAccess.Stru type is loaded (a missing type throws because throwOnError is true)
		/// and each public field is filled from the control with the same ID. Names without a
		/// public field are skipped.
		/// </summary>
		private object CreateTypeof(string sTypeClass,string sTypeName)
		{
			string sName="";
			string sValue="";
			object o=new object();
			Type tp=Type.GetType("System." + sTypeClass); 
			if (tp==null)
			{
				Assembly asm= Assembly.LoadFrom(dllpath);                                          
				tp=asm.GetType("DataAccess.Stru." + sTypeClass,true); 
				o=Activator.CreateInstance(tp);
				string[] s = ClassInfor.AnalyzeType(tp);
				for (int i=0;i<s.Length;i++)
				{
						sName=s[i];
						sValue=GetControlValue(sName);
						System.Reflection.FieldInfo fInfo=tp.GetField (sName);
						if (fInfo==null)
							continue;
						try
						{
						// A missing control gives "", so an Int32 field then fails in ChangeType
						// with FormatException; the alert is written and null is returned to stop
						// the call.
						tp.GetField(s[i]).SetValue(o,Convert.ChangeType(sValue,tp.GetField (s[i]).FieldType));
						}
						catch(Exception e)
						{
							string scr = "<script language= javascript>alert('操作数据库错误：" +JsStringEncode(e.Message.ToString()) + "');</script>";
							myPage.Response.Write(scr);
							return null;
						}
				}
			}
			return o;
		}
		private static string JsStringEncode(string s)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(s.Length);
			foreach (char ch in s)
			{
				if (ch=='\\' || ch=='\'' || ch=='"' || ch=='<' || ch=='>' || ch=='&' || ch<' ' || ch=='\u2028' || ch=='\u2029')
					sb.Append("\\u").Append(((int)ch).ToString("x4"));
				else
					sb.Append(ch);
			}
			return sb.ToString();
		}
		/// <summary>
		/// Calls the named DB method with arguments built from the page controls. It returns -1
		/// when arguments cannot be built and otherwise the int result. A null result or a result
		/// that is not an int throws during the cast and gives 0; when no method matches, objResult
		/// stays a boxed 0, so that also gives 0.
		/// </summary>
		public int InvokeDBMethod(string sMethodName)
		{
			string[] sMethodParam=GetMethodParam(sMethodName);
			object[] oMethodParam=GetParamObject(sMethodParam);
			if (oMethodParam==null)
				return -1;
			Assembly asm= Assembly.LoadFrom(dllpath);  
			Type tp=asm.GetType("DataAccess.DB."+sTableName+"DB"); 
			Object o=Activator.CreateInstance(tp);
			string sMethod=GetDBMethod(sMethodName);
			object returnObject=0;
			
			Type tpInfo = o.GetType();
			// GetMethods includes overloads; the first public method with exactly this name is
			// invoked.
			System.Reflection.MethodInfo[] methodInfo = tpInfo.GetMethods();
			object objResult=0;
			for (int i=0;i<methodInfo.Length;i++)
			   if (methodInfo[i].Name == sMethod)
			{
				objResult = methodInfo[i].Invoke(o,oMethodParam);
				break;
			}

			try
			{
				return (int)objResult;
			}
			catch
			{
				return 0;
			}
		}
		/// <summary>
		/// Loads one record by key through "Get&lt;table&gt;Info" and copies each of its fields
		/// into the control with the same ID, letting the field's type name choose the formatting.
		/// It returns -1 only when arguments cannot be built; otherwise it returns 0, even if no
		/// method matched or the result was null.
		/// </summary>
		public int InvokeDBGetDetail(int nZJ)
		{
			string sMethodName="Get" + sTableName +"Info";

			string[] sMethodParam=GetMethodParam(sMethodName);
			object[] oMethodParam;
			oMethodParam=GetParamObjectByZJ(sMethodParam,nZJ);
			if (oMethodParam==null)
				return -1;
			Assembly asm= Assembly.LoadFrom(dllpath);  
			Type tp=asm.GetType("DataAccess.DB."+sTableName+"DB"); 
			Object o=Activator.CreateInstance(tp);
			string sMethod=GetDBMethod(sMethodName);
			object returnObject=0;
			
			Type tpInfo = o.GetType();
			System.Reflection.MethodInfo[] methodInfo = tpInfo.GetMethods();
			object objResult=0;
			for (int i=0;i<methodInfo.Length;i++)
				if (methodInfo[i].Name == sMethod)
			{
				objResult = methodInfo[i].Invoke(o,oMethodParam);
				if (objResult != null)
				{
					string sValue="";
					string sName=sTableName  + "Detail";					
					string[] str=ClassInfor.AnalyzeType(objResult.GetType());
					for (int n=0;n < str.Length;n++)
					{
						// Each field is handled on its own: a null value, a missing control or a
						// failed parse skips only that field.
						try
						{
							sValue=objResult.GetType().GetField (str[n]).GetValue(objResult).ToString();
							SetControlValue(str[n],sValue,objResult.GetType().GetField (str[n]).FieldType.ToString());
						}
						catch(Exception)
						{
						}
					}
				}
				break;
			}
			return 0;
		}

		/// <summary>
		/// Calls "DeleteRecord" with the key as every argument. The result is discarded, so 0 is
		/// returned whether or not a method ran; -1 only means the arguments could not be built.
		/// </summary>
		public int InvokeDBDelete(int nZJ)
		{
			string sMethodName="DeleteRecord";

			string[] sMethodParam=GetMethodParam(sMethodName);
			object[] oMethodParam;
			oMethodParam=GetParamObjectByZJ(sMethodParam,nZJ);
			if (oMethodParam==null)
				return -1;
			Assembly asm= Assembly.LoadFrom(dllpath); 
			Type tp=asm.GetType("DataAccess.DB."+sTableName+"DB"); 
			Object o=Activator.CreateInstance(tp);
			string sMethod=GetDBMethod(sMethodName);
			object returnObject=0;
			
			Type tpInfo = o.GetType();
			System.Reflection.MethodInfo[] methodInfo = tpInfo.GetMethods();
			object objResult=new object ();
			for (int i=0;i<methodInfo.Length;i++)
				if (methodInfo[i].Name == sMethod)
			{
				objResult = methodInfo[i].Invoke(o,oMethodParam);
				
				break;
			}
			return 0;
		}
		/// <summary>
		/// Reads the "txt"-prefixed search boxes of visible search fields, strips the
		/// three-character prefix to get the field name and appends one condition per non-blank
		/// box.
		/// </summary>
		public string sGetSearchSQL(Table tbSearch)
		{
			Control MyControl=null;
			string sName="";
			string sValue="";
			string sSQL="";

			DataDictionaryDetail[] rDetail= new DataDictionaryDB().GetFieldListByVisible(sTableName);
			for (int i=0;i<rDetail.Length;i++)
			{
				sValue="";
				if (rDetail[i].nIsSearchField ==1)
				{
					MyControl=tbSearch.FindControl("txt" + rDetail[i].sObjectName);
					if (MyControl!=null)
						switch (MyControl.GetType().ToString ())
					{
						case ("System.Web.UI.WebControls.TextBox"):
							sValue=((System.Web.UI.WebControls.TextBox)MyControl).Text;
							sName=MyControl.ID.Substring(3,MyControl.ID.Length -3);
							sSQL+=sGetAnd(sName,sValue);
							break;
						default:
							break;
					}
				}
			}
			// "1=1" lets every condition start with " and "; with no search input the result is
			// just " where 1=1 ".
			sSQL=" where 1=1 " +sSQL;
			return sSQL;
		}
		/// <summary>
		/// Builds one condition from the field-name prefix: "n", "dl" and "dt" compare with =, and
		/// "s" uses a starts-with LIKE. Blank input gives " ". Quotes are doubled, so O'Neil
		/// becomes 'O''Neil%'. A one-character name makes Substring(0,2) throw, and any other
		/// prefix adds no condition.
		/// </summary>
		private string sGetAnd(string sFieldName,string sFieldValue)
		{
			string sReturn=" ";
			if (sFieldValue.Trim().Length >0 ) 
			{
				string sSafeValue=sFieldValue.Replace("'","''");
				if (sFieldName.Substring(0,1)=="n")
				{
					sReturn=" and " + sFieldName + " = '" + sSafeValue  + "' " ;
				}
				if (sFieldName.Substring(0,1)=="s")
				{
					// These code fields also match on a second column: sCPBH also checks sCPJC,
					// and sYLBH and sYCLBH also check sYLJC.
					if (sFieldName=="sYLBH" || sFieldName =="sYCLBH" || sFieldName =="sCPBH")
					{ 
                        if (sFieldName =="sCPBH")
						{
							sReturn=" and ( " + sFieldName + " like '" + sSafeValue  + "%' or " + " sCPJC like '" + sSafeValue  + "%' ) " ;
						}
						else
						{
							sReturn=" and ( " + sFieldName + " like '" + sSafeValue  + "%' or " + " sYLJC like '" + sSafeValue  + "%' ) " ;
						}
					}
					else
					{
						sReturn=" and " + sFieldName + " like '" + sSafeValue  + "%' " ;
					}
				}
				if (sFieldName.Substring(0,2)=="dl")
				{
					sReturn=" and " + sFieldName + " = '" + sSafeValue  + "' " ;
				}
				if (sFieldName.Substring(0,2)=="dt")
				{
					sReturn=" and " + sFieldName + " = '" + sSafeValue  + "' " ;
				}
			}
			return sReturn;
		}

		/// <summary>
		/// Adds one row with a label cell and a text box cell for each visible search field. The
		/// boxes get a "txt" prefix so their IDs differ from the panel controls, and sGetSearchSQL
		/// finds them by that prefix.
		/// </summary>
		public void InitSearchTable(Table tbSearch)
		{
			DataDictionaryDetail[] rDetail= new DataDictionaryDB().GetFieldListByVisible(sTableName);

			TableCell c;

			TableRow r=new TableRow();
			Label lbl = null;
			Control MyControl=null;

			int nCols=rDetail.Length;
			for (int i=0;i<rDetail.Length;i++)
			if (rDetail[i].nIsSearchField==1)
			{
				c = new TableCell ();
			    lbl=getLabel(rDetail[i]);
				c.Controls.Add(lbl);
				r.Cells.Add(c);
				c = new TableCell ();
			    // This overload does not place the control in a cell, so it is added on the next
			    // line.
			    MyControl=getControls(rDetail[i],"txt"+rDetail[i].sObjectName);
				c.Controls.Add(MyControl);
				r.Cells.Add(c);
			}
			tbSearch.Rows.Add(r);
		}
		/// <summary>
		/// Search fields always get a TextBox, 60 wide for display widths up to 50 and 100 wide
		/// otherwise.
		/// </summary>
		private Control getControls(DataDictionaryDetail rDetail,string sControlID)
		{
			Control MyControl=null;
			MyControl= new System.Web.UI.WebControls.TextBox();
			MyControl.ID=sControlID;

			switch (MyControl.GetType().ToString())
			{
				case ("System.Web.UI.WebControls.TextBox"):
					((System.Web.UI.WebControls.TextBox)MyControl).Width=rDetail.nObjectDisplayWidth;
					if (rDetail.nObjectDisplayWidth<=50)
						((System.Web.UI.WebControls.TextBox)MyControl).Width=60;
					else
						((System.Web.UI.WebControls.TextBox)MyControl).Width=100;
					break;
			}
			return MyControl;
		}
		/// <summary>
		/// 增加必填字段的控制。
		/// </summary>
		/// <param name="detaili">“数据字典”中一个字段对应的类。</param>
		private Control CreateCellRequiredFieldValidator(DataDictionaryDetail detaili)
		{
			// The validator targets the field's control by its plain field name, the ID
			// getControls gives it; Display None keeps the message out of the field and shows it
			// only in a validation summary.
			System.Web.UI.WebControls.RequiredFieldValidator r = new System.Web.UI.WebControls.RequiredFieldValidator();
			r.ID ="rfv" + detaili.sObjectName.ToString();
			r.ControlToValidate=detaili.sObjectName.ToString();
			r.Display =System.Web.UI.WebControls.ValidatorDisplay.None;
			r.Text="r";
			r.ErrorMessage="“" + detaili.sObjectCaptionCn + "”字段是必填字段！目前为空，请补充。";
			return r;
		}
		/// <summary>
		/// Checks that the text converts to the field's data type: datetime to Date, int to
		/// Integer, float to Double, money to Currency. bit and any other type disable the
		/// validator. The error message is built from the caption and the type word, e.g. the
		/// integer wording for int.
		/// </summary>
		private Control CreateCellCompareValidator(DataDictionaryDetail detaili)
		{
			System.Web.UI.WebControls.CompareValidator v = new System.Web.UI.WebControls.CompareValidator();
			v.ID ="cm" + detaili.sObjectName.ToString();
			v.ControlToValidate=detaili.sObjectName.ToString();
			v.Operator=System.Web.UI.WebControls.ValidationCompareOperator.DataTypeCheck;   
			v.Display =System.Web.UI.WebControls.ValidatorDisplay.None;
			v.Text="c";
			string sError="“" + detaili.sObjectCaptionCn + "”字段只能录入";
			v.Enabled =true;
			switch (detaili.sObjectDataType)
			{
				case ("datetime"):
					v.Type =System.Web.UI.WebControls.ValidationDataType.Date;
					sError +="日期";
					break;
				case ("int"):
					v.Type =System.Web.UI.WebControls.ValidationDataType.Integer;
					sError +="整数";
					break;
				case ("float"):
					v.Type =System.Web.UI.WebControls.ValidationDataType.Double;
					sError +="数字";
					break;
				case ("money"):
					v.Type =System.Web.UI.WebControls.ValidationDataType.Currency;
					sError +="货币";
					break;
				case ("bit"):
				default:
					v.Enabled =false;
					break;
			}

			v.ErrorMessage=sError +"型内容，请检查数据格式！";
			return v;
		}

	}
}
