using System.Data;

namespace DataAccess.DB
{
	/// <summary>Runs the pages' own SQL text.</summary>
	public class PublicAccess : DbBase
	{
		public DataTable PublicSearchDataTable(string sql)
		{
			return RunSql(sql);
		}

		public void SQLExecute(string sql)
		{
			ExecSql(sql);
		}

		/// <summary>Line breaks of a text as HTML line breaks.</summary>
		public string ChgEnterToBr(string text)
		{
			return text.Replace("\r\n", "<br>").Replace("\n", "<br>");
		}

		public string GetDatabaseName()
		{
			using (Npgsql.NpgsqlConnection cn = Open())
				return cn.Database;
		}
	}
}
