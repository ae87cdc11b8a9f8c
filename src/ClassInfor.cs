/*
 * Loads an assembly from a file path for browsing by reflection. InstanceClass must run first,
 * because it sets type, Instance and methods. GetMethodsName and GetParams read those fields, and
 * GetParams also records the chosen method in curMethod. sGetClassName works on the assembly
 * alone.
 */
namespace Web2004
{
	using System;
	using System.Web.UI;
	using System.Reflection;
	public class ClassInfor
	{
		public System.Type type;		
		private System.Reflection.Assembly assembly;		
		public MethodInfo[] methods;
		public ParameterInfo[] param;
		public Object[] args;
		public Object[] result;
		public Object Instance;
		public MethodInfo curMethod;
		public System.Type[] pt;
		public ClassInfor(string sFileName)
		{
			// LoadFrom takes a file path, not an assembly name, and pt starts as six null slots.
			this.assembly = System.Reflection.Assembly.LoadFrom(sFileName);			
			this.pt=new System.Type[6];
		}
		public string[] GetMethodsName()
		{
			// Before InstanceClass has run, methods is null and an empty array comes back.
			string[] methodsname=new string[methods!=null?methods.Length:0];
			if (methods!=null)
			{
				for (int i=0;i<methods.Length;i++)
					methodsname[i]=methods[i].ReturnType.ToString()+" "+methods[i].Name;
			}
			return methodsname;
		}
		/// <summary>
		/// The paramtype array picks one exact overload. This overload also keeps the parameters in
		/// the public param field. If no method matches, GetMethod returns null and the next line
		/// throws.
		/// </summary>
		public string[] GetParams(string smethodname,System.Type[] paramtype)
		{
			this.curMethod=this.type.GetMethod(smethodname,paramtype);
			param=curMethod.GetParameters();
			string[] paramstring=new string[param.Length];
			for (int i=0;i<param.Length;i++)
				paramstring[i]=param[i].ParameterType.Name+" "+param[i].Name;
			return paramstring;
		}
		/// <summary>
		/// Without parameter types GetMethod throws AmbiguousMatchException when the name is
		/// overloaded. Here parameters go to a local, so the param field is not updated. Type names
		/// are short, as in "Int32 count".
		/// </summary>
		public string[] GetParams(string smethodname)
		{
			this.curMethod=this.type.GetMethod(smethodname);
			ParameterInfo[] param=curMethod.GetParameters();
			string[] paramstring=new string[param.Length];
			for (int i=0;i<param.Length;i++)
				paramstring[i]=param[i].ParameterType.Name+" "+param[i].Name;
			return paramstring;
		}
		/// <summary>
		/// Lists every type in the first module, with no namespace, visibility or interface filter.
		/// </summary>
		public string[] sGetClassName()
		{
			Module[] moduleInfo=assembly.GetModules();
			Type[] typeInfo=moduleInfo[0].GetTypes();
			string[] classes = new string[typeInfo.Length];
			for (int i = 0; i < typeInfo.Length; i++)
				classes[i] = typeInfo[i].Name;
			return classes;
		}
		/// <summary>
		/// sClassName must be the namespace-qualified name, because the throwOnError flag makes a
		/// wrong name throw. CreateInstance needs a public parameterless constructor.
		/// </summary>
		public void InstanceClass(string sClassName)
		{//////////////////////////////置类型，类型对象，方法
			this.type = assembly.GetType(sClassName, true);
			this.Instance=System.Activator.CreateInstance(type);
			methods=this.type.GetMethods();
		}
		/// <summary>
		/// Same two-pass count-then-fill as the table converter, but without excluding
		/// sReflectField.
		/// </summary>
		public static string [] AnalyzeType(Type t) 
		{ 
			MemberInfo [] members = t.GetMembers(); 
			bool found; 
			int index = 0; 
			int fieldCount = 0; 
			foreach(MemberInfo member in members) 
			{ 
				found=member.DeclaringType.ToString().Equals(t.FullName);
				if(found&&member.MemberType.ToString().Equals("Field")) fieldCount++; 
			} 
			string [] rString = new string[fieldCount]; 
			foreach(MemberInfo member in members) 
			{ 
				found=member.DeclaringType.ToString().Equals(t.FullName);
				if (found&&member.MemberType.ToString().Equals("Field")) 
				{ 
					rString[index] = member.Name.ToString(); 
					index++; 
				} 
			} 
			return rString; 
		} 
	}
}
