/*
 * Collects what is read for one field from an Excel sheet: the field name, a type string, a
 * static-content flag, the Model_Field it maps to, and three option lists. HtmlnoJoin and
 * Intelligent, declared alongside in the Model_FieldOption namespace, shape two of those lists: an
 * HtmlnoJoin groups a count, a grouping flag and its own Option list, and an Intelligent pairs a
 * value with a name. Every list and the Model_Field start as new empty objects, so the getters
 * return non-null values until a setter assigns null.
 */
using System.Collections.Generic;

namespace Web.Model.Admin.Content
{
    #region 模型字段-EXCEL解析管理类
    /// <summary>内容字段-EXCEL解析管理类
    ///</summary>
    public partial class Model_FieldExcel
    {
        /// <summary>EXCEL文件的字段名称
        /// </summary>	
        private string fieldname = "";
        public string FieldName
        {
            get { return this.fieldname; }
            set { this.fieldname = value; }
        }

        /// <summary>类型
        /// </summary>	
        private string fieldtype = "";
        public string FieldType
        {
            get { return this.fieldtype; }
            set { this.fieldtype = value; }
        }

        /// <summary>内容是否静态
        /// 这里指明此字段是否需要转为静态文字，一般情况下不需要修改此值
        /// </summary>	
        private bool isstatic = true;
        /// <summary>
        /// IsStatic starts true, so a new object treats its content as static until it is set to
        /// false.
        /// </summary>
        public bool IsStatic
        {
            get { return this.isstatic; }
            set { this.isstatic = value; }
        }

        /// <summary>
        /// This starts as a new Model_Field from its parameterless constructor, so its FieldID,
        /// ModelID and other unset strings are null, not "".
        /// </summary>
        private Model_Field mf = new Model_Field();
        public Model_Field MF
        {
            get { return mf; }
            set { this.mf = value; }
        }


        /// <summary>
        /// This is written as Model_FieldOption.Option because Option lives in Model_FieldOption, a
        /// child namespace of this one.
        /// </summary>
        private List<Model_FieldOption.Option> fieldvalue_Option = new List<Model_FieldOption.Option>();
        public List<Model_FieldOption.Option> FieldValue_Option
        {
            get { return this.fieldvalue_Option; }
            set { this.fieldvalue_Option = value; }
        }


        private List<Model_FieldOption.Intelligent> fieldvalue_Intelligent = new List<Model_FieldOption.Intelligent>();
        public List<Model_FieldOption.Intelligent> FieldValue_Intelligent
        {
            get { return this.fieldvalue_Intelligent; }
            set { this.fieldvalue_Intelligent = value; }
        }



        private List<Model_FieldOption.HtmlnoJoin> fieldvalue_HtmlnoJoin = new List<Model_FieldOption.HtmlnoJoin>();
        public List<Model_FieldOption.HtmlnoJoin> FieldValue_HtmlnoJoin
        {
            get { return this.fieldvalue_HtmlnoJoin; }
            set { this.fieldvalue_HtmlnoJoin = value; }
        }
    }
    #endregion
}

// 内容字段类别-小项目
namespace Web.Model.Admin.Content.Model_FieldOption
{
        public class HtmlnoJoin
        {
            /// <summary>条数
            /// </summary>
            private int i;
            public int I
            {
                get { return this.i; }
                set { this.i = value; }
            }

            /// <summary>是否分组
            /// </summary>
            private bool isgroup;
            public bool IsGroup
            {
                get { return this.isgroup; }
                set { this.isgroup = value; }
            }

            /// <summary>项目列表
            /// </summary>
            private List<Option> optionList = new List<Option>();
            public List<Option> OptionList
            {
                get { return this.optionList; }
                set { this.optionList = value; }
            }
        }

        public class Intelligent
        {
            /// <summary>值
            /// </summary>
            private string _value = "";
            /// <summary>
            /// The lower-case value and name properties are spelled differently from Option's Text
            /// and Value, so code moving data between the two maps them by hand.
            /// </summary>
            public string value
            {
                get { return this._value; }
                set { this._value = value; }
            }

            /// <summary>内容
            /// </summary>
            private string _name = "";
            public string name
            {
                get { return this._name; }
                set { this._name = value; }
            }
        }

}
