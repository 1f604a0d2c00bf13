/*
 * Implements DataBaseInterface for SQL Server by sending hand-built T-SQL through the
 * Conn.Database passed to the constructor, which this class does not dispose. Schema reads use the
 * catalog views sysobjects, syscolumns, sysindexes and sysfiles, and several branch on GetVersion:
 * major version "8" gets queries on dbo.sysobjects, newer servers get sys.* views. Column metadata
 * from ReadDataBase(TableName) feeds DataTable2SQL, and file records from ReadMdbMessage and
 * ReadLogMessage feed Compression. The four routine listings feed ReadAllStoreFunction through
 * sp_helptext. Table, column and object names are spliced into the SQL text, so any brackets or
 * quotes around them come from these strings; only ModiMdbName binds its names as parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Web;
using Base.DataBase.Model;
using System.Data.Common;

namespace Base.DataBase.MsSql
{
    public class DataBase : DataBaseInterface
    {
        /// <summary>
        /// The connection every method runs on. It is set once by the constructor.
        /// </summary>
        private Conn.Database db = null;
        public DataBase(Conn.Database db)
        {
            this.db = db;
        }

        #region 创建数据库
        /// <summary>
        /// 创建Mssql数据库
        /// </summary>
        /// <param name="DataBaseName">数据库名称</param>
        /// <returns></returns>
        public string CreateDataBase(string DataBaseName)
        {
            // Returns error text: ErrMessage after the statement, an exception message, or a fixed
            // notice when Open reports failure.
            string _error = "";
            try
            {
                if (db.Open())
                {
                    try
                    {
                        // The name appears twice with different escaping: single quotes are
                        // doubled for the N'...' literal, and ] is doubled for the [..]
                        // identifier. For example, a]b'c gives N'a]b''c' and [a]]b'c].
                        string _sql = String.Format("IF NOT EXISTS ( SELECT * FROM SYSDATABASES WHERE NAME=N'{0}') CREATE DATABASE [{1}]", DataBaseName.Replace("'", "''"), DataBaseName.Replace("]", "]]"));
                        db.ExeSql(_sql);
                        _error = db.ErrMessage;
                    }
                    catch (Exception ex)
                    {
                        _error = ex.Message;
                    }
                }
                else
                {
                    _error = "未连接成功，请检查你输入的信息。";
                }
            }
            catch (Exception ex)
            {
                _error = ex.Message;
            }
            return _error;
        }
        #endregion

        #region 获取sqlserver文件dbo

        /// <summary>
        /// 获取sqlserver文件dbo
        /// </summary>
        /// <returns></returns>
        public string GetMdbDbo()
        {
            Cache.Cache _cache = new Cache.Cache();
            object _MdbDataBaseDBO = "";
            // GetObject is first called with a null value. Only when that returns null is the
            // prefix worked out, and GetObject is called again further down with that value and
            // 1000000.
            _MdbDataBaseDBO = _cache.GetObject("MdbDataBaseDBO", null, 0);
            if (_MdbDataBaseDBO == null)
            {
                // When dbo.GetTableName('WebSiteInfo') gives a non-empty string, the prefix is
                // "dbo.". Otherwise the SYSTEM_USER login plus a dot is used, falling back to
                // "dbo." when that is empty too.
                string _UserName = db.GetValue("select dbo.GetTableName('WebSiteInfo')").ToString();
                if (String.IsNullOrEmpty(_UserName))
                {
                    _UserName = db.GetValue("DECLARE @sys_usr char(30);SET @sys_usr = SYSTEM_USER;SELECT @sys_usr;").ToString();
                    if (!String.IsNullOrEmpty(_UserName))
                    {
                        _MdbDataBaseDBO = _UserName + ".";
                    }
                    else
                    {
                        _MdbDataBaseDBO = "dbo.";
                    }
                }
                else
                {
                    _MdbDataBaseDBO = "dbo.";
                }
                _cache.GetObject("MdbDataBaseDBO", _MdbDataBaseDBO, 1000000);
            }
            // The cache object is disposed on both paths before the prefix is returned as a
            // string.
            _cache.Dispose();
            return _MdbDataBaseDBO.ToString();
        }

        #endregion

        #region 获取SYSOBJECTS的对象是否具有标识列

        /// <summary>
        /// 获取SYSOBJECTS的对象是否具有标识列
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <returns></returns>
        public string MdbIndex(string TableName)
        {
            // Selects the constant 1 only for a table whose name matches ignoring case (both sides
            // go through upper) and that has an identity column. Otherwise the query yields no
            // row, and the result is whatever GetValue gives for that.
            string _sql = "Select top 1 1 from sysobjects Where objectproperty(id, 'TableHasIdentity') = 1 and upper(name) = upper('" + TableName + "')";
            return db.GetValue(_sql).ToString();
        }
        #endregion

        #region 恢复数据库
        /// <summary>
        /// 恢复数据库
        /// </summary>
        /// <param name="databasename">数据库名</param>
        /// <param name="databasefile">数据库文件</param>
        /// <param name="errormessage">返回出错信息</param>
        /// <param name="forceRestore">强制恢复</param>
        /// <returns></returns>
        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {
            // _flag starts true and is cleared only by a failed read or a failed statement. So a
            // null file record, or a backup listing one file or none, returns true without any
            // statement being sent.
            bool _flag = true;
            Model.MdbMessage _mobelmes = new Model.MdbMessage();
            Model.MdbMessage _logmes = new Model.MdbMessage();
            // The current database's data and log file records are read on a separate
            // Base.DataBase.DataBase built from db.ViewSQL(). The finally block disposes it
            // whether or not the reads succeed.
            Base.DataBase.DataBase _DataBase = new Base.DataBase.DataBase(this.db.ViewSQL());
            try
            {
                //读取数据库和日志文件名称
                _mobelmes = _DataBase.ReadMdbMessage();
                _logmes = _DataBase.ReadLogMessage();
            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
                _flag = false;
            }
            finally
            {
                _DataBase.Dispose();
            }
            // Both records are needed: their physical paths become the MOVE targets, and their
            // logical names become the rename targets.
            if ((_mobelmes != null) && (_logmes != null))
            {
                string _sql = "use master;\r\n";
                DataTable dt = new DataTable();
                //直接恢复
                dt = db.GetData("RESTORE FILELISTONLY FROM  DISK = N'" + databasefile + "' WITH  NOUNLOAD,  FILE = 1");
                if (dt.Rows.Count > 1)
                {
                    // Only forceRestore produces the RESTORE itself. A cursor over sysprocesses
                    // kills every session in the target database so the REPLACE restore can run.
                    // The backup's two files are then moved onto the current database's file
                    // paths, with progress reported every 10 percent. Without forceRestore, only
                    // the renames below are sent.
                    if (forceRestore)
                    {
                        _sql += string.Format(@"declare @dbname nvarchar(500)
set @dbname='{0}'
declare @sql nvarchar(500)
declare @spid int
set @sql='declare getspid cursor for select spid from sysprocesses where dbid=db_id('''+@dbname+''')'
exec (@sql)
open getspid
fetch next from getspid into @spid
while @@fetch_status <> -1
begin
exec('kill '+@spid)
fetch next from getspid into @spid
end
close getspid
deallocate getspid
RESTORE DATABASE [{0}] FROM  DISK = N'{1}' WITH  FILE = 1,  MOVE N'" + dt.Rows[0][0].ToString() + "' TO N'" + _mobelmes.FileName + "',  MOVE N'" + dt.Rows[1][0].ToString() + "' TO N'" + _logmes.FileName + "',  NOUNLOAD,  REPLACE,  STATS = 10;\r\n", databasename, databasefile);
                    }
                    //修改mdf文件的名称
                    if (!dt.Rows[0][0].ToString().Equals(_mobelmes.Name))
                    {
                        // A logical file is renamed only when the backup's name differs from the
                        // current database's. The data file in row 0 takes the current data file's
                        // logical name.
                        _sql += "ALTER DATABASE [" + databasename + "] MODIFY FILE (NAME=N'" + dt.Rows[0][0].ToString() + "', NEWNAME=N'" + _mobelmes.Name + "')\r\n";
                    }
                    //修改ldf的名称
                    if (!dt.Rows[1][0].ToString().Equals(_logmes.Name))
                    {
                        // The same rule applies to the log file in row 1 and the current log
                        // file's logical name.
                        _sql += "ALTER DATABASE [" + databasename + "] MODIFY FILE (NAME=N'" + dt.Rows[1][0].ToString() + "', NEWNAME=N'" + _logmes.Name + "')\r\n";
                    }
                    try
                    {
                        // The whole script, starting with use master, goes in one ExeSql. A false
                        // result copies ErrMessage into errormessage; an exception copies its
                        // message.
                        if (!db.ExeSql(_sql))
                        {
                            errormessage = db.ErrMessage;
                            _flag = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        errormessage = ex.Message;
                        _flag = false;
                    }
                }
            }
            return _flag;
        }
        #endregion

        #region 将dataTable表复制到数据库表中

        public void CopyDataTable(string TableName, DataTable dt)
        {
            string _startstr = "";
            string _endstr = "";
            DataTable _MdbIndexs = new DataTable();
            Base.DataBase.DataBase _db = new Base.DataBase.DataBase(this.db.ViewSQL());
            // When the identity check run on a separate connection passes, each batch is wrapped
            // in SET IDENTITY_INSERT ON and OFF so explicit values for the identity column from dt
            // can be inserted.
            if (Base.Fun.fun.pnumeric(_db.MdbIndex(TableName)))
            {
                _startstr = "SET IDENTITY_INSERT [" + TableName + "] ON\r\n";
                _endstr = "SET IDENTITY_INSERT [" + TableName + "] OFF\r\n";
            }
            _db.Dispose();
            int _rows = dt.Rows.Count;
            int _cols = dt.Columns.Count;
            string _tbfieldstr = "";
            string _fieldvalue = "";
            // Builds the bracketed column list and matching placeholders. Three columns A, B, C
            // give [A],[B],[C] and @v0@,@v1@,@v2@. The closing @ keeps @v1@ from matching inside
            // @v10@ when the placeholders are replaced.
            for (int i = 0; i < _cols; i++)
            {
                _tbfieldstr += "[" + dt.Columns[i].ColumnName.ToString() + "]" + (((i + 1).Equals(_cols)) ? "" : ",");
                _fieldvalue += "@v" + i.ToString() + "@" + (((i + 1).Equals(_cols)) ? "" : ",");
            }
            string _mySql = "insert into [" + TableName + "](" + _tbfieldstr + ") values (" + _fieldvalue + ")\r\n";
            string _tmpcvmySql = "";
            string _typeName = "";
            StringBuilder _sbsql = new StringBuilder();
            for (int i = 0; i < _rows; i++)
            {
                _tmpcvmySql = _mySql;
                for (int j = 0; j < _cols; j++)
                {
                    // Each value is typed by its column's .NET type name in lower case. Booleans
                    // become 0 or 1, and anything but "false" gives 1. Names containing decimal,
                    // double, numeric or int are written bare, or as null when not numeric.
                    // Everything else goes inside N'...' after NoCon. For example, System.Int32
                    // value 7 gives 7, and System.Boolean False gives 0.
                    _typeName = dt.Columns[j].DataType.ToString().ToLower();
                    if (_typeName.Contains("boolean"))
                        _tmpcvmySql = _tmpcvmySql.Replace("@v" + j.ToString() + "@", dt.Rows[i][j].ToString().ToLower().Equals("false") ? "0" : "1");
                    else if (_typeName.Contains("decimal") || _typeName.Contains("double") || _typeName.Contains("numeric") || _typeName.Contains("int"))
                        _tmpcvmySql = _tmpcvmySql.Replace("@v" + j.ToString() + "@", Base.Fun.fun.IsNumeric(dt.Rows[i][j].ToString()) ? dt.Rows[i][j].ToString() : "null");
                    else
                        _tmpcvmySql = _tmpcvmySql.Replace("@v" + j.ToString() + "@", "N'" + Base.Fun.fun.NoCon(dt.Rows[i][j].ToString()) + "'");
                }

                _sbsql.Append(_tmpcvmySql);
                // Statements build up and are sent every 1000 rows and after the last row. 2500
                // rows make three ExeSql calls of 1000, 1000 and 500 inserts; an empty table sends
                // nothing. The builder is cleared after each send.
                if (((i + 1) % 1000 == 0) || (i + 1) == _rows)
                {
                    db.ExeSql(_startstr + _sbsql.ToString() + _endstr);
                    _sbsql.Remove(0, _sbsql.Length);
                }
            }
        }

        #endregion

        #region 创建没有主键的表

        /// <summary>
        /// 创建没有主键的表
        /// </summary>
        /// <param name="mname">输入：文件名称</param>
        public void CreateMdb(string mname)
        {
            // Any existing user table of the same name is dropped first. mname follows CREATE
            // TABLE verbatim, so it must carry whatever else the statement needs.
            DeleteMdb(mname);
            string _sql = "CREATE TABLE " + mname;
            db.ExeSql(_sql);
        }

        #endregion

        #region 创建含ID主键的表

        /// <summary>
        /// 创建含ID主键的表
        /// </summary>
        /// <param name="tableName">输入：文件名称</param>
        public void CreateMdbID(string tableName)
        {
            DeleteMdb(tableName);
            // After any old table of that name is dropped, the new table has only an ID
            // decimal(18,0) identity column starting at 1. A clustered primary key named PK_ plus
            // the table name sits on that column, and both are on the PRIMARY filegroup.
            string _sql = "Create TABLE [" + tableName + "]([ID] [decimal](18, 0) IDENTITY(1,1) NOT NULL) ON [PRIMARY]\r\nALTER TABLE [" + tableName + "] ADD CONSTRAINT\r\nPK_" + tableName + " PRIMARY KEY CLUSTERED\r\n(\r\nID\r\n) ON [PRIMARY]\r\n";
            db.ExeSql(_sql);
        }
        #endregion

        #region 删除文件

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="mname">输入：文件名称</param>
        public void DeleteMdb(string mname)
        {
            // OBJECT_ID combined with IsUserTable limits the drop to a user table. A missing table
            // is not an error, and another kind of object with that name is left alone.
            string _sql = "IF EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[" + mname + "]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) drop table " + mname;
            db.ExeSql(_sql);
        }
        #endregion

        #region 重命名

        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="OldName">输入：原始名</param>
        /// <param name="NewName">输入：新名</param>
        public void ModiMdbName(string OldName, string NewName)
        {
            DbParameter[] param ={
                                   db.CreateParameter("@tableNameOld", OldName, DbType.String),
                                   db.CreateParameter("@tableNameNew", NewName, DbType.String)
                               };
            // sp_rename takes the old and new table names as bound string values, not as text
            // spliced into the SQL.
            db.ExeSql("EXEC sp_rename @tableNameOld,@tableNameNew", param);
        }

        #endregion

        #region 修改字段名称
        /// <summary>
        /// 修改字段名称
        /// </summary>
        /// <param name="TableName">输入:表名</param>
        /// <param name="OldWordName">输入：旧的字段名称</param>
        /// <param name="NewWordName">输入：新的字段名称</param>
        public void ModiWordName(string TableName, string OldWordName, string NewWordName)
        {
            // With object type 'Column', sp_rename takes the column as Table.Old and the new name
            // alone. For example, N'News.Title',N'Caption',N'Column' renames Title to Caption.
            string _sql = "exec sp_rename N'" + TableName + "." + OldWordName + "',N'" + NewWordName + "',N'Column'";
            db.ExeSql(_sql);
        }

        #endregion

        #region 增加字段默认值

        /// <summary>
        /// 增加字段默认值
        /// </summary>
        /// <param name="tableName">输入:表名</param>
        /// <param name="fieldName">输入：字段名</param>
        /// <param name="DefaultValue">输入:默认值</param>
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue)
        {
            // Creates a constraint named DF_<table>_<field>. DefaultValue is spliced in as given,
            // so a string default must bring its own quotes, such as N'abc', while a number such
            // as 0 goes bare.
            string _sql = "ALTER TABLE dbo." + tableName + " ADD CONSTRAINT DF_" + tableName + "_" + fieldName + " DEFAULT " + DefaultValue + " FOR " + fieldName;
            db.ExeSql(_sql);
        }

        #endregion

        #region 表是否存在

        /// <summary>
        /// 表是否存在
        /// </summary>
        /// <param name="Mname">输入：表名称</param>
        public bool ExistsMdb(string Mname)
        {
            bool _flag = false;
            // A result that renders as a non-empty string (the object id) means a user table of
            // that name exists.
            string _id = db.GetValue("SELECT id FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[" + Mname + "]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1").ToString();
            if (_id.Length > 0)
            {
                _flag = true;
            }
            return _flag;
        }

        #endregion

        #region 获取库名

        /// <summary>
        /// 获取当前连接的DataBase名称
        /// </summary>
        /// <returns>DataBase名称</returns>
        public string ReadName()
        {
            return db.GetValue("select DB_NAME()").ToString();
        }
        #endregion

        #region 备份数据库

        /// <summary>
        /// 备份数据库
        /// </summary>
        /// <param name="TableName">输入：表名</param>
        /// <param name="filename">输入：目标文件</param>
        public bool BackupDatabase(string TableName, string filename)
        {
            // TableName here is the database to back up. NOINIT appends the backup set to the file
            // instead of overwriting it, and STATS = 10 reports progress every 10 percent.
            string _bakSql = "BACKUP DATABASE [" + TableName + "] TO  DISK = N'" + filename + "' WITH  NOINIT ,  NOUNLOAD ,  NAME = N'数据库备份',  NOSKIP ,  STATS = 10,  NOFORMAT";
            return db.ExeSql(_bakSql);
        }

        #endregion

        #region 字段的添加，默认为int

        /// <summary>
        /// 字段的添加（用于有默认值的情况），默认为int
        /// </summary>
        /// <param name="mname">输入：表名</param>
        /// <param name="wid">输入：字段名</param>
        /// <param name="dataType">输入：字段类型</param>
        /// <param name="Default">输入：默认值</param>
        public bool CreateWord(string mname, string wid, string dataType, string Default)
        {
            // When the column is missing, it is added with DEFAULT only if Default is non-empty.
            // When it already exists, only its type changes through ALTER COLUMN, and Default is
            // not applied.
            return db.ExeSql("if not exists(select name from syscolumns where id=object_id('" + mname + "') and name='" + wid + "') alter table " + mname + " add [" + wid + "] " + dataType + ((Default.Length > 0) ? " DEFAULT " + Default : "") + " else ALTER TABLE " + mname + " ALTER COLUMN [" + wid + "] " + dataType);
        }

        #endregion

        #region 字段的删除

        /// <summary>
        /// 字段的删除
        /// </summary>
        /// <param name="mname">输入：表名</param>
        /// <param name="wid">输入：字段名</param>
        public bool DeleteWord(string mname, string wid)
        {
            // SQL Server will not drop a column that constraints still reference. So #t gathers
            // every constraint on the column from CONSTRAINT_COLUMN_USAGE, numbered 1..n. The
            // default bound through syscolumns.cdefault is appended as n+1, which coalesce makes 1
            // when there were none. The loop then drops each constraint by name. A check and a
            // foreign key plus a default give rows 1, 2 and 3, with the default last.
            string _sql = @"if object_id(N'#t', N'TB') is not null
drop table #t
select ROW_NUMBER() over(order by CONSTRAINT_NAME) id, CONSTRAINT_NAME into #t from INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE where TABLE_CATALOG=DB_NAME() and TABLE_NAME='" + mname + "' and COLUMN_NAME='" + wid + @"'
declare @cdefault int, @cname varchar(128)
select @cdefault=cdefault from syscolumns where name='" + wid + @"' and id=object_id(N'" + mname + @"')
select @cname=name from sysobjects where id=@cdefault
if @cname is not null
	insert into #t select coalesce(max(id), 0)+1, @cname from #t
declare @i int, @imax int  
select @i=1, @imax=max(id) from #t
while @i <= @imax
begin
	select @cname=CONSTRAINT_NAME from #t where id=@i
	exec('alter table " + mname + @" drop constraint ' + @cname)
	set @i = @i + 1
end
drop table #t";
            db.ExeSql(_sql);
            // The column is dropped only if it still exists. Only this second statement's result
            // is returned.
            _sql = "if exists (select 1 from syscolumns where id=object_id('" + mname + "') and name='" + wid + "') alter table " + mname + " drop column " + wid;
            return db.ExeSql(_sql);
        }

        #endregion

        #region 字段长度的修改

        /// <summary>
        /// 字段长度的修改
        /// </summary>
        /// <param name="mname">输入：表名</param>
        /// <param name="wid">输入：字段名</param>
        /// <param name="wtype">输入：字段类型</param>
        public void LengthWord(string mname, string wid, string wtype)
        {
            // wtype is the complete new type text, such as nvarchar(200), placed after alter
            // column.
            db.ExeSql("ALTER TABLE [" + mname + "] alter column [" + wid + "] " + wtype);
        }

        #endregion

        #region 数据库的选项返回

        /// <summary>
        /// 数据库的选项返回
        /// </summary>
        /// <param name="s">输入：目标项</param>
        public string ReadDataBaseOption(string s)
        {
            StringBuilder _sb = new StringBuilder();
            //读取数据
            List<Model.Table> _Table = ReadDataBase();
            //循环数据库列表
            foreach (Model.Table _model in _Table)
            {
                //写入下拉列表
                _sb.Append("<option value=\"" + _model.Name + "\"" + ((s.Equals(_model.Name, StringComparison.InvariantCultureIgnoreCase)) ? " selected" : "") + ">" + _model.Name + "</option>");
            }
            return _sb.ToString();
        }

        #endregion

        #region 数据库的读取

        /// <summary>
        /// 数据库的读取
        /// </summary>
        /// <returns>返回数据</returns>
        public List<Model.Table> ReadDataBase()
        {
            List<Model.Table> list = new List<Table>();
            // xtype 'U' limits sysobjects to user tables, sorted by name.
            string _sql = "SELECT name FROM sysobjects where xtype='U' order by name";
            DataTable dt = db.GetData(_sql);
            foreach (DataRow _dr in dt.Rows)
            {
                Table _table = new Table();
                _table.Name = _dr["Name"].ToString();
                list.Add(_table);
            }
            dt.Dispose();
            return list;
        }
        #endregion

        # region 读取数据OPTIONS

        /// <summary>
        /// 读取数据OPTIONS
        /// </summary>
        /// <param name="DataBase">数据库名称</param>
        /// <param name="s">目标</param>
        /// <returns></returns>
        public string ReadDataItem(string DataBase, string s)
        {
            StringBuilder _sb = new StringBuilder();
            //读取数据
            List<Model.Word> _model = ReadDataBase(DataBase);
            //循环数据库列表
            foreach (Model.Word _wordmodel in _model)
            {
                //写入下拉列表
                _sb.Append("<option value=\"[" + _wordmodel.ColName + "]\"" + ((s.Equals("[" + _wordmodel.ColName + "]", StringComparison.InvariantCultureIgnoreCase)) ? " selected" : "") + ">" + _wordmodel.ColName + "</option>");
            }
            return _sb.ToString();
        }
        #endregion

        #region 读取数据库表结构

        /// <summary>
        /// 读取数据库表结构
        /// </summary>
        /// <param name="TableName">输入：表名</param>
        public List<Model.Word> ReadDataBase(string TableName)
        {
            string _sql = "";
            // Version 8 has no sys.tables view, so it joins dbo.sysobjects limited to xtype 'U'.
            // Both branches return the same column aliases.
            if (GetVersion().Equals("8"))
            {
                _sql = "select a.name as colname,a.colstat as colstat,b.name as typename,a.xscale as xscale,CAST(COLUMNPROPERTY(a.id, a.name, N'IsFulltextIndexed') AS bit) AS [IsFullTextIndexed],a.length,(select SM.TEXT from syscomments as sm where a.cdefault = SM.id) AS DefaultValue,(select top 1 sb.name from sysobjects sb where sb.id=a.cdefault) as defaultkeyname,a.isnullable from syscolumns a,systypes b,dbo.sysobjects AS tbl where tbl.name=N'" + TableName + "' and a.id=tbl.id and a.xusertype=b.xusertype and tbl.xtype='U'";
            }
            else
            {
                _sql = "select a.name as colname,a.colstat as colstat,b.name as typename,a.xscale as xscale,CAST(COLUMNPROPERTY(a.id, a.name, N'IsFulltextIndexed') AS bit) AS [IsFullTextIndexed],a.length,(select SM.TEXT from syscomments as sm where a.cdefault = SM.id) AS DefaultValue,(select top 1 sb.name from sysobjects sb where sb.id=a.cdefault) as defaultkeyname,a.isnullable from syscolumns a,systypes b,sys.tables AS tbl where tbl.name=N'" + TableName + "' and a.id=tbl.object_id and a.xusertype=b.xusertype";
            }
            DataTable dt = db.GetData(_sql);
            List<Model.Word> list = new List<Word>();
            foreach (DataRow _dr in dt.Rows)
            {
                Word _table = new Word();
                _table.ColName = _dr["colname"].ToString();
                // ColStat is true only for colstat 1. DataTable2SQL uses the first such column as
                // the key it leaves out of inserts.
                _table.ColStat = _dr["colstat"].ToString().Equals("1");
                _table.TypeName = _dr["typename"].ToString();
                _table.Xscale = int.Parse(Base.Fun.fun.IsZero(_dr["xscale"].ToString()));
                // IsFullTextIndexed comes back as a bit, which renders as "True" or "False", so
                // both "1" and "True" count. DataTable column lookup falls back to a
                // case-insensitive match, so these lower-case names find the aliased columns.
                _table.IsFulltextindexed = _dr["isfulltextindexed"].ToString().Equals("1") || _dr["isfulltextindexed"].ToString().Equals("True");
                _table.Length = int.Parse(Base.Fun.fun.IsZero(_dr["length"].ToString()));
                _table.DefaultValue = _dr["defaultvalue"].ToString();
                _table.DefaultKeyName = _dr["defaultkeyname"].ToString();
                _table.IsNullable = _dr["isnullable"].ToString().Equals("1");
                list.Add(_table);
            }

            dt.Dispose();
            return list;
        }

        #endregion

        #region 读取数据库表字段备注

        /// <summary>
        /// 读取数据库表字段备注
        /// </summary>
        /// <param name="DataBase">输入：表名</param>
        /// <param name="Wid">输入：字段名</param>
        public string ReadDataDescription(string DataBase, string Wid)
        {
            string Value = "";
            try
            {
                // Takes the first value among the table's column-level extended properties whose
                // objname is Wid, whatever the property's name. Any exception leaves the empty
                // string.
                Value = db.GetValue("SELECT value FROM ::fn_listextendedproperty (NULL, 'user', 'dbo', 'table', '" + DataBase + "', 'column', default) where objname='" + Wid + "'").ToString();
            }
            catch (Exception)
            {
            }
            return Value;
        }
        /// <summary>
        /// 读取数据库表字段备注
        /// </summary>
        /// <param name="TableName">输入：表名</param>
        public List<Model.WordDes> ReadDataDescription(string TableName)
        {
            List<Model.WordDes> list = new List<WordDes>();
            // Lists every column-level extended property of the table. An exception ends the read,
            // and the list gathered so far is returned.
            string _sql = "SELECT objtype,objname,name,value FROM ::fn_listextendedproperty (NULL, 'user', 'dbo', 'table', '" + TableName + "', 'column', default)";
            try
            {
                DataTable dt = db.GetData(_sql);
                foreach (DataRow _dr in dt.Rows)
                {
                    WordDes _table = new WordDes();
                    _table.ObjType = _dr["objtype"].ToString();
                    _table.ObjName = _dr["objname"].ToString();
                    _table.Name = _dr["name"].ToString();
                    _table.Value = _dr["value"].ToString();
                    list.Add(_table);
                }
                dt.Dispose();
            }
            catch (Exception)
            {
            }
            return list;
        }
        #endregion

        #region 判断数据库表字段备注是否存在

        /// <summary>
        /// 判断数据库表字段备注是否存在
        /// </summary>
        /// <param name="DataBase">输入：表名</param>
        /// <param name="Wid">输入：字段名</param>
        public bool DataDescriptionExist(string DataBase, string Wid)
        {
            // Returns true when the MS_Description property is absent, because the lookup then
            // gives an empty string, and false when it exists. The add, modify and delete methods
            // below depend on this sense.
            return String.IsNullOrEmpty(db.GetValue("SELECT objname FROM ::fn_listextendedproperty(N'MS_Description', N'SCHEMA',N'dbo', N'TABLE',N'" + DataBase + "', N'COLUMN',N'" + Wid + "')").ToString());
        }

        #endregion

        #region 增加数据库表字段备注

        /// <summary>
        /// 增加数据库表字段备注
        /// </summary>
        /// <param name="DataBase">输入：表名</param>
        /// <param name="Wid">输入：字段名</param>
        /// <param name="Des">输入：描述</param>
        public void AddDataDescription(string DataBase, string Wid, string Des)
        {
            if (DataDescriptionExist(DataBase, Wid))
            {
                // Runs only when no description exists yet. Null Des becomes empty, and single
                // quotes are doubled, so it's becomes N'it''s'.
                db.ExeSql("exec sp_addextendedproperty N'MS_Description', N'" + (Des ?? "").Replace("'", "''") + "', N'user', N'dbo', N'table', N'" + DataBase + "', N'column', N'" + Wid + "'");
            }
        }
        #endregion

        #region 删除字段约束
        public void DelConstraint(string tableName, string fieldName)
        {
            // Finds the default constraint bound to the column through syscolumns.cdefault and
            // drops it by name. When there is none, @conName stays null, len gives null, and the
            // exec is skipped.
            db.ExeSql(String.Format(@"declare @conName varchar(100)
                select @conName =b.name from sysobjects b join syscolumns a on b.id = a.cdefault
                where a.id = object_id(N'{0}')
                and a.name =N'{1}'
                IF (len(@conName)>0)
                exec('alter table {0} drop constraint ' + @conName)", tableName, fieldName));
        }
        #endregion

        #region 修改数据库表字段备注

        /// <summary>
        /// 修改数据库表字段备注
        /// </summary>
        /// <param name="DataBase">输入：表名</param>
        /// <param name="Wid">输入：字段名</param>
        /// <param name="Des">输入：描述</param>
        public void ModiyDataDescription(string DataBase, string Wid, string Des)
        {
            try
            {
                // With no description present, the description is added. Otherwise the existing
                // one is updated through sp_updateextendedproperty with the same quote doubling.
                // Exceptions are ignored.
                if (DataDescriptionExist(DataBase, Wid))
                {
                    AddDataDescription(DataBase, Wid, Des);
                }
                else
                {
                    db.ExeSql("exec sp_updateextendedproperty N'MS_Description', N'" + (Des ?? "").Replace("'", "''") + "', N'user', N'dbo',N'table',N'" + DataBase + "', N'column', N'" + Wid + "'");
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 删除数据库表字段备注

        /// <summary>
        /// 删除数据库表字段备注
        /// </summary>
        /// <param name="DataBase">输入：表名</param>
        /// <param name="Wid">输入：字段名</param>
        public void DelDataDescription(string DataBase, string Wid)
        {
            try
            {
                // The property is dropped only when it exists, and failures are ignored.
                if (!DataDescriptionExist(DataBase, Wid))
                {
                    db.ExeSql("EXEC sp_dropextendedproperty N'MS_Description',N'user', N'dbo',N'table', N'" + DataBase + "', N'column', N'" + Wid + "'");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 删除数据库表字段备注
        /// </summary>
        /// <param name="DataBase">输入：表名</param>
        public void DelDataDescription(string DataBase)
        {
            try
            {
                // The column name is left out of this call, and any failure is ignored.
                db.ExeSql("EXEC sp_dropextendedproperty N'MS_Description',N'user', N'dbo',N'table', N'" + DataBase + "', N'column'");
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region MDB信息

        //数据库默认信息
        /// <summary>
        /// 读取当前库信息
        /// </summary>
        public Model.MdbMessage ReadMdbMessage()
        {
            Model.MdbMessage _MdbMessage = null;
            string _sql = "";
            // groupid 1 picks data files in the primary filegroup, and size*8 turns 8 KB pages
            // into KB. UsedSpace uses the same expression as Size. Only the first row is read, and
            // null is returned when there are no rows.
            _sql = "select [name],[filename],[size]*8 as size,[size]*8 as UsedSpace,[fileid] from [sysfiles] where [groupid]=1";
            DataTable dt = db.GetData(_sql);
            if (dt.Rows.Count > 0)
            {
                _MdbMessage = new Model.MdbMessage();
                _MdbMessage.Name = dt.Rows[0][0].ToString();
                _MdbMessage.FileName = dt.Rows[0][1].ToString();
                _MdbMessage.Size = dt.Rows[0][2].ToString();
                _MdbMessage.UsedSpace = dt.Rows[0][3].ToString();
                _MdbMessage.FileID = dt.Rows[0][4].ToString();
            }
            dt.Dispose();
            return _MdbMessage;
        }

        /// <summary>
        /// LOG日志默认信息
        /// </summary>
        public Model.MdbMessage ReadLogMessage()
        {
            Model.MdbMessage _MdbMessage = null;
            string _sql = "";
            // In sysfiles the log file has groupid 0. The other fields are taken exactly as in
            // ReadMdbMessage.
            _sql = "select [name],[filename],[size]*8 as size,[size]*8 as UsedSpace,[fileid] from [sysfiles] where [groupid]=0";
            DataTable dt = db.GetData(_sql);
            if (dt.Rows.Count > 0)
            {
                _MdbMessage = new Model.MdbMessage();
                _MdbMessage.Name = dt.Rows[0][0].ToString();
                _MdbMessage.FileName = dt.Rows[0][1].ToString();
                _MdbMessage.Size = dt.Rows[0][2].ToString();
                _MdbMessage.UsedSpace = dt.Rows[0][3].ToString();
                _MdbMessage.FileID = dt.Rows[0][4].ToString();
            }
            dt.Dispose();
            return _MdbMessage;
        }

        #endregion

        #region 数据压缩

        /// <summary>
        /// 数据压缩
        /// </summary>
        public bool Compression()
        {
            string dbname = ReadName();
            string _sql = "";
            // From major version 10, the log is cleared by switching recovery to SIMPLE and back
            // to FULL, then the database is shrunk. Older servers use DUMP TRANSACTION WITH NO_LOG
            // and shrink the log and primary data files by the logical names from ReadLogMessage
            // and ReadMdbMessage. int.Parse throws if the version text is not a number.
            if (int.Parse(GetVersion()) >= 10)
            {
                _sql = "ALTER DATABASE " + dbname + " SET RECOVERY SIMPLE\r\nALTER DATABASE " + dbname + " SET RECOVERY FULL\r\nDBCC SHRINKDATABASE(" + dbname + ", 0)";
            }
            else
            {
                _sql = "DUMP TRANSACTION " + dbname + " WITH NO_LOG\r\nDBCC SHRINKFILE (N'" + ReadLogMessage().Name + "' , 0, TRUNCATEONLY)\r\nDBCC SHRINKFILE (N'" + ReadMdbMessage().Name + "' , 0, TRUNCATEONLY)";
            }
            return db.ExeSql(_sql);
        }

        #endregion

        #region 读取索引

        /// <summary>
        /// 读取索引
        /// </summary>
        /// <param name="TableName">输入：表名</param>
        public List<Model.TableIndex> ReadIndex(string TableName)
        {
            List<Model.TableIndex> list = new List<TableIndex>();
            // groupid 1 and rows > 0 narrow sysindexes to primary-filegroup entries that hold
            // rows. An error returns the names gathered so far.
            string _sql = "SELECT name FROM sysindexes where id=OBJECT_ID(N'[" + TableName + "]') and groupid=1 and rows>0";
            try
            {
                DataTable dt = db.GetData(_sql);
                foreach (DataRow _dr in dt.Rows)
                {
                    TableIndex _table = new TableIndex();
                    _table.Name = _dr["Name"].ToString();
                    list.Add(_table);
                }
            }
            catch (Exception)
            {
            }
            return list;
        }

        #endregion

        #region 索引列表

        /// <summary>
        /// 索引列表
        /// </summary>
        /// <param name="TableName">输入：表名</param>
        /// <param name="IndexName">输入：索引名</param>
        public List<Model.IndexWord> ReadIndexRow(string TableName, string IndexName)
        {
            List<Model.IndexWord> list = new List<Model.IndexWord>();
            // indid 1, the clustered index, is excluded. A keyno of 0 marks an included column,
            // which gets Descending 0 and IsIncluded 0. Key columns get IsIncluded 1 and their
            // isdescending property. Rows come in key order.
            string _sql = @"select d.name as 'Name','Descending'=case d.keyno when 0 then '0' else indexkey_property(c.id, c.indid, d.keyno, 'isdescending') end,'IsIncluded'=case d.keyno when 0 then 0 else 1 end,
'Type'=case c.indid when 1 then 1 else 0 end
from
(select a.name name1,a.id as id,b.indid,b.name
from sysobjects a,sysindexes b
where a.id = b.id
) C,
(select c.id,d.name,c.colid,c.keyno,c.indid
from sysindexkeys c, syscolumns d
where c.colid = d.colid
and c.id = d.id
group by c.colid ,d.name,c.id,c.keyno,c.indid
) D
where c.id = d.id
and c.name1 = '" + TableName + @"'
and c.indid = d.indid
and c.name='" + IndexName + @"'
and c.indid<>1
order by name,C.indid,d.keyno";
            try
            {
                DataTable dt = db.GetData(_sql);
                foreach (DataRow _dr in dt.Rows)
                {
                    Model.IndexWord _table = new Model.IndexWord();
                    _table.Name = _dr["Name"].ToString();
                    _table.Descending = _dr["Descending"].ToString();
                    _table.IsIncluded = _dr["IsIncluded"].ToString();
                    list.Add(_table);
                }
                dt.Dispose();
            }
            catch (Exception)
            {
            }
            return list;
        }

        #endregion

        #region 删除索引

        /// <summary>
        /// 删除索引
        /// </summary>
        /// <param name="TableName">输入：表名</param>
        /// <param name="IndexName">输入：索引名</param>
        public void DeleteIndex(string TableName, string IndexName)
        {
            // sysindexes is checked first, so a missing index sends no DROP. ONLINE = OFF keeps
            // the drop offline.
            string _sql = "IF EXISTS (SELECT id FROM sysindexes WHERE id = OBJECT_ID(N'[" + TableName + "]') AND name = N'" + IndexName + "')\r\nDROP INDEX [" + IndexName + "] ON [" + TableName + "] WITH ( ONLINE = OFF )";
            db.ExeSql(_sql);
        }

        #endregion

        #region 返回字段可以用的类型字符串

        /// <summary>
        /// Turns catalog type data into a declarable type, and a length of -1 becomes (MAX).
        /// nvarchar lengths are halved because syscolumns stores bytes, so 100 gives nvarchar(50).
        /// numeric and decimal use Length*2 as the precision, so 9 gives decimal(18, scale), with
        /// the scale taken from Xlength.
        /// </summary>
        private string ReadType(string TypeName,string Length,string Xlength)
        {
            string _value = "";
            switch (TypeName.ToLower())
            {
                case "binary":
                case "char":
                case "varbinary":
                case "varchar":
                    _value = (Length.Equals("-1")) ? TypeName + "(MAX)" : TypeName + "(" + Length.ToString() + ")";
                    break;
                 case "nvarchar":
                    //若为nvarchar，这个长度需要除以2
                    _value = (Length.Equals("-1")) ? TypeName + "(MAX)" : TypeName + "("+ (int.Parse(Length) / 2).ToString() + ")";
                    break;
                case "numeric":
                case "decimal":
                    _value = TypeName + "(" + (int.Parse(Length) * 2).ToString() + ", " + Base.Fun.fun.IsZero(Xlength) + ")";
                    break;
                default:
                    _value = TypeName;
                    break;
            }
            return _value;
        }

        #endregion

        #region 读取存储过程

        public List<Model.FunMessage> ReadTableValuedFunction()
        {
            List<Model.FunMessage> _list = new List<Model.FunMessage>();
            string _sql = "";
            // On version 8, every function xtype in dbo.sysobjects is listed except names starting
            // with #, with a Urn path naming UserDefinedAggregate. Later versions list only inline
            // (3) and table-valued (2) functions from sys.all_objects, skipping shipped objects
            // and those tagged microsoft_database_tools_support.
            if (GetVersion().Equals("8"))
            {
                _sql = "select o.name,'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedAggregate[@Name=' + quotename(o.name,'''') + ' and @Schema=' + quotename(user_name(o.uid),'''') + ']' AS [Urn], user_name(o.uid) as [Schema],(case when 'FN' = o.type then 1 when 'FS' = o.type then 1 when 'IF' = o.type then 3 when 'TF' = o.type then 2 when 'FT' = o.type then 2 else 0 end) AS [FunctionType], o.crdate as CreateDate from dbo.sysobjects o where (o.xtype in ('TF', 'FN', 'IF', 'FS', 'FT')) and o.name not like N'#%%'  order by o.name";
            }
            else
            {
                _sql = "SELECT\r\nudf.name AS [Name],\r\n'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedFunction[@Name=' + quotename(udf.name,'''') + ' and @Schema=' + quotename(SCHEMA_NAME(udf.schema_id),'''') + ']' AS [Urn],\r\nSCHEMA_NAME(udf.schema_id) AS [Schema],\r\n(case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end) AS [FunctionType],\r\nudf.create_date AS [CreateDate]\r\nFROM\r\nsys.all_objects AS udf\r\nWHERE\r\n(udf.type in ('TF', 'FN', 'IF', 'FS', 'FT'))and(((case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end)=3 or (case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end)=2) and CAST(\r\ncase \r\n    when udf.is_ms_shipped = 1 then 1\r\n    when (\r\n        select \r\n            major_id \r\n        from \r\n            sys.extended_properties \r\n        where \r\n            major_id = udf.object_id and \r\n            minor_id = 0 and \r\n            class = 1 and \r\n            name = N'microsoft_database_tools_support') \r\n        is not null then 1\r\n    else 0\r\nend          \r\n             AS bit)=0)\r\nORDER BY\r\n[Schema] ASC,[Name] ASC";
            }
            DataTable _dt = db.GetData(_sql);
            if (_dt.Rows.Count > 0)
            {
                foreach (DataRow _dr in _dt.Rows)
                {
                    FunMessage _model = new FunMessage();
                    // Columns are read by position: name, Urn, schema, function type code, then
                    // creation date.
                    _model.Name = _dr[0].ToString();
                    _model.Urn = _dr[1].ToString();
                    _model.Schema = _dr[2].ToString();
                    _model.FunType = _dr[3].ToString();
                    _model.CreateData = _dr[4].ToString();
                    _list.Add(_model);
                }
            }
            _dt.Dispose();
            return _list;
        }

        /// <summary>
        /// 返回标量值函数
        /// </summary>
        public List<Model.FunMessage> ReadScalarValuedFunction()
        {
            List<Model.FunMessage> _list = new List<Model.FunMessage>();
            string _sql = "";
            // There is no query for version 8, so the list stays empty there. Otherwise only
            // function type 1 (FN and FS) is returned.
            if (!GetVersion().Equals("8"))
            {
                _sql = "SELECT\r\nudf.name AS [Name],\r\n'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedFunction[@Name=' + quotename(udf.name,'''') + ' and @Schema=' + quotename(SCHEMA_NAME(udf.schema_id),'''') + ']' AS [Urn],\r\nSCHEMA_NAME(udf.schema_id) AS [Schema],\r\n(case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end) AS [FunctionType],\r\nudf.create_date AS [CreateDate]\r\nFROM\r\nsys.all_objects AS udf\r\nWHERE\r\n(udf.type in ('TF', 'FN', 'IF', 'FS', 'FT'))and((case when 'FN' = udf.type then 1 when 'FS' = udf.type then 1 when 'IF' = udf.type then 3 when 'TF' = udf.type then 2 when 'FT' = udf.type then 2 else 0 end)=1 and CAST(\r\n case \r\n    when udf.is_ms_shipped = 1 then 1\r\n    when (\r\n        select \r\n            major_id \r\n        from \r\n            sys.extended_properties \r\n        where \r\n            major_id = udf.object_id and \r\n            minor_id = 0 and \r\n            class = 1 and \r\n            name = N'microsoft_database_tools_support') \r\n        is not null then 1\r\n    else 0\r\nend          \r\n             AS bit)=0)\r\nORDER BY\r\n[Schema] ASC,[Name] ASC";
            }
            if (_sql.Length > 0)
            {
                DataTable _dt = db.GetData(_sql);
                if (_dt.Rows.Count > 0)
                {
                    foreach (DataRow _dr in _dt.Rows)
                    {
                        FunMessage _model = new FunMessage();
                        _model.Name = _dr[0].ToString();
                        _model.Urn = _dr[1].ToString();
                        _model.Schema = _dr[2].ToString();
                        _model.FunType = _dr[3].ToString();
                        _model.CreateData = _dr[4].ToString();
                        _list.Add(_model);
                    }
                }
                _dt.Dispose();
            }
            return _list;
        }

        /// <summary>
        /// 返回聚合函数
        /// </summary>
        public List<Model.FunMessage> ReadAggregateFunction()
        {
            List<Model.FunMessage> _list = new List<Model.FunMessage>();
            string _sql = "";
            if (!GetVersion().Equals("8"))
            {
                // Aggregates are sys.objects of type AF. On version 8 the list again stays empty.
                _sql = "SELECT\r\nobj.name AS [Name],\r\n'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedAggregate[@Name=' + quotename(obj.name,'''') + ' and @Schema=' + quotename(SCHEMA_NAME(obj.schema_id),'''') + ']' AS [Urn],\r\nSCHEMA_NAME(obj.schema_id) AS [Schema],\r\n(case when 'FN' = obj.type then 1 when 'FS' = obj.type then 1 when 'IF' = obj.type then 3 when 'TF' = obj.type then 2 when 'FT' = obj.type then 2 else 0 end) AS [FunctionType],\r\nobj.create_date AS [CreateDate]\r\nFROM\r\nsys.objects AS obj\r\nWHERE\r\n(obj.type=N'AF')\r\nORDER BY\r\n[Schema] ASC,[Name] ASC";
            }
            if (_sql.Length > 0)
            {
                DataTable _dt = db.GetData(_sql);
                if (_dt.Rows.Count > 0)
                {
                    foreach (DataRow _dr in _dt.Rows)
                    {
                        FunMessage _model = new FunMessage();
                        _model.Name = _dr[0].ToString();
                        _model.Urn = _dr[1].ToString();
                        _model.Schema = _dr[2].ToString();
                        _model.FunType = _dr[3].ToString();
                        _model.CreateData = _dr[4].ToString();
                        _list.Add(_model);
                    }
                }
                _dt.Dispose();
            }
            return _list;
        }

        /// <summary>
        /// 读取存储过程的创建信息
        /// </summary>
        public List<Model.FunMessage> ReadStoredProcedure()
        {
            List<Model.FunMessage> _list = new List<Model.FunMessage>();
            string _sql = "";
            if (GetVersion().Equals("8"))
            {
                // Version 8 lists xtype P procedures. Later versions take P, RF and PC from
                // sys.all_objects and also compute IsEncrypted and ImplementationType, which are
                // not read. CreateDate is read by name because it is the fourth column in one
                // query and the sixth in the other.
                _sql = "select o.name,'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/UserDefinedAggregate[@Name=' + quotename(o.name,'''') + ' and @Schema=' + quotename(user_name(o.uid),'''') + ']' AS [Urn], user_name(o.uid) as [Schema], o.crdate as CreateDate from dbo.sysobjects o where (o.xtype = N'P') and o.name not like N'#%%'  order by o.name";
            }
            else
            {
                _sql = "SELECT\r\nsp.name AS [Name],\r\n'Server[@Name=' + quotename(CAST(serverproperty(N'Servername') AS sysname),'''') + ']' + '/Database[@Name=' + quotename(db_name(),'''') + ']' + '/StoredProcedure[@Name=' + quotename(sp.name,'''') + ' and @Schema=' + quotename(SCHEMA_NAME(sp.schema_id),'''') + ']' AS [Urn],\r\nSCHEMA_NAME(sp.schema_id) AS [Schema],\r\nCAST(CASE WHEN ISNULL(smsp.definition, ssmsp.definition) IS NULL THEN 1 ELSE 0 END AS bit) AS [IsEncrypted],\r\nCASE WHEN sp.type = N'P' THEN 1 WHEN sp.type = N'PC' THEN 2 ELSE 1 END AS [ImplementationType],\r\nsp.create_date AS [CreateDate]\r\nFROM\r\nsys.all_objects AS sp\r\nLEFT OUTER JOIN sys.sql_modules AS smsp ON smsp.object_id = sp.object_id\r\nLEFT OUTER JOIN sys.system_sql_modules AS ssmsp ON ssmsp.object_id = sp.object_id\r\nWHERE\r\n(sp.type = N'P' OR sp.type = N'RF' OR sp.type='PC')and(CAST(\r\n case \r\n    when sp.is_ms_shipped = 1 then 1\r\n    when (\r\n        select \r\n            major_id \r\n        from \r\n            sys.extended_properties \r\n        where \r\n            major_id = sp.object_id and \r\n            minor_id = 0 and \r\n            class = 1 and \r\n            name = N'microsoft_database_tools_support') \r\n        is not null then 1\r\n    else 0\r\nend          \r\n             AS bit)=0)\r\nORDER BY\r\n[Schema] ASC,[Name] ASC";
            }
            DataTable _dt = db.GetData(_sql);
            if (_dt.Rows.Count > 0)
            {
                foreach (DataRow _dr in _dt.Rows)
                {
                    FunMessage _model = new FunMessage();
                    _model.Name = _dr[0].ToString();
                    _model.Urn = _dr[1].ToString();
                    _model.Schema = _dr[2].ToString();
                    _model.CreateData = _dr["CreateDate"].ToString();
                    _list.Add(_model);
                }
            }
            _dt.Dispose();
            return _list;
        }

        /// <summary>
        /// 获取输入存储过程名称的创建信息
        /// </summary>
        public string ReadStoreFunctionContent(string StoreName)
        {
            // sp_helptext returns the definition as rows of text. Each row gets its single quotes
            // doubled so the result can sit inside N'...', has [dbo]. removed, and is followed by
            // a line break.
            string _sql = "exec sp_helptext " + StoreName;
            StringBuilder _str = new StringBuilder();
            DataTable _dt = db.GetData(_sql);
            foreach (DataRow _dr in _dt.Rows)
            {
                _str.Append(_dr[0].ToString().Replace("'", "''").Replace("[dbo].", "") + "\r\n");
            }
            _dt.Dispose();
            return _str.ToString();
        }

        /// <summary>
        /// 返回数据库中所有存储过程的数据
        /// </summary>
        public string ReadAllStoreFunction()
        {
            // Builds one script from four listings in order: table-valued, scalar, aggregate, then
            // procedures. For each object it emits IF EXISTS ... DROP, then EXEC sp_executesql
            // @statement = N'<body>' using the already-escaped text from ReadStoreFunctionContent.
            // Objects whose body comes back empty are skipped.
            StringBuilder _str = new StringBuilder();
            List<FunMessage> _list = ReadTableValuedFunction();
            string _tmpstr = "";
            if (_list != null && _list.Count > 0)
            {
                foreach (FunMessage _model in _list)
                {
                    _tmpstr = this.ReadStoreFunctionContent(_model.Name);
                    if (_tmpstr.Length > 0)
                    {
                        _str.Append("\r\n\r\n");
                        // Functions and aggregates share this type check and DROP FUNCTION.
                        // Procedures below are checked against P and PC and use DROP PROCEDURE.
                        _str.Append("IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[" + _model.Name + "]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))\r\n");
                        _str.Append("DROP FUNCTION [" + _model.Name + "]\r\n");
                        _str.Append("EXEC sp_executesql @statement = N'");
                        _str.Append(_tmpstr);
                        _str.Append("'");
                    }
                }
            }
            _list = ReadScalarValuedFunction();
            if (_list != null && _list.Count > 0)
            {
                foreach (FunMessage _model in _list)
                {
                    _tmpstr = this.ReadStoreFunctionContent(_model.Name);
                    if (_tmpstr.Length > 0)
                    {
                        _str.Append("\r\n\r\n");
                        _str.Append("IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[" + _model.Name + "]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))\r\n");
                        _str.Append("DROP FUNCTION [" + _model.Name + "]\r\n");
                        _str.Append("EXEC sp_executesql @statement = N'");
                        _str.Append(_tmpstr);
                        _str.Append("'");
                    }
                }
            }
            _list = ReadAggregateFunction();
            if (_list != null && _list.Count > 0)
            {
                foreach (FunMessage _model in _list)
                {
                    _tmpstr = this.ReadStoreFunctionContent(_model.Name);
                    if (_tmpstr.Length > 0)
                    {
                        _str.Append("\r\n\r\n");
                        _str.Append("IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[" + _model.Name + "]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))\r\n");
                        _str.Append("DROP FUNCTION [" + _model.Name + "]\r\n");
                        _str.Append("EXEC sp_executesql @statement = N'");
                        _str.Append(_tmpstr);
                        _str.Append("'");
                    }
                }
            }
            _list = ReadStoredProcedure();
            if (_list != null && _list.Count > 0)
            {
                foreach (FunMessage _model in _list)
                {
                    _tmpstr = this.ReadStoreFunctionContent(_model.Name);
                    if (_tmpstr.Length > 0)
                    {
                        _str.Append("\r\n\r\n");
                        _str.Append("IF  EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[" + _model.Name + "]') AND type in (N'P', N'PC'))\r\n");
                        _str.Append("DROP PROCEDURE [" + _model.Name + "]\r\n");
                        _str.Append("EXEC sp_executesql @statement = N'");
                        _str.Append(_tmpstr);
                        _str.Append("'");
                    }
                }
            }
            return _str.ToString();
        }

        /// <summary>
        /// 删除存储过程
        /// </summary>
        public void DelStore(string StoreName)
        {
            // sys.objects is checked by name and type first, so a missing name, or one belonging
            // to another kind of object, drops nothing.
            string _sql = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + StoreName + "]') AND type in (N'P', N'PC'))\r\nDROP PROCEDURE [" + StoreName + "]";
            db.ExeSql(_sql);
        }


        /// <summary>
        /// 删除函数
        /// </summary>
        public void DelFunction(string FunctionName)
        {
            // Same check as DelStore, but against the function types FN, IF, TF, FS and FT.
            string _sql = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[" + FunctionName + "]') AND type in (N'FN', N'IF', N'TF', N'FS', N'FT'))\r\nDROP FUNCTION [" + FunctionName + "]";
            db.ExeSql(_sql);
        }
        #endregion

        #region 获取当前使用SQL的版本号

        /// <summary>
        /// 获取当前使用SQL的版本号
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            string _sql = "select serverproperty('productversion')";
            // Keeps only the major number, so a productversion of 10.50.1600.1 gives "10". Callers
            // compare it with "8" or parse it as an int.
            return db.GetValue(_sql).ToString().Split('.')[0];
        }
        #endregion

        #region 获取当前使用SQL的版本信息

        /// <summary>
        /// 获取当前使用SQL的版本信息
        /// </summary>
        /// <returns></returns>
        public string GetVersionMess()
        {
            string _sql = "select @@version";
            return db.GetValue(_sql).ToString();
        }

        #endregion

        #region sql中读取表结构生成插入的SQL语句

        /// <summary>
        /// sql中读取表结构生成插入的SQL语句，适合批量处理
        /// </summary>
        /// <param name="dt">输入：数据</param>
        /// <param name="TableName">输入：表名</param>
        /// <param name="TableValue">输入:表中字段对应的值</param>
        /// <returns></returns>
        public List<string> DataTable2SQL(DataTable dt, string TableName, Hashtable TableValue)
        {
            // Row index 0 makes the shared overload produce one statement per row of dt.
            return DataTable2SQL(dt, TableName, 0, TableValue);
        }

        /// <summary>
        /// sql中读取表结构生成插入的SQL语句，
        /// </summary>
        /// <param name="dt">输入：数据</param>
        /// <param name="TableName">输入：表名</param>
        /// <param name="DataRow_i">输入：读取第几行，多行情况下使用DataTable2SQL</param>
        /// <param name="TableValue">输入：表中字段对应的值</param>
        /// <returns></returns>
        public string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            // Takes the first statement, so index 0 gives the first row's insert and any other
            // index gives that row's insert. An empty table leaves the list empty, and [0] then
            // throws ArgumentOutOfRangeException.
            return DataTable2SQL(dt, TableName, DataRow_i, TableValue)[0].ToString();
        }
        #endregion

        #region 生成 Insert 语句
        public List<string> DataTable2SQL(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue)
        {
            List<string> list = new List<string>();
            if (dt.Rows.Count > 0)
            {
                // The first column with ColStat set becomes pk, compared in lower case. It is left
                // out of both the column list and the values.
                List<Model.Word> _Word = ReadDataBase(TableName);
                string pk = "";
                foreach (Model.Word _w in _Word)
                {
                    if (_w.ColStat)
                    {
                        pk = _w.ColName.ToLower();
                        break;
                    }
                }
                _Word = null;
                StringBuilder _sql = new StringBuilder();
                foreach (DataColumn _dtColumn in dt.Columns)
                {
                    if (!_dtColumn.ColumnName.ToLower().Equals(pk))
                        _sql.Append("[" + _dtColumn.ColumnName + "],");
                }
                // fieldnames is shared by every statement. Columns ID, Title and Hits, with ID as
                // pk, give [Title],[Hits].
                string fieldnames = _sql.ToString().TrimEnd(',');
                if (!string.IsNullOrEmpty(fieldnames))
                {
                    // DataRow_i 0 means every row. Any other value produces a single statement for
                    // that row only.
                    if (DataRow_i == 0)
                    {
                        foreach (DataRow _dr in dt.Rows)
                        {
                            string _columnsValue = "";
                            string _columnType;
                            for (int i = 0; i < dt.Columns.Count; i++)
                            {
                                if (!dt.Columns[i].ColumnName.ToLower().Equals(pk))
                                {
                                    _columnType = dt.Columns[i].DataType.ToString().ToLower();
                                    //判断列名是否在Table中存在
                                    if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                    {
                                        if (_columnType.Contains("boolean"))
                                        {
                                            _columnsValue += (TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N').Equals("false", StringComparison.OrdinalIgnoreCase) ? "0" : "1") + ",";
                                        }
                                        else if (_columnType.Contains("decimal") || _columnType.Contains("numeric") || _columnType.Contains("int"))
                                            _columnsValue += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                        else
                                            _columnsValue += "N" + TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString().TrimEnd('N') + ",";
                                    }
                                    else
                                    {
                                        // Without an override, the row's own value is used.
                                        // Booleans other than "false" give 1, numeric types give
                                        // the value or null, and text is quoted with its single
                                        // quotes doubled.
                                        if (_columnType.Contains("boolean"))
                                        {
                                            _columnsValue += (_dr[i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                        }
                                        else if (_columnType.Contains("decimal") || _columnType.Contains("numeric") || _columnType.Contains("int"))
                                            _columnsValue += (Base.Fun.fun.IsNumeric(_dr[i].ToString()) ? _dr[i].ToString() : "null") + ",";
                                        else
                                            _columnsValue += "N'" + _dr[i].ToString().Replace("'", "''") + "',";
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(_columnsValue))
                            {
                                list.Add("INSERT INTO [" + TableName + "] (" + fieldnames + ")VALUES(" + _columnsValue.TrimEnd(',') + ")");
                            }

                        }
                    }
                    else
                    {
                        string _columnsValue = "";
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            if (!dt.Columns[i].ColumnName.ToLower().Equals(pk))
                            {
                                //判断列名是否在Table中存在
                                if (TableValue.ContainsKey(dt.Columns[i].ColumnName.Trim().ToLower()))
                                {
                                    // In single-row mode an override goes in exactly as given,
                                    // with no type handling or N prefix.
                                    _columnsValue += TableValue[dt.Columns[i].ColumnName.Trim().ToLower()].ToString() + ",";
                                }
                                else
                                {
                                    // Values without an override follow the same type rules as in
                                    // the all-rows branch, taken from row DataRow_i.
                                    string _columnType = dt.Columns[i].DataType.ToString().ToLower();
                                    if (_columnType.Contains("boolean"))
                                    {
                                        _columnsValue += (dt.Rows[DataRow_i][i].ToString().ToLower().Equals("false") ? "0" : "1") + ",";
                                    }
                                    else if (_columnType.Contains("decimal") || _columnType.Contains("numeric") || _columnType.Contains("int"))
                                        _columnsValue += (Base.Fun.fun.IsNumeric(dt.Rows[DataRow_i][i].ToString()) ? dt.Rows[DataRow_i][i].ToString() : "null") + ",";
                                    else
                                        _columnsValue += "N'" + dt.Rows[DataRow_i][i].ToString().Replace("'", "''") + "',";
                                }
                            }
                        }
                        if (!string.IsNullOrEmpty(_columnsValue))
                        {
                            list.Add("INSERT INTO [" + TableName + "] (" + fieldnames + ")VALUES(" + _columnsValue.TrimEnd(',') + ")");
                        }
                    }
                }
            }


            // An empty table, or one whose only column is pk, returns an empty list.
            return list;
        }
        #endregion
    }
}
