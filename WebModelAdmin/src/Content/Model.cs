/*
 * Describes one content model: its ID, name, description, table name, kind and file name, plus an
 * open flag. The kind comes from the nested TypeEnum, whose many alias names collapse onto a few
 * shared values.
 */
using System;

namespace Web.Model.Admin.Content
{
    #region 模型类
    public partial class Model
    {
        //1、参数是使用依赖注入-当为空的时候，必须给与势力初始化
        public Model() { }

        //2、构造函数
        public Model(string modelID, string modelName, string description, string tableName, TypeEnum type, string filename)
        { this.modelID = modelID; this.modelName = modelName; this.description = description; this.tableName = tableName; this.type = type; this.filename = filename; }


        //3、属性
        private string modelID = "";
        private string modelName = "";
        private string description = "";
        private string tableName = "";
        /// <summary>
        /// Without the six-argument constructor this stays at the enum's zero value, DataModel.
        /// </summary>
        private TypeEnum type;
        private string filename = "";
        /// <summary>
        /// This is not a constructor parameter, so every new model starts with IsOpen at "1".
        /// </summary>
        private string isopen = "1";
        public string ModelID
        {
            get { return this.modelID; }
            set { this.modelID = value; }
        }
        public string ModelName
        {
            get { return this.modelName; }
            set { this.modelName = value; }
        }
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
        public string TableName
        {
            get { return this.tableName; }
            set { this.tableName = value; }
        }
        public TypeEnum Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        public string FileName
        {
            get { return this.filename; }
            set { this.filename = value; }
        }
        public string IsOpen
        {
            get { return this.isopen; }
            set { this.isopen = value; }
        }

        public enum TypeEnum
        {
            /// <summary>
            /// 数据模型
            /// </summary>
            DataModel,
            /// <summary>
            /// 系统模型
            /// </summary>
            SystemModel,
            /// <summary>
            /// 表单模型
            /// </summary>
            FormModel,
            /// <summary>
            /// 字段组
            /// </summary>
            FieldModel,
            /// <summary>
            /// 用户模型
            /// </summary>
            UserModel,
            /// <summary>
            /// These aliases all equal DataModel, 0, so a value parsed from "Article" or "Category"
            /// compares equal to DataModel and cannot be told apart afterwards; ToString on such a
            /// value may return any of the names that share it.
            /// </summary>
            内容类型 = DataModel, Article = DataModel, ArtiCategory = DataModel, Category = DataModel, Model_ID1 = DataModel,
            /// <summary>
            /// The same holds for FormModel, 2: Form, CodeForm, NormalSys, Model_ID4, Special and
            /// Comment all share that value.
            /// </summary>
            Form = FormModel, 自定义表单 = FormModel, CodeForm = FormModel, NormalSys = FormModel, Model_ID4 = FormModel,
            User = UserModel,
            /// <summary>
            /// Explicit numbers resume here: Content is 5, Page is 7 and the names after it count
            /// on from 8, so Exe is 16; no name has the value 6.
            /// </summary>
            Content = 5, Special = FormModel, Page = 7, Info, 单网页, 页面导引, 外部连接, Like, svn, Module, Independent, Exe, Comment = FormModel
        }

    }
    #endregion
}
