using System;
using System.Data;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using Base.Fun;
using Base.Conn;
using Base.Sql;
using Base.DataBase.Model;

namespace Base.DataBase.SQLite
{
    /// <summary>
    /// 数据表格的相关函数库(SQLite)
    /// </summary>
    public class DataBase : DataBaseInterface
    {
        /// <summary>
        /// Connection wrapper that the queries in this class run through; it is set once by the
        /// constructor and never replaced.
        /// </summary>
        Database db;

        public DataBase(Database db)
        {
            this.db = db;
        }   

        /// <summary>
        /// 建立SQLite数据库
        /// </summary>
        public string CreateDataBase(string LocalFilePath)
        {
            // CreateFile makes a zero-byte file that SQLite turns into a database when it is first
            // opened. Success is judged by whether the file exists afterwards: an empty string
            // means success and a message means failure.
            System.Data.SQLite.SQLiteConnection.CreateFile(LocalFilePath);
            if (Base.IO.File.isexist(LocalFilePath))
            {
                return "";
            }
            else
            {
                return "SQLite数据库建立失败。";
            }
        }
        /// <summary>
        /// 查询数据库有主键的字段
        /// </summary>
        /// <param name="TableName">表名</param>
        public string MdbIndex(string TableName)
        {
            // table_info reports pk as the column's 1-based position in the primary key, so the
            // first key column is returned; a table with no primary key gives an empty string.
            List<Word> lw = ReadDataBase(TableName);
            Word w = lw.Find(delegate(Word wc) { return wc.ColStat; });
            if (w != null)
            {
                return w.ColName;
            }
            return "";
        }
        /// <summary>
        /// 创建表
        /// </summary>
        /// <param name="mname">数据表名</param>
        public void CreateMdb(string mname)
        {
            // Any existing table with this name is dropped first, so its rows are lost.
            DeleteMdb(mname);
            this.db.ExeSql("CREATE TABLE " + mname);
        }
        /// <summary>
        /// 创建一个自动增长的ID表
        /// </summary>
        /// <param name="tableName">数据表名</param>
        public void CreateMdbID(string tableName)
        {
            DeleteMdb(tableName);
            // A column declared integer PRIMARY KEY becomes SQLite's rowid alias, so inserts that
            // leave ID out get the next integer automatically; an existing table of the same name
            // is dropped first.
            this.db.ExeSql("CREATE TABLE " + QuoteName(tableName) + " (ID integer PRIMARY KEY)");
        }
        /// <summary>
        /// 删除数据表
        /// </summary>
        public void DeleteMdb(string mname)
        {
            // The existence check keeps DROP TABLE from failing on a table that is not there.
            if (ExistsMdb(mname) == true)
            {
                this.db.ExeSql("drop table " + QuoteName(mname));
            }
        }
        /// <summary>
        /// 更改表名
        /// </summary>
        /// <param name="OldName">原数据表</param>
        /// <param name="NewName">现数据表</param>
        public void ModiMdbName(string OldName, string NewName)
        {
            // Both names are quoted inline the same way QuoteName does it, with embedded double
            // quotes doubled; a null name becomes an empty quoted identifier.
            db.ExeSql("ALTER TABLE \"" + (OldName ?? "").Replace("\"", "\"\"") + "\" RENAME TO \"" + (NewName ?? "").Replace("\"", "\"\"") + "\"");
        }
        /// <summary>
        /// 更改表字段名
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="OldWordName">原字段名</param>
        /// <param name="NewWordName">新字段名</param>
        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {
            db.ExeSql("ALTER TABLE " + QuoteName(TableName) + " RENAME COLUMN " + QuoteName(OldWordName) + " TO " + QuoteName(NewWordName));
        }
        /// <summary>
        /// 以双引号包裹标识符
        /// </summary>
        private static string QuoteName(string name)
        {
            // Doubling embedded quotes keeps the name a single identifier, e.g. my"tab becomes
            // "my""tab"; null is treated as empty.
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }
        /// <summary>
        /// 判断表是否存在
        /// </summary>
        /// <param name="Mname">数据表名</param>
        /// <returns>存在数据表返回True</returns>
        public bool ExistsMdb(string Mname)
        {
            bool Isok = false;
            // The name is embedded as a single-quoted literal with apostrophes doubled, e.g.
            // user's becomes 'user''s'.
            string tmpSql = "select name from sqlite_master where type='table' and name='" + (Mname ?? "").Replace("'", "''") + "' order by name";
            string tmpMname = db.GetValue(tmpSql).ToString();
            // A result whose text is empty counts as no such table.
            if (tmpMname.Length > 0)
            {
                Isok = true;
            }
            return Isok;
        }
        /// <summary>
        /// 在指定的数据表名内创建或修改字段
        /// </summary>        
        /// <param name="mname">数据表名</param>
        /// <param name="wid">字段名或被修改的字段名</param>
        /// <param name="dataType">字段类型</param>
        /// <param name="Default">默认值</param>
        /// <returns>有相同字段返回False</returns>
        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            bool Hsa = false;
            List<Word> lw = ReadDataBase(mname);
            // Existing columns are compared with wid ignoring case, as SQLite identifiers are
            // case-insensitive. A match turns the call into a type change instead of an add.
            if (lw.Find(delegate(Word w) { return w.ColName.Equals(wid, StringComparison.CurrentCultureIgnoreCase); }) == null)
            {
                // Default is placed after DEFAULT as raw SQL text and is not quoted here. An empty
                // Default leaves the clause out, and a null Default throws when its Length is
                // read.
                Hsa = db.ExeSql("alter table " + QuoteName(mname) + " add " + QuoteName(wid) + " " + dataType + (Default.Length > 0 ? " DEFAULT " + Default : ""));
            }
            else
            {
                // For a column that already exists, the Default argument is not used; only the
                // type changes.
                Hsa = ModiWordType(mname, wid, dataType);
            }
            return Hsa;
        }
        /// <summary>
        /// 删除数据字段
        /// </summary>
        public bool DeleteWord(string mname, string wid)
        {
            string Sql = "alter table " + QuoteName(mname) + " drop column " + QuoteName(wid);
            // ModiWordType relies on this success flag to decide whether to finish the type change
            // or remove its temporary column.
            return db.ExeSql(Sql);
        }
        /// <summary>
        /// 更改字段长度
        /// </summary>
        public void LengthWord(string mname, string wid, string wtype)
        {
            // SQLite keeps no separate column length, so a new length such as varchar(100) is
            // applied as a full type change. The result of ModiWordType is not passed back.
            ModiWordType(mname, wid, wtype);
        }
        /// <summary>
        /// 更改字段类型：SQLite没有ALTER COLUMN，以新类型加临时字段、复制数据、删除原字段后改回原名
        /// </summary>
        private bool ModiWordType(string mname, string wid, string dataType)
        {
            // Traced for wid Age: Age_tmp is added with the new type, Age's values are copied into
            // it, Age is dropped and Age_tmp is renamed to Age. ADD COLUMN appends, so the column
            // ends up last in the table's column order. If the add fails, for instance because
            // Age_tmp already exists, false is returned and nothing has changed.
            string tmp = wid + "_tmp";
            if (!db.ExeSql("alter table " + QuoteName(mname) + " add " + QuoteName(tmp) + " " + dataType))
            {
                return false;
            }
            // Because && short-circuits, the drop runs only after a successful copy. If either
            // step fails, the temporary column is removed and Age is still in place.
            if (db.ExeSql("update " + QuoteName(mname) + " set " + QuoteName(tmp) + "=" + QuoteName(wid)) && DeleteWord(mname, wid))
            {
                return db.ExeSql("ALTER TABLE " + QuoteName(mname) + " RENAME COLUMN " + QuoteName(tmp) + " TO " + QuoteName(wid));
            }
            DeleteWord(mname, tmp);
            return false;
        }
        /// <summary>
        /// 读取数据表的选项式格式
        /// </summary>
        /// <param name="s">默认选中的数据表</param>
        /// <returns>选项式格式的数据表信息</returns>
        public string ReadDataBaseOption(string s)
        {
            StringBuilder sb = new StringBuilder();
            List<Table> lt = ReadDataBase();
            foreach (Table t in lt)
            {
                // Writes one option element per table for an HTML select. s is compared ignoring
                // case, so s news marks News as selected; s must not be null.
                sb.Append("<option value=\"" + t.Name + "\"" + (s.Equals(t.Name, StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + t.Name + "</option>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 读取数据表的集合
        /// </summary>
        /// <returns>返回表信息集</returns>
        public List<Table> ReadDataBase()
        {
            List<Table> lt = new List<Table>();
            // sqlite_master also lists tables SQLite creates for itself, such as sqlite_sequence
            // once an AUTOINCREMENT table exists, so those names appear in the result as well.
            string sql = "select name from sqlite_master where type='table' order by name";
            DataTable dt = db.GetData(sql);
            foreach (DataRow dr in dt.Rows)
            {
                Table t = new Table();
                // DataRow lookup falls back to a case-insensitive match, so Name finds the name
                // column that the query returns.
                t.Name = dr["Name"].ToString();
                lt.Add(t);
            }
            dt.Dispose();
            return lt;
        }
        /// <summary>
        /// 读取数据表的选项式格式
        /// </summary>
        /// <param name="DataBase">表名</param>
        /// <param name="s">默认选中的字段</param>
        /// <returns>选项式格式的字段信息</returns>
        public string ReadDataItem(string DataBase, string s)
        {
            StringBuilder sb = new StringBuilder();
            List<Word> lt = ReadDataBase(DataBase);
            foreach (Word w in lt)
            {
                // Option values and the comparison both use the bracketed form, so a caller
                // selects Title by passing s [Title]; the visible text is the bare name.
                sb.Append("<option value=\"[" + w.ColName + "]\"" + (s.Equals("[" + w.ColName + "]", StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + w.ColName + "</option>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 读取数据表集合
        /// </summary>
        /// <param name="TableName">数据表名</param>
        /// <returns>返回字段信息集</returns>
        public List<Word> ReadDataBase(string TableName)
        {
            // table_info returns one row per column with name, type, notnull, dflt_value and pk,
            // and these are mapped onto Word. It reports no scale, length or full-text flag, so
            // those fields get fixed values.
            DataTable dt = db.GetData("pragma table_info(" + QuoteName(TableName) + ")");
            List<Word> lw = new List<Word>();
            foreach (DataRow dr in dt.Rows)
            {
                Word w = new Word();
                w.ColName = dr["name"].ToString();
                // Only pk 1 counts, so in a composite key only the first key column gets ColStat
                // true; non-key columns have pk 0.
                w.ColStat = dr["pk"].ToString().Equals("1");
                w.TypeName = dr["type"].ToString();
                w.Xscale = 0;
                w.IsFulltextindexed = false;
                w.Length = 0;
                w.DefaultValue = dr["dflt_value"].ToString();
                // A NULL default reads as an empty string and leaves DefaultKeyName unset.
                // Otherwise a name is made from the table and the column, e.g. table News and
                // column Hits give DF_News_Hits.
                if (w.DefaultValue.Length > 0)
                {
                    w.DefaultKeyName = "DF_" + TableName + "_" + w.ColName;
                }
                // notnull is 1 for NOT NULL columns, so a column is nullable when the flag is 0.
                w.IsNullable = dr["notnull"].ToString().Equals("0");
                lw.Add(w);
            }
            dt.Dispose();
            return lw;
        }
        /// <summary>
        /// 读取索引
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <returns>索引信息集</returns>
        public List<TableIndex> ReadIndex(string TableName)
        {
            List<TableIndex> lt = new List<TableIndex>();
            string sql = "pragma index_list(" + QuoteName(TableName) + ")";
            // Any exception ends the read and returns what was collected so far, which is an empty
            // list when the query itself fails.
            try
            {
                DataTable dt = db.GetData(sql);
                foreach (DataRow dr in dt.Rows)
                {
                    // index_list also returns unique indexes, such as the automatic ones behind
                    // UNIQUE constraints; rows whose unique flag is 1 are skipped, so only
                    // non-unique indexes are kept.
                    if (!dr["unique"].ToString().Equals("1"))
                    {
                        TableIndex t = new TableIndex();
                        t.Name = dr["Name"].ToString();
                        lt.Add(t);
                    }
                }
            }
            catch (Exception)
            { }
            return lt;
        }
        /// <summary>
        /// 读取索引的行
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="IndexName">索引</param>
        /// <returns>行集</returns>
        public List<IndexWord> ReadIndexRow(string TableName, string IndexName)
        {
            List<IndexWord> li = new List<IndexWord>();
            string sql = "PRAGMA index_xinfo(" + QuoteName(IndexName) + ")";
            try
            {
                DataTable dt = db.GetData(sql);
                // index_xinfo also lists the auxiliary columns stored with each index entry, such
                // as the rowid, with key 0. This filter keeps the indexed key columns, and a desc
                // of 1 marks a descending one.
                foreach (DataRow dr in dt.Select("key = 1"))
                {
                    IndexWord iw = new IndexWord();
                    iw.Name = dr["Name"].ToString();
                    iw.Descending = dr["desc"].ToString();
                    iw.IsIncluded = dr["key"].ToString();
                    li.Add(iw);
                }
                dt.Dispose();
            }
            catch (Exception)
            { }
            return li;
        }
        /// <summary>
        /// 删除索引
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="IndexName">索引名</param>
        public void DeleteIndex(string TableName, string IndexName)
        {
            // IF EXISTS turns dropping an index that does not exist into a no-op instead of an
            // error.
            string Sql = "DROP INDEX IF EXISTS " + QuoteName(IndexName);
            db.ExeSql(Sql);
        }
        /// <summary>
        /// 转换数据类型
        /// </summary>
        private string ReadType(string TypeName, string Length, string Xlength)
        {
            string tmpStr = "";
            //类型名称
            switch (TypeName.ToLower())
            {
                case "binary":
                case "varbinary":
                case "char":
                case "varchar":
                    //最大长度
                    if (Length.Equals("-1"))
                    {
                        tmpStr = TypeName + "(MAX)";
                    }
                    else
                    {
                        tmpStr = TypeName + "(" + Length + ")";
                    }
                    break;
                case "nvarchar":
                    if (Length.Equals("-1"))
                    {
                        tmpStr = TypeName + "(MAX)";
                    }
                    else
                    {
                        tmpStr = TypeName + "(" + (int.Parse(Length) / 2).ToString() + ")";
                    }
                    break;
                case "decimal":
                case "numeric":
                    tmpStr = TypeName + "(" + (int.Parse(Length) * 2).ToString() + ", " + Base.Fun.fun.IsZero(Xlength) + ")";
                    break;
                default:
                    tmpStr = TypeName;
                    break;
            }
            return tmpStr;
        }
        /// <summary>
        /// 读取数据表表数值函数
        /// </summary>
        /// <returns>返回函数信息集</returns>
        public List<FunMessage> ReadTableValuedFunction()
        {
            return new List<FunMessage>();
        }
        /// <summary>
        /// 读取数据表标量值函数
        /// </summary>
        /// <returns>返回函数信息集</returns>
        public List<FunMessage> ReadScalarValuedFunction()
        {
            return new List<FunMessage>();
        }
        /// <summary>
        /// 读取数据表聚合函数
        /// </summary>
        /// <returns>返回函数信息集</returns>
        public List<FunMessage> ReadAggregateFunction()
        {
            return new List<FunMessage>();
        }
        /// <summary>
        /// 读取数据表存储过程
        /// </summary>
        /// <returns>返回函数信息集</returns>
        public List<FunMessage> ReadStoredProcedure()
        {
            return new List<FunMessage>();
        }
        /// <summary>
        /// 读取存储过程或函数中的内容
        /// </summary>
        /// <param name="StoreName">存储过程或函数</param>
        /// <returns>返回值</returns>
        public string ReadStoreFunctionContent(string StoreName)
        {
            return "";
        }
        /// <summary>
        /// 读取所有存储过程或函数的内容
        /// </summary>
        /// <returns>返回值</returns>
        public string ReadAllStoreFunction()
        {
            return "";
        }
        /// <summary>
        /// 删除存储过程
        /// </summary>
        /// <param name="StoreName">存储过程名</param>
        public void DelStore(string StoreName)
        {
            string Sql = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + StoreName + "]') AND type in (N'P', N'PC'))\r\nDROP PROCEDURE [" + StoreName + "]";
            db.ExeSql(Sql);
        }
        /// <summary>
        /// 删除函数
        /// </summary>
        /// <param name="FunctionName">函数名</param>
        public void DelFunction(string FunctionName)
        {
            string Sql = @"IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + FunctionName + @"]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))
DROP FUNCTION [" + FunctionName + "]";
            db.ExeSql(Sql);
        }
        /// <summary>
        /// 查询数据库版本信息
        /// </summary>
        public string GetVersion()
        {
            string Sql = "select sqlite_version()";
            // Returns only the text before the first dot, which is the major version number;
            // GetVersionMess gives the full text.
            return db.GetValue(Sql).ToString().Split('.')[0];
        }
        /// <summary>
        /// 查询当前版本详细信息
        /// </summary>
        public string GetVersionMess()
        {
            // || is SQLite's string concatenation, so the query yields a single text value that
            // starts with SQLite and a space.
            string Sql = "select 'SQLite ' || sqlite_version()";
            return db.GetValue(Sql).ToString();
        }
        /// <summary>
        /// 读取数据表内容,形成SQL语句
        /// </summary>
        /// <param name="dt">数据表:要完整读取表内的每行每列信息,即无条件的读取该表</param>
        /// <param name="TableName">表名</param>
        /// <param name="TableValue">数据值</param>
        /// <returns>返回插入的Sql</returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, Hashtable TableValue)
        {
            // Row index 0 selects the branch that writes one INSERT for every row of dt.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }
        /// <summary>
        /// 读取数据表内容,形成SQL语句
        /// </summary>
        /// <param name="dt">数据表:要完整读取表内的每行每列信息,即无条件的读取该表</param>
        /// <param name="TableName">表名</param>
        /// <param name="TableValue">数据值</param>
        /// <returns>返回插入的Sql</returns>
        public string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // Index 0 means every row, so the statement for the first row is returned. If dt has
            // no rows, or has only the key column, the list is empty and indexing it throws.
            return DataTable2SQL(dt, TableName, DataRow_i, TableValue)[0].ToString();
        }
        /// <summary>
        /// 读取数据表内容,形成SQL语句
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="TableName">表名</param>
        /// <param name="DataRow_i">被读取的数据表行</param>
        /// <param name="TableValue">数据值</param>
        /// <returns>返回插入的Sql</returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            List<string> ls = new List<string>();
            if (dt.Rows.Count > 0)
            {
                List<Word> lw = ReadDataBase(TableName);
                // The table's first primary key column, found through table_info and lowercased,
                // is left out of both the column list and the values so the database assigns it.
                // With no key column, IDName stays empty.
                string IDName = "";//类型为数据库表的字段名称
                foreach (Word w in lw)
                {
                    if (w.ColStat)
                    {
                        IDName = w.ColName.ToLower() ;
                        break;
                    }
                }
                lw = null;
                //字段
                StringBuilder sb = new StringBuilder();
                foreach (DataColumn dc in dt.Columns)
                {
                    if (!dc.ColumnName.ToLower().Equals(IDName))
                    {
                        sb.Append("[" + dc.ColumnName + "],");
                    }
                }
                // The column list is built once, from dt's columns in order, and shared by every
                // INSERT. The value lists below must follow the same column order and the same
                // skipping rule.
                string SqlColumn = sb.ToString().TrimEnd(',');
                if (!string.IsNullOrEmpty(SqlColumn))
                {
                    // A DataRow_i of 0 writes all rows; any other value writes just that one row.
                    if (DataRow_i == 0)
                    {
                        //读取数据表每行内容
                        foreach (DataRow dr in dt.Rows)
                        {
                            //每行值
                            string SqlValue = "";
                            //读取每行字段内容
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                if (!dt.Columns[i].ColumnName.ToLower().Equals(IDName))
                                {
                                    //数据类型;
                                    string ColumeType = dt.Columns[i].DataType.ToString().ToLower();
                                    // TableValue keys are matched against the trimmed, lowercased
                                    // column name, so overrides must be stored under lowercase
                                    // keys; an override replaces the row's value for that column.
                                    if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                    {
                                        if (ColumeType.Contains("boolean"))
                                        {
                                            // A boolean override becomes 0 when its text, with
                                            // trailing N characters trimmed, equals false in any
                                            // case; anything else becomes 1.
                                            SqlValue += (TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N').Equals("false", StringComparison.OrdinalIgnoreCase) ? "0" : "1") + ",";
                                        }
                                        else if (ColumeType.Contains("decimal") || ColumeType.Contains("numeric") || ColumeType.Contains("int"))
                                        {
                                            // Numeric overrides go in as their text with trailing
                                            // N characters trimmed, and other overrides get an N
                                            // put in front; neither kind is quoted here.
                                            SqlValue += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        }
                                        else
                                        {
                                            SqlValue += "N" + TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        }
                                    }
                                    else
                                    {
                                        // Traced for key ID and a row with Name Bob's, Age 5 and
                                        // Active True: INSERT INTO [T]
                                        // ([Name],[Age],[Active])VALUES(N'Bob''s',5,1). Numbers
                                        // that fun.IsNumeric rejects become null.
                                        if (ColumeType.Contains("boolean"))
                                        {
                                            SqlValue += (dr[i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                        }
                                        else if (ColumeType.Contains("decimal") || ColumeType.Contains("numeric") || ColumeType.Contains("int"))
                                        {
                                            SqlValue += (fun.IsNumeric(dr[i].ToString()) ? dr[i].ToString() : "null") + ",";
                                        }
                                        else
                                        {
                                            SqlValue += "N'" + dr[i].ToString().Replace("'", "''") + "',";
                                        }
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(SqlValue))
                            {
                                // SQLite accepts square brackets as identifier quotes. A row that
                                // produced no values adds no statement.
                                ls.Add("INSERT INTO [" + TableName + "] (" + SqlColumn + ")VALUES(" + SqlValue.TrimEnd(',') + ")");
                            }
                        }
                    }
                    else
                    {
                        //每行值
                        string SqlValue = "";
                        //读取每行字段内容
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            if (!dt.Columns[i].ColumnName.ToLower().Equals(IDName))
                            {
                                if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                {
                                    // In the single-row branch an override is inserted exactly as
                                    // given, without the type handling or N trimming of the
                                    // all-rows branch.
                                    SqlValue += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString() + ",";
                                }
                                else
                                {
                                    //数据类型;
                                    string ColumeType = dt.Columns[i].DataType.ToString().ToLower();
                                    if (ColumeType.Contains("boolean"))
                                    {
                                        SqlValue += (dt.Rows[DataRow_i][i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                    }
                                    else if (ColumeType.Contains("decimal") || ColumeType.Contains("numeric") || ColumeType.Contains("int"))
                                    {
                                        SqlValue += (fun.IsNumeric(dt.Rows[DataRow_i][i].ToString()) ? dt.Rows[DataRow_i][i].ToString() : "null") + ",";
                                    }
                                    else
                                    {
                                        SqlValue += "N'" + dt.Rows[DataRow_i][i].ToString().Replace("'", "''") + "',";
                                    }
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(SqlValue))
                        {
                            ls.Add("INSERT INTO [" + TableName + "] (" + SqlColumn + ")VALUES(" + SqlValue.TrimEnd(',') + ")");
                        }
                    }
                }
            }
            return ls;
        }
        /// <summary>
        /// 查询MDB数据库属性
        /// </summary>
        public string GetMdbDbo()
        {
            return "";
        }
        /// <summary>
        /// 创建默认值
        /// </summary>
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        { }
        /// <summary>
        /// 恢复数据库
        /// </summary>
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {
            return true;
        }
        /// <summary>
        /// 复制数据表内容
        /// </summary>
        public void CopyDataTable(string TableName, DataTable dt)
        {
            string BeginTran = "";
            string CommitTran = "";
            // Wrapping each batch in BEGIN TRANSACTION and COMMIT runs its inserts as one
            // transaction instead of one per statement.
            BeginTran = "BEGIN TRANSACTION;\r\n";
            CommitTran = "COMMIT;\r\n";

            int iRow = dt.Rows.Count;
            int j = dt.Columns.Count;
            string tmpwid = "";
            string tmpsql = "";
            for (int i = 0; i < j; i++)
            {
                tmpwid = tmpwid + QuoteName(dt.Columns[i].ColumnName.ToString()) + ",";
                tmpsql = tmpsql + "@v" + i.ToString() + "@,";
            }
            // The template has one placeholder per column, @v0@, @v1@ and so on, key column
            // included. The closing @ keeps @v1@ from matching inside @v10@.
            string tmpSave = "insert into " + QuoteName(TableName) + "(" + tmpwid.TrimEnd(',') + ") values (" + tmpsql.TrimEnd(',') + ");\r\n";

            string strS;
            string strtype;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < iRow; i++)
            {
                strS = tmpSave;
                for (int ij = 0; ij < j; ij++)
                {
                    strtype = dt.Columns[ij].DataType.ToString().ToLower();
                    if (strtype.Contains("boolean"))
                    {
                        strS = strS.Replace("@v" + ij.ToString() + "@", dt.Rows[i][ij].ToString().ToLower().Equals("false") ? "0" : "1");
                    }
                    else if (strtype.Contains("decimal") || strtype.Contains("double") || strtype.Contains("numeric") || strtype.Contains("int"))
                    {
                        strS = strS.Replace("@v" + ij.ToString() + "@", fun.IsNumeric(dt.Rows[i][ij].ToString()) ? dt.Rows[i][ij].ToString() : "null");
                    }
                    else
                    {
                        // Other values are passed through fun.NoCon and then wrapped as N'...'.
                        strS = strS.Replace("@v" + ij.ToString() + "@", "N'" + fun.NoCon(dt.Rows[i][ij].ToString()) + "'");
                    }
                }
                sb.Append(strS);
                // Statements are sent every 1000 rows and after the last row, e.g. 2500 rows give
                // batches of 1000, 1000 and 500 in three ExeSql calls. An empty dt runs nothing,
                // and the builder is cleared after each batch.
                if ((i + 1) % 1000 == 0 || i + 1 == iRow)
                {
                    db.ExeSql(BeginTran + sb.ToString() + CommitTran);
                    sb.Remove(0, sb.Length);
                }
            }
        }


        public string ReadName()
        {
            return "";
        }
        /// <summary>
        /// 备份数据表
        /// </summary>
        public bool BackupDatabase(string TableName, string filename)
        {
            return true;
        }
        /// <summary>
        /// 读取描述
        /// </summary>
        public string ReadDataDescription(string DataBase, string Wid)
        {
            return "";
        }
        public List<WordDes> ReadDataDescription(string DataBase)
        {
            return new List<WordDes> { };
        }
        /// <summary>
        /// 增加描述
        /// </summary>
        public void AddDataDescription(string DataBase, string Wid, string Des)
        { }
        /// <summary>
        /// 删除约束
        /// </summary>
        public void DelConstraint(string DataBase, string Wid)
        { }
        /// <summary>
        /// 增加描述
        /// </summary>
        public void ModiyDataDescription(string DataBase, string Wid, string Des)
        { }
        /// <summary>
        /// 删除描述
        /// </summary>
        public void DelDataDescription(string DataBase, string Wid)
        { }
        /// <summary>
        /// 删除描述
        /// </summary>
        public void DelDataDescription(string DataBase)
        { }
        /// <summary>
        /// 查询最大ID数值
        /// </summary>
        public MdbMessage ReadMdbMessage()
        {
            return null;
        }
        /// <summary>
        /// 查询Log信息查询
        /// </summary>
        public MdbMessage ReadLogMessage()
        {
            return null;
        }
        /// <summary>
        /// 数据库压缩
        /// </summary>
        public bool Compression()
        {
            return true;
        }
    }
}
