/*
 * Carries one attachment entry as string properties with defaults, plus InfoCategory, which adds a
 * column name to the same data. The seven-argument constructor fills every field except Num, which
 * starts at "0" and changes only through its property.
 */
using System;

namespace Web.Model.Admin.ArtiFun
{
    #region 8、[-----::内容-File::-----子集]
    public partial class Info
    {
        public Info() { }

        /// <summary>
        /// All seven parameters are strings, so a swapped pair such as classid and fieldtype
        /// compiles without warning.
        /// </summary>
        public Info(string id, string type, string classid, string fieldtype, string title, string url, string orders)
        {
            this.id = id;
            this.type = type;
            this.classid = classid;
            this.fieldtype = fieldtype;
            this.title = title;
            this.url = url;
            this.orders = orders;
        }

        /// <summary>
        /// Unlike the other ID fields here, id starts empty rather than "0", so an unset Id reads
        /// as "".
        /// </summary>
        private string id = "";
        private string type = "0";
        private string classid = "0";
        private string fieldtype = "0";
        private string title = "";
        private string url = "";
        private string orders = "0";

        private string num = "0";


        /// <summary>附件ID
        /// </summary>	
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }
        /// <summary>附件分类
        /// </summary>	
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        /// <summary>栏目ID
        /// </summary>	
        public string ClassID
        {
            get { return this.classid; }
            set { this.classid = value; }
        }
        /// <summary>附标题
        /// </summary>	
        public string FieldType
        {
            get { return this.fieldtype; }
            set { this.fieldtype = value; }
        }
        /// <summary>名称
        /// </summary>	
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }
        /// <summary>附件的链接地址
        /// </summary>	
        public string Url
        {
            get { return this.url; }
            set { this.url = value; }
        }
        /// <summary>
        /// </summary>	
        public string Orders
        {
            get { return this.orders; }
            set { this.orders = value; }
        }
        public string Num
        {
            get { return this.num; }
            set { this.num = value; }
        }
    }
    #endregion

    public partial class InfoCategory : Info
    {
        private string classname = "";
        /// <summary>
        /// C# does not inherit constructors, so InfoCategory has only this parameterless one, and
        /// the base values are filled through the inherited properties after creation.
        /// </summary>
        public InfoCategory() { }

        public string ClassName
        {
            get { return this.classname; }
            set { this.classname = value; }
        }
    }
}
