namespace Base.DataBase.Model
{
    /// <summary>
    /// 数据表索引
    /// </summary>
    public class TableIndex
    {
        private string name = "";
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
