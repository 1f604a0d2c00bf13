namespace Base.DataBase.Model
{
    /// <summary>
    /// 索引字段对象
    /// </summary>
    public class IndexWord
    {
        private string name = "";
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        private string descending = "";
        /// <summary>
        /// 排序方式 ASC 升序，DESC 降序
        /// </summary>
        public string Descending
        {
            set { descending = value; }
            get { return descending; }
        }

        private string isincluded = "";
        /// <summary>
        /// 是否为包含列
        /// </summary>
        public string IsIncluded
        {
            set { isincluded = value; }
            get { return isincluded; }
        }
    }
}
