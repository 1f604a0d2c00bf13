/*
 * Caches SQL query results, single values, XML-loaded tables and arbitrary objects in the
 * process-wide MemoryCache.Default, so every Cache instance sees the same entries. Each read
 * checks the store first and records in IsCache whether it hit. On a miss, getrows and GetValue
 * open a Base.Conn.Database for one query and store the result with an absolute expiry, while
 * GetFile stores a table that stays until its files change. Tables are returned as copies, so
 * callers cannot alter the cached one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Caching;

namespace Base.Cache
{
    /// <summary>
    /// 数据缓存（MemoryCache，按秒过期；秒数不大于 0 时不缓存）
    /// </summary>
    public class Cache : IDisposable
    {
        /// <summary>
        /// Static and shared with any other code using MemoryCache.Default, so keys must be unique
        /// across the process.
        /// </summary>
        private static readonly MemoryCache Store = MemoryCache.Default;
        private bool _IsCache;

        /// <summary>最近一次读取是否来自缓存</summary>
        public bool IsCache
        {
            get { return _IsCache; }
        }

        private static void Set(string key, object value, int seconds)
        {
            // A null value or a duration of zero or less stores nothing, so the next read misses
            // and runs the query again.
            if (value == null || seconds <= 0) return;
            Store.Set(key, value, DateTimeOffset.Now.AddSeconds(seconds));
        }

        /// <summary>
        /// value 为 null 时取出缓存对象（没有时为 null）；否则把 value 缓存 seconds 秒并返回它
        /// </summary>
        public object GetObject(string key, object value, int seconds)
        {
            if (value == null)
            {
                value = Store.Get(key);
                _IsCache = value != null;
                return value;
            }
            Set(key, value, seconds);
            return value;
        }

        /// <summary>缓存的 SQL 查询结果（返回副本）</summary>
        public DataTable getrows(string key, string sql, int seconds)
        {
            DataTable dt = Store.Get(key) as DataTable;
            _IsCache = dt != null;
            if (dt == null)
            {
                using (Base.Conn.Database db = new Base.Conn.Database())
                {
                    // A failed query leaves an empty table here, and that empty table is cached
                    // like any other result.
                    dt = db.GetData(sql) ?? new DataTable();
                }
                Set(key, dt, seconds);
            }
            return dt.Copy();
        }

        /// <summary>缓存的 SQL 单值（没有时为 ""）</summary>
        public string GetValue(string key, string sql, int seconds)
        {
            object o = Store.Get(key);
            _IsCache = o != null;
            if (o == null)
            {
                using (Base.Conn.Database db = new Base.Conn.Database())
                {
                    o = db.GetValue(sql);
                }
                // Null and DBNull become "", which is not null, so an empty result is cached too.
                o = o == null || o == DBNull.Value ? "" : o.ToString();
                Set(key, o, seconds);
            }
            return o.ToString();
        }

        /// <summary>由架构文件和数据文件（DataTable.WriteXmlSchema/WriteXml）读出的表，按文件修改时间缓存</summary>
        public DataTable GetFile(string key, string schemaFile, string dataFile)
        {
            schemaFile = Base.IO.File.Plain(schemaFile);
            dataFile = Base.IO.File.Plain(dataFile);
            DataTable dt = Store.Get(key) as DataTable;
            _IsCache = dt != null;
            if (dt == null)
            {
                dt = new DataTable();
                dt.ReadXmlSchema(schemaFile);
                // The data file is optional, and it is monitored only if it exists now, so
                // creating it later does not evict the entry.
                if (System.IO.File.Exists(dataFile)) dt.ReadXml(dataFile);
                List<string> files = new List<string> { schemaFile };
                if (System.IO.File.Exists(dataFile)) files.Add(dataFile);
                CacheItemPolicy policy = new CacheItemPolicy();
                policy.ChangeMonitors.Add(new HostFileChangeMonitor(files));
                // There is no time limit: the entry stays until a monitored file changes or the
                // entry is removed.
                Store.Set(key, dt, policy);
            }
            return dt.Copy();
        }

        /// <summary>删除一个缓存</summary>
        public void clear(string key)
        {
            Store.Remove(key);
        }

        /// <summary>清空全部缓存</summary>
        public static void RemoveAllCache()
        {
            List<string> keys = new List<string>();
            // Removes every entry in the default cache, including entries stored by other code.
            foreach (KeyValuePair<string, object> e in Store) keys.Add(e.Key);
            foreach (string k in keys) Store.Remove(k);
        }

        public void Dispose()
        {
        }
    }
}
