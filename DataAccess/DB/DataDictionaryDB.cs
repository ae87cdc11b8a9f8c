using System;
using System.Data;
using System.Globalization;
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>
	/// The data dictionary: a row per table (ObjectType 'table') and per field ('field', ParentName the table),
	/// from which WebTools builds grids and forms; and the operation log that pages write before and after a change.
	/// </summary>
	public class DataDictionaryDB : DbBase
	{
		const string Fields = "select * from DataDictionary where ObjectType='field' and ParentName=@p0 order by ";

		public DataDictionaryDetail GetDataDictionaryInfo(int nDictID)
		{
			return Get<DataDictionaryDetail>("DataDictionary", "nDictID", nDictID);
		}

		/// <summary>The entry of a field of a table; a new Detail when there is none.</summary>
		public DataDictionaryDetail GetDataDictionaryInfo(string sTableName, string sFieldName)
		{
			DataDictionaryDetail[] r = Rows<DataDictionaryDetail>(RunSql("select * from DataDictionary where ObjectType='field' and ParentName=@p0 and ObjectName=@p1", sTableName, sFieldName));
			return r == null ? new DataDictionaryDetail() : r[0];
		}

		/// <summary>The entry of a table; null when the table is not in the dictionary.</summary>
		public DataDictionaryDetail GetTableInfo(string sTableName)
		{
			DataDictionaryDetail[] r = Rows<DataDictionaryDetail>(RunSql("select * from DataDictionary where ObjectType='table' and ObjectName=@p0", sTableName));
			return r == null ? null : r[0];
		}

		/// <summary>The fields of a table in their order.</summary>
		public DataDictionaryDetail[] GetFieldListByIndex(string sTableName)
		{
			return Rows<DataDictionaryDetail>(RunSql(Fields + "ObjectIndex, dictID", sTableName)) ?? new DataDictionaryDetail[0];
		}

		/// <summary>The fields of a table, the visible ones first, each part in field order.</summary>
		public DataDictionaryDetail[] GetFieldListByVisible(string sTableName)
		{
			return Rows<DataDictionaryDetail>(RunSql(Fields + "IsVisible desc, ObjectIndex, dictID", sTableName)) ?? new DataDictionaryDetail[0];
		}

		/// <summary>select of the table's dictionary fields in their order, followed by the caller's tail (where / order by);
		/// from the view that the table's entry names as LookupTable (where the tail filters on looked-up columns), else the table.</summary>
		public string GetSelectSQL(string sTableName, string sTail)
		{
			string sql = "";
			foreach (DataDictionaryDetail d in GetFieldListByIndex(sTableName))
				sql += (sql == "" ? "" : ",") + d.sObjectName.Trim();
			DataDictionaryDetail table = GetTableInfo(sTableName);
			string sFrom = table == null || table.sLookupTable.Trim() == "" ? sTableName : table.sLookupTable.Trim();
			return "select " + (sql == "" ? "*" : sql) + " from " + sFrom + " " + sTail;
		}

		public int nInsertDataDictionary(DataDictionaryDetail rDetail)
		{
			rDetail.dtSystemdate = DateTime.Now;
			InsertRow("DataDictionary", "nDictID", rDetail);
			return 0;
		}

		public int nUpdateDataDictionary(DataDictionaryDetail rDetail)
		{
			rDetail.dtSystemdate = DateTime.Now;
			return UpdateRow("DataDictionary", "nDictID", rDetail) == 1 ? 0 : -10004;
		}

		public int nDeleteDataDictionary(int nDictID)
		{
			return ExecSql("delete from DataDictionary where dictID=@p0", nDictID) == 1 ? 0 : -10003;
		}

		/// <summary>Writes the row of a table that has the key value into the operation log, with a note ("before the change" ...).</summary>
		public void WriteLog(string sUserID, string sTableName, string sKeyValue, string sNote)
		{
			string sData = "";
			DataTable key = RunSql("select ObjectName from DataDictionary where ObjectType='field' and ParentName=@p0 and IsKeyField=1", sTableName);
			if (key.Rows.Count > 0)
				foreach (DataRow row in RunSql("select * from " + sTableName + " where cast(" + key.Rows[0][0].ToString().Trim() + " as varchar)=@p0", sKeyValue).Rows)
					foreach (DataColumn c in row.Table.Columns)
						sData += c.ColumnName + "=" + row[c] + ";";
			ExecSql("insert into A_OperateLog (UserID, TableName, KeyValue, Note, RowData, LogTime) values (@p0,@p1,@p2,@p3,@p4,now())",
				sUserID, sTableName, sKeyValue, sNote, sData);
		}

		/// <summary>The dictionary rows of a table ("" for all) as an insert script.</summary>
		public string sGetDictionaryData(string sTableName)
		{
			return Script("DataDictionary", sTableName == "" ? RunSql("select * from DataDictionary order by dictID")
				: RunSql("select * from DataDictionary where ParentName=@p0 or (ObjectType='table' and ObjectName=@p0) order by dictID", sTableName));
		}

		/// <summary>The rows of a table as an insert script.</summary>
		public string sGetTableData(string sTableName)
		{
			return Script(sTableName, RunSql("select * from " + sTableName));
		}

		static string Script(string sTableName, DataTable dt)
		{
			string s = "";
			foreach (DataRow row in dt.Rows)
			{
				string names = "", values = "";
				foreach (DataColumn c in dt.Columns)
				{
					object v = row[c];
					names += (names == "" ? "" : ",") + c.ColumnName;
					values += (values == "" ? "" : ",") + (v == DBNull.Value ? "null"
						: v is DateTime ? "'" + ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") + "'"
						: v is string ? "'" + v.ToString().Replace("'", "''") + "'"
						: Convert.ToString(v, CultureInfo.InvariantCulture));
				}
				s += "insert into " + sTableName + " (" + names + ") values (" + values + ")\r\n";
			}
			return s;
		}
	}
}
