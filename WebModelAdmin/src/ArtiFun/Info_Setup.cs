/*
 * Holds per-column attachment settings as strings, and InfoSetupCategory extends them with a
 * column name and depth. Both constructors set field type, type and column ID; only the
 * five-argument one also sets IsAlone and IsExpand.
 */
using System;

namespace Web.Model.Admin.ArtiFun
{
    #region 4、[-----::FILE设置::-----子集]
    public partial class Info_Setup
    {
        public Info_Setup() { }

        public Info_Setup(string fieldtype, string type, string classid, string isalone, string isexpand)
        {
            this.fieldtype = fieldtype;
            this.type = type;
            this.classid = classid;
            this.isalone = isalone;
            this.isexpand = isexpand;
        }
        /// <summary>
        /// IsAlone and IsExpand stay "" here rather than "0", so a check for "0" will not match an
        /// unset value.
        /// </summary>
        public Info_Setup(string fieldtype, string type, string classid)
        {
            this.fieldtype = fieldtype;
            this.type = type;
            this.classid = classid;
        }

        /// <summary>
        /// fieldtype starts "", while type and classid start at "0".
        /// </summary>
        private string fieldtype = "";
        private string type = "0";
        private string classid = "0";
        private string isalone = "";
        private string isexpand = "";

        /// <summary>附标题
        /// </summary>	
        public string FieldType
        {
            get { return this.fieldtype; }
            set { this.fieldtype = value; }
        }
        /// <summary>类型及附件编码
        /// </summary>	
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        /// <summary>栏目ID,如果为"0",即为通用
        /// </summary>	
        public string ClassID
        {
            get { return this.classid; }
            set { this.classid = value; }
        }
        /// <summary>打开后是否,单独显示
        /// </summary>	
        public string IsAlone
        {
            get { return this.isalone; }
            set { this.isalone = value; }
        }
        /// <summary>是否启用扩展
        /// </summary>	
        public string IsExpand
        {
            get { return this.isexpand; }
            set { this.isexpand = value; }
        }
    }
    #endregion

    public partial class InfoSetupCategory : Info_Setup
    {
        private string classname = "";
        private string depth = "";
        /// <summary>
        /// Only this parameterless constructor exists, because base constructors are not inherited.
        /// Depth is held as text, so "10" sorts before "9" in a string comparison.
        /// </summary>
        public InfoSetupCategory() { }


        public string ClassName
        {
            get { return this.classname; }
            set { this.classname = value; }
        }
        public string Depth
        {
            get { return this.depth; }
            set { this.depth = value; }
        }

    }
}
