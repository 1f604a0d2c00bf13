/*
 * Holds one group heading for model fields: an order, a title, a system flag and a layout ID, all
 * strings.
 */
namespace Web.Model.Admin.Content
{
    /// <summary>[模型字段栏目管理]- 内容字段管理
    ///[模型字段栏目管理]- 内容字段管理
    ///修改记录
    ///创建时间:2010-9-15 14:19:10
    ///(自动生成)
    /// </summary>
    public partial class Model_Field_Class
    {
        public Model_Field_Class() { }
        /// <summary>
        /// The parameter order is orderid, title, issys, then LayoutID; all are strings, so a
        /// misordered call still compiles.
        /// </summary>
        public Model_Field_Class(string orderid, string title, string issys, string LayoutID)
        {
            this.orderid = orderid;
            this.title = title;
            this.isSys = issys;
            this.layoutid = LayoutID;
        }

        /// <summary>
        /// orderid and title start as "", while isSys and layoutid start at "0".
        /// </summary>
        private string orderid = "";

        /// <summary>
        /// </summary>	
        public string OrderID
        {
            // OrderID is text, so "10" sorts before "9" unless it is parsed.
            get { return this.orderid; }
            set { this.orderid = value; }
        }

        private string title = "";

        /// <summary>
        /// </summary>	
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        private string isSys = "0";

        /// <summary>
        /// </summary>	
        public string IsSys
        {
            get { return this.isSys; }
            set { this.isSys = value; }
        }
        private string layoutid = "0";

        /// <summary>
        /// </summary>	
        public string LayoutID
        {
            get { return this.layoutid; }
            set { this.layoutid = value; }
        }
    }
}
