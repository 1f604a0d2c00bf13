/*
 * Adds and drops ordinary table indexes on a given connection, building the DDL for each engine
 * from GetSQL().
 */
using System;
using static Base.DataBase.Difference;

namespace Base.DataBase
{
    /// <summary>
    /// 数据表的普通索引（模型列表用的排序索引）
    /// </summary>
    public static class Index
    {
        /// <summary>
        /// 删除索引（不存在时不做事）
        /// </summary>
        public static void Del(Base.Conn.Database db, string TableName, string IndexName)
        {
            // SQL Server tests for the index inside the statement. Other engines first look the
            // name up in ReadIndex, ignoring case, so nothing is sent when the index is absent.
            // SQLite's DROP INDEX takes no ON clause.
            if (db.GetSQL() == DataBaseType.SqlServer)
                db.ExeSql("if exists(select 1 from sys.indexes where name=@n and object_id=object_id(@t)) drop index [" + IndexName + "] on [" + TableName + "]", db.CreateParameter("@n", IndexName), db.CreateParameter("@t", TableName));
            else if (new DataBase(db).ReadIndex(TableName).Exists(i => i.Name.Equals(IndexName, StringComparison.OrdinalIgnoreCase)))
                db.ExeSql("drop index [" + IndexName + "]" + (db.GetSQL() == DataBaseType.SqLite ? "" : " on [" + TableName + "]"));
        }

        /// <summary>
        /// 建立索引：Columns 为键列（如 "[ClassID] asc,[ID] asc"），IncludeColumns 为包含列（只有 SQL Server 支持，其它数据库忽略）
        /// </summary>
        public static void Add(Base.Conn.Database db, string TableName, string IndexName, string Columns, string IncludeColumns)
        {
            // Columns is inserted verbatim. The INCLUDE clause is added only on SQL Server and
            // only when IncludeColumns is non-empty. For example, Columns "[ClassID] asc" with
            // IncludeColumns "[Title]" gives create index [...] on [...] ([ClassID] asc) include
            // ([Title]).
            db.ExeSql("create index [" + IndexName + "] on [" + TableName + "] (" + Columns + ")" + (db.GetSQL() == DataBaseType.SqlServer && !string.IsNullOrEmpty(IncludeColumns) ? " include (" + IncludeColumns + ")" : ""));
        }
    }
}
