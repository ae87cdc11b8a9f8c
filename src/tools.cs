/*
 * Generates C# source text and SQL Server scripts for one table from the field metadata kept in a
 * DataDictionary table. Every generator calls getTableFiledInfo to load the table's
 * DataDictionaryDetail rows and loops over them. It maps each stored SQL type name through
 * swapType, formatSQLTypeToSqlDbType or formatTypeToSQLType, then builds the result by string
 * concatenation and returns it; nothing is written to disk. createDetailFile and createDBFile
 * assemble whole C# files from the per-class and per-method builders. The create*Proc methods emit
 * the stored procedures that the generated C# calls by name. All members are static and share no
 * state, so each call queries the dictionary again.
 */
using System;
using System.Data;
using System.IO;
using DataAccess.Stru;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// Holds no fields; every generator is a static method, so callers never need an instance.
	/// </summary>
	public class tools
	{
		/// <summary>
		/// Nothing to initialise, because the class has no instance state.
		/// </summary>
		public tools()
		{
        }
        #region Get Meta Info about Table

        /// <summary>
        /// Returns the objectName of each DataDictionary row whose objectType is 'table', trimmed
        /// and in row order. It returns an empty array when nothing matches. sWhere is appended
        /// directly after the closing quote with no separator. Pass "" for no extra filter, or text
        /// that starts with a space, such as " and objectName like 'A%'".
        /// </summary>
        public static string[] getDataDictTables(string sWhere)
        {
            string sql = "select distinct * from DataDictionary where objectType = 'table'" + sWhere;
            // The whole result set is loaded into a DataTable, and its row count sizes the array
            // exactly.
            DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sql);
            int nCount = dt.Rows.Count;
            string[] strName = new string[nCount];

            for(int i=0 ; i < nCount ; i++)
                strName[i] = dt.Rows[i]["objectName"].ToString().Trim();

            return strName;
        }
				
        #endregion
        #region Create Detail File
        /// <summary>
        /// Builds a complete Detail class file: a comment header from CommentsDetail, a using line,
        /// the namespace line, then the class body. Only the body depends on the table's fields.
        /// getNamespace() is written verbatim before an opening brace. It must therefore already be
        /// a full declaration line such as "namespace X". The matching closing brace comes from the
        /// last character of getDetailFileClassInstance's output.
        /// </summary>
        public static string createDetailFile(DetailFile detailFile)
        {
            string sResult = "";
            // A fixed list of three placeholder function names goes into the header whatever the
            // table contains.
            string[] sFunctions = {"function1","function2","function3"};

            DetailFileHead head = new DetailFileHead();
            // For a table named Order this gives the program ID "OrderDetail.cs".
            head.setProgramID(detailFile.getTableName() + "Detail.cs");
            head.setFunctions(sFunctions);
            // Log text, author and description are constant, so every generated Detail header
            // shows the same values. Only the date changes between runs.
            head.setModificationLog("很久以前修改过一次");
            head.setDATE(DateTime.Today);
            head.setAuthor("王小明");
            head.setDescription("没有什么好说明的了");
            
            CommentsDetail comments = new CommentsDetail();
            comments.setCommentsHead(head);
            // This assignment replaces the empty initial value; everything after it is appended to
            // the header text.
            sResult = comments.getCommentsHead();
            sResult = sResult + "using System;\n\n";
            sResult = sResult  + detailFile.getNamespace() + "\n{\n";
            // The appended class text ends with "}", which closes the brace opened after the
            // namespace line.
            sResult = sResult  + getDetailFileClassInstance(detailFile.getTableName());
            return sResult;
        }
        #endregion

        #region Create DB File
        /// <summary>
        /// Builds the data-access class file XDB : DbBase in namespace DataAccess.DB. Its parts are
        /// a comment header, usings for SqlClient and DataAccess.Stru, an empty constructor, and
        /// then the four methods from getDBFileClassInstance. The class and namespace braces are
        /// closed here, unlike in the Detail file.
        /// </summary>
        public static string createDBFile(string tableName)
        {
            string sResult = "";
            sResult = sResult + "/********************************************************************************************************\n";
            sResult = sResult + "*    Program ID: " + tableName + "DB.cs\n";
            sResult = sResult + "*    Functions:\n";
            sResult = sResult + "*           InsertRecord: Insert Record\n";
            sResult = sResult + "*           DeleteRecord: Update Record\n";
            sResult = sResult + "*           UpdateRecord: Delete Record\n";
            sResult = sResult + "*    Modification Log:\n";
            sResult = sResult + "*\n";
            sResult = sResult + "*    DATE           AUTHOR                     DESCRIPTION\n";
            // ToShortDateString follows the current culture, so the date format in the header
            // depends on the machine that runs the generator.
            sResult = sResult + "*    " + DateTime.Today.ToShortDateString() + "\t    System\n";
            sResult = sResult + "********************************************************************************************************/\n\n";
            sResult = sResult + "using System;\n";
            sResult = sResult + "using System.Data;\n";
            sResult = sResult + "using System.Data.SqlClient;\n";
            sResult = sResult + "using System.Configuration;\n";
            sResult = sResult + "using DataAccess.Stru; \n\n\n";
            sResult = sResult + "namespace DataAccess.DB\n";
            sResult = sResult + "{\n";
            // The generated class derives from DbBase; the RunProc calls in the generated method
            // bodies are resolved against that base.
            sResult = sResult + "\tpublic class " + tableName + "DB : DbBase\n";
            sResult = sResult + "\t{\n";
            sResult = sResult + "\t\tpublic " + tableName + "DB()\n";
            sResult = sResult + "\t\t{\n";
            sResult = sResult + "\t\t}\n";
            // Each method block already starts with two tabs, which places it inside the class
            // body opened above.
            sResult = sResult + getDBFileClassInstance(tableName);
            sResult = sResult + "\t}\n";
            sResult = sResult + "}";
           
            return sResult;
        }
        #endregion

        #region Create Detail File
        /// <summary>
        /// Emits the body of XDetail: one public field per dictionary row, each preceded by the
        /// caption comment from CommentsDetail. A parameterless constructor follows, then the class
        /// brace, then one extra "}" that closes the namespace opened by createDetailFile. For
        /// example, a varchar field sName with default abc becomes: public string sName = "abc";.
        /// An int field always gets "= 0" whatever its stored default.
        /// </summary>
        public static string getDetailFileClassInstance(string tableName)
        {
            string sResult = "";
            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);
            String sObjectName ;
            String sObjectType ;
            String sDefaultValue ;
            String sTypePrefix ;

            sResult = sResult + "\tpublic class " + tableName + "Detail\n\t{\n";

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                // An unknown SQL type makes swapType return the text "null", which then appears as
                // the field's type in the output.
                sObjectType = swapType(dt[i].sObjectDataType);
                sDefaultValue = dt[i].sDefaultValue;
                sTypePrefix = getTypePrefix(sObjectType , sObjectName);
                CommentsDetail comments = new CommentsDetail();
                comments.setCommentsField(dt[i].sObjectCaptionCn);
				
                sResult = sResult + comments.getCommentsField()+ "\n";
                // The initializer depends on the C# type name, not the SQL type. See
                // formatDefaultValue for how the stored default is used or ignored.
                sResult = sResult + "                public " + sObjectType + " " + sObjectName + " = " + formatDefaultValue(sObjectType , sDefaultValue) + ";\n";
                sResult = sResult + "\n";

            }

            sResult = sResult + " ";

            //add default construct method
            sResult = sResult + "\t\tpublic " + tableName + "Detail()\n";
            sResult = sResult + "\t\t{\n";
            sResult = sResult + "\t\t}\n";

            sResult = sResult + "\t}\n";
		
            sResult = sResult + "\n";
            // This brace closes the namespace opened in createDetailFile, so the string is only
            // complete when used through that method.
            sResult = sResult + "}";
			
            return sResult;
        }
        #endregion

        #region Create DB File
        /// <summary>
        /// The four generated methods appear in this order: GetXInfo, InsertRecord, UpdateRecord,
        /// DeleteRecord. Each builder reloads the field list, so the dictionary is queried four
        /// times per file.
        /// </summary>
        public static string getDBFileClassInstance(string tableName)
        {
            string sResult = "";

            sResult = sResult + getOneRecord(tableName);
            sResult = sResult + createInsertRecord(tableName);
            sResult = sResult + createUpdateRecord(tableName);
            sResult = sResult + createDeleteRecord(tableName);

            return sResult;
        }
        /// <summary>
        /// Produces the block comment placed above each generated method. The verb text is set only
        /// for the three record operations. Any other sType leaves it empty. getOneRecord passes
        /// "getOneRecord", so its description line has only a space before the table name.
        /// </summary>
        public static string getDBMethodComments(string tableName,string sType)
        {
            string sResult = "";
            string sUsage = "";

            if(sType == "InsertRecord")
                sUsage = "插入";
			
            if(sType == "DeleteRecord")
                sUsage = "删除";

            if(sType == "UpdateRecord")
                sUsage = "修改";

            sResult = sResult + "\t\t/****************************************************************************************\n";
            sResult = sResult + "\t\t *    Program ID：" + sType    + "\n";
            sResult = sResult + "\t\t *\n";
            sResult = sResult + "\t\t *    description:\n";
            sResult = sResult + "\t\t *\n";
            sResult = sResult + "\t\t *    " + sUsage + " "  + tableName  + " 记录\n";
            sResult = sResult + "\t\t *    BDDetail " + tableName + "Detail Class\n";
            sResult = sResult + "\t\t *\n";
            sResult = sResult + "\t\t *    Modification Log:\n";
            sResult = sResult + "\t\t *\n";
            sResult = sResult + "\t\t *    DATE            AUTHOR           DESCRIPTION\n";
            sResult = sResult + "\t\t *    " + DateTime.Today.ToShortDateString() + "\t      System\n";
            sResult = sResult + "\t\t ***************************************************************************************/\n";

            return sResult;
        }

        /// <summary>
        /// Always fills slot 0 with an Int return-value parameter. Every generated method sizes its
        /// array one larger than the number of field parameters and starts those at index 1.
        /// </summary>
        public static string getRParamReturnValue()
        {
            string sResult = "";

            sResult = sResult + "\t\t\tsqlparam[0] = new SqlParameter(\"@ReturnValue\", SqlDbType.Int);\n";
            sResult = sResult + "\t\t\tsqlparam[0].Direction  = ParameterDirection.ReturnValue;\n";

            return sResult;
        }

        /// <summary>
        /// Generates GetXInfo(key), which calls Sp_X_GetDetail and copies the first returned row
        /// into a new XDetail. The first loop stops at the first field flagged nIsKeyField == 1,
        /// leaving its name and types in the variables. If no field is flagged, they hold the last
        /// field's values, or stay empty for a table with no fields.
        /// </summary>
        public static string getOneRecord(string tableName)
        {
            string sResult = "";
            sResult = sResult + getDBMethodComments(tableName,"getOneRecord");

            string sKeyFieldName = "";
            string sSQLType = "";
            string sObjectName = "";
            string sObjectType = "";
            string sCaptionCn = "";
    
            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                sSQLType = dt[i].sObjectDataType;
                sCaptionCn = dt[i].sObjectCaptionCn;
                sObjectType = swapType(sSQLType);
                sSQLType = formatSQLTypeToSqlDbType(sSQLType);
                if(dt[i].nIsKeyField == 1) 
                {
                    sKeyFieldName = dt[i].sObjectName;
                    break;
                }
            }

            // For table Order with key field nID of type int, this emits: public OrderDetail
            // GetOrderInfo(int nID).
            sResult = sResult + "\t\tpublic " + tableName + "Detail Get" + tableName + "Info(" + sObjectType + " " + sObjectName + ")\n";
            sResult = sResult + "\t\t{\n";
            sResult = sResult + "\t\t\t//创建参数\n";
            sResult = sResult + "\t\t\tSqlParameter[] sqlparam = new SqlParameter[2];\n\n";
            sResult = sResult + getRParamReturnValue();
            // The parameter is named after the key field with an @ prefix, which must match the
            // parameter name that createGetDetailProc declares.
            sResult = sResult + "\t\t\tsqlparam[1] = new SqlParameter(\"@" + sObjectName + "\", " + sSQLType +");\n";
            sResult = sResult + "\t\t\tsqlparam[1].Value = " + sObjectName + ";\n";
            sResult = sResult + "\n";
            sResult = sResult + "\t\t\t//执行存储过程\n";
            // This is the three-argument RunProc form, whose result the generated code treats as a
            // DataTable. The insert, update and delete methods use the two-argument form and treat
            // its result as an int.
            sResult = sResult + "\t\t\tDataTable myTable = RunProc(\"Sp_" + tableName + "_GetDetail\", sqlparam,\"" +tableName +"\");\n\n\n";
            sResult = sResult + "\t\t\t" + tableName + "Detail detail = new " +tableName + "Detail() ; \n\n";
            // When no row is found, the generated method returns a Detail object whose fields
            // still hold their declared initial values.
            sResult = sResult + "\t\t\tif (myTable.Rows.Count == 0 ) return detail; \n\n";

            int iObjectLength;
            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                sSQLType = dt[i].sObjectDataType;
                sCaptionCn = dt[i].sObjectCaptionCn;
                iObjectLength = dt[i].nObjectLength;

                // The switch uses the raw SQL type name, not the mapped C# type. Only the listed
                // types produce an assignment. Any other type, such as text, nchar, money or
                // smalldatetime, reaches default and skips to the next field, so that property
                // keeps its initial value.
                switch(sSQLType)
                {
                    case "varchar" : case "nvarchar" : case "char" :  sResult = sResult + "\t\t\tdetail." + dt[i].sObjectName + "= myTable.Rows[0][\"" + dt[i].sObjectName + "\"].ToString().Trim();\n"; break;
                    case "int" :  sResult = sResult + "\t\t\tdetail." + dt[i].sObjectName + "= int.Parse(myTable.Rows[0][\"" + dt[i].sObjectName + "\"].ToString().Trim());\n"; break;
                    case "bigint" :  sResult = sResult + "\t\t\tdetail." + dt[i].sObjectName + "= long.Parse(myTable.Rows[0][\"" + dt[i].sObjectName + "\"].ToString().Trim());\n"; break;
                    case "bit" :  sResult = sResult + "\t\t\tdetail." + dt[i].sObjectName + "= bool.Parse(myTable.Rows[0][\"" + dt[i].sObjectName + "\"].ToString().Trim());\n"; break;
                    // float, decimal and numeric are all parsed as Decimal, which matches the
                    // decimal field type that swapType gives these three.
                    case "float" : case "decimal" : case "numeric" :  sResult = sResult + "\t\t\tdetail." + dt[i].sObjectName + "= Decimal.Parse(myTable.Rows[0][\"" + dt[i].sObjectName + "\"].ToString().Trim());\n"; break;
                    case "datetime" :  sResult = sResult + "\t\t\tdetail." + dt[i].sObjectName + "= DateTime.Parse(myTable.Rows[0][\"" + dt[i].sObjectName + "\"].ToString().Trim());\n"; break;
                    default: continue;
                }
            }

            sResult = sResult + "\t\t\treturn detail;\n";
            sResult = sResult + "\t\t}\n\n";

            return sResult;
        }

        /// <summary>
        /// Generates InsertRecord(detail), which calls Sp_X_Insert with one parameter per field.
        /// The key field is marked Output and given no value. Every other field takes its value
        /// from detail. The method returns the int result of RunProc.
        /// </summary>
        public static string createInsertRecord(string tableName)
        {
            string sResult = "";
            sResult = sResult + getDBMethodComments(tableName,"InsertRecord");

            sResult = sResult + "\t\tpublic int InsertRecord(" + tableName + "Detail detail)\n";
            sResult = sResult + "\t\t{\n";
            
            string sKeyFieldName = "";
    
            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);

            sResult = sResult + "\t\t\t//创建参数\n";
            // With three fields this emits new SqlParameter[4]: slot 0 for the return value and
            // slots 1 to 3 for fields 0 to 2.
            sResult = sResult + "\t\t\tSqlParameter[] sqlparam = new SqlParameter[" +((int)(dt.Length+1)).ToString()+ "];\n\n";
            sResult = sResult + getRParamReturnValue();
            int iObjectLength;
            string sObjectName ;
            string sSQLType ;
            string sCaptionCn ;

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                sSQLType = dt[i].sObjectDataType;
                sCaptionCn = dt[i].sObjectCaptionCn;
                iObjectLength = dt[i].nObjectLength;
                sSQLType = formatSQLTypeToSqlDbType(sSQLType);
                sResult = sResult + "\t\t\tsqlparam[" +((int)(i+1)).ToString()+ "] = new SqlParameter(\"@" + sObjectName + "\", " + sSQLType +");\n";

                if(dt[i].nIsKeyField == 1) 
                {
                    sKeyFieldName = sObjectName;
                    // Output direction pairs with the insert procedure, which declares the key
                    // parameter as output and sets it from @@Identity after committing.
                    sResult = sResult + "\t\t\tsqlparam["+ ((int)(i+1)).ToString()+ "].Direction = ParameterDirection.Output;\n";
                }
                else
                {
                    // Non-key fields are passed straight from the matching field of the Detail
                    // object, so the property names must equal the dictionary's field names.
                    sResult = sResult + "\t\t\tsqlparam["+ ((int)(i+1)).ToString() + "].Value = detail." + sObjectName +";\n";
                }
            }
            sResult = sResult + "\n";
            sResult = sResult + "\t\t\t//执行存储过程\n";
            sResult = sResult + "\t\t\tint nReturn = RunProc(\"Sp_" + tableName + "_Insert\", sqlparam);\n";
            sResult = sResult + "\t\t\treturn nReturn;\n";
            sResult = sResult + "\t\t}\n\n";

            return sResult;
        }

        /// <summary>
        /// Generates DeleteRecord(key), which passes only the key to Sp_X_Delete. It uses the same
        /// first-flagged-key search as getOneRecord, including its fallback to the last field when
        /// none is flagged.
        /// </summary>
        public static string createDeleteRecord(string tableName)
        {
            string sResult = "";
            sResult = sResult + getDBMethodComments(tableName,"DeleteRecord");

            string sKeyFieldName = "";
            string sSQLType = "";
            string sObjectName = "";
            string sObjectType = "";
            string sCaptionCn = "";
    
            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                sSQLType = dt[i].sObjectDataType;
                sCaptionCn = dt[i].sObjectCaptionCn;
                sObjectType = swapType(sSQLType);
                sSQLType = formatSQLTypeToSqlDbType(sSQLType);

                if(dt[i].nIsKeyField == 1) 
                {
                    sKeyFieldName = dt[i].sObjectName;
                    break;
                }
            }

            sResult = sResult + "\t\tpublic int DeleteRecord(" + sObjectType + " " + sObjectName + ")\n";
            sResult = sResult + "\t\t{\n";
            sResult = sResult + "\t\t\t//创建参数\n";
            // Two slots are needed: the return value and the single key parameter.
            sResult = sResult + "\t\t\tSqlParameter[] sqlparam = new SqlParameter[2];\n\n";
            sResult = sResult + getRParamReturnValue();
            sResult = sResult + "\t\t\tsqlparam[1] = new SqlParameter(\"@" + sObjectName + "\", " + sSQLType +");\n";
            sResult = sResult + "\t\t\tsqlparam[1].Value = " + sObjectName + ";\n";
            sResult = sResult + "\n";
            sResult = sResult + "\t\t\t//执行存储过程\n";
            sResult = sResult + "\t\t\tint nReturn = RunProc(\"Sp_" + tableName + "_Delete\", sqlparam);\n";
            sResult = sResult + "\t\t\treturn nReturn;\n";
            sResult = sResult + "\t\t}\n\n";

            return sResult;
        }

        /// <summary>
        /// Generates UpdateRecord(detail), which passes every field, including the key, as an input
        /// to Sp_X_Update. Around the procedure call it writes two log entries through
        /// DataDictionaryDB.WriteLog. The logged user ID and key value start as empty strings and
        /// are filled only when the table has the matching fields.
        /// </summary>
        public static string createUpdateRecord(string tableName)
        {
            string sResult = "";
            sResult = sResult + getDBMethodComments(tableName,"UpdateRecord");

            sResult = sResult + "\t\tpublic int UpdateRecord(" + tableName + "Detail detail)\n";
            sResult = sResult + "\t\t{\n";
            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);
            sResult = sResult + "\t\t\t//添加日志\n";
            sResult = sResult + "\t\t\tstring sTableName = \"" + tableName + "\";\n";
            sResult = sResult + "\t\t\tstring sUserID = \"\";\n";
            sResult = sResult + "\t\t\tstring sKeyFieldValue = \"\";\n";
            for(int i=0; i <= dt.Length-1; i++)
                if(dt[i].sObjectName == "sYHID") sResult = sResult + "\t\t\ttry {sUserID=detail.sYHID;}catch{}\n";
            sResult = sResult + "\t\t\t//创建参数\n";
            // The array size is the field count plus one, as in createInsertRecord, because slot 0
            // holds the return value.
            sResult = sResult + "\t\t\tSqlParameter[] sqlparam = new SqlParameter[" +((int)(dt.Length+1)).ToString()+ "];\n\n";
            sResult = sResult + getRParamReturnValue();
            int iObjectLength;
            string sObjectName ;
            string sSQLType ;
            string sCaptionCn ;

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                sSQLType = dt[i].sObjectDataType;
                sCaptionCn = dt[i].sObjectCaptionCn;
                iObjectLength = dt[i].nObjectLength;
                sSQLType = formatSQLTypeToSqlDbType(sSQLType);
                // Each flagged key field's value is captured as text for the log. If several
                // fields are flagged, the last assignment in the generated code wins.
                if (dt[i].nIsKeyField == 1) sResult = sResult + "\t\t\tsKeyFieldValue=detail." + sObjectName +".ToString(); //找到主键值\n";
                sResult = sResult + "\t\t\tsqlparam[" +((int)(i+1)).ToString()+ "] = new SqlParameter(\"@" + sObjectName + "\", " + sSQLType +");\n";
                sResult = sResult + "\t\t\tsqlparam["+ ((int)(i+1)).ToString() + "].Value = detail." + sObjectName +";\n";
            }
            
            sResult = sResult + "\n";
            sResult = sResult + "\t\t\t//写入操作日志\n";
            // The same user, table and key are logged before and after the procedure call; only
            // the note text differs.
            sResult = sResult + "\t\t\tnew DataDictionaryDB().WriteLog(sUserID ,sTableName , sKeyFieldValue ,\"更改前的值\");\n\n";            
            sResult = sResult + "\t\t\t//执行存储过程\n";
            sResult = sResult + "\t\t\tint nReturn = RunProc(\"Sp_" + tableName + "_Update\", sqlparam);\n";
            sResult = sResult + "\t\t\t//写入操作日志\n";
            sResult = sResult + "\t\t\tnew DataDictionaryDB().WriteLog(sUserID ,sTableName , sKeyFieldValue ,\"更改后的值\");\n\n";
            sResult = sResult + "\t\t\treturn nReturn;\n";
            sResult = sResult + "\t\t}\n\n";

            return sResult;
        }

        /// <summary>
        /// Maps a SQL Server type name to the C# type name used in generated declarations. Matching
        /// is exact and case-sensitive. Examples: money gives double, smallmoney gives decimal,
        /// uniqueidentifier gives Guid. Any name not listed returns the four-character text "null",
        /// which is then written into the output as is.
        /// </summary>
        public static string swapType(string sType)
        {
            if(sType == "bigint")
                return "long";
            else if(sType == "binary")
                return "int";
            else if(sType == "bit")
                return "bool";
            else if(sType == "char")
                return "string";
            else if(sType == "datetime")
                return "DateTime";
            else if(sType == "decimal")
                return "decimal";
            else if(sType == "float")
                return "decimal";
            else if(sType == "image")
                return "Object";
            else if(sType == "int")
                return "int";
            else if(sType == "money")
                return "double";
            else if(sType == "nchar")
                return "string";
            else if(sType == "ntext")
                return "string";
            else if(sType == "numeric")
                return "decimal";
            else if(sType == "nvarchar")
                return "string";
            else if(sType == "real")
                return "decimal";
            else if(sType == "smalldatetime")
                return "DateTime";
            else if(sType == "smallint")
                return "int";
            else if(sType == "smallmoney")
                return "decimal";
            else if(sType == "sql_variant")
                return "Object";
            else if(sType == "text")
                return "string";
            else if(sType == "timestamp")
                return "DateTime";
            else if(sType == "tinyint")
                return "int";
            else if(sType == "uniqueidentifier")
                return "Guid";
            else if(sType == "varbinary")
                return "int";
            else if(sType == "varchar")
                return "string";	
            else
                return "null";
        }
        /// <summary>
        /// Builds a prefixed identifier from a C# type name and a field name. For example, string
        /// and name give "strName", and DateTime and start give "dtmStart". Unlisted types return
        /// the text "null". The name passes through swapFirstChr, so an empty or null name throws.
        /// </summary>
        public static string getTypePrefix(string sType,string sObjName)
        {
            if(sType == "array")
                return "arr" + swapFirstChr(sObjName);
            else if(sType == "boolean")
                return "bln" + swapFirstChr(sObjName);
            else if(sType == "byte")
                return "byt" + swapFirstChr(sObjName);
            else if(sType == "char")
                return "chr" + swapFirstChr(sObjName);
            else if(sType == "DateTime")
                return "dtm" + swapFirstChr(sObjName);
            else if(sType == "decimal")
                return "dec" + swapFirstChr(sObjName);
            else if(sType == "double")
                return "dbl" + swapFirstChr(sObjName);
            else if(sType == "int")
                return "int"+ swapFirstChr(sObjName);
            else if(sType == "long")
                return "lng" + swapFirstChr(sObjName);
            else if(sType == "Object")
                return "obj" + swapFirstChr(sObjName);
            else if(sType == "short")
                return "shr" + swapFirstChr(sObjName);
            else if(sType == "Single")
                return "sng" + swapFirstChr(sObjName);
            else if(sType == "string")
                return "str" + swapFirstChr(sObjName);
            else
                return "null";
        }

        /// <summary>
        /// Upper-cases only the first character and keeps the rest: "name" becomes "Name". An empty
        /// string throws from Substring(0,1), and null throws on the first call, so callers must
        /// pass at least one character.
        /// </summary>
        public static string swapFirstChr(string sObjName)
        {
            return sObjName.Substring(0,1).ToUpper()+sObjName.Substring(1,sObjName.Length-1);
			
        }
        /// <summary>
        /// Produces the initializer text for a generated field from its C# type name. Strings are
        /// wrapped in quotes; a null default gives "" because concatenating null adds nothing.
        /// DateTime gets DateTime.Today, Guid gets Guid.Empty, and numeric types get a zero
        /// literal. A long or bool with a blank default gets 0 or false. Any other type, or a long
        /// or bool with a non-blank default, returns the stored default text unchanged.
        /// </summary>
        public static string formatDefaultValue(string sType,string sDefaultValue)
        {
            if(sType == "char")
                return "'" + sDefaultValue + "'";
            else if(sType == "string")
                return "\"" + sDefaultValue + "\"";
            else if(sType == "DateTime")
                return "DateTime.Today";
            else if(sType == "double")
                return "0";
            else if(sType == "int")
                return "0";
            else if(sType == "float")
                return "0";
            else if(sType == "decimal")
                return "0.0m";
            else if(sType == "Guid")
                return "Guid.Empty";
            else if((sType == "long" || sType == "bool") && (sDefaultValue == null || sDefaultValue.Trim() == ""))
                return sType == "long" ? "0" : "false";
            else
                return sDefaultValue;
        }

        /// <summary>
        /// Builds the SQL column type text. A zero length returns the bare type. varchar with
        /// length 50 becomes "varchar(50)". Any other type with a nonzero length becomes the type
        /// plus a trailing space, for example float with length 8 gives "float ". The callers
        /// therefore compare against "float" after Trim.
        /// </summary>
        public static string formatTypeToSQLType(string sType, int nLength)
        {
            if(nLength == 0)
                return sType;
            else if(sType != "varchar")
                return sType +" ";
            else
                return sType +"("+ nLength.ToString()+")";

        }

        /// <summary>
        /// Returns the SqlDbType member name as source text for the generated SqlParameter
        /// constructors. For example, nvarchar gives "SqlDbType.NVarChar". Unlisted names return
        /// the text "null".
        /// </summary>
        public static string formatSQLTypeToSqlDbType(string sType)
        {
            if(sType == "bigint")
                return "SqlDbType.BigInt";
            else if(sType == "binary")
                return "SqlDbType.Binary";
            else if(sType == "bit")
                return "SqlDbType.Bit";
            else if(sType == "char")
                return "SqlDbType.Char";
            else if(sType == "datetime")
                return "SqlDbType.DateTime";
            else if(sType == "decimal")
                return "SqlDbType.Decimal";
            else if(sType == "float")
                return "SqlDbType.Decimal";
            else if(sType == "image")
                return "SqlDbType.Image";
            else if(sType == "int")
                return "SqlDbType.Int";
            else if(sType == "money")
                return "SqlDbType.Money";
            else if(sType == "nchar")
                return "SqlDbType.NChar";
            else if(sType == "ntext")
                return "SqlDbType.NText";
            else if(sType == "numeric")
                return "SqlDbType.Int";
            else if(sType == "nvarchar")
                return "SqlDbType.NVarChar";
            else if(sType == "real")
                return "SqlDbType.Real";
            else if(sType == "smalldatetime")
                return "SqlDbType.SmallDateTime";
            else if(sType == "smallint")
                return "SqlDbType.SmallInt";
            else if(sType == "smallmoney")
                return "SqlDbType.SmallMoney";
            else if(sType == "sql_variant")
                return "SqlDbType.NVarChar";
            else if(sType == "text")
                return "SqlDbType.Text";
            else if(sType == "timestamp")
                return "SqlDbType.Timestamp";
            else if(sType == "tinyint")
                return "SqlDbType.TinyInt";
            else if(sType == "uniqueidentifier")
                return "SqlDbType.UniqueIdentifier";
            else if(sType == "varbinary")
                return "SqlDbType.VarBinary";
            else if(sType == "varchar")
                return "SqlDbType.VarChar";	
            else
                return "null";
        }

        /// <summary>
        /// The single point where field metadata is read. The array order from GetFieldListByIndex
        /// matters: the table and procedure generators treat position 0 as the identity column, and
        /// the key searches stop at the first flagged field.
        /// </summary>
        public static DataDictionaryDetail[] getTableFiledInfo(string tableName)
        {
            DataDictionaryDetail[] dt= new DataDictionaryDB().GetFieldListByIndex(tableName);
            return dt;
        }
        #endregion

        /// <summary>
        /// Emits a CREATE TABLE statement with one "not null" column per field, each followed by a
        /// "--caption" comment. Position 0 also gets identity(1,1). For fields nID int (length 0)
        /// and sName varchar (length 50), the column lines are "nID int identity(1,1) not null" and
        /// ", sName varchar(50)  not null".
        /// </summary>
        public static string createTableSQL(string tableName)
        { 
       
            string sResult="";
            sResult = sResult + "Create Table " + tableName + "(\n";

            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);
            int iObjectLength;
            string sObjectName ;
            string sSQLType ;
            string sCaptionCn ;

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                sSQLType = dt[i].sObjectDataType;
                sCaptionCn = dt[i].sObjectCaptionCn;
                iObjectLength = dt[i].nObjectLength;
                sSQLType = formatTypeToSQLType(sSQLType,iObjectLength); 
                // float columns become decimal(18, scale), taking the scale from nObjectDotLength.
                // A scale of 2 gives " decimal(18,2)". Trim is needed because a nonzero length
                // leaves "float " with a trailing space.
                if(sSQLType.Trim() == "float")
                    sSQLType = " decimal(18," + dt[i].nObjectDotLength + ")";

                // Identity is tied to position, not to nIsKeyField, so the first field in
                // dictionary order becomes the identity column.
                if(i == 0)
                    sResult = sResult + "\t\t  " + sObjectName + " " + sSQLType + " identity(1,1) not null  --" + sCaptionCn + "\n";
                else
                    sResult = sResult + "\t\t, " + sObjectName + " " + sSQLType + "  not null --" + sCaptionCn + "\n";

            }
            sResult = sResult + "\t\t)";
            return sResult;
        }

        public static string createInsertProc(string tableName)
        { 
       
            string sResult="";
            sResult = sResult + "create procedure sp_" + tableName + "_Insert\n\n";

            string sKeyFieldName="";
            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);
            int iObjectLength;
            string sObjectName ;
            string sSQLType ;
            string sCaptionCn ;
            string sKeyField;
            

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                sSQLType = dt[i].sObjectDataType;
                sCaptionCn = dt[i].sObjectCaptionCn;
                iObjectLength = dt[i].nObjectLength;
                sSQLType = formatTypeToSQLType(sSQLType,iObjectLength); 
                // This exact comparison matches only when the length was zero. Otherwise the value
                // is "float " and the trimmed check further down converts it.
                if(sSQLType == "float")
                    sSQLType = " decimal(18," + dt[i].nObjectDotLength + ") ";

                sKeyField = "";
                if(dt[i].nIsKeyField == 1)
                {
                    sKeyField = " output";
                    sKeyFieldName = sObjectName;
                }
                
                if(sSQLType.Trim() == "float")
                    sSQLType = " decimal(18," + dt[i].nObjectDotLength + ")";

                // The first parameter line gets a leading space and later lines a leading comma,
                // producing a comma-first list without a trailing comma.
                if(i == 0)
                    sResult = sResult + "\t @" + sObjectName + " " + sSQLType + sKeyField + "  --" + sCaptionCn + "\n";
                else
                    sResult = sResult + "\t,@" + sObjectName + " " + sSQLType + sKeyField + "  --" + sCaptionCn + "\n";

            }
            sResult = sResult + "\nas\n\n";
            sResult = sResult + "begin tran\n\n";
            sResult = sResult + "\tinsert into " + tableName + "(\n";

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;

                // Position 0 is the identity column created by createTableSQL. SQL Server rejects
                // explicit values for it unless IDENTITY_INSERT is on, so both the column list and
                // the values list skip it.
                if (i == 0) continue;
			
                // Index 1 is now the first item written, so it takes the space instead of a comma.
                if(i == 1)	
                    sResult = sResult + "\t\t " + sObjectName + "\n";
                else
                    sResult = sResult + "\t\t," + sObjectName + "\n";
            }

            sResult = sResult + "\t\t)\n";
            sResult = sResult + "\t values(\n";

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;

                if (i == 0) continue;

                if(i == 1)	
                    sResult = sResult + "\t\t @" + sObjectName + "\n";
                else
                    sResult = sResult + "\t\t,@" + sObjectName + "\n";
            }

            sResult = sResult + "\t\t)\n\n\n";
            // @@error is read immediately after the insert because any later statement would reset
            // it. The goto jumps past the commit to the rollback block.
            sResult = sResult + "\tif @@error <> 0\n";
            sResult = sResult + "\t\tgoto ErrorHandle\n\n";
            sResult = sResult + "commit tran\n\n";
            // Runs after commit, so the output key receives the identity value most recently
            // generated in this session.
            sResult = sResult + "\tselect @"+ sKeyFieldName +" = @@Identity\n";
            sResult = sResult + "\treturn 0\n\n";
            sResult = sResult + "ErrorHandle:\n\n";
            sResult = sResult + "\trollback tran\n";
            sResult = sResult + "\tselect @"+ sKeyFieldName +" = -10005\t--插入操作失败\n";
            sResult = sResult + "\treturn -10005\t--插入操作失败\n";            
            
            return sResult;
        }

        public static string createDeleteProc(string tableName)
        { 
       
            string sResult="";
            sResult = sResult + "create procedure sp_" + tableName + "_Delete\n\n";

            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);

            string sKeyFieldName = "";
            string sObjectName = "";
            string sSQLType = "";
            int iObjectLength = 0;
            string sCaptionCn = "";
            for(int i=0; i <= dt.Length-1; i++)
            {
                if (dt[i].nIsKeyField == 1) 
                {
                    sKeyFieldName = dt[i].sObjectName;
                    sObjectName = dt[i].sObjectName;
                    sSQLType = dt[i].sObjectDataType;
                    sCaptionCn = dt[i].sObjectCaptionCn;
                    iObjectLength = dt[i].nObjectLength;
                    sSQLType = formatTypeToSQLType(sSQLType,iObjectLength); 
                    // Only the key's type goes through formatTypeToSQLType here; unlike the other
                    // procedures, there is no float-to-decimal rewrite.
                    sResult = sResult + "\t@" + sObjectName + " " + sSQLType + "  --" + sCaptionCn + "\n\n";
                    break;
                }

            }

            sResult = sResult + "as\n\n";
            sResult = sResult + "\t--判断非空字段,若传入空值,返回错误信息,对于ID若为零,也返回错误信息\n";
            // The comparison with 0 presumes a numeric key type.
            sResult = sResult + "\tif (@" +sKeyFieldName+ " is null) or (@" +sKeyFieldName+ " = 0)\n";
            sResult = sResult + "\t\treturn -10001\t--传入主ID为空，或为零\n\n";
            sResult = sResult + "\t----若传入ID不存在,返回错误信息\n";
            // The existence check runs before the transaction begins, so an unknown key returns
            // without opening one.
            sResult = sResult + "\tif not exists(select "+ sKeyFieldName +" from "+ tableName +" where "+ sKeyFieldName +" = @"+sKeyFieldName+")\n";
            sResult = sResult + "\t\treturn -10008\t--入参无效\n\n";
            sResult = sResult + "begin tran\n\n";
            sResult = sResult + "\tDelete " + tableName + " where "+ sKeyFieldName +" = @"+ sKeyFieldName +"\n\n\n";
            sResult = sResult + "\tif @@error <> 0\n";
            sResult = sResult + "\t\tgoto ErrorHandle\n\n";
            sResult = sResult + "commit tran\n\n";
            sResult = sResult + "\treturn 0\n\n";
            sResult = sResult + "ErrorHandle:\n\n";
            sResult = sResult + "\trollback tran\n";
            sResult = sResult + "\treturn -10003\t--删除操作失败\n";
            
            
            return sResult;
        }

        /// <summary>
        /// Emits sp_X_Update with a parameter for every field, none marked output. It uses the same
        /// null/zero and existence checks as the delete procedure, then sets every column except
        /// position 0, filtered by the key. On error it rolls back and returns -10004.
        /// sKeyFieldName is the last flagged key field.
        /// </summary>
        public static string createUpdateProc(string tableName)
        { 
       
            string sResult="";
            sResult = sResult + "create procedure sp_" + tableName + "_Update\n\n";

            string sKeyFieldName="";
            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);
            int iObjectLength;
            string sObjectName ;
            string sSQLType ;
            string sCaptionCn ;
            

            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                sSQLType = dt[i].sObjectDataType;
                sCaptionCn = dt[i].sObjectCaptionCn;
                iObjectLength = dt[i].nObjectLength;
                sSQLType = formatTypeToSQLType(sSQLType,iObjectLength); 
                // There is no break, so with several flagged fields the WHERE clause uses the last
                // one, while the C# side searches for the first.
                if (dt[i].nIsKeyField == 1)  sKeyFieldName = sObjectName;
                if(sSQLType.Trim() == "float")
                    sSQLType = " decimal(18," + dt[i].nObjectDotLength + ")";

                if(i == 0)
                    sResult = sResult + "\t @" + sObjectName + " " + sSQLType + "  --" + sCaptionCn + "\n";
                else
                    sResult = sResult + "\t,@" + sObjectName + " " + sSQLType + "  --" + sCaptionCn + "\n";

            }
            sResult = sResult + "\nas\n\n";
            sResult = sResult + "\t--判断非空字段,若传入空值,返回错误信息,对于ID若为零,也返回错误信息\n";
            sResult = sResult + "\tif (@" +sKeyFieldName+ " is null) or (@" +sKeyFieldName+ " = 0)\n";
            sResult = sResult + "\t\treturn -10001\t--传入主ID为空，或为零\n\n";
            sResult = sResult + "\t----若传入ID不存在,返回错误信息\n";
            sResult = sResult + "\tif not exists(select "+ sKeyFieldName +" from "+ tableName +" where "+ sKeyFieldName +" = @"+sKeyFieldName+")\n";
            sResult = sResult + "\t\treturn -10008\t--入参无效\n\n";
            sResult = sResult + "begin tran\n\n";
            sResult = sResult + "\tUpdate " + tableName + " set\n";
                        
            for(int i=0; i <= dt.Length-1; i++)
            {
                sObjectName = dt[i].sObjectName;
                // Column 0, the identity column, is skipped in the SET list; SQL Server does not
                // allow an identity column to be updated.
                if (i == 0) continue;
                if(i == 1)
                    sResult = sResult + "\t\t " + sObjectName + " = @" + sObjectName + "\n";
                else
                    sResult = sResult + "\t\t," + sObjectName + " = @" + sObjectName + "\n";
            }
            // The key column is part of the SET list unless it is at position 0, so it is
            // reassigned its own value in that case.
            sResult = sResult + "\t\twhere "+ sKeyFieldName +" = @"+ sKeyFieldName +"\n\n";
            sResult = sResult + "\tif @@error <> 0\n";
            sResult = sResult + "\t\tgoto ErrorHandle\n\n";
            sResult = sResult + "commit tran\n\n";
            sResult = sResult + "\treturn 0\n\n";
            sResult = sResult + "ErrorHandle:\n\n";
            sResult = sResult + "\trollback tran\n";
            sResult = sResult + "\treturn -10004\t--更新操作失败\n";

            return sResult;
        }

        public static string createGetDetailProc(string tableName)
        { 
       
            string sResult="";
            sResult = sResult + "create procedure sp_" + tableName + "_GetDetail\n\n";

            DataDictionaryDetail[] dt = getTableFiledInfo(tableName);
            string sKeyFieldName = "";
            string sObjectName = "";
            string sSQLType = "";
            int iObjectLength = 0;
            string sCaptionCn = "";
            for(int i=0; i <= dt.Length-1; i++)
            {
                if (dt[i].nIsKeyField == 1) 
                {
                    sKeyFieldName = dt[i].sObjectName;
                    sObjectName = dt[i].sObjectName;
                    sSQLType = dt[i].sObjectDataType;
                    sCaptionCn = dt[i].sObjectCaptionCn;
                    iObjectLength = dt[i].nObjectLength;
                    sSQLType = formatTypeToSQLType(sSQLType,iObjectLength); 
                    sResult = sResult + "\t@" + sObjectName + " " + sSQLType + "  --" + sCaptionCn + "\n\n";
                    break;
                }

            }

            sResult = sResult + "as\n\n";
            sResult = sResult + "\t--判断非空字段,若传入空值,返回错误信息,对于ID若为零,也返回错误信息\n";
            sResult = sResult + "\tif (@" +sKeyFieldName+ " is null) or (@" +sKeyFieldName+ " = 0)\n";
            sResult = sResult + "\t\treturn -10001\t--传入主ID为空，或为零\n\n";
            sResult = sResult + "\t----若传入ID不存在,返回错误信息\n";
            sResult = sResult + "\tif not exists(select "+ sKeyFieldName +" from "+ tableName +" where "+ sKeyFieldName +" = @"+sKeyFieldName+")\n";
            sResult = sResult + "\t\treturn -10008\t--入参无效\n\n";
            // select * returns all columns by name, which the generated GetXInfo reads back
            // through myTable.Rows[0][fieldName].
            sResult = sResult + "\tselect * from  " + tableName + " where "+ sKeyFieldName +" = @" +sKeyFieldName + "\n\n\n";
            sResult = sResult + "\tif @@error <> 0\n";
            sResult = sResult + "\t\tgoto ErrorHandle\n\n";
            sResult = sResult + "\treturn 0\n\n";
            sResult = sResult + "ErrorHandle:\n\n";
            sResult = sResult + "\treturn -10003\t--查询操作失败\n";
            
            
            return sResult;
        }
    }
}
