/*
 * Holds the table name, author, using text and namespace text for generating a detail file. Each
 * is a plain getter/setter pair with no checks.
 */
using System;

namespace Web2004
{
	/// <summary>
	/// DetailFile 的摘要说明。
	/// </summary>
	public class DetailFile
	{
		private String tableName;
		private String author;
		private String usingNamespace;
		private String nameSpace;
		public DetailFile()
		{
		}

		public void setTableName(string TableName)
		{
			tableName = TableName;
		}
		public string getTableName()
		{
			return tableName;
		}
		public void setAuthor(string Author)
		{
			author = Author;
		}
		public string getAuthor()
		{
			return author;
		}
		public void setUsingNamespace(string UsingNamespace)
		{
			usingNamespace = UsingNamespace;
		}
		public string getUsingNamespace()
		{
			return usingNamespace;
		}
		public void setNameSpace(string NameSpace)
		{
			nameSpace = NameSpace;
		}
		/// <summary>
		/// Its name is cased differently from setNameSpace, although both use the same field.
		/// </summary>
		public string getNamespace()
		{
			return nameSpace;
		}
	}
}
