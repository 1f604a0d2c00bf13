/*
 * Exposes one set of schema operations (tables, columns, defaults, descriptions, indexes, backup
 * and restore) for any supported database. The constructor picks an implementation class from the
 * connection's database type. Every public member forwards to it by method name and argument count
 * through Call, using reflection because the marker interface declares nothing. The facade and its
 * implementation share one Base.Conn.Database, which Dispose closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Base.DataBase.Model;
using static Base.DataBase.Difference;

namespace Base.DataBase
{
    /// <summary>
    /// 数据库结构操作的外观类：按连接的数据库类型交给 MsSql、MySql、SQLite、OldDb、Oracle 下的实现类。
    /// 各实现类的公共方法同名同参，DataBaseInterface 不声明成员，所以按方法名与参数个数反射调用；
    /// 实现类没有的方法（Oracle）返回默认值。
    /// </summary>
    public class DataBase : IDisposable
    {
        /// <summary>
        /// Shared with the implementation class; closing it through Dispose ends both.
        /// </summary>
        private Base.Conn.Database db;
        /// <summary>
        /// Chosen once in the constructor and never replaced.
        /// </summary>
        private DataBaseInterface provider;

        //默认连接 VelbeVio
        public DataBase() : this(new Base.Conn.Database())
        {
        }

        //连接名
        public DataBase(string SqlLink) : this(new Base.Conn.Database(SqlLink))
        {
        }

        //连接字符串与提供程序名
        public DataBase(string SqlLinkStr, string ProviderName) : this(new Base.Conn.Database(SqlLinkStr, ProviderName))
        {
        }

        //使用给定的连接（Dispose 时关闭它）
        internal DataBase(Base.Conn.Database db)
        {
            this.db = db;
            // Selection happens at construction, so a DataBase always targets the database type
            // its connection had then.
            provider = Provider(db);
        }

        /// <summary>
        /// 按连接的数据库类型创建实现类
        /// </summary>
        internal static DataBaseInterface Provider(Base.Conn.Database db)
        {
            // Maps each database type to its own implementation class.
            switch (db.GetSQL())
            {
                case DataBaseType.SqlServer: return new MsSql.DataBase(db);
                case DataBaseType.MySql: return new MySql.DataBase(db);
                case DataBaseType.SqLite: return new SQLite.DataBase(db);
                case DataBaseType.Access: return new OldDb.DataBase(db);
                // Any type not listed above is routed to the Oracle class.
                default: return new Oracle.DataBase(db);
            }
        }

        private T Call<T>(string name, params object[] args)
        {
            // Public instance and inherited methods are searched in the order GetMethods returns
            // them, and the first one matching name and count is used.
            foreach (MethodInfo m in provider.GetType().GetMethods())
            {
                // Only the count is compared, not the parameter types; arguments that do not fit
                // the chosen method make Invoke throw an ArgumentException.
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    try
                    {
                        // A void method returns null, which casts to object, so the void wrappers
                        // use Call<object>.
                        return (T)m.Invoke(provider, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        // Rethrows the implementation's own exception with its original stack
                        // trace instead of the reflection wrapper.
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
            // No matching method gives the type default, e.g. false for bool, null for string or
            // list, so unsupported operations silently do nothing.
            return default(T);
        }

        public void Dispose()
        {
            // Also closes the connection that was passed to the internal constructor.
            db.Dispose();
        }

        public string CreateDataBase(string DataBaseName) => Call<string>("CreateDataBase", DataBaseName);
        public string ReadName() => Call<string>("ReadName");
        public string MdbIndex(string TableName) => Call<string>("MdbIndex", TableName);
        public bool ExistsMdb(string Mname) => Call<bool>("ExistsMdb", Mname);
        /// <summary>
        /// The result is discarded; these wrappers exist only for the side effect.
        /// </summary>
        public void CreateMdbID(string tableName) => Call<object>("CreateMdbID", tableName);
        public void ModiMdbName(string OldName, string NewName) => Call<object>("ModiMdbName", OldName, NewName);
        public void DeleteMdb(string mname) => Call<object>("DeleteMdb", mname);
        public List<Table> ReadDataBase() => Call<List<Table>>("ReadDataBase");
        public List<Word> ReadDataBase(string TableName) => Call<List<Word>>("ReadDataBase", TableName);
        public bool CreateWord(string mname, string wid, string dataType, string Default) => Call<bool>("CreateWord", mname, wid, dataType, Default);
        public bool DeleteWord(string mname, string wid) => Call<bool>("DeleteWord", mname, wid);
        public void ModiWordName(string TableName, string OldWordName, string NewWordName) => Call<object>("ModiWordName", TableName, OldWordName, NewWordName);
        public void CreateWordDefault(string tableName, string fieldName, string DefaultValue) => Call<object>("CreateWordDefault", tableName, fieldName, DefaultValue);
        public void LengthWord(string mname, string wid, string wtype) => Call<object>("LengthWord", mname, wid, wtype);
        public void DelConstraint(string tableName, string fieldName) => Call<object>("DelConstraint", tableName, fieldName);
        public string ReadDataDescription(string DataBase, string Wid) => Call<string>("ReadDataDescription", DataBase, Wid);
        public void AddDataDescription(string DataBase, string Wid, string Des) => Call<object>("AddDataDescription", DataBase, Wid, Des);
        public void ModiyDataDescription(string DataBase, string Wid, string Des) => Call<object>("ModiyDataDescription", DataBase, Wid, Des);
        public void DelDataDescription(string DataBase, string Wid) => Call<object>("DelDataDescription", DataBase, Wid);
        /// <summary>
        /// Callers can iterate the index lists directly even when the implementation lacks the
        /// method.
        /// </summary>
        public List<TableIndex> ReadIndex(string TableName) => Call<List<TableIndex>>("ReadIndex", TableName) ?? new List<TableIndex>();
        public List<IndexWord> ReadIndexRow(string TableName, string IndexName) => Call<List<IndexWord>>("ReadIndexRow", TableName, IndexName) ?? new List<IndexWord>();
        public void DeleteIndex(string TableName, string IndexName) => Call<object>("DeleteIndex", TableName, IndexName);
        public MdbMessage ReadMdbMessage() => Call<MdbMessage>("ReadMdbMessage");
        public MdbMessage ReadLogMessage() => Call<MdbMessage>("ReadLogMessage");
        public bool Compression() => Call<bool>("Compression");
        public bool BackupDatabase(string TableName, string filename) => Call<bool>("BackupDatabase", TableName, filename);
        public void CopyDataTable(string TableName, DataTable dt) => Call<object>("CopyDataTable", TableName, dt);
        public string ReadAllStoreFunction() => Call<string>("ReadAllStoreFunction");
        public string DataTable2SQLOne(DataTable dt, string TableName, int DataRow_i, Hashtable TableValue) => Call<string>("DataTable2SQLOne", dt, TableName, DataRow_i, TableValue);

        public bool RestoreDataBase(string databasename, string databasefile, ref string errormessage, bool forceRestore)
        {
            // The ref argument travels inside this array, and Invoke writes the callee's new value
            // back into the array slot.
            object[] args = { databasename, databasefile, errormessage, forceRestore };
            bool r = Call<bool>("RestoreDataBase", args);
            // Copies the message the implementation set back to the caller's ref variable.
            errormessage = (string)args[2];
            return r;
        }
    }
}
