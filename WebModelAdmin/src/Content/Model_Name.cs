/*
 * Holds a named field entry: field ID, title, type and column ID, as strings that start empty.
 */
using System;

namespace Web.Model.Admin.Content
{
    #region 模型名称
    /// <summary>模型名称</summary>
    public partial class Model_Name
    {
        public Model_Name() { }
        /// <summary>
        /// All four parameters are strings in the order fieldid, title, type, classid, so swapped
        /// arguments compile without warning.
        /// </summary>
        public Model_Name(string fieldid, string title, string type, string classid)
        {
            this.fieldid = fieldid;
            this.title = title;
            this.type = type;
            this.classid = classid;
        }
        private string fieldid = "";

        /// <summary>字段ID
        /// </summary>	
        public string FieldID
        {
            get { return this.fieldid; }
            set { this.fieldid = value; }
        }
        private string title = "";

        /// <summary>名称
        /// </summary>	
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }
        private string type = "";

        /// <summary>类型
        /// </summary>	
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        /// <summary>
        /// classid starts as "", not "0", so an unset column ID is empty here.
        /// </summary>
        private string classid = "";

        /// <summary>栏目ID
        /// </summary>	
        public string ClassID
        {
            get { return this.classid; }
            set { this.classid = value; }
        }
    }
    #endregion
}
