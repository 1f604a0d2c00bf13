/*
 * Holds one description entry for a database object: the object's type and name, the entry's name
 * and its text. All four are strings that start empty.
 */
namespace Base.DataBase.Model
{
    /// <summary>
    /// 字段说明对象
    /// </summary>
    public class WordDes
    {
        private string objtype = "";
        /// <summary>
        /// 对象类型
        /// </summary>
        public string ObjType
        {
            set { objtype = value; }
            get { return objtype; }
        }

        private string objname = "";
        /// <summary>
        /// 对象名称
        /// </summary>
        public string ObjName
        {
            set { objname = value; }
            get { return objname; }
        }

        private string name = "";
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        /// <summary>
        /// The leading underscore keeps this field apart from the setter's implicit value keyword.
        /// </summary>
        private string _value = "";
        /// <summary>
        /// 数据表字段说明
        /// </summary>
        public string Value
        {
            set { _value = value; }
            get { return _value; }
        }
    }
}
