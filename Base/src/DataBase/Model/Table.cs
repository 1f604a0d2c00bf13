namespace Base.DataBase.Model
{
    /// <summary>
    /// 数据表
    /// </summary>
    public class Table
    {
        private string name = "";
        /// <summary>
        /// 表名
        /// </summary>
        public string Name
        {
            set { name = value; }
            get { return name; }
        }



    }
}
