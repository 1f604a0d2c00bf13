/*
 * Reads and changes the schema and rows of an Access database through OLE DB, with ADOX COM
 * objects used to create the database file and rename columns. Every schema read goes through the
 * two ReadDataBase overloads, which open their own OleDbConnection from the connection string of
 * db and dispose it. DeleteMdb, ExistsMdb, MdbIndex, the option-list builders and DataTable2SQL
 * are all built on those reads. Table and column changes are sent as SQL text through db.ExeSql,
 * with names wrapped by QuoteName. The only state shared between calls is the db object. Many of
 * the interface members return fixed empty values and do not touch the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;

namespace Base.DataBase.OldDb
{

    /// <summary>
    /// 数据表公共类
    /// </summary>
    public class DataBase : DataBaseInterface
    {
        /// <summary>
        /// Connection wrapper that supplies the connection string and ExeSql to every method here
        /// that reaches the database.
        /// </summary>
        private Base.Conn.Database db;
        /// <summary>
        /// 数据表公共类,构造函数
        /// </summary>
        /// <param name="db">数据库操作对象</param>
        public DataBase(Base.Conn.Database db)
        {
            // The wrapper is stored as given, and no connection is opened until a method needs
            // one.
            this.db = db;
        }

        /// <summary>
        /// 以方括号包围对象名称
        /// </summary>
        /// <param name="name">表名或列名</param>
        /// <returns>带方括号的名称</returns>
        private static string QuoteName(string name)
        {
            // Doubling each closing bracket keeps a name that contains one as a single identifier,
            // so "a]b" becomes "[a]]b]". A null name becomes "[]".
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 建立数据库
        /// </summary>
        /// <param name="LocalFilePath">数据库文件本地地址</param>
        /// <returns>返回错误消息,如果为空表示没有错误消息,否则表示有错误消息</returns>
        public string CreateDataBase(string LocalFilePath)
        {
            // The failure message is the default result and is cleared only after the file check
            // below succeeds, so any exception or missing file returns the message.
            string ErrorMess = "Access数据库建立失败。";
            //Access数据库
            ADOX.Catalog cat = new ADOX.CatalogClass();
            // The catalog is created from the connection string of db and not from LocalFilePath,
            // so the path must name the same file for the existence check to report success.
            try
            {
                cat.Create(db.ViewSQLConnectionString());
                // The connection that Create opened is released before the catalog so the COM
                // references do not keep the new file open.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(cat.ActiveConnection);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(cat);
                // Success is judged by whether a file now exists at LocalFilePath, not by Create
                // returning normally.
                if (Base.IO.File.isexist(LocalFilePath))
                {
                    ErrorMess = "";
                }
            }
            catch (Exception) { }
            // An empty string means success, and the Access failure text means that the create
            // call threw or produced no file.
            return ErrorMess;
        }

        /// <summary>
        /// 读取表索引
        /// </summary>
        /// <param name="TableName">表名,不区分大小写</param>
        /// <returns>表索引</returns>
        public string MdbIndex(string TableName)
        {
            // The result stays empty when the table has no primary key column or does not exist.
            string mdbIndex = "";
            // The per-column list marks at most one column with ColStat, namely the key column
            // found in the primary key schema.
            List<Model.Word> wList = ReadDataBase(TableName);
            foreach (Model.Word w in wList)
            {
                if (w.ColStat)
                {
                    mdbIndex = w.ColName;
                    break;
                }
            }
            wList = null;
            return mdbIndex;
        }

        /// <summary>
        /// 建立数据表
        /// </summary>
        /// <param name="mname">表名</param>
        public void CreateMdb(string mname)
        {
            // Any existing table with this name is dropped first, so its data is lost before the
            // new table is created.
            DeleteMdb(mname);
            // The table is created with no columns, and columns are added afterwards through
            // CreateWord.
            db.ExeSql("CREATE TABLE " + QuoteName(mname));
        }

        /// <summary>
        /// 建立数据表
        /// </summary>
        /// <param name="tableName">表名</param>
        public void CreateMdbID(string tableName)
        {
            // As in CreateMdb, an existing table of the same name is dropped first.
            DeleteMdb(tableName);
            // Creates a single id column that is an autonumber starting at 1 with step 1 and is
            // the primary key. DataTable2SQL later leaves such a key column out of its inserts.
            db.ExeSql("Create TABLE " + QuoteName(tableName) + "([id] autoincrement(1,1) primary key)");
        }

        /// <summary>
        /// 删除数据表
        /// </summary>
        /// <param name="mname">表名</param>
        public void DeleteMdb(string mname)
        {
            // Existence is checked against the user-table list first, so dropping a missing table
            // issues no SQL and raises no error.
            List<Model.Table> tList = ReadDataBase();
            Model.Table t = tList.Find(delegate(Model.Table t0)
            {
                // The match ignores case under the current culture, so "Users" finds a table named
                // "users".
                return t0.Name.Equals(mname, StringComparison.CurrentCultureIgnoreCase);
            });

            if (t != null)
            {
                db.ExeSql("drop table " + QuoteName(mname));
            }
        }

        /// <summary>
        /// 修改数据库名称
        /// </summary>
        /// <param name="OldName">旧数据库名称</param>
        /// <param name="NewName">新数据库名称</param>
        public void ModiMdbName(string OldName, string NewName)
        {
            // SELECT INTO copies the columns and rows into a new table. ExeSql returns false when
            // the copy fails, and in that case the old table is kept.
            if (db.ExeSql("SELECT * INTO " + QuoteName(NewName) + " FROM " + QuoteName(OldName)))
            {
                // The old table is dropped only after a successful copy, so a failed rename leaves
                // the data in place.
                db.ExeSql("drop table " + QuoteName(OldName));
            }
        }

        /// <summary>
        /// 修改数据表列名称
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="OldWordName">列旧名称</param>
        /// <param name="NewWordName">列新名称</param>
        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {
            // ADOX is used here because the rename is done by setting a column's Name property
            // through the catalog.
            ADOX.Catalog cat = new ADOX.Catalog();
            ADODB.Connection conn = new ADODB.Connection();
            try
            {
            // The connection is opened explicitly and attached to the catalog so the table and
            // column collections can be read.
            conn.Open(db.ViewSQLConnectionString(), null, null, -1);
            cat.ActiveConnection = conn;

            for (int i = 0; i < cat.Tables.Count; i++)
            {
                // Table and column names match without regard to case. The break leaves only the
                // column loop, so the table scan goes on to the end.
                if (cat.Tables[i].Name.Equals(TableName, StringComparison.CurrentCultureIgnoreCase))
                {
                    for (int j = 0; j < cat.Tables[i].Columns.Count; j++)
                    {
                        if (cat.Tables[i].Columns[j].Name.Equals(OldWordName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Assigning Name renames the column in the database itself. Nothing
                            // happens when the table or the column is not found.
                            cat.Tables[i].Columns[j].Name = NewWordName;
                            break;
                        }
                    }
                }
            }
            }
            finally
            {
                // Both COM objects are released in finally so their references are freed even when
                // the open or the rename throws.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(conn);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(cat);
            }
        }

        /// <summary>
        /// 检查数据表是否存在
        /// </summary>
        /// <param name="Mname">数据表名称</param>
        public bool ExistsMdb(string Mname)
        {
            // Uses the same case-insensitive lookup over the user-table list as DeleteMdb.
            List<Model.Table> tList = ReadDataBase();
            Model.Table t = tList.Find(delegate(Model.Table t0)
            {
                return t0.Name.Equals(Mname, StringComparison.CurrentCultureIgnoreCase);
            });
            return t == null ? false : true;
        }

        /// <summary>
        /// 建立列
        /// </summary>
        /// <param name="mname">所属表名称</param>
        /// <param name="wid">列名称</param>
        /// <param name="dataType">列数据类型</param>
        /// <param name="Default">默认值</param>
        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            // dataType is inserted as raw SQL text after the quoted column name, so it must be a
            // complete type clause such as text(50).
            return db.ExeSql("ALTER TABLE " + QuoteName(mname) + " ADD COLUMN " + QuoteName(wid) + " " + dataType);
        }

        /// <summary>
        /// 删除数据列
        /// </summary>
        /// <param name="mname">表名称</param>
        /// <param name="wid">列名称</param>
        public bool DeleteWord(string mname, string wid)
        {
            // The result is whatever ExeSql returns for the DROP COLUMN statement.
            return db.ExeSql("ALTER TABLE " + QuoteName(mname) + " DROP COLUMN " + QuoteName(wid));
        }

        /// <summary>
        /// 修改列长度
        /// </summary>
        /// <param name="mname">所属表名称</param>
        /// <param name="wid">列名称</param>
        /// <param name="wtype">列数据类型</param>
        public void LengthWord(string mname, string wid, string wtype)
        {
            // wtype replaces the whole column type, so it must hold the full type with its new
            // length.
            db.ExeSql("ALTER TABLE " + QuoteName(mname) + " alter column " + QuoteName(wid) + " " + wtype);
        }

        /// <summary>
        /// 读取数据表
        /// </summary>
        /// <param name="s">默认选中</param>
        /// <returns>数据表下拉列表 &lt;option name=""&gt;XX&lt;/option&gt;</returns>
        public string ReadDataBaseOption(string s)
        {
            // Builds one option tag per user table, in the order the schema query returns the
            // tables.
            StringBuilder stringb = new StringBuilder();
            List<Model.Table> tList = ReadDataBase();
            foreach (Model.Table t in tList)
            {
                // The option is marked selected when s equals the table name, ignoring case. A
                // null s throws here as soon as at least one table exists.
                stringb.Append("<option value=\"" + t.Name + "\"" + (s.Equals(t.Name, StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + t.Name + "</option>");
            }
            return stringb.ToString();
        }

        /// <summary>
        /// 获取数据库表名
        /// </summary>
        /// <returns>数据库表名</returns>
        public List<Model.Table> ReadDataBase()
        {
            // Each entry holds only the table name, and the other Table fields are left unset.
            List<Model.Table> TableName = new List<Model.Table>();

            using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection())
            {
                conn.ConnectionString = db.ViewSQLConnectionString();
                conn.Open();

                // The four restrictions are catalog, schema, table name and table type. Passing
                // "TABLE" as the type keeps only user tables and leaves out views and system
                // tables.
                DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                foreach (DataRow dr in dt.Rows)
                {
                    Model.Table t = new Model.Table();
                    t.Name = dr["TABLE_NAME"].ToString();
                    TableName.Add(t);
                }
                dt.Dispose();
            }
            return TableName;
        }

        /// <summary>
        /// 读取表列
        /// </summary>
        /// <param name="DataBase">数据表名称</param>
        /// <param name="s">默认选中</param>
        /// <returns>数据列下拉列表 &lt;option name=""&gt;XX&lt;/option&gt;</returns>
        public string ReadDataItem(string DataBase, string s)
        {
            // Each option's value wraps the column name in brackets, so it can be dropped straight
            // into SQL.
            StringBuilder stringb = new StringBuilder();
            List<Model.Word> desList = ReadDataBase(DataBase);
            foreach (Model.Word t in desList)
            {
                // s is compared with the bracketed form, so s "[Name]" selects the column Name
                // while "Name" selects nothing.
                stringb.Append("<option value=\"[" + t.ColName + "]\"" + (s.Equals("[" + t.ColName + "]", StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + t.ColName + "</option>");
            }
            desList = null;
            return stringb.ToString();
        }

        /// <summary>
        /// 转换数据类型
        /// </summary>
        /// <param name="data_type">整数型数据类型</param>
        /// <param name="COLUMN_FLAGS">数据列类型</param>
        /// <returns>字符型数据类型</returns>
        private string DataType(int data_type, string COLUMN_FLAGS)
        {
            // Codes not listed in the switch give an empty string.
            string mr = "";
            switch (data_type)
            {
                case 20: mr = "adBigInt"; break;  //整型
                case 128: mr = "adBinary"; break;
                case 11: mr = "adBoolean"; break;
                case 8: mr = "adBSTR"; break;
                case 136: mr = "adChapter"; break;
                case 129: mr = "adChar129"; break; //文本
                case 6: mr = "adCurrency"; break;//货币型
                case 7: mr = "adDate"; break;//时间日期型
                case 133: mr = "adDBDate"; break; //时间日期型
                case 134: mr = "adDBTime"; break; //时间类型
                case 135: mr = "adDBTimeStamp"; break; //时间日期型
                case 14: mr = "adDecimal"; break;
                case 5: mr = "adDouble"; break; //双精度浮点型数字
                case 0: mr = "adEmpty"; break; //空型
                case 10: mr = "adError"; break;
                case 64: mr = "adFileTime"; break; //时间日期型
                case 72: mr = "adGUID"; break;
                case 9: mr = "adIDispatch"; break;
                case 3: mr = "adInteger"; break; //整型
                case 13: mr = "adIUnknown"; break;
                case 205: mr = "adLongVarBinary"; break;
                case 201: mr = "adLongVarChar"; break;
                case 203: mr = "adLongVarWChar"; break;
                case 131: mr = "adNumeric"; break;
                case 138: mr = "adPropVariant"; break;
                case 4: mr = "adSingle"; break; //单精度浮点类型数字
                case 2: mr = "adSmallInt"; break; //整型
                case 16: mr = "adTinyInt"; break; //整型
                case 21: mr = "adUnsignedBigInt"; break; //整型
                case 19: mr = "adUnsignedInt"; break; //整型
                case 18: mr = "adUnsignedSmallInt"; break; //整型
                case 17: mr = "adUnsignedTinyInt"; break; //整型
                case 132: mr = "adUserDefined"; break;
                case 204: mr = "adVarBinary"; break;
                case 200: mr = "adVarChar"; break; //ASCII型文本
                case 12: mr = "adVariant"; break;
                case 139: mr = "adVarNumeric"; break;
                case 202: mr = "adVarWChar"; break;
                case 130:  //文本型或备注型
                    // Type 130 covers both text and memo columns, and the flags decide between
                    // them. Flags from 128 through 255 shift down to 1 and give memo. For example,
                    // 234 >> 7 is 1, giving memo, while 106 >> 7 is 0, giving adWChar.
                    if ((Convert.ToInt64(COLUMN_FLAGS)) >> 7 == 1)//第八位为1则标识为备注型
                    {
                        mr = "memo";
                    }
                    else
                    {
                        mr = "adWChar";
                    }
                    break;
            }
            return mr;
        }

        /// <summary>
        /// 读取数据表列信息
        /// </summary>
        /// <param name="TableName">数据表名称</param>
        /// <returns>数据表列信息</returns>
        public List<Model.Word> ReadDataBase(string TableName)
        {
            // Collects the table's columns in ordinal order, marking the key column and filling in
            // type, length, scale, default and nullability for each.
            List<Model.Word> desList = new List<Model.Word>();
            using (System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection())
            {
                conn.ConnectionString = db.ViewSQLConnectionString();
                conn.Open();

                //主键列
                string PKName = "";
                // With no restrictions, the primary key schema lists the keys of every table, so
                // rows are filtered by name below.
                DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Primary_Keys, null);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Only the first matching key row is kept, so when a key has several
                        // columns just one of them is marked as the key.
                        if (dr["TABLE_NAME"].ToString().Equals(TableName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            PKName = dr["COLUMN_NAME"].ToString();
                            break;
                        }
                    }
                }
                dt.Dispose();

                // The third restriction is the table name, so only this table's columns are
                // returned. An unknown table gives an empty list.
                dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Columns, new object[] { null, null, TableName, null });
                DataView dv = dt.DefaultView;
                // The rows are sorted by ordinal position so the list follows the table's column
                // order, which DataTable2SQL and the option builders depend on.
                dv.Sort = "ordinal_position asc";
                dt = dv.ToTable();

                foreach (DataRow dr in dt.Rows)
                {
                    Model.Word o = new Model.Word();
                    o.ColName = dr["COLUMN_NAME"].ToString();
                    if (PKName.Equals(o.ColName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        o.ColStat = true;
                    }
                    else
                    {
                        o.ColStat = false;
                    }
                    // The numeric DATA_TYPE code and the flags are turned into a type name by
                    // DataType. A memo column comes out as "memo".
                    o.TypeName = DataType(int.Parse(dr["DATA_TYPE"].ToString()), dr["COLUMN_FLAGS"].ToString());
                    // NUMERIC_SCALE is passed through Base.Fun.fun.IsZero before it is parsed.
                    o.Xscale = int.Parse(Base.Fun.fun.IsZero(dr["NUMERIC_SCALE"].ToString()));
                    o.IsFulltextindexed = false;
                    // Text columns report twice their character maximum, so a 50-character column
                    // gets Length 100. Other columns fall back to NUMERIC_PRECISION.
                    o.Length = dr["CHARACTER_MAXIMUM_LENGTH"].ToString().Length > 0 ? int.Parse(Base.Fun.fun.IsZero(dr["CHARACTER_MAXIMUM_LENGTH"].ToString())) * 2 : int.Parse(Base.Fun.fun.IsZero(dr["NUMERIC_PRECISION"].ToString()));
                    o.DefaultValue = dr["COLUMN_DEFAULT"].ToString();
                    if (o.DefaultValue.Trim().Length > 0)
                    {
                        // A default constraint name is made up from the table and column names
                        // whenever a non-blank default exists, for example DF_Users_Age.
                        o.DefaultKeyName = "DF_" + TableName + "_" + o.ColName;
                    }
                    else
                    {
                        o.DefaultKeyName = "";
                    }
                    // The schema's boolean prints as "True" or "False", so the case-insensitive
                    // compare to "true" gives the nullable flag.
                    o.IsNullable = dr["IS_NULLABLE"].ToString().Equals("true", StringComparison.CurrentCultureIgnoreCase);
                    desList.Add(o);
                }
                dt.Dispose();
            }
            return desList;
        }

        /// <summary>
        /// 把表内容转化成sql语句,如果有该列,则以其为主键序号
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="TableName">要转移到的数据表名称</param>
        /// <param name="TableValue">列对应特定值</param>
        /// <returns>多条sql记录</returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, Hashtable TableValue)
        {
            // Row index 0 asks for every row of dt to be converted.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }

        /// <summary>
        /// 把表指定行内容转化成sql语句,如果有该列,则以其为主键序号
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="TableName">要转移到的数据表名称</param>
        /// <param name="DataRow_i">数据表转换的行号</param>
        /// <param name="TableValue">列对应特定值</param>
        /// <returns>一条sql记录</returns>
        public string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // With DataRow_i 0 the all-rows branch runs and the first row's statement is returned.
            // An empty result makes the [0] index throw ArgumentOutOfRangeException.
            return DataTable2SQL(dt, TableName, DataRow_i, TableValue)[0].ToString();
        }

        /// <summary>
        /// 把表指定行内容转化成sql语句,如果有该列,则以其为主键序号
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="TableName">要转移到的数据表名称</param>
        /// <param name="DataRow_i">数据表转换的行号,如果==0,所有表数据都会被转换</param>
        /// <param name="TableValue">列对应特定值,为0避免不科学</param>
        /// <returns>sql记录语句,如果无数据,记录数为零</returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // The list stays empty when dt has no rows or when every column of dt is the key
            // column.
            List<string> mess = new List<string>();
            if (dt.Rows.Count > 0)
            {
                //表列表
                List<Model.Word> wList = ReadDataBase(TableName);
                // The target table's key column name is lowercased so it can be compared with
                // lowercased source column names. It stays empty when the target has no primary
                // key.
                string mdbIndex = "";
                foreach (Model.Word w in wList)
                {
                    if (w.ColStat)
                    {
                        mdbIndex = w.ColName.ToLower();
                        break;
                    }
                }
                wList = null;

                //表头
                StringBuilder tbhead = new StringBuilder();
                foreach (DataColumn dc in dt.Columns)
                {
                    // Source columns named like the target's key are left out, so the database
                    // assigns the autonumber value itself.
                    if (!dc.ColumnName.ToLower().Equals(mdbIndex))
                    {
                        tbhead.Append(QuoteName(dc.ColumnName) + ",");
                    }
                }


                // The column list is built once and shared by every INSERT, so the value order
                // below must follow the same column order and skip rules.
                string dth = tbhead.ToString().TrimEnd(',');
                if (!string.IsNullOrEmpty(dth))
                {
                    // Row 0 cannot be picked on its own, because 0 selects the all-rows branch.
                    if (DataRow_i == 0)//把所有行放在sql记录语句
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            string tbhe = "";
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                if (!dt.Columns[i].ColumnName.ToLower().Equals(mdbIndex))
                                {
                                    // The type's full name is lowercased, for example
                                    // "system.int32", "system.decimal" or "system.boolean". The
                                    // Contains tests below choose how each value is written.
                                    string dts = dt.Columns[i].DataType.ToString().ToLower();

                                    // TableValue keys must be trimmed lowercase column names. A
                                    // matching entry replaces the row's value for that column in
                                    // every row.
                                    if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                    {
                                        if (dts.Contains("boolean"))
                                        {
                                            // A supplied boolean has trailing N characters
                                            // trimmed, and then only "false", in any case, gives
                                            // 0. Any other value gives 1.
                                            tbhe += (TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N').Equals("false", StringComparison.OrdinalIgnoreCase) ? "0" : "1") + ",";
                                        }
                                        else if (dts.Contains("decimal") || dts.Contains("numeric") || dts.Contains("int"))
                                        {
                                            // Any type whose name contains "int", such as Int16,
                                            // Int64 or UInt32, is written here as a bare number
                                            // once trailing N characters are removed.
                                            tbhe += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        }
                                        else
                                        {
                                            // The supplied value must already carry its own
                                            // quotes. An N prefix is added, so "'abc'" becomes
                                            // N'abc'.
                                            tbhe += "N" + TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        }
                                    }
                                    else if (dts.Contains("boolean"))
                                    {
                                        // Only the text "false" gives 0, so a DBNull, which prints
                                        // as empty, is written as 1.
                                        tbhe += (dr[i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                    }
                                    else if (dts.Contains("decimal") || dts.Contains("numeric") || dts.Contains("int"))
                                    {
                                        // Values that Base.Fun.fun.IsNumeric rejects, including
                                        // empty DBNull values, are written as the SQL null
                                        // literal.
                                        tbhe += (Base.Fun.fun.IsNumeric(dr[i].ToString()) ? dr[i].ToString() : "null") + ",";
                                    }
                                    else
                                    {
                                        // Every other type, including dates and doubles, is
                                        // written as a Unicode string with single quotes doubled.
                                        // For example, O'Neil becomes N'O''Neil'.
                                        tbhe += "N'" + dr[i].ToString().Replace("'", "''") + "',";
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(tbhe))
                            {
                                // For example, with key id and a row (1, "O'Neil", false) for
                                // columns id, name and ok, this gives INSERT INTO [T]
                                // ([name],[ok])VALUES(N'O''Neil',0).
                                mess.Add("INSERT INTO " + QuoteName(TableName) + " (" + dth + ")VALUES(" + tbhe.TrimEnd(',') + ")");
                            }
                        }
                    }
                    else//把指定行放在sql记录语句
                    {
                        // DataRow_i must be a valid row index of dt, or the row lookups below
                        // throw.
                        string tbhe = "";
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            if (!dt.Columns[i].ColumnName.ToLower().Equals(mdbIndex))
                            {
                                if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                {
                                    // In this branch a supplied value is inserted exactly as
                                    // given, with no N prefix or trimming, so it must already be a
                                    // complete SQL literal.
                                    tbhe += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString() + ",";
                                }
                                else
                                {
                                    string dts = dt.Columns[i].DataType.ToString().ToLower();
                                    if (dts.Contains("boolean"))
                                    {
                                        // Booleans follow the same rule as in the all-rows branch,
                                        // where only "false" gives 0.
                                        tbhe += (dt.Rows[DataRow_i][i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                    }
                                    else if (dts.Contains("decimal") || dts.Contains("numeric") || dts.Contains("int"))
                                    {
                                        // Non-numeric values, including empty ones, become the
                                        // null literal here too.
                                        tbhe += (Base.Fun.fun.IsNumeric(dt.Rows[DataRow_i][i].ToString()) ? dt.Rows[DataRow_i][i].ToString() : "null") + ",";
                                    }
                                    else
                                    {
                                        // Text is quoted with single quotes doubled, the same as
                                        // in the all-rows branch.
                                        tbhe += "N'" + dt.Rows[DataRow_i][i].ToString().Replace("'", "''") + "',";
                                    }
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(tbhe))
                        {
                            // The single statement lists the same columns as dth, because the same
                            // key column was skipped.
                            mess.Add("INSERT INTO " + QuoteName(TableName) + " (" + dth + ")VALUES(" + tbhe.TrimEnd(',') + ")");
                        }
                    }
                }
            }
            return mess;
        }

        /// <summary>
        /// 获取数据库HOST服务器IP地址
        /// </summary>
        /// <returns>IP地址,不为空则存在,否则不存在</returns>
        public string GetMdbDbo()
        {
            // Always returns an empty string, which the summary defines as the not-present case.
            return "";
        }

        /// <summary>
        /// 建立数据库默认值
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">列名</param>
        /// <param name="DefaultValue">默认值</param>
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        {
        }

        /// <summary>
        /// 数据库还原
        /// </summary>
        /// <param name="databasename">还原之后的数据库名称</param>
        /// <param name="databasefile">来源文件</param>
        /// <param name="errormessage">错误消息</param>
        /// <param name="forceRestore">强制还原（会关闭其他活动连接，写入磁盘）</param>
        /// <returns>成功或失败</returns>
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {
            // Always reports success without reading the file or the arguments.
            return true;
        }

        /// <summary>
        /// 对数据表进行整表复制
        /// </summary>
        /// <param name="TableName">新数据表名称</param>
        /// <param name="dt">被复制的数据表</param>
        public void CopyDataTable(string TableName, DataTable dt)
        {
        }

        /// <summary>
        /// 读取当前数据库名称
        /// </summary>
        /// <returns>当前数据库名称</returns>
        public string ReadName()
        {
            // Always returns an empty string, whatever database db is connected to.
            return "";
        }

        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="TableName">备份的数据表名称</param>
        /// <param name="filename">存储文件名,可为绝对路径</param>
        public bool BackupDatabase(string TableName, string filename)
        {
            // Always returns true without writing any file.
            return true;
        }

        /// <summary>
        /// 读取数据表表说明
        /// </summary>
        /// <param name="DataBase">数据表名称</param>
        /// <param name="Wid">列名称</param>
        /// <returns>数据表表说明</returns>
        public string ReadDataDescription(string DataBase, string Wid)
        {
            // Always returns an empty description.
            return "";
        }

        /// <summary>
        /// 读取数据表列表说明
        /// </summary>
        /// <param name="DataBase">数据表名称</param>
        /// <returns>数据表列表说明</returns>
        public List<Model.WordDes> ReadDataDescription(string DataBase)
        {
            // Returns a new empty list on each call.
            return new List<Model.WordDes>();
        }

        /// <summary>
        /// 增加表或列的描述
        /// </summary>
        /// <param name="DataBase">数据表名称</param>
        /// <param name="Wid">列名称</param>
        /// <param name="Des">描述名称</param>
        public void AddDataDescription(string DataBase, string Wid, string Des)
        {
        }

        /// <summary>
        /// 删除索引及约束
        /// </summary>
        /// <param name="DataBase">数据表名称</param>
        /// <param name="Wid">列名称</param>
        public void DelConstraint(string DataBase, string Wid)
        {
        }

        /// <summary>
        /// 修改数据表说明
        /// </summary>
        /// <param name="DataBase">数据表名称</param>
        /// <param name="Wid">数据列名称</param>
        /// <param name="Des">数据表说明</param>
        public void ModiyDataDescription(string DataBase, string Wid, string Des)
        {
        }

        /// <summary>
        /// 删除数据表说明
        /// </summary>
        /// <param name="DataBase">数据表名称</param>
        /// <param name="Wid">数据列名称</param>
        public void DelDataDescription(string DataBase, string Wid)
        {
        }


        /// <summary>
        /// 删除表
        /// </summary>
        /// <param name="DataBase">数据表名称</param>
        public void DelDataDescription(string DataBase)
        {
        }

        /// <summary>
        /// 获取MDB数据库信息
        /// </summary>
        /// <returns>MDB数据库信息</returns>
        public Model.MdbMessage ReadMdbMessage()
        {
            // Returns null, so callers must handle a missing message object.
            return null;
        }
        /// <summary>
        /// 获取MDB数据库状态等信息
        /// </summary>
        /// <returns>MDB数据库状态等信息</returns>
        public Model.MdbMessage ReadLogMessage()
        {
            // Returns null, as ReadMdbMessage does.
            return null;
        }
        /// <summary>
        /// 压缩数据库
        /// </summary>
        /// <returns>成功返回真,失败返回假</returns>
        public bool Compression()
        {
            // Reports success without touching the database.
            return true;
        }
        /// <summary>
        /// 索引列信息
        /// </summary>
        /// <param name="TableName">数据表名称</param>
        /// <returns>索引列信息</returns>
        public List<Model.TableIndex> ReadIndex(string TableName)
        {
            // The list is returned empty, so this provider lists no indexes.
            List<Model.TableIndex> tiList = new List<Model.TableIndex>();

            return tiList;
        }
        /// <summary>
        /// 索引组成列
        /// </summary>
        /// <param name="TableName">数据表名称</param>
        /// <param name="IndexName">表索引名称</param>
        /// <returns>索引组成列</returns>
        public List<Model.IndexWord> ReadIndexRow(string TableName, string IndexName)
        {
            // Returns an empty list for any table and index name.
            List<Model.IndexWord> tiList = new List<Model.IndexWord>();

            return tiList;
        }
        /// <summary>
        /// 删除索引列
        /// </summary>
        /// <param name="TableName">数据表名称</param>
        /// <param name="IndexName">索引名称</param>
        public void DeleteIndex(string TableName, string IndexName)
        {
        }
        /// <summary>
        /// 读取表值函数
        /// </summary>
        /// <returns>表值函数列表</returns>
        public List<Model.FunMessage> ReadTableValuedFunction()
        {
            // An empty list is returned on every call.
            List<Model.FunMessage> dList = new List<Model.FunMessage>();
            return dList;
        }
        /// <summary>
        /// 读取标量值函数
        /// </summary>
        /// <returns>标量值函数列表</returns>
        public List<Model.FunMessage> ReadScalarValuedFunction()
        {
            // An empty list is returned on every call.
            List<Model.FunMessage> dList = new List<Model.FunMessage>();
            return dList;
        }
        /// <summary>
        /// 读取聚合函数列表
        /// </summary>
        /// <returns>聚合函数列表</returns>
        public List<Model.FunMessage> ReadAggregateFunction()
        {
            // An empty list is returned on every call.
            List<Model.FunMessage> dList = new List<Model.FunMessage>();
            return dList;
        }
        /// <summary>
        /// 读取存储过程列表
        /// </summary>
        /// <returns>存储过程列表</returns>
        public List<Model.FunMessage> ReadStoredProcedure()
        {
            // An empty list is returned, so no stored procedures are listed.
            List<Model.FunMessage> dList = new List<Model.FunMessage>();
            return dList;
        }
        /// <summary>
        /// 读取存储函数内容
        /// </summary>
        /// <param name="StoreName">存储过程名称</param>
        /// <returns>存储过程内容</returns>
        public string ReadStoreFunctionContent(string StoreName)
        {
            // The content stays empty for any name.
            string StoreContext = "";

            return StoreContext;
        }

        /// <summary>
        /// 读取所有存储函数
        /// </summary>
        /// <returns>所有存储函数</returns>
        public string ReadAllStoreFunction()
        {
            // Always returns an empty string.
            string StoreContext = "";
            return StoreContext;
        }

        /// <summary>
        /// 删除或禁用存储过程
        /// </summary>
        /// <param name="StoreName">存储过程名称</param>
        public void DelStore(string StoreName)
        {
        }
        /// <summary>
        /// 删除或禁用函数
        /// </summary>
        /// <param name="FunctionName">函数名称</param>
        public void DelFunction(string FunctionName)
        {
        }

        /// <summary>
        /// 读取数据库版本
        /// </summary>
        public string GetVersion()
        {

            // Always returns an empty version string.
            return "";
        }

        /// <summary>
        /// 读取数据库版本信息
        /// </summary>
        public string GetVersionMess()
        {
            // Always returns an empty string, as GetVersion does.
            return "";
        }

    }
}
