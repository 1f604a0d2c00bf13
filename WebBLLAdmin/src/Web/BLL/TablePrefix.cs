/*
 * Resolves a table name by passing it straight to Web.DAL.TablePrefix.GetTableName and returning
 * that result.
 */
namespace Web.BLL
{
    /// <summary>
    /// 表名(前缀为空)，转发到Web.DAL.TablePrefix
    /// </summary>
    public class TablePrefix
    {
        public static string GetTableName(string TableName)
        {
            return Web.DAL.TablePrefix.GetTableName(TableName);
        }
    }
}
