namespace Base.DataBase
{
    /// <summary>
    /// 各数据库实现类（MsSql、MySql、SQLite、OldDb、Oracle）的标记接口。
    /// Oracle 实现尚无成员，所以接口不声明成员；外观类 Base.DataBase.DataBase 按数据库类型分派。
    /// </summary>
    public interface DataBaseInterface
    {
    }
}
