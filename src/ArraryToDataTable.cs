/*
 * Turns an array of objects into a DataTable by reflection. AnalyzeType supplies the column names,
 * which are the public fields declared directly on the given type. rConvertArraryToDataTable then
 * creates one string column per name and fills one row per object with each field's ToString text.
 * sGetClassList reads the type names from the first module of an assembly loaded by name.
 */
namespace Web2004
{
	using System;
	using System.Reflection;
	using System.Data;
	/// <summary>
	/// ArraryToDataTable 的摘要说明。
	/// </summary>
	public class ArraryToDataTable
	{
		/// <summary>
		/// Every column is typed as string, so numbers and dates arrive as ToString text. A cell
		/// whose field cannot be read stays DBNull. Examples are a field missing on that object's
		/// runtime type or a null value.
		/// </summary>
		public static DataTable rConvertArraryToDataTable(object [] rObject,Type rClassName)
		{
			int index = 0;
			int index1;
			string [] rString = AnalyzeType(rClassName);
			DataTable dt=new DataTable(rClassName.Name);
			for(index = 0;index<rString.Length;index++)
			{
				DataColumn dc = new DataColumn();
				dc.DataType=Type.GetType("System.String");
				dc.ColumnName=rString[index];
				dt.Columns.Add(dc);
			}
			// A null array yields a table with exactly one blank row, not an empty table.
			if(rObject==null)
			{
				DataRow dr=dt.NewRow();				
				dt.Rows.Add(dr);
				return dt;
			}
			for(index = 0;index<rObject.Length;index++)
			{
				object rX = rObject[index];
				DataRow dr=dt.NewRow();
				for(index1 = 0;index1<rString.Length;index1++)
				{
					try
					{
						// GetField searches the element's own runtime type by name. When it finds
						// nothing it returns null, and the following call throws. The empty catch
						// swallows that for each cell separately, so the rest of the row is still
						// filled.
						dr[rString[index1]]=rObject[index].GetType().GetField(rString[index1]).GetValue(rX).ToString();
					}
					catch(Exception)
					{
					}
				}
				dt.Rows.Add(dr);
			}
			return dt;
		}
		/// <summary>
		/// The result has one slot per type in the first module. Slots for types outside
		/// CurrentNameSpace, non-public types and interfaces stay null. So five types with two
		/// matches give five entries, three of them null.
		/// </summary>
		public static string [] sGetClassList(string CurrentNameSpace,string sFileName)
		{
			System.Collections.ArrayList temp = new System.Collections.ArrayList();
			System.Collections.ArrayList nullList = new System.Collections.ArrayList();
			string [] classes;
			Module [] moduleInfo=Assembly.Load(sFileName).GetModules();
			Type [] typeInfo=moduleInfo[0].GetTypes();
			classes = new string[typeInfo.Length];
			for (int i = 0; i < typeInfo.Length; i++)
				if(typeInfo[i].Namespace==CurrentNameSpace&&typeInfo[i].IsPublic&&!typeInfo[i].IsInterface)
					classes[i] = typeInfo[i].Name;
			if (classes != null)
				return classes;
			else
				return null;
		}
		/// <summary>
		/// Two passes over the same member list: the first counts the matching fields so the array
		/// is sized exactly, and the second fills it in member order. A field named sReflectField
		/// is left out.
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
				if(found&&member.MemberType.ToString().Equals("Field")&&member.Name!="sReflectField") fieldCount++; 
			} 
			string [] rString = new string[fieldCount]; 
			foreach(MemberInfo member in members) 
			{ 
				found=member.DeclaringType.ToString().Equals(t.FullName);
				found=found&&!member.GetType().IsArray;
				if (found&&member.MemberType.ToString().Equals("Field")&&member.Name!="sReflectField") 
				{ 
					rString[index] = member.Name.ToString(); 
					index++; 
				} 
			} 
			return rString; 
		} 
	}
}
