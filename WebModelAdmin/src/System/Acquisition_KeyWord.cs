/*
 * Holds one acquisition keyword rule pairing an old title with a new title, plus an ID, an order
 * key and a count. Every member is a string that starts empty.
 */
namespace Web.Model.Admin.System
{
    /// <summary>
    /// 采集关键字实体类
    /// </summary>
    public class Acquisition_KeyWord
    {
        private string id = "";
        private string oldtitle = "";
        private string newtitle = "";
        /// <summary>
        /// The order key is text, so ordinal string sorting puts "10" before "2"; parse it first if
        /// numeric order is needed.
        /// </summary>
        private string orderid = "";
        /// <summary>
        /// A count held as text; empty means none was set, and nothing here checks that it is a
        /// number.
        /// </summary>
        private string num = "";

        /// <summary>
        /// 采集关键字的ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 采集之前的标题
        /// </summary>
        public string OldTitle
        {
            get { return oldtitle; }
            set { oldtitle = value; }
        }

        /// <summary>
        /// 采集之后的标题
        /// </summary>
        public string NewTitle
        {
            get { return newtitle; }
            set { newtitle = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public string OrderID
        {
            get { return orderid; }
            set { orderid = value; }
        }

        /// <summary>
        /// 替换次数
        /// </summary>
        public string Num
        {
            get { return num; }
            set { num = value; }
        }
    }
}
