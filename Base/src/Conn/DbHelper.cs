/*
 * Builds ADO.NET connections, commands, parameters and data adapters for one configured database
 * through the DbProviderFactory chosen by the provider name. The constructors resolve a connection
 * name or a raw connection string into ConnectionString, ProviderName and the factory, and Init
 * must run before any other member. CreateConnection keeps one open connection per instance, and
 * Ready attaches it to any command that has no open connection yet. The execute methods all go
 * through Ready, so the commands of one instance share that connection and any transaction begun
 * on it. Parameter overloads chain into one another, each adding one more setting.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using static Base.DataBase.Difference;

namespace Base.Conn
{
    /// <summary>
    /// 按连接的 providerName 经 DbProviderFactories 创建连接、命令与参数。
    /// 每个实例只持有一个连接，Database 的事务因此在各命令间复用同一连接。
    /// </summary>
    public class DbHelper
    {
        /// <summary>
        /// Set once in Init; every command, parameter and adapter of this instance comes from it,
        /// so they all match the same provider.
        /// </summary>
        private DbProviderFactory factory;
        /// <summary>
        /// The single connection shared by every command this instance executes; null until the
        /// first CreateConnection call.
        /// </summary>
        private DbConnection conn;

        /// <summary>构造时给出的连接名或连接字符串</summary>
        public string SqlLinkStr { get; private set; }
        /// <summary>实际使用的连接字符串（{app} 已换成站点目录）</summary>
        public string ConnectionString { get; private set; }
        /// <summary>数据库类型</summary>
        public DataBaseType ProviderName { get; private set; }

        //默认连接 VelbeVio
        public DbHelper() : this("VelbeVio")
        {
        }

        //web.config 中的连接名；不是连接名时当作连接字符串，数据库类型取默认连接的
        public DbHelper(string SqlLinkStr)
        {
            // Kept as given, even when it was null or empty and the default name is used for the
            // lookup below.
            this.SqlLinkStr = SqlLinkStr;
            // Null or empty falls back to the default connection name, so new DbHelper("") behaves
            // like new DbHelper().
            ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[string.IsNullOrEmpty(SqlLinkStr) ? "VelbeVio" : SqlLinkStr];
            if (cs != null)
                Init(cs.ConnectionString, cs.ProviderName);
            else
                Init(SqlLinkStr, Base.Fun.fun.GetProviderName("VelbeVio"));
        }

        //连接字符串与提供程序名（如 MySql.Data.MySqlClient）
        public DbHelper(string SqlLinkStr, string ProviderInvariantName)
        {
            // The string is taken as a connection string directly, with no web.config lookup.
            this.SqlLinkStr = SqlLinkStr;
            Init(SqlLinkStr, ProviderInvariantName);
        }

        /// <summary>
        /// Shared by all constructors; it must finish before CreateConnection or CreateCommand,
        /// which use factory and ConnectionString.
        /// </summary>
        private void Init(string connectionString, string provider)
        {
            // An entry with no providerName, or an empty argument, is treated as SQL Server.
            if (string.IsNullOrEmpty(provider))
                provider = "System.Data.SqlClient";
            // Lets file-based databases be configured relative to the site folder, e.g. "Data
            // Source={app}App_Data\a.db" becomes a path under
            // AppDomain.CurrentDomain.BaseDirectory; a null connection string becomes "".
            ConnectionString = (connectionString ?? "").Replace("{app}", AppDomain.CurrentDomain.BaseDirectory);
            ProviderName = GetDataBaseType(provider);
            // GetFactory throws when the invariant name is not registered, so a bad provider name
            // fails at construction rather than at first use.
            factory = DbProviderFactories.GetFactory(provider);
        }

        /// <summary>
        /// 返回本实例的连接（已打开）；连接被关闭后重新建立
        /// </summary>
        public DbConnection CreateConnection()
        {
            // An open connection is returned unchanged. A closed or broken one, including one a
            // caller disposed, is replaced, so callers may close it without breaking later calls.
            if (conn == null || conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken)
            {
                // Dispose the old object first so a broken connection does not linger before it is
                // replaced.
                if (conn != null)
                    conn.Dispose();
                conn = factory.CreateConnection();
                conn.ConnectionString = ConnectionString;
                conn.Open();
            }
            // The same object each call until it closes; a transaction started on it covers every
            // command run through this instance.
            return conn;
        }

        public DbCommand CreateSqlsCommand(string sql)
        {
            return CreateCommand(sql, CommandType.Text);
        }

        public DbCommand CreateProcCommand(string procName)
        {
            return CreateCommand(procName, CommandType.StoredProcedure);
        }

        private DbCommand CreateCommand(string text, CommandType type)
        {
            // The command has no connection yet; Ready attaches one when it is executed.
            DbCommand cmd = factory.CreateCommand();
            cmd.CommandText = text;
            cmd.CommandType = type;
            return cmd;
        }

        private DbCommand Ready(DbCommand cmd)
        {
            // A command already bound to an open connection, possibly with a transaction, keeps
            // it; only unbound or closed ones get this instance's connection.
            if (cmd.Connection == null || cmd.Connection.State != ConnectionState.Open)
                cmd.Connection = CreateConnection();
            return cmd;
        }

        public int ExecuteNonQuery(DbCommand cmd)
        {
            return Ready(cmd).ExecuteNonQuery();
        }

        public object ExecuteScalar(DbCommand cmd)
        {
            return Ready(cmd).ExecuteScalar();
        }

        public DataTable ExecuteDataTable(DbCommand cmd)
        {
            // The adapter leaves an already open connection open after Fill, so the shared
            // connection stays usable.
            DataTable dt = new DataTable();
            using (DbDataAdapter da = factory.CreateDataAdapter())
            {
                da.SelectCommand = Ready(cmd);
                da.Fill(dt);
            }
            return dt;
        }

        /// <summary>
        /// 读出的数据已在内存中，读取器不占用连接，连接关闭后仍可读，期间也可在同一连接上执行别的命令
        /// </summary>
        public DbDataReader ExecuteReader(DbCommand cmd)
        {
            // The rows are first copied into a DataTable, so the returned DataTableReader holds no
            // connection resources.
            return ExecuteDataTable(cmd).CreateDataReader();
        }

        /// <summary>
        /// 执行插入后在同一连接（与事务）上取 @@IDENTITY（Access 等不支持批语句的数据库）
        /// </summary>
        public object returnID(DbCommand cmd, ref string ErrMessage)
        {
            try
            {
                // The insert and the identity query must share one connection and transaction,
                // because @@IDENTITY is scoped to the session that did the insert.
                Ready(cmd).ExecuteNonQuery();
                using (DbCommand id = CreateSqlsCommand("select @@IDENTITY"))
                {
                    // Copy the insert's connection and transaction; without the transaction,
                    // providers that require it on every command would reject the query.
                    id.Connection = cmd.Connection;
                    id.Transaction = cmd.Transaction;
                    return id.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                // The message is handed back through ErrMessage and the exception is still
                // rethrown, so callers get both.
                ErrMessage = e.Message;
                throw;
            }
        }

        public DbParameter CreateParameter()
        {
            return factory.CreateParameter();
        }

        public DbParameter CreateParameter(string name, object value)
        {
            DbParameter p = factory.CreateParameter();
            p.ParameterName = name;
            // Null becomes DBNull.Value, because providers send nothing for a null Value and
            // reject the parameter.
            p.Value = value ?? DBNull.Value;
            return p;
        }

        public DbParameter CreateParameter(string name, object value, DbType dbType)
        {
            // Each longer overload builds on the shorter one, so name and value handling stay the
            // same across all of them.
            DbParameter p = CreateParameter(name, value);
            p.DbType = dbType;
            return p;
        }

        public DbParameter CreateParameter(string name, object value, DbType dbType, int size)
        {
            DbParameter p = CreateParameter(name, value, dbType);
            p.Size = size;
            return p;
        }

        public DbParameter CreateParameter(string name, object value, DbType dbType, int size, ParameterDirection direction)
        {
            DbParameter p = CreateParameter(name, value, dbType, size);
            p.Direction = direction;
            return p;
        }
    }
}
