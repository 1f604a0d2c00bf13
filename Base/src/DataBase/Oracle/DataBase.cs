namespace Base.DataBase.Oracle
{
    /// <summary>
    /// 数据表公共类
    /// </summary>
    public class DataBase : DataBaseInterface
    {
        private Base.Conn.Database db;
        /// <summary>
        /// 数据表公共类,构造函数
        /// </summary>
        /// <param name="db">数据库操作对象</param>
        public DataBase(Base.Conn.Database db)
        {
            this.db = db;
        }

    }
}
