/*
 * Describes one field of a content model: its names, its type, a default value, and string flags
 * for display, search, sorting and other uses. It is a plain holder of fourteen private strings,
 * each read and written through a same-named property with no validation or conversion. Flags are
 * strings rather than bools, so callers compare text values such as "0". Two flags start at "0",
 * and all other fields start empty.
 */
using System;

namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 字段属性
    /// </summary>
    public class Word
    {
        /// <summary>
        /// 模型编号
        /// </summary>
        private string id = "";
        /// <summary>
        /// 字段中文名称
        /// </summary>
        private string title = "";
        /// <summary>
        /// 字段英文名称
        /// </summary>
        private string wordname = "";
        /// <summary>
        /// 字段类型名
        /// </summary>
        private string type = "";
        /// <summary>
        /// 栏目中显示在前台
        /// </summary>
        private string show = "";
        /// <summary>
        /// 是否作为查询字段
        /// </summary>
        private string search = "";
        /// <summary>
        /// 是否作为排序字段
        /// </summary>
        private string sort = "";
        /// <summary>
        /// 是否为解析函数
        /// </summary>
        private string get = "";
        /// <summary>
        /// 模型编号
        /// </summary>
        private string mdbid = "";
        /// <summary>
        /// 文章字段为栏目属性
        /// </summary>
        private string iscolstat = "";
        /// <summary>
        /// 栏目字段为文章属性
        /// </summary>
        private string isproperty = "";
        /// <summary>
        /// 是否为高级检索
        /// </summary>
        private string isfullsearch = "0";
        /// <summary>
        /// 是否默认字段
        /// </summary>
        private string isdefault = "0";
        /// <summary>
        /// 字段类型为默认的默认值
        /// </summary>
        private string defaultvalue = "";

        /// <summary>
        /// Sets nothing, so each field keeps its initializer. A new Word has IsFullSearch and
        /// IsDefault at "0" and every other property at an empty string.
        /// </summary>
        public Word()
        {
        }
        #region 属性
        /// <summary>
        /// 模型编号
        /// </summary>
        public string Id
        {
            // Each setter stores the value as given, including null. A getter can then return null
            // instead of the empty initial string.
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        /// <summary>
        /// 字段中文名称
        /// </summary>
        public string Title
        {
            set
            {
                this.title = value;
            }
            get
            {
                return this.title;
            }
        }
        /// <summary>
        /// 字段英文名称
        /// </summary>
        public string Wordname
        {
            set
            {
                this.wordname = value;
            }
            get
            {
                return this.wordname;
            }
        }
        /// <summary>
        /// 字段类型名
        /// </summary>
        public string Type
        {
            // Type is only a name string. Nothing here checks it against a fixed set of field
            // types or against DefaultValue.
            set
            {
                this.type = value;
            }
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// 字段为栏目属性
        /// </summary>
        public string IsProperty
        {
            set
            {
                this.isproperty = value;
            }
            get
            {
                return this.isproperty;
            }
        }

        /// <summary>
        /// 栏目字段为文章属性
        /// </summary>
        public string Iscolstat
        {
            set
            {
                this.iscolstat = value;
            }
            get
            {
                return this.iscolstat;
            }
        }

        /// <summary>
        /// 栏目中显示在前台
        /// </summary>
        public string Show
        {
            set
            {
                this.show = value;
            }
            get
            {
                return this.show;
            }
        }
        /// <summary>
        /// 是否作为查询字段
        /// </summary>
        public string Search
        {
            set
            {
                this.search = value;
            }
            get
            {
                return this.search;
            }
        }
        /// <summary>
        /// 是否作为排序字段
        /// </summary>
        public string Sort
        {
            set
            {
                this.sort = value;
            }
            get
            {
                return this.sort;
            }
        }
        /// <summary>
        /// 是否为解析函数
        /// </summary>
        public string Get
        {
            set
            {
                this.get = value;
            }
            get
            {
                return this.get;
            }
        }
        /// <summary>
        /// 模型编号
        /// </summary>
        public string Mdbid
        {
            set
            {
                this.mdbid = value;
            }
            get
            {
                return this.mdbid;
            }
        }
        /// <summary>
        /// 是否为高级检索
        /// </summary>
        public string IsFullSearch
        {
            set
            {
                this.isfullsearch = value;
            }
            get
            {
                return this.isfullsearch;
            }
        }
        /// <summary>
        /// 是否默认字段
        /// </summary>
        public string IsDefault
        {
            set
            {
                this.isdefault = value;
            }
            get
            {
                return this.isdefault;
            }
        }
        /// <summary>
        /// 字段类型为默认的默认值
        /// </summary>
        public string DefaultValue
        {
            set
            {
                this.defaultvalue = value;
            }
            get
            {
                return this.defaultvalue;
            }
        }
        #endregion
    }
}
