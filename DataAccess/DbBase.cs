using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Reflection;
using Npgsql;

namespace DataAccess.DB
{
	/// <summary>
	/// Base of the DataAccess.DB classes. The database's columns carry no type prefix (UserID, UserCode);
	/// the Stru classes' fields do (nUserID, sUserCode): a field reaches the column of its own name, or
	/// else the one without its lower-case prefix. Shared work is protected, so that WebTools, which picks
	/// public methods by name, sees only the table's own ones.
	/// </summary>
	public class DbBase
	{
		static Hashtable columns = Hashtable.Synchronized(new Hashtable());

		protected static NpgsqlConnection Open()
		{
			NpgsqlConnection cn = new NpgsqlConnection(ConfigurationSettings.AppSettings["ConnectionString"]);
			cn.Open();
			return cn;
		}

		static NpgsqlCommand Command(NpgsqlConnection cn, string sql, object[] values)
		{
			NpgsqlCommand cmd = new NpgsqlCommand(SqlServerStandIn.TSql.ToPostgres(sql), cn);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
			return cmd;
		}

		/// <summary>Runs a query; values go in as parameters @p0, @p1, ...</summary>
		protected DataTable RunSql(string sql, params object[] values)
		{
			using (NpgsqlConnection cn = Open())
			{
				DataTable dt = new DataTable();
				new NpgsqlDataAdapter(Command(cn, sql, values)).Fill(dt);
				return dt;
			}
		}

		protected int ExecSql(string sql, params object[] values)
		{
			using (NpgsqlConnection cn = Open())
				return Command(cn, sql, values).ExecuteNonQuery();
		}

		/// <summary>A field's name without its lower-case type prefix: nUserID, UserID.</summary>
		static string Bare(string name)
		{
			return name.TrimStart("abcdefghijklmnopqrstuvwxyz".ToCharArray());
		}

		/// <summary>The column of a table that a Stru field or a caller's column name stands for.</summary>
		protected string Column(string table, string name)
		{
			name = name.Trim();
			string key = table.ToLower();
			ArrayList names = (ArrayList)columns[key];
			if (names == null)
			{
				names = new ArrayList();
				foreach (DataColumn c in RunSql("select * from " + table + " where 1=0").Columns)
					names.Add(c.ColumnName.ToLower());
				columns[key] = names;
			}
			if (name == "*" || names.Contains(name.ToLower())) return name;
			return names.Contains(Bare(name).ToLower()) ? Bare(name) : name;
		}

		/// <summary>
		/// select columns from table where whereColumns[i] whereExprs[i] and ...; the expressions are the
		/// callers' own SQL ("=5", "in (1,2)"). Null when nothing is found.
		/// </summary>
		protected T[] Select<T>(string table, string orderBy, string[] resultColumns, string[] whereColumns, string[] whereExprs) where T : new()
		{
			string sql = "select ";
			for (int i = 0; i < resultColumns.Length; i++)
				sql += (i > 0 ? "," : "") + Column(table, resultColumns[i]);
			sql += " from " + table + " where 1=1";
			for (int i = 0; i < whereColumns.Length; i++)
				if (whereColumns[i].Trim() != "")
					sql += " and " + Column(table, whereColumns[i]) + " " + whereExprs[i];
			return Rows<T>(RunSql(sql + " order by " + orderBy));
		}

		protected T[] Select<T>(string table, string orderBy, string resultColumns, string whereColumn, string whereExpr) where T : new()
		{
			return Select<T>(table, orderBy, resultColumns.Split(','), new string[] { whereColumn }, new string[] { whereExpr });
		}

		/// <summary>The row whose key is the given value, or a new Detail when there is none.</summary>
		protected T Get<T>(string table, string keyField, int key) where T : new()
		{
			return Find<T>(table, keyField, key);
		}

		/// <summary>The first row whose column holds the given value (a document or archive number), or a new Detail.</summary>
		protected internal T Find<T>(string table, string column, object value) where T : new()
		{
			T[] rows = Rows<T>(RunSql("select * from " + table + " where " + Column(table, column) + "=@p0", value));
			return rows == null ? new T() : rows[0];
		}

		/// <summary>InsertRecord of the per-table classes: the new key, or -10005 when the row is refused.</summary>
		protected int Insert(string table, string keyField, object detail)
		{
			try
			{
				return InsertRow(table, keyField, detail);
			}
			catch (PostgresException)
			{
				return -10005;
			}
		}

		/// <summary>UpdateRecord of the per-table classes: 0, or -10004 when no row has the Detail's key.</summary>
		protected int Update(string table, string keyField, object detail)
		{
			return UpdateRow(table, keyField, detail) == 1 ? 0 : -10004;
		}

		/// <summary>DeleteRecord of the per-table classes: 0, or -10003 when no row has the key.</summary>
		protected int Delete(string table, string keyField, int key)
		{
			return ExecSql("delete from " + table + " where " + Column(table, keyField) + "=@p0", key) == 1 ? 0 : -10003;
		}

		/// <summary>Inserts a Detail's fields but the key; returns the new key.</summary>
		protected int InsertRow(string table, string keyField, object detail)
		{
			ArrayList names = new ArrayList(), values = new ArrayList();
			foreach (FieldInfo f in detail.GetType().GetFields())
				if (f.Name != keyField)
				{
					names.Add(Column(table, f.Name));
					values.Add("@p" + values.Count);
				}
			return Convert.ToInt32(RunSql("insert into " + table + " (" + string.Join(",", (string[])names.ToArray(typeof(string)))
				+ ") values (" + string.Join(",", (string[])values.ToArray(typeof(string))) + ") returning " + Column(table, keyField),
				Values(detail, keyField)).Rows[0][0]);
		}

		/// <summary>Updates the row of a Detail's key with its other fields; returns the rows changed.</summary>
		protected int UpdateRow(string table, string keyField, object detail)
		{
			string sql = "";
			int i = 0;
			object[] values = Values(detail, keyField);
			foreach (FieldInfo f in detail.GetType().GetFields())
				if (f.Name != keyField)
					sql += (i == 0 ? "" : ",") + Column(table, f.Name) + "=@p" + i++;
			object[] all = new object[values.Length + 1];
			values.CopyTo(all, 0);
			all[values.Length] = detail.GetType().GetField(keyField).GetValue(detail);
			return ExecSql("update " + table + " set " + sql + " where " + Column(table, keyField) + "=@p" + values.Length, all);
		}

		static object[] Values(object detail, string keyField)
		{
			ArrayList values = new ArrayList();
			foreach (FieldInfo f in detail.GetType().GetFields())
				if (f.Name != keyField)
					values.Add(f.GetValue(detail));
			return values.ToArray();
		}

		protected static T[] Rows<T>(DataTable dt) where T : new()
		{
			if (dt.Rows.Count == 0) return null;
			T[] result = new T[dt.Rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = Fill<T>(dt.Rows[i]);
			return result;
		}

		/// <summary>A Detail from a row: each field from the column of its name, with or without its prefix.</summary>
		protected static T Fill<T>(DataRow row) where T : new()
		{
			T detail = new T();
			foreach (FieldInfo f in typeof(T).GetFields())
			{
				string name = f.Name;
				if (!row.Table.Columns.Contains(name))
					name = Bare(name);
				if (row.Table.Columns.Contains(name) && row[name] != DBNull.Value)
					f.SetValue(detail, f.FieldType == typeof(string) ? row[name].ToString() : Convert.ChangeType(row[name], f.FieldType));
			}
			return detail;
		}
	}
}
