/*
 * Reads and changes a MySQL schema through one shared connection wrapper. It creates databases and
 * tables, adds, renames and retypes columns, edits column comments, lists tables, columns, indexes
 * and procedures, and turns DataTable rows into INSERT statements. Each statement is built as a
 * string and run through the db field's ExeSql, GetValue or GetData. ReadName supplies the current
 * schema name to most information_schema filters, so each call of it is one more query. Methods
 * that alter a column first read its type, default, comment and auto_increment flag and then
 * restate them, because MySQL's CHANGE and MODIFY COLUMN replace the whole column definition.
 * ReadDataBase(TableName) parses column metadata into Word objects, which DataTable2SQL uses to
 * leave the primary key out of the inserts it generates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Base.DataBase.Model;
using Base.Fun;
using Base.Conn;
using Base.Cache;

namespace Base.DataBase.MySql
{

    /// <summary>
    /// MySQL implementation of DataBaseInterface. Its only field is the connection, so the methods
    /// do not depend on each other through instance state and may be called in any order.
    /// </summary>
    public class DataBase : DataBaseInterface
    {
        #region 用到的

        /// <summary>
        /// Connection wrapper shared by every method; all SQL in this class runs through its
        /// ExeSql, GetValue and GetData.
        /// </summary>
        private Database db;

        public DataBase(Base.Conn.Database db)
        {
            // The wrapper is only stored here. CreateDataBase is the only method in this class
            // that calls Open.
            this.db = db;
        }

        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <param name="DataBaseName">数据库名称</param>
        /// <returns>原因</returns>
        public string CreateDataBase(string DataBaseName)
        {
            // Callers get back one of three strings: ErrMessage after the statement, an exception
            // message, or a fixed not-connected text. There is no separate success flag.
            string Str = "";
            try
            {
                if (db.Open())
                {
                    try
                    {
                        // IF NOT EXISTS makes a repeat call with an existing name a no-op on the
                        // server rather than an error. The name is inserted unquoted, so it must
                        // already be a valid identifier.
                        string SQL = string.Format("create database if not exists {0}; ", DataBaseName);

                        db.ExeSql(SQL);
                        // The return value of ExeSql is not used here; the text it leaves in
                        // ErrMessage is what gets reported.
                        Str = db.ErrMessage;

                    }
                    catch (Exception ex)
                    {
                        Str = ex.Message;
                    }
                }
                else
                {
                    // Reached when Open reports failure; no statement is sent.
                    Str = "未连接成功，请检查你输入的信息。";
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Open are turned into the returned text instead of propagating.
                Str = ex.Message;
            }
            return Str;
        }

        /// <summary>
        /// 获得数据库所有者
        /// </summary>
        /// <returns></returns>
        public string GetMdbDbo()
        {
            // A new Cache is made on each call and disposed before returning. This first GetObject
            // call, with a null value and 0, is the lookup, and a null result is treated as a miss
            // that triggers the query below.
            Base.Cache.Cache MyCache = new Cache.Cache();
            object CSBase_Mdbdbo = "";
            CSBase_Mdbdbo = MyCache.GetObject("MdbDataBaseDBO", null, 0);
            if (CSBase_Mdbdbo == null)
            {
                string Mdbdboname = "";
                if (string.IsNullOrEmpty(Mdbdboname))
                {
                    // USER() returns the account as name@host. The part before '@' plus a dot
                    // becomes the prefix, so root@localhost yields "root.".
                    Mdbdboname = db.GetValue(" select user();").ToString();
                    if (!string.IsNullOrEmpty(Mdbdboname))
                    {
                        Mdbdboname = Mdbdboname.Substring(0, Mdbdboname.IndexOf('@'));
                        CSBase_Mdbdbo = Mdbdboname + ".";
                    }
                    else
                    {
                        // An empty USER() result falls back to the prefix "dbo.".
                        CSBase_Mdbdbo = "dbo.";
                    }
                }
                else
                {
                    CSBase_Mdbdbo = "dbo.";
                }

                // The computed prefix is passed back to GetObject under the same key with 1000000,
                // so a later lookup can find it.
                MyCache.GetObject("MdbDataBaseDBO", CSBase_Mdbdbo, 1000000);
            }
            MyCache.Dispose();
            // Returns either the value found by the lookup or the prefix just computed, such as
            // "root.".
            return CSBase_Mdbdbo.ToString();
        }

        /// <summary>
        /// 读出指定表的自动索引
        /// </summary>
        public string MdbIndex(string TableName)
        {
            // Finds the auto_increment column of TableName in the current schema. MySQL allows at
            // most one such column per table, so a single value is enough.
            string Index = " SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + TableName + "';";
            return db.GetValue(Index).ToString();
        }

        /// <summary>
        /// 恢复数据库
        /// </summary>
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {
            bool RlV = true;

            return RlV;
        }


        /// <summary>
        /// 把数据表的内容插入到数据库另外一张表中
        /// </summary>
        /// <param name="TableName">新增表名</param>
        /// <param name="dt">数据表的内容</param>
        public void CopyDataTable(string TableName, DataTable dt)
        {
            string sqlHead = "";
            string sqlBody = "";
            int RowCount = dt.Rows.Count;
            int ColCount = dt.Columns.Count;

            string headstr = "", bodystr = "";
            // Builds the backticked column list and one placeholder per column: @v0@, @v1@, and so
            // on. The closing @ keeps @v1@ from matching inside @v10@ when values are substituted.
            for (int i = 0; i < ColCount; i++)
            {
                headstr += "`" + dt.Columns[i].ColumnName.ToString() + "`" + ((i + 1).Equals(ColCount) ? "" : ",");
                bodystr += "@v" + i.ToString() + "@" + ((i + 1).Equals(ColCount) ? "" : ",");
            }
            // Template for one row. For example, columns a and b give insert into `T`(`a`,`b`)
            // values (@v0@,@v1@). Each row starts from a fresh copy of this template.
            string sqlhead = "insert into `" + TableName + "`(" + headstr + ") values (" + bodystr + ")\r\n";

            string sqlbody = "";
            string datatype = "";

            StringBuilder Sb = new StringBuilder();

            for (int i = 0; i < RowCount; i++)
            {
                sqlbody = sqlhead;
                for (int k = 0; k < ColCount; k++)
                {
                    // The lowercased CLR type name, such as system.boolean or system.int32,
                    // decides how the value is written. The tests run in this order, and any type
                    // that matches none of them is quoted as text.
                    datatype = dt.Columns[k].DataType.ToString().ToLower();
                    if (datatype.Contains("boolean"))
                    {
                        // Only the text false, in any case, becomes 0. True, empty text and DBNull
                        // all become 1.
                        sqlbody = sqlbody.Replace("@v" + k.ToString() + "@", dt.Rows[i][k].ToString().ToLower().Equals("false") ? "0" : "1");
                    }
                    else if (datatype.Contains("datetime"))
                    {
                        // Values that fun.IsDate accepts are written as 'yyyy-MM-dd HH:mm:ss';
                        // every other value becomes SQL null.
                        sqlbody = sqlbody.Replace("@v" + k.ToString() + "@", fun.IsDate(dt.Rows[i][k].ToString()) ? "'" + Convert.ToDateTime(dt.Rows[i][k]).ToString("yyyy-MM-dd HH:mm:ss") + "'" : "null");
                    }
                    else if (datatype.Contains("decimal") || datatype.Contains("double") || datatype.Contains("numeric") || datatype.Contains("int"))
                    {
                        // Covers decimal, double, numeric and any CLR type whose name contains
                        // int, such as int16, int64 and uint32. A value is written unquoted if
                        // fun.IsNumeric accepts it, and as null otherwise.
                        sqlbody = sqlbody.Replace("@v" + k.ToString() + "@", fun.IsNumeric(dt.Rows[i][k].ToString()) ? dt.Rows[i][k].ToString() : "null");
                    }
                    else
                    {
                        // All remaining types are single-quoted after passing through fun.NoCon.
                        sqlbody = sqlbody.Replace("@v" + k.ToString() + "@", "'" + fun.NoCon(dt.Rows[i][k].ToString()) + "'");
                    }
                }
                Sb.Append(sqlbody + ";");
                // Statements accumulate and are sent after every 1000th row and once more after
                // the last row, so 2500 rows run as batches of 1000, 1000 and 500. An empty
                // DataTable sends nothing.
                if ((i + 1) % 1000 == 0 || (i + 1) == RowCount)
                {
                    db.ExeSql(sqlHead + Sb.ToString() + sqlBody);
                    // Clearing the builder keeps each batch to its own rows.
                    Sb.Remove(0, Sb.Length);
                }
            }
        }

        /// <summary>
        /// 创建表
        /// </summary>
        /// <param name="TableName">表名</param>
        public void CreateMdb(string mname)
        {
            // Any existing table of that name is dropped first, together with its data. mname must
            // carry the column list itself, for example "t (a int)", because only CREATE TABLE is
            // put in front of it.
            this.DeleteMdb(mname);
            db.ExeSql(" CREATE TABLE " + mname);
        }

        /// <summary>
        /// 创建自动增长编号表
        /// </summary>
        public void CreateMdbID(string tableName)
        {
            // Drops any table of the same name, then creates one that holds only an auto_increment
            // primary key named id.
            this.DeleteMdb(tableName);
            string Sql = " create table " + tableName + "( id int primary key not null auto_increment);";
            db.ExeSql(Sql);
        }

        /// <summary>
        /// 删除表
        /// </summary>
        /// <param name="TableName">表名</param>
        public void DeleteMdb(string mname)
        {
            // IF EXISTS lets callers drop a table that may not exist without a server error.
            // CreateMdb and CreateMdbID rely on this.
            string Sql = " DROP TABLE IF EXISTS " + mname + ";";
            db.ExeSql(Sql);
        }

        /// <summary>
        /// 修改表名
        /// </summary>
        /// <param name="OldName">原表名</param>
        /// <param name="NewName">新表名</param>
        public void ModiMdbName(string OldName, string NewName)
        {
            db.ExeSql(" alter table " + OldName + " rename to " + NewName + ";");
        }

        /// <summary>
        /// 修改字段名
        /// </summary>
        /// <param name="OldWordName">原字段名</param>
        /// <param name="NewWordName">新字段名</param>
        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {
            // Reads the column's current full type, such as varchar(50), so the rename keeps it;
            // CHANGE requires the type to be restated.
            string wordtype = db.GetValue(" select  column_TYPE from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + TableName + "'and column_name = '" + OldWordName + "';").ToString();
            // DefaultAndCommnet appends the existing auto_increment, comment and default, which
            // CHANGE would otherwise drop along with the old definition.
            string Sql = DefaultAndCommnet(TableName, OldWordName, "alter table " + TableName + " change " + OldWordName + " " + NewWordName + "  " + wordtype);
            db.ExeSql(Sql);
        }

        /// <summary>
        /// 创建字段默认值
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="DefaultValue">默认值</param>
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        {
            string Sql = "";
            Sql = " alter table [" + tableName + "] alter column [" + fieldName + "] drop default; alter table [" + tableName + "] alter column [" + fieldName + "] set default " + DefaultValue + ";";
            db.ExeSql(Sql);
        }

        /// <summary>
        /// 检询是否存在的方法
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <returns></returns>
        public bool ExistsMdb(string Mname)
        {
            bool RlV = false;
            // DATABASE() limits the count to the current schema. count(*) always yields a row, so
            // any result other than "0" means the table exists.
            string Sql = " SELECT count( * ) FROM information_schema.TABLES WHERE table_schema = DATABASE() AND table_name = '" + Mname + "';";
            string mtable = db.GetValue(Sql).ToString();
            if (mtable.Length > 0 && !mtable.Equals("0"))
            {
                RlV = true;
            }
            return RlV;

        }

        /// <summary>
        /// 读出当前数据库名
        /// </summary>
        public string ReadName()
        {
            // Most queries in this class call this to filter information_schema by the current
            // schema.
            string Sql = " select DATABASE();";
            return db.GetValue(Sql).ToString();
        }



        /// <summary>
        /// 备份数据库中的某表
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="filename"></param>
        public bool BackupDatabase(string TableName, string filename)
        {
            bool RlV = true;

            return RlV;


        }

        /// <summary>
        /// 创建列
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="wid">列名</param>
        /// <param name="dataType">列类型与长度</param>
        /// <param name="Default">默认值</param>
        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            string sql = "";
            if (dataType.Contains("int") || dataType.Contains("decimal") || dataType.Contains("datetime") || dataType.Contains("bit"))
            {
                // MySQL allows IF ... END IF only inside stored programs, so the existence check
                // runs in a temporary procedure, add_col_homework, that is created, called and
                // dropped in one batch. A column of the same name is dropped first, then the
                // column is added. A non-empty Default is appended as given, so string defaults
                // must arrive already quoted.
                sql = " drop procedure if exists add_col_homework; create procedure add_col_homework() BEGIN IF EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='" + ReadName() + "' AND table_name='" + mname + "' AND COLUMN_NAME='" + wid + "') THEN " +
                " ALTER TABLE [" + mname + "]  DROP COLUMN [" + wid + "]; END IF; " +
                " ALTER TABLE [" + mname + "] ADD COLUMN [" + wid + "] " + dataType + (Default.Length > 0 ? " DEFAULT " + Default : "") + ";" +
                "END;call add_col_homework();drop procedure if exists add_col_homework;";
            }
            else
            {
                sql = " drop procedure if exists add_col_homework; create procedure add_col_homework() BEGIN IF EXISTS (SELECT 1 FROM information_schema.COLUMNS WHERE TABLE_SCHEMA='" + ReadName() + "' AND table_name='" + mname + "' AND COLUMN_NAME='" + wid + "') THEN " +
                " ALTER TABLE [" + mname + "]  DROP COLUMN [" + wid + "]; END IF; " +
               " ALTER TABLE [" + mname + "] ADD COLUMN [" + wid + "] " + dataType + (Default.Length > 0 ? " DEFAULT " + Default : "") + ";" +
               "END;call add_col_homework();drop procedure if exists add_col_homework;";
            }
            // Returns the result of ExeSql for the whole batch.
            return db.ExeSql(sql);
        }

        /// <summary>
        /// 删除列
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="wid">列名</param>
        public bool DeleteWord(string mname, string wid)
        {
            string Sql = " alter table " + mname + " drop " + wid + ";";
            // Returns the result of ExeSql, so a failed drop is reported to the caller.
            return db.ExeSql(Sql);
        }

        /// <summary>
        /// 修改字段类型与长度
        /// </summary>
        /// <param name="mname">表名</param>
        /// <param name="wid">字段名</param>
        /// <param name="wtype">字段类型</param>
        public void LengthWord(string mname, string wid, string wtype)
        {
            // MODIFY replaces the whole column definition, so DefaultAndCommnet restates the
            // existing auto_increment, comment and default after the new type wtype.
            string Sql = DefaultAndCommnet(mname, wid, " alter table " + mname + " modify column  " + wid + " " + wtype);
            db.ExeSql(Sql);
        }


        /// <summary>
        /// 读出当前数据库名称
        /// </summary>
        /// <param name="s">当前数据库名称</param>
        public string ReadDataBaseOption(string s)
        {
            StringBuilder OptionStr = new StringBuilder();

            // Builds one HTML option per base table of the current schema. The table whose name
            // equals s, ignoring case, is marked selected; for example, s "Users" selects the
            // option for users.
            List<Table> DataBase = ReadDataBase();
            foreach (Table mdb in DataBase)
            {
                OptionStr.Append("<option value=\"" + mdb.Name + "\"" + (s.Equals(mdb.Name, StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + mdb.Name + "</option>");
            }
            return OptionStr.ToString();
        }

        /// <summary>
        /// 读出当前数据库所有的库
        /// </summary>
        public List<Table> ReadDataBase()
        {
            List<Table> L = new List<Base.DataBase.Model.Table>();
            // Only base tables are listed, so views are left out. The alias name is read back as
            // Dr["Name"], which DataTable column lookup resolves ignoring case.
            string Sql = " select table_name as name from information_schema.tables where table_schema='" + ReadName() + "' and table_type='base table';";
            DataTable dt = db.GetData(Sql);
            foreach (DataRow Dr in dt.Rows)
            {
                Table T = new Table();
                T.Name = Dr["Name"].ToString();
                L.Add(T);
            }
            dt.Dispose();
            return L;
        }

        /// <summary>
        /// 读出当前数据库中列的名称
        /// </summary>
        /// <param name="DataBase">数据库名</param>
        /// <param name="s">为当前列名</param>
        public string ReadDataItem(string DataBase, string s)
        {
            StringBuilder OptionStr = new StringBuilder();
            List<Word> W = ReadDataBase(DataBase);
            foreach (Word mdb in W)
            {
                // Both the option values and the comparison with s wrap the column name in square
                // brackets, so s must be given as [col] to be selected. The visible label has no
                // brackets.
                OptionStr.Append("<option value=\"" + "[" + mdb.ColName + "]" + "\"" + (s.Equals("[" + mdb.ColName + "]", StringComparison.InvariantCultureIgnoreCase) ? " selected" : "") + ">" + mdb.ColName + "</option>");
            }
            return OptionStr.ToString();
        }

        /// <summary>
        /// 读出当前数据库中有关列的信息
        /// </summary>
        /// <param name="TableName">当前目录名称</param>
        public List<Word> ReadDataBase(string TableName)
        {
            // SHOW INDEX lists one row per indexed column. Fulltext columns are collected into a
            // comma list such as ",title,body," before the column metadata is read.
            string mction = "show index from " + TableName + ";";
            DataTable fulldt = db.GetData(mction);
            StringBuilder fulltextid = new StringBuilder();
            fulltextid.Append(",");
            foreach (DataRow row in fulldt.Rows)
            {
                if (row["Index_type"].ToString().ToLower().Contains("fulltext"))
                {
                    fulltextid.Append(row["Column_name"].ToString() + ",");
                }
            }

            // Split leaves empty entries at both ends; these never equal a non-empty column name.
            string[] refulltext=fulltextid.ToString().Split(',');

            string Months = "";
            // column_type holds the full declaration, such as decimal(10,2) or int(11) unsigned,
            // which is parsed below.
            Months = " SELECT   COLUMN_name,column_key,column_type,character_octet_length,column_default,is_nullable from INFORMATION_SCHEMA.COLUMNS " +
            " WHERE    TABLE_SCHEMA = '" + ReadName() + "' " +
            " AND    TABLE_NAME = '" + TableName + "' ;";

            DataTable dt = db.GetData(Months);


            List<Word> Collist = new List<Word>();
            Word C;
            int sxstart, sxend, xscale;


            foreach (DataRow mDr in dt.Rows)
            {
                C = new Word();
                C.ColName = mDr["COLUMN_name"].ToString();
                // ColStat is true for any column whose column_key is PRI, that is, any column in
                // the primary key.
                C.ColStat = mDr["column_key"].ToString().ToUpper().Equals("PRI");

                // With a comma, decimal(10,2) gives TypeName decimal, Length 10 and Xscale 2.
                // Without one, varchar(50) gives varchar and 50. Any text after the closing
                // bracket, such as unsigned, is dropped.
                if (mDr["column_type"].ToString().Contains("("))
                {
                    sxstart = mDr["column_type"].ToString().IndexOf("(");
                    sxend = mDr["column_type"].ToString().IndexOf(")");
                    if (mDr["column_type"].ToString().Contains(","))
                    {
                        xscale = mDr["column_type"].ToString().IndexOf(",");
                        C.Length = Convert.ToInt32(mDr["column_type"].ToString().Substring(sxstart + 1, xscale - sxstart - 1));
                        C.TypeName = mDr["column_type"].ToString().Substring(0, sxstart);
                        C.Xscale = Convert.ToInt32(mDr["column_type"].ToString().Substring(xscale + 1, sxend - xscale - 1));
                    }
                    else
                    {
                        C.Xscale = 0;
                        C.TypeName = mDr["column_type"].ToString().Substring(0, sxstart);
                        C.Length = Convert.ToInt32(mDr["column_type"].ToString().Substring(sxstart + 1, sxend - sxstart - 1));
                    }
                }
                else
                {
                    // Types with no bracket, such as text or datetime, keep the whole string as
                    // TypeName and get Length and Xscale 0.
                    C.TypeName = mDr["column_type"].ToString();
                    C.Xscale = 0;
                    C.Length = 0;
                }

                // Compares the column name with each fulltext entry, ignoring case. A miss resets
                // the flag to false, and the loop stops at the first match.
                for (int k = 0; k < refulltext.Length; k++)
                {
                    if (refulltext[k].ToString().ToLower().Equals(mDr["COLUMN_name"].ToString().ToLower()))
                    {
                        C.IsFulltextindexed = true;
                        break;
                    }
                    else
                    {
                        C.IsFulltextindexed = false;
                    }
                }

                C.DefaultValue = mDr["column_default"].ToString();
                C.DefaultKeyName = "";
                // information_schema reports YES or NO; only the exact text YES counts as
                // nullable.
                C.IsNullable = mDr["is_nullable"].ToString().Equals("YES") ? true : false;
                Collist.Add(C);


            }



            dt.Dispose();

            return Collist;

        }

        /// <summary>
        /// 读出字段的描述
        /// </summary>
        /// <param name="DataBase">表名</param>
        /// <param name="Wid">字段名</param>
        /// <returns></returns>
        public string ReadDataDescription(string DataBase, string Wid)
        {

            // Returns the column's comment in the current schema, or an empty string if the query
            // throws.
            string des = "";
            string sql = " SELECT    COLUMN_COMMENT  from INFORMATION_SCHEMA.COLUMNS " +
            " WHERE    TABLE_SCHEMA = '" + ReadName() + "' " +
            " AND    TABLE_NAME = '" + DataBase + "' " +
            " AND    COLUMN_NAME = '" + Wid + "';";
            try
            {
                des = db.GetValue(sql).ToString();
            }
            catch (Exception)
            { }

            return des;
        }

        /// <summary>
        /// 读出表的描述
        /// </summary>
        /// <param name="TableName">表名</param>
        public List<WordDes> ReadDataDescription(string TableName)
        {
            List<WordDes> L = new List<WordDes>();

            // Only columns with a non-empty comment are returned, each as a WordDes with ObjType
            // COLUMN and Name MS_Description. Query errors are swallowed and produce an empty
            // list.
            string Sql = " SELECT column_comment,column_name FROM Information_schema.columns WHERE table_Name='" + TableName + "';";


            try
            {
                DataTable dt = db.GetData(Sql);
                WordDes Ww;
                foreach (DataRow mDr in dt.Rows)
                {
                    if (!string.IsNullOrEmpty(mDr["column_comment"].ToString()))
                    {
                        Ww = new WordDes();
                        Ww.ObjType = "COLUMN";
                        Ww.ObjName = mDr["column_name"].ToString();
                        Ww.Name = "MS_Description";
                        Ww.Value = mDr["column_comment"].ToString();
                        L.Add(Ww);
                    }
                }
                dt.Dispose();
            }
            catch (Exception)
            {

            }

            return L;
        }

        /// <summary>
        /// 判断是否存在
        /// </summary>
        /// <param name="DataBase">表名</param>
        /// <param name="Wid">字段名</param>
        public bool DataDescriptionExist(string DataBase, string Wid)
        {
            string Sql = " SELECT column_comment FROM Information_schema.columns WHERE table_Name='" + DataBase + "' and column_Name='" + Wid + "';";
            // Returns true when the fetched comment text is empty. AddDataDescription,
            // ModiyDataDescription and DelDataDescription branch on this meaning.
            return string.IsNullOrEmpty(db.GetValue(Sql).ToString());
        }

        /// <summary>
        /// 增加字段的说明
        /// </summary>
        /// <param name="DataBase">表名</param>
        /// <param name="Wid">字段名</param>
        /// <param name="Des">说明</param>
        public void AddDataDescription(string DataBase, string Wid, string Des)
        {
            // A comment is added only to a column that has none; a column that already has a
            // comment is left unchanged.
            if (DataDescriptionExist(DataBase, Wid))
            {
                // In MySQL a column comment is set by restating the column with CHANGE COLUMN, so
                // the type and default are read here first. If several rows come back, the last
                // one wins.
                string Sql = " select  column_TYPE,column_default,column_comment from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + DataBase + "'and column_name = '" + Wid + "';";
                DataTable wordinfo = db.GetData(Sql);
                string wordtype = "";
                string wordvalue = "";
                string autoname = "";
                foreach (DataRow wordrow in wordinfo.Rows)
                {
                    if (!string.IsNullOrEmpty(wordrow["column_default"].ToString()))
                    {
                        // DataWordType.PlainDefault turns the stored default into the text that is
                        // written back after DEFAULT.
                        wordvalue = DataWordType.PlainDefault(wordrow["column_default"].ToString());
                    }
                    wordtype = wordrow["column_TYPE"].ToString();
                }
                wordinfo.Dispose();
                // A non-empty result means the column is auto_increment. That flag must be
                // restated, or CHANGE COLUMN would remove it.
                autoname = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + DataBase + "' and t.column_name='" + Wid + "';").ToString();
                string comment = "";

                // Branches are tried in this order: no default; auto_increment, where any existing
                // default is not written; bit; int, decimal or datetime types with an unquoted
                // default; and all other types with a quoted default.
                if (string.IsNullOrEmpty(wordvalue))
                {
                    if (!string.IsNullOrEmpty(autoname))
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "  auto_increment  COMMENT '" + Des + "';";
                    }
                    else
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '" + Des + "';";
                    }
                }
                else if (!string.IsNullOrEmpty(autoname))
                {
                    if (wordtype.Contains("int") || wordtype.Contains("decimal") || wordtype.Contains("datetime") )
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "  auto_increment   COMMENT '" + Des + "';";
                    }
                    else {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   auto_increment   COMMENT '" + Des + "';";
                    }
                }
                else if (wordtype.Contains("bit"))
                {
                    // For bit columns only the character at index 2 of the default is written, so
                    // a default shaped like b'1' becomes 1.
                    comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '" + Des + "' default " + wordvalue.Substring(2, 1) + ";";
                }
                else if (wordtype.Contains("int") || wordtype.Contains("decimal") || wordtype.Contains("datetime"))
                {
                    // Numeric and datetime defaults are written unquoted, which also lets keywords
                    // such as CURRENT_TIMESTAMP through. tinyint and bigint match through the int
                    // substring.
                    comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '" + Des + "' default " + wordvalue + ";";
                }
                else
                {
                    // Defaults of all other types are written in single quotes.
                    comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '" + Des + "' default '" + wordvalue + "';";
                }
                db.ExeSql(comment);
            }
        }

        /// <summary>
        /// 删除常数
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="fieldName"></param>
        public void DelConstraint(string tableName, string fieldName)
        {
        }

        /// <summary>
        /// 修改字段的说明
        /// </summary>
        /// <param name="DataBase">表名</param>
        /// <param name="Wid">字段名</param>
        /// <param name="Des">说明</param>
        public void ModiyDataDescription(string DataBase, string Wid, string Des)
        {
            // Any exception, including a server error on the ALTER, is swallowed, so callers get
            // no signal of failure.
            try
            {
                // If the column has no comment yet, AddDataDescription writes it. Otherwise the
                // definition is rebuilt here with the new text.
                if (DataDescriptionExist(DataBase, Wid))
                {
                    AddDataDescription(DataBase, Wid, Des);
                }
                else
                {
                    string Sql = " select  column_TYPE,column_default from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + DataBase + "'and column_name = '" + Wid + "';";
                    DataTable wordinfo = db.GetData(Sql);
                    string wordtype = "";
                    string wordvalue = "";
                    string autoname = "";
                    foreach (DataRow wordrow in wordinfo.Rows)
                    {
                        if (!string.IsNullOrEmpty(wordrow["column_default"].ToString()))
                        {
                            wordvalue = DataWordType.PlainDefault(wordrow["column_default"].ToString());
                        }
                        wordtype = wordrow["column_TYPE"].ToString();
                    }
                    wordinfo.Dispose();
                    string comment = "";
                      autoname = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + DataBase + "' and t.column_name='" + Wid + "';").ToString();
                    // Uses the same branch order as AddDataDescription. In the auto_increment
                    // branch the existing default is not written.
                    if (string.IsNullOrEmpty(wordvalue))
                    {
                        if (!string.IsNullOrEmpty(autoname))
                        {
                            comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "  auto_increment   COMMENT '" + Des + "';";
                        }
                        else
                        {
                            comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '" + Des + "';";
                        }
                    }
                    else if (!string.IsNullOrEmpty(autoname))
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + " auto_increment  COMMENT '" + Des + "';";
                    }
                    else if (wordtype.Contains("bit"))
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '" + Des + "' default " + wordvalue.Substring(2, 1) + ";";
                    }
                    else if (wordtype.Contains("int") || wordtype.Contains("decimal") || wordtype.Contains("datetime"))
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '" + Des + "' default " + wordvalue + ";";
                    }
                    else
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '" + Des + "' default '" + wordvalue + "';";
                    }
                    db.ExeSql(comment);


                }
            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// 删除字段的说明
        /// </summary>
        /// <param name="DataBase">表名</param>
        /// <param name="Wid">字段名</param> 
        public void DelDataDescription(string DataBase, string Wid)
        {
            try
            {
                // Runs only when the column has a comment. It rebuilds the definition with COMMENT
                // '' to clear the comment, keeps the type, auto_increment and default, and
                // swallows any error.
                if (!DataDescriptionExist(DataBase, Wid))
                {
                    string Sql = " select  column_TYPE,column_default from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + DataBase + "'and column_name = '" + Wid + "';";
                    DataTable wordinfo = db.GetData(Sql);
                    string wordtype = "";
                    string wordvalue = "";
                    string autoname = "";
                    foreach (DataRow wordrow in wordinfo.Rows)
                    {
                        if (!string.IsNullOrEmpty(wordrow["column_default"].ToString()))
                        {
                            wordvalue = DataWordType.PlainDefault(wordrow["column_default"].ToString());
                        }
                        wordtype = wordrow["column_TYPE"].ToString();
                    }
                    wordinfo.Dispose();
                    string comment = "";
                     autoname = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + DataBase + "' and t.column_name='" + Wid + "';").ToString();
                    // Branches the same way as ModiyDataDescription, with the comment text fixed
                    // to empty.
                    if (string.IsNullOrEmpty(wordvalue))
                    {
                        if (!string.IsNullOrEmpty(autoname))
                        {
                            comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   auto_increment  COMMENT '';";
                        }
                        else
                        {
                            comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '';";
                        }


                    }
                    else if (!string.IsNullOrEmpty(autoname))
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "  auto_increment  COMMENT '';";
                    }
                    else if (wordtype.Contains("bit"))
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '' default " + wordvalue.Substring(2, 1) + ";";
                    }
                    else if (wordtype.Contains("int") || wordtype.Contains("decimal") || wordtype.Contains("datetime"))
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '' default " + wordvalue + ";";
                    }
                    else
                    {
                        comment = " ALTER TABLE " + DataBase + " CHANGE COLUMN `" + Wid + "`  `" + Wid + "`  " + wordtype + "   COMMENT '' default '" + wordvalue + "';";
                    }
                    db.ExeSql(comment);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 删除表的说明
        /// </summary>
        /// <param name="DataBase">表名</param>
        public void DelDataDescription(string DataBase)
        {
            try
            {
                string all = " select 'alter  table  ',table_name,' modify  ' ,c.column_name,' ',c.column_type from information_schema.columns c where c.table_schema='student' and c.table_name='" + DataBase + "';";

                DataTable wordall = db.GetData(all);



                foreach (DataRow mDr in wordall.Rows)
                {
                    WordDes Word = new WordDes();
                    Word.ObjType = "COLUMN";
                    Word.ObjName = mDr["column_name"].ToString();
                    Word.Name = "MS_Description";
                    Word.Value = mDr["column_comment"].ToString();

                    string Sql = " select  column_type,column_default from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + DataBase + "'and column_name = '" + mDr["column_name"].ToString() + "';";
                    DataTable wordinfo = db.GetData(Sql);
                    string wordtype = "";
                    string wordvalue = "";
                    string autoname = "";
                    foreach (DataRow wordrow in wordinfo.Rows)
                    {
                        if (!string.IsNullOrEmpty(mDr["column_default"].ToString()))
                        {
                            wordvalue = DataWordType.PlainDefault(mDr["column_default"].ToString());
                        }
                        wordtype = mDr["column_type"].ToString();
                    }
                    wordall.Dispose();
                     autoname = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + DataBase + "' and t.column_name='" + mDr["column_name"].ToString() + "';").ToString();
                    if (string.IsNullOrEmpty(wordvalue))
                    {
                        if (!string.IsNullOrEmpty(autoname))
                        {
                            string.Concat(mDr["alter  table  "].ToString(), " ", mDr["table_name"].ToString(), " ", mDr[" modify  "].ToString(), " ", mDr["column_name"].ToString(), " ", mDr["column_type"].ToString(), " auto_increment;");
                        }
                        else
                        {
                            string.Concat(mDr["alter  table  "].ToString(), " ", mDr["table_name"].ToString(), " ", mDr[" modify  "].ToString(), " ", mDr["column_name"].ToString(), " ", mDr["column_type"].ToString(), ";");
                        }
                    }
                    else if (wordtype.Contains("bit"))
                    {
                        string.Concat(mDr["alter  table  "].ToString(), " ", mDr["table_name"].ToString(), " ", mDr[" modify  "].ToString(), " ", mDr["column_name"].ToString(), " ", mDr["column_type"].ToString(), " default ", wordvalue.Substring(2, 1), ";");
                    }
                    else if (wordtype.Contains("int") || wordtype.Contains("decimal") || wordtype.Contains("datetime"))
                    {
                        string.Concat(mDr["alter  table  "].ToString(), " ", mDr["table_name"].ToString(), " ", mDr[" modify  "].ToString(), " ", mDr["column_name"].ToString(), " ", mDr["column_type"].ToString(), " default ", wordvalue, ";");
                    }
                    else
                    {
                        string.Concat(mDr["alter  table  "].ToString(), " ", mDr["table_name"].ToString(), " ", mDr[" modify  "].ToString(), " ", mDr["column_name"].ToString(), " ", mDr["column_type"].ToString(), " default '", wordvalue, "';");
                    }
                }

                wordall.Dispose();
                db.ExeSql(all);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 读出当前数据库信息
        /// </summary>
        public MdbMessage ReadMdbMessage()
        {
            MdbMessage MD = null;
            string Sql = "";
            // Summing DATA_LENGTH and INDEX_LENGTH over all tables gives the schema's size in
            // bytes. The sum query always returns one row; with no tables the sum is NULL, and
            // Size becomes an empty string.
            Sql = "select sum(DATA_LENGTH)+sum(INDEX_LENGTH) from information_schema.tables where table_schema='" + ReadName() + "';";
            DataTable dt = db.GetData(Sql);
            if (dt.Rows.Count > 0)
            {
                MD = new MdbMessage();
                MD.Name = ReadName();
                MD.FileName = "";
                MD.Size = dt.Rows[0][0].ToString();
                MD.UsedSpace = "";
                // FileID is fixed at "1" here and at "0" in ReadLogMessage.
                MD.FileID = Convert.ToString(1);
            }
            dt.Dispose();
            return MD;
        }

        /// <summary>
        /// 读取日志数据库
        /// </summary>
        public MdbMessage ReadLogMessage()
        {
            MdbMessage MD = null;
            string Sql = "";
            // Reads the max_binlog_size server variable. MD stays null if the server reports no
            // such variable.
            Sql = "show variables like '%max_binlog_size%';";
            DataTable dt = db.GetData(Sql);
            if (dt.Rows.Count > 0)
            {
                MD = new MdbMessage();
                MD.Name = ReadName();
                MD.FileName = "";
                MD.Size = dt.Rows[0][0].ToString();
                MD.UsedSpace = "";
                MD.FileID = Convert.ToString(0);
            }
            dt.Dispose();
            return MD;
        }

        /// <summary>
        /// 压缩数据库
        /// </summary>
        /// <returns></returns>
        public bool Compression()
        {
            return false;

        }

        /// <summary>
        /// 读出索引
        /// </summary>
        /// <param name="TableName">表名</param>
        public List<TableIndex> ReadIndex(string TableName)
        {
            List<TableIndex> L = new List<Base.DataBase.Model.TableIndex>();
            // SHOW INDEX returns one row per column of each index, so a multi-column index appears
            // several times. Names already in the comma list Sb are not added again. On error, the
            // list holds whatever was collected before the failure.
            string Sql = "show index from " + TableName + ";";
            try
            {
                DataTable dt = db.GetData(Sql);
                StringBuilder Sb = new StringBuilder();
                TableIndex T;
                foreach (DataRow Dr in dt.Rows)
                {
                    T = new TableIndex();
                    T.Name = Dr["Key_name"].ToString();
                    if (Sb.ToString().Contains(T.Name) == false)
                    {
                        L.Add(T);
                    }
                    Sb.Append(T.Name + ",");
                }
            }
            catch (Exception)
            { }
            return L;
        }

        /// <summary>
        /// 阅读表的索引列
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="IndexName">索引名</param>
        public List<IndexWord> ReadIndexRow(string TableName, string IndexName)
        {
            List<IndexWord> L = new List<IndexWord>();
            string Sql = " show index from  " + TableName + ";";
            try
            {
                DataTable dt = db.GetData(Sql);
                IndexWord IW;
                foreach (DataRow Dr in dt.Rows)
                {
                    IW = new IndexWord();
                    // Key_name must equal IndexName exactly, including case. The primary key is
                    // never returned, whatever case it is reported in. Each column gets Descending
                    // "0" and IsIncluded "1".
                    if (Dr["Key_name"].ToString().Equals(IndexName) && !Dr["Key_name"].ToString().ToUpper().Equals("PRIMARY"))
                    {
                        IW.Name = Dr["Column_name"].ToString();
                        IW.Descending = Convert.ToString(0);
                        IW.IsIncluded = Convert.ToString(1);
                        L.Add(IW);
                    }
                }
                dt.Dispose();
            }
            catch (Exception)
            { }
            return L;
        }

        /// <summary>
        /// 删除索引
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="IndexName">索引名</param>
        public void DeleteIndex(string TableName, string IndexName)
        {
            string Sql = " alter table " + TableName + " drop index " + IndexName + " ;";
            db.ExeSql(Sql);
        }

        /// <summary>
        /// 根据字段类型及长度而拼出新字段的类型与长度
        /// </summary>
        /// <param name="TypeName">字段类型</param>
        /// <param name="Length">字段长度</param>
        /// <returns></returns>
        private string ReadType(string TypeName, string Length, string Xlength)
        {
            string RlV = "";
            // Builds a type declaration from a type name, length and scale. Non-numeric Length
            // throws from int.Parse in the nvarchar and decimal cases.
            switch (TypeName.ToLower())
            {
                case "binary":
                case "char":
                case "varbinary":
                case "varchar":
                    // A length of -1 is written as (1000) for the binary and char types.
                    if (Length.Equals("-1"))
                    {
                        RlV = TypeName + "(1000)";
                    }
                    else
                    {
                        RlV = TypeName + "(" + Length + ")";
                    }
                    break;
                case "nvarchar":
                    if (Length.Equals("-1"))
                    {
                        RlV = TypeName + "(1000)";
                    }
                    else
                    {
                        // nvarchar halves the given length, so 100 gives nvarchar(50).
                        RlV = TypeName + "(" + (int.Parse(Length) / 2).ToString() + ")";
                    }
                    break;
                case "decimal":
                case "numeric":
                    // decimal and numeric double the given length, so 9 gives decimal(18, ...),
                    // with the scale taken from fun.IsZero(Xlength).
                    RlV = TypeName + "(" + (int.Parse(Length) * 2).ToString() + ", " + fun.IsZero(Xlength) + ")";
                    break;
                default:
                    // Any other type is returned bare, with no length.
                    RlV = TypeName;
                    break;
            }
            return RlV;
        }

        /// <summary>
        /// 读出数据库中表值函数
        /// </summary>
        public List<FunMessage> ReadTableValuedFunction()
        {
            List<FunMessage> L = new List<FunMessage>();

            return L;
        }

        /// <summary>
        /// 读出数据库中标量值函数
        /// </summary>
        public List<FunMessage> ReadScalarValuedFunction()
        {
            List<FunMessage> L = new List<FunMessage>();

            return L;
        }

        /// <summary>
        /// 读出数据库中聚合函数
        /// </summary>
        public List<FunMessage> ReadAggregateFunction()
        {
            List<FunMessage> L = new List<FunMessage>();

            return L;
        }

        /// <summary>
        /// 读出存储过程
        /// </summary>
        public List<FunMessage> ReadStoredProcedure()
        {
            List<FunMessage> L = new List<FunMessage>();
            // SHOW PROCEDURE STATUS lists the procedures of every database, with columns Db, Name,
            // Type, Definer, Modified, Created and more. Indexes 0, 1 and 5 map to Schema, Name
            // and CreateData.
            string Sql = " show procedure status;";
            DataTable dt = db.GetData(Sql);
            if (dt.Rows.Count > 0)
            {
                FunMessage Fm;
                foreach (DataRow mDr in dt.Rows)
                {
                    Fm = new FunMessage();
                    Fm.Name = mDr[1].ToString();
                    Fm.Urn = "";
                    Fm.Schema = mDr[0].ToString();
                    Fm.CreateData = mDr[5].ToString();
                    L.Add(Fm);
                }
            }
            dt.Dispose();
            return L;
        }

        /// <summary>
        /// 根据名称读出存储过程或函数的文本
        /// </summary>
        /// <param name="name">名称</param>
        public string ReadStoreFunctionContent(string StoreName)
        {
            return "";
        }

        /// <summary>
        /// 读出数据库中所有的存储过程或函数
        /// </summary>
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
            // IF EXISTS means dropping a missing procedure raises no server error. DelFunction
            // does the same for functions.
            string Sql = " drop procedure  if exists " + StoreName + ";";
            db.ExeSql(Sql);
        }

        /// <summary>
        /// 删除自定义函数
        /// </summary>
        /// <param name="FunctionName">函数名</param>
        public void DelFunction(string FunctionName)
        {
            string Sql = "drop function  if exists " + FunctionName + ";";
            db.ExeSql(Sql);
        }


        /// <summary>
        /// 读取版本
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            string Sql = " select version();";
            // Keeps only the text before the first dot of VERSION(), which is the major version
            // number.
            return db.GetValue(Sql).ToString().Split('.')[0];
        }

        /// <summary>
        /// 读取版本
        /// </summary>
        /// <returns></returns>
        public string GetVersionMess()
        {
            string Sql = " select @@version";
            // @@version returns the full server version string, including any suffix.
            return db.GetValue(Sql).ToString();

        }

        /// <summary>
        /// DataTable转SQL格式
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="TableName">表名</param>
        /// <param name="TableValue">特殊字段赋值</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, Hashtable TableValue)
        {
            // Row index 0 makes the overload below convert every row, not just the first.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }

        /// <summary>
        /// 读出DataTable第几行转SQL格式
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="TableName">表名</param>
        /// <param name="DataRow_i">第几行索引</param>
        /// <param name="TableValue">特殊字赋值</param>
        /// <returns></returns>
        public string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // With DataRow_i 0, all rows are converted and the first statement is returned; any
            // other index converts only that row. An empty list, from no rows or no insertable
            // columns, makes the [0] access throw.
            return DataTable2SQL(dt, TableName, DataRow_i, TableValue)[0].ToString();
        }

        /// <summary>
        /// 读出DataTable第几行转SQL格式
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="TableName">表名</param>
        /// <param name="DataRow_i">第几行索引</param>
        /// <param name="TableValue">特殊字赋值</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            List<string> SqlList = new List<string>();
            // An empty DataTable returns an empty list without reading the table's metadata.
            if (dt.Rows.Count > 0)
            {
                // Reads the target table's columns to find its first primary-key column, compared
                // in lowercase. That column is left out of every INSERT. With no primary key,
                // ColName stays empty and no column is skipped.
                List<Word> ColInfoList = this.ReadDataBase(TableName);
                string ColName = "";
                foreach (Word mWord in ColInfoList)
                {
                    if (mWord.ColStat == true)
                    {
                        ColName = mWord.ColName.ToLower();
                        break;
                    }
                }
                ColInfoList = null;
                StringBuilder ColNameList = new StringBuilder();
                // The column list comes from the DataTable, not the target table, in DataTable
                // order and backticked.
                foreach (DataColumn dc in dt.Columns)
                {
                    if (!dc.ColumnName.ToLower().Equals(ColName))
                    {
                        ColNameList.Append("`" + dc.ColumnName + "`,");
                    }
                }
                // If every DataTable column is the primary key, the list is empty and no statement
                // is produced.
                string ColNameListStr = ColNameList.ToString().TrimEnd(',');
                if (!string.IsNullOrEmpty(ColNameListStr))
                {
                    // 0 selects all rows. Any other value converts only that row, and an index
                    // past the end throws from dt.Rows.
                    if (DataRow_i == 0)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            string insertsql = "";
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                if (!dt.Columns[i].ColumnName.ToLower().Equals(ColName))
                                {
                                    string datatype = dt.Columns[i].DataType.ToString().ToLower();
                                    // TableValue overrides a column's value. Keys are matched by
                                    // the trimmed, lowercased column name, so the caller must
                                    // store lowercase keys.
                                    if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                    {
                                        if (datatype.Contains("boolean"))
                                        {
                                            // Override values have trailing capital N characters
                                            // trimmed. A boolean is written as 0 only when the
                                            // trimmed text is exactly false.
                                            insertsql += (TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd(Convert.ToChar("N")).Equals("false") ? "0" : "1") + ",";
                                        }
                                        else if ( datatype.Contains("decimal") || datatype.Contains("numeric")|| datatype.Contains("int"))
                                        {
                                            insertsql += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd(Convert.ToChar("N")) + ",";
                                        }
                                        else
                                        {
                                            // Text overrides get an N prefix but no quotes, so the
                                            // caller must supply the quotes: 'abc' becomes N'abc'.
                                            insertsql += "N" + TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd(Convert.ToChar("N")) + ",";
                                        }

                                    }
                                    else
                                    {
                                        if (datatype.Contains("boolean"))
                                        {
                                            // Without an override, any boolean other than the text
                                            // false becomes 1, numbers that fun.IsNumeric rejects
                                            // become null, and all other values are written as
                                            // N'value'.
                                            insertsql += (dr[i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                        }
                                        else if ( datatype.Contains("decimal") ||datatype.Contains("numeric") || datatype.Contains("int"))
                                        {
                                            insertsql += (fun.IsNumeric(dr[i].ToString()) ? dr[i].ToString() : "null") + ",";
                                        }
                                        else
                                        {
                                            insertsql += "N" + "'" + dr[i].ToString() + "'" + ",";
                                        }
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(insertsql))
                            {
                                // One statement per row, with no trailing semicolon.
                                SqlList.Add("INSERT INTO `" + TableName + "` (" + ColNameListStr + ")VALUES(" + insertsql.TrimEnd(',') + ")");
                            }
                        }
                    }
                    else
                    {
                        string insertsql = "";
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            if (!dt.Columns[i].ColumnName.ToLower().Equals(ColName))
                            {
                                if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                {
                                    // In the single-row path the override is inserted exactly as
                                    // given, with no N trimming and no N prefix, unlike the
                                    // all-rows path.
                                    insertsql += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString() + ",";
                                }
                                else
                                {
                                    string datatype = dt.Columns[i].DataType.ToString().ToLower();
                                    if (datatype.Contains("boolean"))
                                    {
                                        insertsql += (dt.Rows[DataRow_i][i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                    }
                                    else if ( datatype.Contains("decimal") || datatype.Contains("numeric")|| datatype.Contains("int"))
                                    {
                                        insertsql += (fun.IsNumeric(dt.Rows[DataRow_i][i].ToString()) ? dt.Rows[DataRow_i][i].ToString() : "null") + ",";
                                    }
                                    else
                                    {
                                        insertsql += "N" + "'" + dt.Rows[DataRow_i][i].ToString() + "'" + ",";
                                    }
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(insertsql))
                        {
                            SqlList.Add("INSERT INTO `" + TableName + "` (" + ColNameListStr + ")VALUES(" + insertsql.TrimEnd(',') + ")");
                        }
                    }
                }
            }
            return SqlList;
        }

        /// <summary>
        /// 处理特殊字段的自动增长与默认值
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="ColumnName">特殊字段名</param>
        /// <param name="sqlHalf">mysql 附加部分str     </param>
        public string DefaultAndCommnet(string TableName, string ColumnName, string sqlHalf)
        {
            // Reads the column's current default and comment so they can be appended to the
            // caller's partial ALTER statement sqlHalf. If several rows match, the last non-empty
            // value wins.
            string Sql = " select  column_TYPE,column_default,column_comment from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + TableName + "'and column_name = '" + ColumnName + "';";
            DataTable wordinfo = db.GetData(Sql);
            string wordvalue = "";
            string comment = "";
            string autoname = "";
            StringBuilder commentsql = new StringBuilder();
            foreach (DataRow wordrow in wordinfo.Rows)
            {
                if (!string.IsNullOrEmpty(wordrow["column_default"].ToString()))
                {
                    wordvalue = DataWordType.PlainDefault(wordrow["column_default"].ToString());
                }
                if (!string.IsNullOrEmpty(wordrow["column_comment"].ToString()))
                {
                    comment = wordrow["column_comment"].ToString();
                }
            }
            wordinfo.Dispose();
            autoname = db.GetValue("SELECT t.COLUMN_NAME FROM information_schema.COLUMNS t WHERE t.extra='auto_increment' AND t.TABLE_SCHEMA='" + ReadName() + "' AND t.TABLE_NAME='" + TableName + "' and t.column_name='" + ColumnName + "';").ToString();
            // The column type is fetched separately to decide whether the default is quoted.
            string wordtype = db.GetValue(" select  column_TYPE from information_schema.COLUMNS where TABLE_SCHEMA='" + ReadName() + "' and TABLE_NAME='" + TableName + "'and column_name = '" + ColumnName + "';").ToString();

            commentsql.Append(sqlHalf);

            // Appends auto_increment, then the comment, then the default, and adds a default only
            // when the column is not auto_increment. For example, sqlHalf alter table t modify
            // column c varchar(20), with comment name and default x, gives ... varchar(20) comment
            // 'name'  default  'x';
            if (!string.IsNullOrEmpty(autoname))
            {
                commentsql.Append("  auto_increment  ");
            }
            if (!string.IsNullOrEmpty(comment))
            {
                commentsql.Append(" comment '" + comment + "' ");
            }
            if (string.IsNullOrEmpty(autoname) && !string.IsNullOrEmpty(wordvalue))
            {
                if (wordtype.Contains("int") || wordtype.Contains("decimal") || wordtype.Contains("datetime"))
                {
                    commentsql.Append(" default  " + wordvalue);
                }
                else
                {
                    commentsql.Append(" default  '" + wordvalue+"'");
                }
            } 
            // The closing semicolon is added here, so callers pass sqlHalf without one.
            return commentsql.Append(";").ToString();
           

        }

        #endregion
    }
}
