/*
 * Manages full-text indexing for one table and column on a Base.Conn.Database connection, choosing
 * its work by the engine that GetSQL() reports. SQL Server statements go through OnSqlServer,
 * which binds TableName, ColumnName and the catalog name as @t, @c and @k. MySQL work goes through
 * OnMySql against the FULLTEXT rows in information_schema. Any other engine passes through both
 * helpers without any statement being run. Set TableName and ColumnName before calling an
 * operation. On SQL Server the catalog from Create must exist before TableCreate names it, and the
 * table's full-text index must exist before TableAddColumn adds a column to it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.DataBase.Model;
using static Base.DataBase.Difference;

namespace Base.DataBase
{
    /// <summary>
    /// 全文检索（默认连接）。SQL Server：全文目录 VelbeVio_FullText 与表的全文索引；
    /// MySQL：每个字段一个 FULLTEXT 索引（FT_字段名），对应 Difference.FullText 生成的 MATCH(字段) AGAINST；
    /// 其它数据库没有全文检索：IsOpen 为 false，其余操作不做事。
    /// </summary>
    public class FullText
    {
        internal const string IndexPrefix = "FT_";
        private const string CatalogName = "VelbeVio_FullText";
        /// <summary>
        /// Connection given to the internal constructor. When it is null, Use opens a new
        /// connection for each call and disposes it afterwards. A shared connection is never
        /// disposed here.
        /// </summary>
        private Base.Conn.Database shared;

        /// <summary>表名</summary>
        public string TableName { get; set; } = "";
        /// <summary>字段名</summary>
        public string ColumnName { get; set; } = "";

        public FullText()
        {
        }

        //使用给定的连接（不关闭它）
        internal FullText(Base.Conn.Database db)
        {
            shared = db;
        }

        /// <summary>
        /// Runs f on the shared connection or a new one. The finally block disposes only a
        /// connection Use created itself, even when f throws.
        /// </summary>
        private T Use<T>(Func<Base.Conn.Database, T> f)
        {
            Base.Conn.Database db = shared ?? new Base.Conn.Database();
            try
            {
                return f(db);
            }
            finally
            {
                if (shared == null)
                    db.Dispose();
            }
        }

        //只在 SQL Server 上执行；参数 @t 表名、@c 字段名、@k 全文目录名
        private void OnSqlServer(string sql)
        {
            // The && short-circuits, so ExeSql runs only when the engine is SqlServer. All three
            // parameters are bound even when the statement uses fewer of them, and the bool result
            // is discarded.
            Use(db => db.GetSQL() == DataBaseType.SqlServer && db.ExeSql(sql, db.CreateParameter("@t", TableName), db.CreateParameter("@c", ColumnName), db.CreateParameter("@k", CatalogName)));
        }

        private void OnMySql(Action<Base.Conn.Database> a)
        {
            Use(db =>
            {
                if (db.GetSQL() == DataBaseType.MySql)
                    a(db);
                // This return value only fits Use's Func signature.
                return true;
            });
        }

        //MySQL：表中（含当前字段的）FULLTEXT 索引名
        private DataTable MySqlIndexes(Base.Conn.Database db, bool column)
        {
            // DISTINCT is needed because statistics holds one row per indexed column of each
            // index. When column is false, @c is still bound but not filtered on, so every
            // FULLTEXT index on the table is listed.
            return db.GetData("select distinct index_name from information_schema.statistics where table_schema=database() and table_name=@t and index_type='FULLTEXT'" + (column ? " and column_name=@c" : ""),
                db.CreateParameter("@t", TableName), db.CreateParameter("@c", ColumnName));
        }

        private void MySqlDrop(bool column)
        {
            OnMySql(db =>
            {
                // Each listed index is dropped whole, so with column true a multi-column FULLTEXT
                // index that includes ColumnName is dropped too.
                foreach (DataRow dr in MySqlIndexes(db, column).Rows)
                    db.ExeSql("alter table [" + TableName + "] drop index [" + dr[0] + "]");
            });
        }

        /// <summary>
        /// 数据库是否支持全文检索
        /// </summary>
        public bool IsOpen()
        {
            return Use(db =>
            {
                switch (db.GetSQL())
                {
                    // isnull turns a null property into 0, so ToString never meets null. Any value
                    // other than "1" counts as not installed.
                    case DataBaseType.SqlServer: return db.GetValue("select isnull(FULLTEXTSERVICEPROPERTY('IsFullTextInstalled'),0)").ToString() == "1";
                    case DataBaseType.MySql: return true;
                    default: return false;
                }
            });
        }

        /// <summary>
        /// 表中可全文检索的字段（字符与文本类型）：Name、IsFullTextIndexed（1 已建索引）
        /// </summary>
        public DataTable ListColumn()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Name", typeof(string));
            dt.Columns.Add("IsFullTextIndexed", typeof(int));
            Use(db =>
            {
                // A null column list is treated as empty. Only columns whose DataWordType.Kind is
                // nvarchar_string or ntext are listed, with IsFullTextIndexed set to 1 or 0 from
                // the Word flag.
                foreach (Word w in new DataBase(db).ReadDataBase(TableName) ?? new List<Word>())
                {
                    DataWordType.WordType k = DataWordType.Kind(w.TypeName, w.Xscale);
                    if (k == DataWordType.WordType.nvarchar_string || k == DataWordType.WordType.ntext)
                        dt.Rows.Add(w.ColName, w.IsFulltextindexed ? 1 : 0);
                }
                return true;
            });
            return dt;
        }

        public void Enable()
        {
            OnSqlServer("exec sp_fulltext_database 'enable'");
        }

        /// <summary>
        /// 表的全文索引已没有字段时删除它（SQL Server）
        /// </summary>
        public void Disable()
        {
            OnSqlServer("if exists(select 1 from sys.fulltext_indexes where object_id=object_id(@t)) and not exists(select 1 from sys.fulltext_index_columns where object_id=object_id(@t)) exec sp_fulltext_table @t,'drop'");
        }

        /// <summary>
        /// 创建全文目录
        /// </summary>
        public void Create()
        {
            OnSqlServer("if not exists(select 1 from sys.fulltext_catalogs where name=@k) exec sp_fulltext_catalog @k,'create'");
        }

        /// <summary>
        /// 为表建立全文索引（以主键为唯一索引）
        /// </summary>
        public void TableCreate()
        {
            // sp_fulltext_table needs a unique key index, so the primary key's index name is
            // looked up into @i. The whole block is skipped when the table already has a full-text
            // index.
            OnSqlServer("if not exists(select 1 from sys.fulltext_indexes where object_id=object_id(@t)) begin declare @i sysname; select @i=name from sys.indexes where object_id=object_id(@t) and is_primary_key=1; exec sp_fulltext_table @t,'create',@k,@i end");
        }

        public void TableAddColumn()
        {
            OnSqlServer("exec sp_fulltext_column @t,@c,'add'");
            OnMySql(db =>
            {
                // An index named FT_ plus the column is added only when no FULLTEXT index covers
                // ColumnName yet, so repeated calls create no duplicate.
                if (MySqlIndexes(db, true).Rows.Count == 0)
                    db.ExeSql("alter table [" + TableName + "] add fulltext index [" + IndexPrefix + ColumnName + "] ([" + ColumnName + "])");
            });
        }

        public void TableDropColumn()
        {
            OnSqlServer("exec sp_fulltext_column @t,@c,'drop'");
            MySqlDrop(true);
        }

        public void TableActivate()
        {
            OnSqlServer("exec sp_fulltext_table @t,'activate'");
        }

        public void Start_Full()
        {
            OnSqlServer("exec sp_fulltext_table @t,'start_full'");
        }

        /// <summary>
        /// 删除表的全文索引
        /// </summary>
        public void TableDrop()
        {
            OnSqlServer("if exists(select 1 from sys.fulltext_indexes where object_id=object_id(@t)) exec sp_fulltext_table @t,'drop'");
            // On MySQL every FULLTEXT index on the table is dropped, not only those with the FT_
            // prefix.
            MySqlDrop(false);
        }
    }
}
