/*
 * Runs SQL text and stored procedures through a DbHelper and returns affected-row counts, scalars,
 * DataTables, readers, new identity values or mapped objects. Every data method follows one path:
 * CreateSql or CreateProc builds the command and calls OpenConn, which takes a connection from the
 * helper and, in transaction mode, joins the command to one shared transaction. The helper then
 * executes the command. A failure is caught, its message is stored in ErrMessage and it is
 * optionally logged. The command's parameters are then cleared and the command disposed. For
 * MySQL, CreateSql first rewrites T-SQL-style brackets, @-parameters and "top N" into MySQL
 * syntax. In transaction mode, Dispose commits or rolls back depending on ErrMessage.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using Base.Error;
using static Base.DataBase.Difference;
using System.Reflection;
using Base.Fun;
namespace Base.Conn
{
	public class Database : IDisposable
	{
		/// <summary>
		/// Supplies connections, commands, parameters and execution. Close and Dispose set it to
		/// null, so after either one the data methods fail until ModiySQL installs a new helper.
		/// </summary>
		private DbHelper dbHelper;
		private DbConnection conn;
		private bool _sqlTransaction;        //使用sql事务，这样只需要关闭一次conn，否则要关闭多次
		/// <summary>
		/// Created the first time OpenConn runs in transaction mode, then attached to every later
		/// command; Dispose commits or rolls it back and sets it to null again.
		/// </summary>
		private DbTransaction sqlTran;        //sql事务

        /// <summary>
        /// 更改当前连接字符串
        /// </summary>
        public void ModiySQL(string str)
        {
            // Replaces the whole helper rather than editing it; the current conn and any
            // transaction already begun are left untouched.
            dbHelper = new DbHelper(str);
        }

        /// <summary>
        /// 返回当前SQLManager用的连接字符串
        /// </summary>
        /// <returns></returns>
        public string ViewSQL()
        {
            return dbHelper.SqlLinkStr;
        }
        public string ViewSQLConnectionString()
        {
            return dbHelper.ConnectionString;
        }
        /// <summary>
        /// 返回当前使用的是什么类型的SQL数据库[SQLSERVER、SQLITE、MYSQL、ORACLE...]
        /// </summary>
        /// <returns></returns>
        public DataBaseType GetSQL()
        {
            return dbHelper.ProviderName;
        }

        /// <summary>
        /// Set in every constructor from the WriteSqlError app setting: only the exact value "no"
        /// turns logging off, any other value keeps it on.
        /// </summary>
        bool WriteError = true;
        /// <summary>
        /// Passed with every log entry to Error.WriteError; empty unless a constructor or
        /// SetWebPath sets it.
        /// </summary>
        string WebPath = "";
		/// <summary>
		/// Cleared at the start of each data method and set to the exception message when that call
		/// fails, so it reflects only the most recent call; Dispose reads it to choose between
		/// commit and rollback.
		/// </summary>
		public string ErrMessage = "";

		#region 构造函数

        //空的构造
		public Database()
		{
			dbHelper = new DbHelper();
            WriteError = Base.Fun.fun.getapp("WriteSqlError") == "no" ? false : true;
		}
        //指定是否使用事务的构造
        public Database(bool sqlTransaction)
        {
            // Only the constructors taking a bool enable transaction mode; all others leave
            // _sqlTransaction false, so every command runs without a transaction.
            _sqlTransaction = sqlTransaction;
            dbHelper = new DbHelper();
            WriteError = Base.Fun.fun.getapp("WriteSqlError") == "no" ? false : true;
        }

        //指定SQL连接字符串的构造
		public Database(string SqlLinkStr)
		{
			dbHelper = new DbHelper(SqlLinkStr);
            WriteError = Base.Fun.fun.getapp("WriteSqlError") == "no" ? false : true;
		}
        //指定SQL连接字符串的构造
        public Database(string SqlLinkStr,bool sqlTransaction)
        {
            _sqlTransaction = sqlTransaction;
            dbHelper = new DbHelper(SqlLinkStr);
            WriteError = Base.Fun.fun.getapp("WriteSqlError") == "no" ? false : true;
        }

        //指定数据库类型的构造
		public Database(string SqlLinkStr, string SqlDataBaseType)
		{
			dbHelper = new DbHelper(SqlLinkStr, SqlDataBaseType);
            WriteError = Base.Fun.fun.getapp("WriteSqlError") == "no" ? false : true;
		}
        //指定数据库类型的构造
        public Database(string SqlLinkStr, string SqlDataBaseType, bool sqlTransaction)
        {
            _sqlTransaction = sqlTransaction;
            dbHelper = new DbHelper(SqlLinkStr, SqlDataBaseType);
            WriteError = Base.Fun.fun.getapp("WriteSqlError") == "no" ? false : true;
        }

		public Database(string SqlLinkStr, string SqlDataBaseType, string WebPath)
		{
			dbHelper = new DbHelper(SqlLinkStr, SqlDataBaseType);
            WriteError = Base.Fun.fun.getapp("WriteSqlError") == "no" ? false : true;
			this.WebPath = WebPath;
		}

        public Database(string SqlLinkStr, string SqlDataBaseType, string WebPath,bool sqlTransaction)
        {
            _sqlTransaction = sqlTransaction;
            dbHelper = new DbHelper(SqlLinkStr, SqlDataBaseType);
            WriteError = Base.Fun.fun.getapp("WriteSqlError") == "no" ? false : true;
            this.WebPath = WebPath;
        }

        public void SetWebPath(string WebPath)
        {
            this.WebPath = WebPath;
        }

        private void OpenConn()
        {
            // Every command build calls this, so conn is replaced by whatever the helper returns
            // on each call.
            conn = dbHelper.CreateConnection();
            // Begins the transaction only once, when none exists yet, so all later commands of
            // this instance share the same sqlTran until Dispose ends it.
            if (_sqlTransaction && sqlTran == null)//2016-9-11增加异常独立事务
            {
                sqlTran = conn.BeginTransaction();
            }
        }

		#endregion

        /// <summary>
        /// 打开数据库连接
        /// 如果要手动控制连接打开关闭,需要使用Open聚Close方法,此时Database类的任何用于数据操作的方法都不会自动控制连接而只操作当前连接的状态
        /// 使用引用类型包括DataSet,DataTable,List等
        /// Database类也实现了IDisposable接口,可以使用using
        /// 允许的情况下请手动关闭
        /// </summary>
        /// <returns>是否连接成功</returns>
        public bool Open()
        {
            bool i = false;
            // Replaces conn with the helper's connection and opens it if it is not open yet;
            // unlike OpenConn it begins no transaction.
            conn = dbHelper.CreateConnection();
            //打开数据库
            if (conn.State != ConnectionState.Open) conn.Open();
            //判断是否打开
            if (this.conn.State == ConnectionState.Open)
            {
                // Reports success by reading the state after the open attempt, not by trusting
                // that Open did not throw; an exception from conn.Open is not caught here and
                // reaches the caller.
                i = true;
            }
            else
            {
                i = false;
            }
            return i;
        }

        /// <summary>
        /// 关闭数据库连接
        /// 如果要手动控制连接打开关闭,需要使用Open聚Close方法,此时Database类的任何用于数据操作的方法都不会自动控制连接而只操作当前连接的状态
        /// 使用引用类型包括DataSet,DataTable,List等
        /// Database类也实现了IDisposable接口,可以使用using
        /// 允许的情况下请手动关闭
        /// </summary>
        public void Close()
        {
            // Closes the connection without committing or rolling back sqlTran, and drops the
            // helper, so this instance needs ModiySQL before it can run anything again.
            this.ErrMessage = "";
            dbHelper = null;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                this.conn.Close();
            }
        }

        //2016-9-11增加异常独立事务
        public void Dispose()
        {
            // The helper is dropped first; the transaction is finished only while the connection
            // is still open, because commit and rollback need a live connection.
            dbHelper = null;
            if (this.conn != null && this.conn.State == ConnectionState.Open)
            {
                if (_sqlTransaction && sqlTran != null)
                {
                    // Commit or rollback rests on whether the last operation left a message, e.g.
                    // a failed ExeSql followed by a successful GetData clears it and the
                    // transaction commits.
                    if (this.ErrMessage.Length > 0)//2016-9-11
                    {
                        sqlTran.Rollback();
                    }
                    else
                    {
                        sqlTran.Commit();
                    }
                    sqlTran.Dispose();
                    sqlTran = null;
                }
                this.conn.Close();
            }
            // Cleared last so a reused instance starts with no stale error.
            this.ErrMessage = "";
        }

		#region 操作方法

		/// <summary>
		/// 执行一条不返回结果的ＳＱＬ语句。
		/// </summary>
		/// <param name="sql">要执行的ＳＱＬ语句。</param>
		/// <returns>返回是否执行成功</returns>
        public int RunSql(string sql)
		{
            // The cast passes a null array rather than an array holding one null, so no parameters
            // are attached.
            return RunSql(sql, (DbParameter[])null); ;
		}

         /// <summary>
        /// 执行一条不返回结果的ＳＱＬ语句。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        public int RunSql(string sql, params DbParameter[] ps)
        {
            // Unlike GetNewID, the command is built outside the try, so an exception while
            // building it or opening the connection is not caught here and reaches the caller.
            this.ErrMessage = "";
            int rst = 0;
            //打开连接
            DbCommand dbCmd = CreateSql(ref sql,ps);
            //执行语句
            try
            {
                // Returns the affected-row count from the helper; on failure rst stays 0, which
                // callers cannot tell apart from "no rows changed" without checking ErrMessage.
                rst = dbHelper.ExecuteNonQuery(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    // Only the exception is logged here; ExeSql, GetData, GetValue and GetRowCount
                    // also log the SQL text and parameter values.
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                // Detaching the parameters lets the caller reuse the same DbParameter objects in
                // another command, since ADO.NET providers such as SqlClient reject a parameter
                // that still belongs to another collection.
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();
            }
            return rst;
        }
        public int RunSql_List(string sql, List<DbParameter> ps)
        {
            // A null list becomes a null array, so the call runs with no parameters instead of
            // failing on ToArray.
            return RunSql(sql,ps==null?null:ps.ToArray());
        }

        /// <summary>
        /// 运行制定的存储过程。
        /// </summary>
        /// <param name="procName">要执行的存储过程名。</param>
        /// <returns>返回查询所得的数据表。</returns>
        public DataTable RunProcToDataTable(string procName)
        {
            return RunProcToDataTable(procName, (DbParameter[])null);
        }
        public DataTable RunProcToDataTable(string procName, params DbParameter[] ps)
        {
            // Same pattern as RunSql, but the text is a procedure name built by CreateProc, so no
            // MySQL rewriting happens.
            this.ErrMessage = "";
            //创建存储过程结构
            DbCommand dbCmd = CreateProc(procName,ps);
            DataTable dt = new DataTable();

            //执行存储过程
            try
            {
                // If execution throws, dt stays the empty table created above, so callers get zero
                // rows rather than null on failure.
                dt = dbHelper.ExecuteDataTable(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();
            }
            return dt;
        }
        public DataTable RunProcToDataTable_List(string procName,List<DbParameter> ps)
        {
            return RunProcToDataTable(procName, ps == null ? null : ps.ToArray());
        }

        /// <summary>
        /// 运行制定的存储过程。
        /// </summary>
        /// <param name="procName">要执行的存储过程名。</param>
        public void RunProc(string procName)
        {
            RunProc(procName, (DbParameter[])null);
        }
        public void RunProc(string procName, params DbParameter[] ps)
        {
            this.ErrMessage = "";
            //创建存储过程结构
            DbCommand dbCmd = CreateProc(procName, ps);

            //执行存储过程
            try
            {
                // The affected-row count is discarded; success can be judged only by ErrMessage
                // being empty.
                dbHelper.ExecuteNonQuery(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();
            }
        }
        public void RunProc_List(string procName, List<DbParameter> ps)
        {
            RunProc(procName,ps==null?null:ps.ToArray());
        }
        public object RunProcForObject(string procName)
        {
            return RunProcForObject(procName, (DbParameter[])null);
        }
        public object RunProcForObject(string procName, params DbParameter[] ps)
        {
            this.ErrMessage = "";
            //创建存储过程结构
            DbCommand dbCmd = CreateProc(procName,ps);
            object rst = null;

            //执行存储过程
            try
            {
                // Returns the helper's scalar result, or null when execution threw.
                rst = dbHelper.ExecuteScalar(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();
            }
            return rst;
        }
        public object RunProcForObject_List(string procName, List<DbParameter> ps)
        {
            return RunProcForObject(procName,ps==null?null:ps.ToArray());
        }
        public DbDataReader RunProcToReader(string procName)
        {
            return RunProcToReader(procName, (DbParameter[])null);
        }
        public DbDataReader RunProcToReader(string procName,params DbParameter[] ps)
        {
            this.ErrMessage = "";
            DbCommand dbCmd = CreateProc(procName,ps);
            DbDataReader dr = null;

            try
            {
                // The command is disposed in finally while the reader is returned; the reader is
                // null when execution threw.
                dr = dbHelper.ExecuteReader(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();
            }

            return dr;
        }
        public DbDataReader RunProcToReader_List(string procName, List<DbParameter> ps)
        {
            return RunProcToReader(procName,ps==null?null:ps.ToArray());
        }

		/// <summary>
		/// 创建一个查询用的存储过程(不带存储过程参数)。
		/// </summary>
		/// <param name="procName">要执行的存储过程名。</param>
		/// <returns>返回创建所得的数据库命令变量流</returns>
		private DbCommand CreateProc(string procName)
		{
			// Builds a procedure command with no parameters; the cast selects the array overload
			// with a null array.
			return CreateProc(procName, (DbParameter[])null);
		}

		/// <summary>
		/// 创建一个查询用的存储过程(带存储过程参数)。
		/// </summary>
		/// <param name="procName">要执行的存储过程名。</param>
		/// <param name="parameter">要执行的存储过程名字，以及存储过程的参数。</param>
		/// <returns>返回创建所得的数据库命令变量流</returns>
		private DbCommand CreateProc(string procName, params DbParameter[] ps)
		{
			// Procedure names are passed as they are, with none of the MySQL text rewriting
			// CreateSql applies.
			DbCommand dbCmd = dbHelper.CreateProcCommand(procName);
            this.OpenConn();
            dbCmd.Connection = conn;
			dbCmd.CommandType = CommandType.StoredProcedure;
			// Only commands built after OpenConn has begun sqlTran join it; without transaction
			// mode sqlTran stays null and this is skipped.
			if (this._sqlTransaction && sqlTran != null)//使用事务的话创建command时要加入事务
			{
				dbCmd.Transaction = sqlTran;
			}

			// A null array adds nothing; otherwise the caller's parameter objects themselves are
			// added, which is why each data method clears them again afterwards.
			if (ps != null)
			{
				dbCmd.Parameters.Clear();
                dbCmd.Parameters.AddRange(ps);
			}
			return dbCmd;
		}

		#endregion

        // T-SQL "select [distinct] top N ..." has no MySQL form: "top N" goes, and "limit N" ends that
        // select (at its closing bracket, a ';' or the end of the text); quoted text is left alone.
        private static string MySqlTop(string sql)
        {
            // Group 2 is the "top N " text to remove and group 3 the number N; the optional
            // distinct stays before group 2 and so is kept.
            System.Text.RegularExpressions.MatchCollection ms = System.Text.RegularExpressions.Regex.Matches(sql, @"\bselect\s+(distinct\s+)?(top\s+(\d+)\s+)", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Works from the last match backwards, so edits later in the string leave the indices
            // of earlier matches valid.
            for (int m = ms.Count - 1; m >= 0; m--)
            {
                System.Text.RegularExpressions.Group g = ms[m].Groups[2];
                // An even count of pieces means an odd number of quotes precede the match, so it
                // lies inside a string literal and is skipped, e.g. "where a='select top 1 x'".
                if (sql.Substring(0, g.Index).Split('\'').Length % 2 == 0) continue;
                // Scans from just after "top N " and stops at the bracket closing the enclosing
                // subquery, at a ';' outside brackets, or at the end of the text, ignoring
                // characters inside quotes.
                int depth = 0, end = g.Index + g.Length;
                bool quote = false;
                for (; end < sql.Length; end++)
                {
                    char c = sql[end];
                    if (c == '\'') quote = !quote;
                    else if (quote) continue;
                    else if (c == '(') depth++;
                    else if ((c == ')' && --depth < 0) || (c == ';' && depth == 0)) break;
                }
                // Example: "select * from (select top 3 id from t) a" becomes "select * from
                // (select id from t limit 3) a", and "select top 5 id from t" becomes "select id
                // from t limit 5".
                sql = sql.Substring(0, g.Index) + sql.Substring(g.Index + g.Length, end - g.Index - g.Length).TrimEnd() + " limit " + ms[m].Groups[3].Value + sql.Substring(end);
            }
            return sql;
        }
        private DbCommand CreateSql(ref string procName)
        {
            return CreateSql(ref procName, (DbParameter[])null);
        }
        private DbCommand CreateSql(ref string procName,params DbParameter[] ps)
        {
            // Only MySQL text is rewritten; every other provider gets the SQL exactly as given.
            if (DataBaseType.MySql==dbHelper.ProviderName)
            {
                // Splitting on single quotes makes even-indexed pieces the text outside literals,
                // e.g. "a='[x]' and [b]" gives pieces "a=", "[x]" and " and [b]", and only the
                // first and third are rewritten.
                string[] ss = procName.Split('\'');
                for (int i = 0; i < ss.Length; i++)
                {
                    if (i % 2 == 0)//只替换非单引号内的内容
                    {
                        // Square-bracket identifiers become backtick identifiers, e.g. [name]
                        // becomes `name`.
                        ss[i] = ss[i].Replace("[", "`").Replace("]", "`");
                        if (ps != null && ps.Length > 0)
                        {
                            foreach (DbParameter pm in ps)
                            {
                                // Each parameter's name minus its first character is re-prefixed
                                // with '?', e.g. a parameter named "@id" turns "@id" in the text
                                // into "?id"; the replacement is a plain substring match.
                                if(ss[i].Contains("@"))
                                    ss[i] = ss[i].Replace("@" + pm.ParameterName.Substring(1), "?" + pm.ParameterName.Substring(1));
                            }
                        }
                    }
                }
                // The rewritten text is written back through ref, so callers log the MySQL form in
                // ErrMessageAdd.
                procName = MySqlTop(string.Join("'", ss));

            }
            // Must run after the rewrite so the command receives the final text; OpenConn follows,
            // so each command gets the current connection and transaction.
            DbCommand dbCmd = dbHelper.CreateSqlsCommand(procName);
            this.OpenConn();
            dbCmd.Connection = conn;
            dbCmd.CommandType = CommandType.Text;
            if (this._sqlTransaction && sqlTran!=null)//使用事务的话创建command时要加入事务
            {
                dbCmd.Transaction = sqlTran;
            }

            if (ps != null)
            {
                dbCmd.Parameters.Clear();
                dbCmd.Parameters.AddRange(ps);
            }
            return dbCmd;
        }

        /// <summary>
        /// 返回一条记录
        /// </summary>
        /// <param name="sql">返回一条记录的ＳＱＬ语句。</param>
        /// <returns>返回查询的一条记录。</returns>
        public DataRow GetRow(string sql)
        {
            return GetRow(sql, (DbParameter[])null);
        }

        /// <summary>
        /// 返回一条记录
        /// </summary>
        /// <param name="sql">返回一条记录的ＳＱＬ语句。</param>
        /// <returns>返回查询的一条记录。</returns>
        public DataRow GetRow(string sql,params DbParameter[] ps)
        {
            // Returns the first row of the result, or null when the query fails or returns no
            // rows.
            DataTable dat = GetData(sql,ps);
            if (dat != null && dat.Rows.Count > 0)
                return GetData(sql,ps).Rows[0];
            else
                return null;
        }
        public DataRow GetRow_List(string sql, List<DbParameter> ps)
        {
            return GetRow(sql,ps==null?null:ps.ToArray());
        }

        /// <summary>
        /// 执行插入ＳＱＬ语句，返回成语后的ＩＤ
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public object GetNewID(string sql)
        {
            return GetNewID(sql, (DbParameter[])null);
        }
        /// <summary>
        /// 执行插入ＳＱＬ语句，返回成语后的ＩＤ
        /// </summary>
        /// <param name="sql"></param>
        public object GetNewID(string sql, params DbParameter[] ps)
        {
            // The whole switch sits inside the try, so unlike the other methods even a failure
            // while building the command is caught, logged and reported through ErrMessage.
            this.ErrMessage = "";
            DbCommand dbCmd = null;
            object rst = null;
            try
            {
                switch (dbHelper.ProviderName)
                {
                    case DataBaseType.SqlServer:
                        // The identity query is appended to the caller's insert and runs as a
                        // second statement of the same command, so ExecuteScalar returns the id
                        // the insert produced, e.g. "insert into t(a) values(1)" plus ";select
                        // SCOPE_IDENTITY();".
                        sql += ";select SCOPE_IDENTITY();";
                        dbCmd = CreateSql(ref sql, ps);
                        rst = dbHelper.ExecuteScalar(dbCmd);
                        break;
                    case DataBaseType.SqLite:
                        sql += ";select last_insert_rowid();";
                        dbCmd = CreateSql(ref sql, ps);
                        rst = dbHelper.ExecuteScalar(dbCmd);
                        break;
                    case DataBaseType.MySql:
                        // The appended text also passes through the MySQL rewrite in CreateSql,
                        // which changes only bracket identifiers, parameter prefixes and "top N".
                        sql += ";select @@IDENTITY;";
                        dbCmd = CreateSql(ref sql, ps);
                        rst = dbHelper.ExecuteScalar(dbCmd);
                        break;
                    default:
                        dbCmd = CreateSql(ref sql, ps);
                        // Other providers hand the command to the helper's returnID, which
                        // receives ErrMessage by reference.
                        rst = dbHelper.returnID(dbCmd,ref ErrMessage);
                        break;
                }
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(this.ErrMessageAdd(sql, ps), WebPath);//写错误日志
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                if (dbCmd != null)
                {
                    dbCmd.Parameters.Clear();
                    dbCmd.Dispose();
                }
            }

            if (rst != null)
            {
                return rst;
            }
            // A failed insert or a null result returns an empty string rather than null.
            return "";
        }
        /// <summary>
        /// 执行插入ＳＱＬ语句，返回成语后的ＩＤ
        /// </summary>
        /// <param name="sql"></param>
        public object GetNewID_List(string sql,List<DbParameter> ps)
        {
            return GetNewID(sql,ps==null?null:ps.ToArray());
        }

        /// <summary>
        /// 执行一个不返回结果的ＳＱＬ语句
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        /// <returns>返回是否执行成功</returns>
        public bool ExeSql(string sql)
        {
            return ExeSql(sql, (DbParameter[])null);
        }
        /// <summary>
        /// 执行一个不返回结果的ＳＱＬ语句
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        public bool ExeSql(string sql, params DbParameter[] ps)
        {
            this.ErrMessage = "";
            bool rst = false;
            // Built outside the try, so a failure while creating the command or connection reaches
            // the caller instead of returning false.
            DbCommand dbCmd = CreateSql(ref sql, ps);

            try
            {
                dbHelper.ExecuteNonQuery(dbCmd);
                // True means only that execution did not throw, even if no rows were affected.
                rst = true;
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(this.ErrMessageAdd(sql, ps), WebPath);//写错误日志
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();

            }
            return rst;
        }
        public bool ExeSql_List(string sql,List<DbParameter> ps)
        {
            return ExeSql(sql,ps==null?null:ps.ToArray());
        }

        /// <summary>
        /// 执行查询ＳＱＬ语句，返回查询后的数据表。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        /// <returns>返回查询所得的数据表。</returns>
        public DataTable GetData(string sql)
        {
            return GetData(sql, (DbParameter[])null);
        }
        /// <summary>
        /// 执行查询ＳＱＬ语句，返回查询后的数据表。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        public DataTable GetData(string sql, params DbParameter[] ps)
        {
            this.ErrMessage = "";
            // On failure the returned table is the empty one created below, never null from this
            // method itself.
            DbCommand dbCmd = CreateSql(ref sql, ps);
            DataTable dt = new DataTable();

            try
            {
                dt = dbHelper.ExecuteDataTable(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(this.ErrMessageAdd(sql, ps), WebPath);//写错误日志
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();

            }
            return dt;
        }
        public DataTable GetData_List(string sql,List<DbParameter> ps)
        {
            return GetData(sql,ps==null?null:ps.ToArray());
        }

        /// <summary>
        /// 运行查询，返回Ｔ类型的链表。
        /// <code>
        ///  GetModelList(tp_Users).Execute('select * from users')
        /// </code>
        /// </summary>
        /// <typeparam name="Ｔ">要运行的查询语句。</typeparam>
        /// <returns>返回制定类型链表。</returns>
        public List<T> GetModelList<T>(string sql) where T : new()
        {
            // A typed local is needed because a bare null would match both the array and the List
            // overload.
            DbParameter[] ps = null;
            return GetModelList<T>(sql,ps);
        }
        public List<T> GetModelList<T>(string sql,params DbParameter[] ps) where T : new()
        {
            // Runs the query through GetData, so failures surface as an empty list plus
            // ErrMessage; the table is disposed once it has been mapped.
            DataTable dt = GetData(sql,ps);
            List<T> rstList = DataTable2Model<T>(dt);
            dt.Dispose();
            return rstList;
        }
        public List<T> GetModelList<T>(string sql, List<DbParameter> ps) where T : new()
        {
            return GetModelList<T>(sql,ps==null?null:ps.ToArray());
        }

        /// <summary>
        /// 运行查询，返回Ｔ类型的链表第一条记录
        /// <code>
        ///  GetModelList(tp_Users).Execute('select * from users')
        /// </code>
        /// </summary>
        /// <typeparam name="Ｔ">要运行的查询语句。</typeparam>
        /// <returns>返回制定类型</returns>
        public T GetModel<T>(string sql) where T : new()
        {
            DbParameter[] ps = null;
            return GetModel<T>(sql, ps);
        }
        public T GetModel<T>(string sql,params DbParameter[]  ps) where T : new()
        {
            DataTable dt = GetData(sql,ps);
            // With no rows, or after a failed query, a default-constructed T is returned rather
            // than null.
            T t = new T();
            if (dt.Rows.Count > 0)
            {
                t = DataRow2Model<T>(dt.Rows[0]);
            }
            dt.Dispose();
            return t;
        }
        public T GetModel<T>(string sql, List<DbParameter> ps) where T : new()
        {
            return GetModel<T>(sql,ps==null?null:ps.ToArray());
        }


        /// <summary>
        /// 执行查询ＳＱＬ语句，返回查询后的Reader。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        /// <returns>返回查询所得的Reader。</returns>
        public IDataReader GetDr(string sql)
        {
            return GetDr(sql, (DbParameter[])null);
        }
        /// <summary>
        /// 执行查询ＳＱＬ语句，返回查询后的Reader。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        public IDataReader GetDr(string sql, params DbParameter[] ps)
        {
            this.ErrMessage = "";
            // Same shape as RunProcToReader but for SQL text, so the MySQL rewrite applies.
            DbCommand dbCmd =  CreateSql(ref sql, ps);
            IDataReader dr = null;

            try
            {
                dr = dbHelper.ExecuteReader(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();
            }

            return dr;
        }
        public IDataReader GetDr_List(string sql, List<DbParameter> ps)
        {
            return GetDr(sql,ps==null?null:ps.ToArray());
        }

        /// <summary>
        /// 运行查询ＳＱＬ语句，返回查询后的首值。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        /// <returns>返回查询所得首的值。</returns>
        public object GetValue(string sql)
        {
            return GetValue(sql, (DbParameter[])null);
        }
        /// <summary>
        /// 运行查询ＳＱＬ语句，返回查询后的首值。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        public object GetValue(string sql, params DbParameter[] ps)
        {
            this.ErrMessage = "";
            DbCommand dbCmd = CreateSql(ref sql, ps);
            object obj = null;
            try
            {
                obj = dbHelper.ExecuteScalar(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(this.ErrMessageAdd(sql, ps), WebPath);//写错误日志
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();

            }
            // A null scalar, including one after a failure, comes back as an empty string rather
            // than null.
            if (obj != null)
                return obj;

            return "";
        }
        public object GetValue_List(string sql,List<DbParameter> ps)
        {
            return GetValue(sql,ps==null?null:ps.ToArray());
        }

        /// <summary>
        /// 执行查询ＳＱＬ语句，返回受影响的行数。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        /// <returns>返回查询所得的表行数。</returns>
        public int GetRowCount(string sql)
        {
            return GetRowCount(sql,(DbParameter[])null);
        }
        /// <summary>
        /// 执行查询ＳＱＬ语句，返回受影响的行数。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        public int GetRowCount(string sql, params DbParameter[] ps)
        {
            this.ErrMessage = "";
            DbCommand dbCmd = CreateSql(ref sql, ps);
            int i=0;

            try
            {
                // Returns the affected-row count from ExecuteNonQuery, not the number of rows a
                // select would return; on failure it stays 0.
                i = dbHelper.ExecuteNonQuery(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(this.ErrMessageAdd(sql, ps), WebPath);//写错误日志
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();

            }
            return i;
        }
        public int GetRowCount_List(string sql,List<DbParameter> ps)
        {
            return GetRowCount(sql,ps==null?null:ps.ToArray());
        }

        /// <summary>
        /// 执行查询ＳＱＬ语句，返回查询后的Reader。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        /// <returns>返回查询所得的Reader。</returns>
        public DbDataReader ExecuteReader(string sql)
        {
            return ExecuteReader(sql, (DbParameter[])null);
        }
        /// <summary>
        /// 执行查询ＳＱＬ语句，返回查询后的Reader。
        /// </summary>
        /// <param name="sql">要执行的ＳＱＬ语句。</param>
        public DbDataReader ExecuteReader(string sql, params DbParameter[] ps)
        {
            // Same pattern as GetDr but typed as DbDataReader.
            this.ErrMessage = "";
            DbDataReader dr = null;
            DbCommand dbCmd = CreateSql(ref sql, ps);

            try
            {
                dr = dbHelper.ExecuteReader(dbCmd);
            }
            catch (Exception e)
            {
                this.ErrMessage = e.Message;
                if (WriteError)
                {
                    Base.Error.Error.WriteError(e, WebPath);//写错误日志
                }
            }
            finally
            {
                if (dbCmd.Connection.State != ConnectionState.Closed)
                {
                    dbCmd.Connection.Close();
                    dbCmd.Connection.Dispose();
                }
                dbCmd.Parameters.Clear();
                dbCmd.Dispose();
            }

            return dr;
        }
        public DbDataReader ExecuteReader_List(string sql,List<DbParameter> ps)
        {
            return ExecuteReader(sql,ps==null?null:ps.ToArray());
        }

		/// <summary>
		/// 根据参数创建一个DbParameter。
		/// </summary>
		/// <returns>返回创建所得的参数。</returns>
		public DbParameter CreateParameter()
		{
			// Parameter creation is delegated to the helper so each parameter matches the current
			// provider.
			return dbHelper.CreateParameter();
		}

		/// <summary>
		/// 根据参数创建一个DbParameter。
		/// </summary>
		/// <param name="value">指定参数名。</param>
		/// <param name="value">指定参数值。</param>
		/// <returns>返回创建所得的参数。</returns>
		public DbParameter CreateParameter(string name, object value)
		{
			return dbHelper.CreateParameter(name, value);
		}

		/// <summary>
		/// 根据参数创建一个DbParameter
		/// </summary>
		/// <param name="value">指定参数名。</param>
		/// <param name="value">指定参数值。</param>
		/// <param name="value">指定参数类型。</param>
		/// <returns>返回创建所得的参数。</returns>
		public DbParameter CreateParameter(string name, object value, DbType dbType)
		{
			return dbHelper.CreateParameter(name, value, dbType);
		}

		/// <summary>
		/// 根据参数创建一个DbParameter。
		/// </summary>
		/// <param name="value">指定参数名。</param>
		/// <param name="value">指定参数类型。</param>
		/// <param name="value">指定参数大小。</param>
		/// <returns>返回创建所得的参数。</returns>
		public DbParameter CreateParameter(string name, DbType dbType, int size)
		{
			// A name with type and size but no value always yields an output parameter.
			return CreateParameter(name, null, dbType, size, ParameterDirection.Output);
		}

		/// <summary>
		/// 根据参数创建一个DbParameter。
		/// </summary>
		/// <param name="value">指定参数名。</param>
		/// <param name="value">指定参数值。</param>
		/// <param name="value">指定参数类型。</param>
		/// <param name="value">指定参数大小。</param>
		/// <returns>返回创建所得的参数。</returns>
		public DbParameter CreateParameter(string name, string value, DbType dbType, int size)
		{
			// The cast to object routes the call to the object overload instead of back to this
			// one.
			return CreateParameter(name, (object)value, dbType, size);
		}

        /// <summary>
        /// 根据参数创建一个DbParameter。
        /// </summary>
        /// <param name="value">指定参数名。</param>
        /// <param name="value">指定参数值。</param>
        /// <param name="value">指定参数类型。</param>
        /// <param name="value">指定参数大小。</param>
        /// <returns>返回创建所得的参数。</returns>
        public DbParameter CreateParameter(string name, object value, DbType dbType, int size)
        {
            return dbHelper.CreateParameter(name, value, dbType, size);
        }

		/// <summary>
		/// 根据参数创建一个DbParameter。
		/// </summary>
		/// <param name="value">指定参数名。</param>
		/// <param name="value">指定参数值。</param>
		/// <param name="value">指定参数类型。</param>
		/// <param name="value">指定参数大小。</param>
		/// <param name="value">指定参数方向。</param>
		/// <returns>返回创建所得的参数。</returns>
		public DbParameter CreateParameter(string name, object value, DbType dbType, int size, ParameterDirection Direction)
		{
			return dbHelper.CreateParameter(name, value, dbType, size, Direction);
		}

        /// <summary>
        /// Maps each row to a new T by writing every writable public property whose name matches a
        /// column; unmatched properties and DBNull values keep their defaults, and an empty table
        /// gives an empty list.
        /// </summary>
        public static List<T> DataTable2Model<T>(DataTable dt) where T : new()
        {
            List<T> rstlist = new List<T>();
            Dictionary<string, string> tcc = new Dictionary<string, string>();
            //读取表格有的列
            foreach (DataColumn dc in dt.Columns)
            {
                // DataTable column names are unique, so Add never meets a duplicate key; the key
                // check below is case-sensitive, so a property must match the column name's casing
                // exactly.
                tcc.Add(dc.ColumnName, dc.ColumnName);//不存在就加入列到列字典
            }
            //读取内容
            foreach (DataRow dr in dt.Rows)
            {
                T emp = new T();
                // The property list is fetched again for every row; an empty table therefore
                // performs no reflection at all.
                PropertyInfo[] pro = emp.GetType().GetProperties();
                //读取属性
                foreach (PropertyInfo p in pro)
                {
                    //匹配列有的属性,且不为空
                    if (tcc.ContainsKey(p.Name) && DBNull.Value != dr[p.Name] && p.CanWrite)
                    {
                        // Nullable properties are converted to their underlying type, e.g. a long
                        // column value 7 assigned to an int? property goes through
                        // Convert.ChangeType(7L, typeof(int)); an impossible conversion throws to
                        // the caller.
                        p.SetValue(emp, Convert.ChangeType(dr[p.Name], Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType), null);
                    }
                }
                rstlist.Add(emp);
            }
            return rstlist;
        }

        /// <summary>
        /// Single-row form of DataTable2Model with the same matching and conversion rules; it reads
        /// column names through the row's own table.
        /// </summary>
        public static T DataRow2Model<T>(DataRow dr) where T : new()
        {
            T rst = new T();
            Dictionary<string, string> tcc = new Dictionary<string, string>();

            //读取表格有的列
            foreach (DataColumn dc in dr.Table.Columns)
            {
                tcc.Add(dc.ColumnName, dc.ColumnName);//不存在就加入列到列字典
            }
            //读取属性
            foreach (PropertyInfo p in rst.GetType().GetProperties())
            {
                //匹配列有的属性
                if (p.CanWrite && tcc.ContainsKey(p.Name) && DBNull.Value != dr[p.Name])
                {
                    p.SetValue(rst, Convert.ChangeType(dr[p.Name], Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType), null);
                }
            }
            return rst;
        }

        private string ErrMessageAdd(string Sql, DbParameter[] ps)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Sql);
            if (ps != null)
            {
                foreach (DbParameter p in ps)
                {
                    sb.Append("\r\n" + p.ParameterName + " = " + (p.Value == null ? "" : p.Value.ToString()));
                }
            }
            return sb.ToString();
        }
    }
}
