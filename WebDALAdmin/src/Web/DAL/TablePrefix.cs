/*
 * Supplies table names for data access: GetTableName returns the given name unchanged, and the
 * protected prefix helper returns an empty string.
 */
using Base.Conn;

namespace Web.DAL
{
    /// <summary>
    /// TablePrefix的摘要说明
    /// </summary>
    public class TablePrefix
    {
        protected static string GetTablePrefix()
        {
            string sTablePrefix;
            sTablePrefix = "";
            return sTablePrefix;
        }
        /// <summary>
        /// 得到表名称
        /// </summary>
        public static string GetTableName(string TableName)
        {
            // A null name comes back as null.
            return TableName;
        }
    }
}
