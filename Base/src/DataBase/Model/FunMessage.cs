/*
 * Holds descriptive text about one database function: its name, urn, schema, type and creation
 * time. Every field starts as an empty string, and the properties read and write them directly
 * with no checks, so a getter returns null only if a caller assigns null.
 */
namespace Base.DataBase.Model
{
    /// <summary>
    /// 方法
    /// </summary>
    public class FunMessage
    {
        private string name = "";
        /// <summary>
        /// 方法名
        /// </summary>
        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        private string urn = "";
        /// <summary>
        /// 方法名称
        /// </summary>
        public string Urn
        {
            set { urn = value; }
            get { return urn; }
        }

        private string schema = "";
        /// <summary>
        /// 架构
        /// </summary>
        public string Schema
        {
            set { schema = value; }
            get { return schema; }
        }

        private string funtype = "";
        /// <summary>
        /// 方法类型
        /// </summary>
        public string FunType
        {
            set { funtype = value; }
            get { return funtype; }
        }

        /// <summary>
        /// The creation time is kept as a string with no format imposed.
        /// </summary>
        private string createdata = "";
        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateData
        {
            set { createdata = value; }
            get { return createdata; }
        }
    }
}
