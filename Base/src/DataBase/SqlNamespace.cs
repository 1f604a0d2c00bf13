namespace Base.Sql
{
    /// <summary>
    /// SQLite/DataBase.cs 引用 Base.Sql 命名空间，该命名空间中没有其它类型
    /// </summary>
    internal static class SqlNamespace
    {
    }
}
