/*
 * Lets a user pick a class from the assembly named in the DataAccess app setting, pick one of its
 * methods, fill in a text template of "name = value" lines for its parameters, and call it by
 * reflection. Page_Load fills drClassList, Button1 fills ListBox3 with method signatures,
 * btgGetMethodParam fills ListBox2 with "type name" parameter entries and TextBox2 with the
 * template, and Button3 turns TextBox2 back into arguments through GetParamObject and
 * CreateTypeof. Because each request gets a new page instance, the cl field starts empty on every
 * postback, and the list controls carry the user's earlier choices between steps.
 */
namespace Web2004
{
	using System;
    using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Reflection ;

    public class WebForm1 : System.Web.UI.Page {
        protected System.Web.UI.WebControls.Button btgGetMethodParam;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.DropDownList drClassList;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.ListBox ListBox2;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.ListBox ListBox3;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
		/// <summary>
		/// Read once per application domain; used both as the file path for Assembly.LoadFrom and
		/// as the argument that builds cl.
		/// </summary>
		private static readonly string dllpath = System.Configuration.ConfigurationSettings.AppSettings["DataAccess"] ;
        private void Page_Load(object sender, System.EventArgs e)
        {
			// On postbacks drClassList is restored from view state, so filling it again here would
			// add every class name a second time.
			if( ! IsPostBack )
				btnGetClass_Click(null,null) ;
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.ListBox2.SelectedIndexChanged += new System.EventHandler(this.ListBox2_SelectedIndexChanged);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.btgGetMethodParam.Click += new System.EventHandler(this.btgGetMethodParam_Click);
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Built anew with every page instance, so any class loaded into it during an earlier
        /// request is gone on the next postback.
        /// </summary>
        private ClassInfor cl = new ClassInfor(dllpath);
        private void btnGetClass_Click(object sender, System.EventArgs e)
        {
			string [] classname = cl.sGetClassName() ;

			for(int ii=0;ii<classname.Length;ii++)
				drClassList.Items.Add(classname[ii]) ;
        }
		/// <summary>
		/// Returns false as soon as funcname appears in an item's text at a position after its
		/// first character. With the entry "Int32 GetCount" already listed, passing "GetCount"
		/// returns false, so overloads sharing a name are listed only once.
		/// </summary>
		private bool NotExistsFunc(ListBox lb,string funcname)
		{
			for(int ii=0;ii<lb.Items.Count;ii++)
				if(lb.Items[ii].Text.IndexOf(funcname)>0)
					return false ;

			return true ;

		}

        private void Button1_Click(object sender, System.EventArgs e)
        {
			if(drClassList.SelectedIndex>=0)
			{
				ListBox3.Items.Clear() ;
				if(drClassList.Items[drClassList.SelectedIndex].Text.IndexOf("Mng")>0)
				{
					// Class names in drClassList are short names; the DataAccess.DB namespace is
					// prefixed here to get the full type name.
					cl.InstanceClass("DataAccess.DB."+drClassList.Items[drClassList.SelectedIndex].Text) ;
				}
				else
					cl.InstanceClass("DataAccess.DB."+drClassList.Items[drClassList.SelectedIndex].Text) ;
			
				string [] ss = cl.GetMethodsName()  ;
				for(int ii=0;ii<ss.Length;ii++)
				{
					// Takes the text after the first space as the method name, so "Int32 GetCount"
					// gives "GetCount".
					string str = ss[ii].Substring(ss[ii].IndexOf(" ",0,ss[ii].Length),ss[ii].Length-ss[ii].IndexOf(" ",0,ss[ii].Length)).Trim() ;

					// Methods whose signature text contains the names of the four members
					// inherited from object are left out, as are names already listed.
					if(ss[ii].IndexOf("GetHashCode")<0 && ss[ii].IndexOf("GetType")<0 && ss[ii].IndexOf("Equals")<0 && ss[ii].IndexOf("ToString")<0 &&
						NotExistsFunc(ListBox3,str))
						ListBox3.Items.Add(ss[ii]) ;
				}
			}
        }

        private void ListBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
			
        }
		
        private void btgGetMethodParam_Click(object sender, System.EventArgs e)
        {
			if(ListBox3.SelectedIndex>=0)
			{
				string [] s ;
				string str = ListBox3.Items[ListBox3.SelectedIndex].ToString() ;
				str = str.Substring(str.IndexOf(" "),str.Length-str.IndexOf(" ")).Trim() ;
				// cl is new on this request, so the class chosen in drClassList has to be loaded
				// into it again before parameters can be read.
				if(cl.type == null)
				{
					if(drClassList.Items[drClassList.SelectedIndex].Text.IndexOf("Mng")>0)
					{
						cl.InstanceClass("DataAccess.DB."+drClassList.Items[drClassList.SelectedIndex].Text) ;
					}
					else
						cl.InstanceClass("DataAccess.DB."+drClassList.Items[drClassList.SelectedIndex].Text) ;
				}
				//
				//  Here to instance a object according its type of the function
				//

				if(str.IndexOf("Info")>0)
				{
					// For method names containing "Info" after the first character, the overload
					// taking three string arrays is the one looked up.
					Type [] types = {typeof(string[]),typeof(string[]),typeof(string[])} ;
					s = cl.GetParams(str,types) ;
				}
				else
					s = cl.GetParams(str) ;


				ListBox2.Items.Clear() ;
				for(int ii=0;ii<s.Length;ii++)
					ListBox2.Items.Add(s[ii]) ;

				Type [] tt = new  Type[ListBox2.Items.Count] ;
				string templatestr = "" ;
				for(int ii=0;ii<ListBox2.Items.Count;ii++)
				{
					string stt = ListBox2.Items[ii].ToString() ;

					// Each ListBox2 entry is "type name": stt keeps the type and strtype keeps the
					// name, including its leading space.
					int pos = stt.IndexOf(" ") ;
					string strtype = stt.Substring(pos,stt.Length-pos) ;
					stt = stt.Substring(0,pos) ;
						
					// A parameter type containing "Detail" after its first character is looked up
					// in DataAccess.Stru, and each of its field names gets its own "field =" line.
					// Any other parameter gets one line, so "Int32 id" becomes " id = " followed
					// by a blank line.
					if(stt.IndexOf("Detail")>0)
					{
						Assembly ob = Assembly.LoadFrom(dllpath) ;
						tt[ii] = ob.GetType("DataAccess.Stru."+stt,true) ;
						string [] ssss = ClassInfor.AnalyzeType(tt[ii]) ;
						for(int jj=0;jj<ssss.Length;jj++)
							templatestr += ssss[jj] +" =\n" ;
						
						templatestr += "\n" ;
					}
					else
						templatestr += strtype +" = \n\n";
				}
				TextBox2.Text = templatestr ;
			}
        }
		public string GetReturnResult(object result)
		{
			string resultStr = "" ;
			Type t = result.GetType() ;

			return resultStr ;
		}

        private void Button3_Click(object sender, System.EventArgs e)
        {
			//
			//  here to get the text from Textbox2 and call the function 
			//
			if(ListBox3.SelectedIndex<0)
				return ;
			// The parameter entries come from ListBox2, which keeps the items added by
			// btgGetMethodParam across the postback.
			string [] sparam = new string[ListBox2.Items.Count] ;
			for(int ii=0;ii<ListBox2.Items.Count;ii++)
				sparam[ii] = ListBox2.Items[ii].ToString();

			object [] value = GetParamObject(TextBox2.Text,sparam) ;
			
			Assembly ass ;
			if(drClassList.Items[drClassList.SelectedIndex].Text.IndexOf("Mng")>0)
				ass = Assembly.LoadFrom(dllpath) ;
				//  this is a Business Rule 
			else
				ass = Assembly.LoadFrom(dllpath) ;
				//  this is data Access class

			Type assT ;
			if(drClassList.Items[drClassList.SelectedIndex].Text.IndexOf("Mng")>0)
				assT = ass.GetType("DataAccess.DB."+drClassList.Items[drClassList.SelectedIndex].ToString());
			else
				assT = ass.GetType("DataAccess.DB."+drClassList.Items[drClassList.SelectedIndex].ToString());

			// The selected class must have a public parameterless constructor.
			object ob1 = Activator.CreateInstance(assT) ;

			string calledmethodname = ListBox3.Items[ListBox3.SelectedIndex].ToString() ;
			calledmethodname = calledmethodname.Substring(calledmethodname.IndexOf(" "),calledmethodname.Length-calledmethodname.IndexOf(" ")).Trim();
				
			object result = 0 ;

			Type T1 = ob1.GetType();
			MethodInfo [] mi = T1.GetMethods();
			// Matches on name only, so the first method named calledmethodname in GetMethods order
			// is the one invoked with the parsed arguments.
			for(int ii=0;ii<mi.Length;ii++)
				if(mi[ii].Name == calledmethodname)
				{
					result = mi[ii].Invoke(ob1,value) ;

					if(result !=null)
						TextBox3.Text = result.ToString() ;
					else
					{
						TextBox3.Text = "返回结果为空" ;
						break ;
					}
					//
					// Now it will render final result .
					//

					if(result.GetType().Name.IndexOf("[]")>0)
					{
						object[] obb = (object []) mi[ii].Invoke(ob1,value) ;
						if(obb == null || obb.Length == 0)
							break ;
						DataTable dt = Web2004.ArraryToDataTable.rConvertArraryToDataTable(obb,obb[0].GetType()) ;

						DataGrid1.DataSource = dt ;
						DataGrid1.DataBind();
						if(obb !=null)
							TextBox3.Text = obb.ToString() ;
					}
					break ;
				}

        }
		/// <summary>
		/// Splits the template into lines and builds one argument per "type name" entry, in
		/// parameter order. Every call to CreateTypeof receives all the lines and picks out the
		/// ones it needs by name.
		/// </summary>
		public object [] GetParamObject(string sValueList,string [] sparam)
		{
			object [] sret = new object[sparam.Length] ;
			char [] delimiter = {'\n'} ;
			string [] sarray = sValueList.Split(delimiter) ;
			for(int ii=0;ii<sparam.Length;ii++)
			{
				
				string sType = sparam[ii].Substring(0,sparam[ii].IndexOf(" ",0,sparam[ii].Length));//type name
				string sParamName = sparam[ii].Substring(sparam[ii].IndexOf(" ",0,sparam[ii].Length),sparam[ii].Length-sparam[ii].IndexOf(" ",0,sparam[ii].Length));//param name
				sret[ii] = CreateTypeof(sType,sarray,sParamName.Trim()) ;		
			}
			return sret ;
		}

		public object CreateTypeof(string sname,string [] v ,string pname)
		{
			object rresult = new object() ;
			// A short name such as "Int32" or "String[]" resolves to a System type. Any other name
			// is looked up in DataAccess.Stru, where a type that is not found throws because
			// throwOnError is true.
			Type t = Type.GetType("System."+sname) ;
			if(t == null)
			{
				//
				//  May be it is a Stru object  
				//
				Assembly ob = Assembly.LoadFrom(dllpath) ;
				t = ob.GetType("DataAccess.Stru."+sname,true) ;
				
				rresult=Activator.CreateInstance(t) ;
				
				string [] field = ClassInfor.AnalyzeType(t) ;
				// Each field is set from the text after "=" on a line whose trimmed name left of
				// "=" equals the field name. Fields with an empty value keep their default.
				for(int kk=0;kk<field.Length;kk++)
				{
					for(int ii=0;ii<v.Length;ii++)
					{
						if(v[ii].IndexOf("=")<0)
							continue ;

						string namestr = v[ii].Substring(0,v[ii].IndexOf("=")).Trim() ;
						string valuestr = v[ii].Substring(v[ii].IndexOf("=")+1,v[ii].Length-v[ii].IndexOf("=")-1) ;
						if(namestr == field[kk])
						{
							FieldInfo f = t.GetField(field[kk]) ;
							if(f!=null && valuestr != "" )
								t.GetField(field[kk]).SetValue(rresult,Convert.ChangeType(valuestr,t.GetField(field[kk]).FieldType))  ;
						}
					}
				}
			}
			else
			{
				if(!t.HasElementType)
				{
					//
					//  Process System.String
					//

					if(t.Name.IndexOf("String")>=0)
					{
						string vv = "" ;
						// The last line that contains pname anywhere wins, and the value is the
						// text after its "=", so "name = abc" gives "abc".
						for(int ii=0;ii<v.Length;ii++)
							if(v[ii].IndexOf(pname)>=0)
								vv = v[ii].Substring(v[ii].IndexOf("=")+1,v[ii].Length-v[ii].IndexOf("=")-1) ;

						if(vv.IndexOf("\n")>0)
								vv = vv.Substring(0,vv.IndexOf("\n")+1).Trim();

						rresult = vv.Trim();
					}
						//
						//  Here, we will process the primitive,not array and object
						//
					else
					{
						// Starts from the type's default, such as 0 for Int32, so the argument
						// keeps that value if no line mentions pname.
						rresult = Activator.CreateInstance(t) ;
						for(int ii=0;ii<v.Length;ii++)
							if(v[ii].IndexOf(pname)>=0)
								rresult = Convert.ChangeType(v[ii].Substring(v[ii].IndexOf("=")+1,v[ii].Length-v[ii].IndexOf("=")-1).Trim(),t) ;
					}
				}
				else if(t.IsArray)
				{
					//
					//  here, it will process the arry type Object
					//
					int kk ;
					int tmpcount = 0 ;
					int startpos = 0 ;
					// Collects the line whose name equals pname plus the following lines without
					// "=", stopping at a blank line. For "ids = a", "b", "c", "" this gives
					// tmpcount 3 and startpos 0.
					for( kk=0;kk<v.Length;kk++)
					{
						string pnamestr = "" ;
						if(v[kk].IndexOf("=")>0)
							pnamestr = v[kk].Substring(0,v[kk].IndexOf("=")).Trim() ;

						if(pnamestr == pname )
						{
							tmpcount ++ ;
							startpos = kk ;
						}

						if((tmpcount>0) && (v[kk].Trim()==""))
							break ;

						if((tmpcount>0) && (v[kk].IndexOf("=")<0) )
							tmpcount ++ ;

						if(tmpcount>1 && (v[kk].IndexOf("=")>=0))
							break;
					}
					// Always builds a string array, whatever the parameter's element type. For the
					// example above it holds "a", "b", "c".
					string[] obb = new  string[tmpcount] ;
					kk = 0 ;
					obb[kk++] = v[startpos].Substring(v[startpos].IndexOf("=")+1,v[startpos].Length-v[startpos].IndexOf("=")-1).Trim() ;
					
					for(int ii=startpos+1;ii<startpos+tmpcount;ii++)
						obb[kk++] = v[ii].Trim() ; 
					
					rresult = obb ;
				}
				
			}
			return rresult ;
		}

		private void Button2_Click(object sender, System.EventArgs e)
		{
		}

	}
}
