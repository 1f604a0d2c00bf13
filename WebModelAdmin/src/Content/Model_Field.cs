/*
 * Describes one field of a content model: its IDs, name, label, hints, type, parameters, length,
 * validation text and message, list and search flags, order, parent and search match mode. The
 * eighteen-argument constructor fills all of these except IsDisable; the parameterless one leaves
 * most strings null and every int at 0. TableField is the SELECT text that reads the same values,
 * one column per property, nineteen in all.
 */
namespace Web.Model.Admin.Content
{
    #region 模型类
    public partial class Model_Field
    {
        //1、参数是使用依赖注入-当为空的时候，必须给与势力初始化
        public Model_Field() { }

        //2、构造函数
        public Model_Field(string fieldID, string modelID, string fieldName, string description, string tips, string fieldType, string parameters, string longRange, string regular, string regularTips,
            int isBaseInfo, int isSearchCondition, int orderID, int isSys, int isAuto, int isList, int parentid, string LikeSearch)
        {
            // Ten string arguments are followed by seven ints and a final string. All are copied
            // without checks, so null or negative values pass through unchanged.
            this.fieldID = fieldID;
            this.modelID = modelID;
            this.fieldName = fieldName;
            this.description = description;
            this.tips = tips;
            this.fieldType = fieldType;
            this.parameters = parameters;
            this.longRange = longRange;
            this.regular = regular;
            this.regularTips = regularTips;
            this.isBaseInfo = isBaseInfo;
            this.isSearchCondition = isSearchCondition;
            this.orderID = orderID;
            this.isSys = isSys;
            this.isAuto = isAuto;
            this.isList = isList;
            this.parentid = parentid;
            // The capitalised LikeSearch parameter differs from the property only by being a
            // parameter, and it is stored in likeSearch.
            this.likeSearch = LikeSearch;
        }
        /// <summary>
        /// [字段类型]ID类型，根据HTML返回值转为C#返回值
        /// </summary>
        private enum FieldTypeEnum
        {
            /// <summary>
            /// ID类型,需要性入库的表相关联
            /// </summary>
            id,
            /// <summary>
            /// 文本类型
            /// </summary>
            text,
            /// <summary>
            /// 添加用户
            /// </summary>
            adduser,
            /// <summary>
            /// 修改用户
            /// </summary>
            modiuser,
            /// <summary>
            /// 多行文本
            /// </summary>
            textarea,
            /// <summary>
            /// 数字类型，包括整数和小数
            /// </summary>
            number,
            /// <summary>
            /// 选择项
            /// </summary>
            options,
            /// <summary>
            /// 计数器
            /// </summary>
            hits,
            /// <summary>
            /// 编辑器
            /// </summary>
            editor,
            /// <summary>
            /// 添加时间
            /// </summary>
            addtime,
            /// <summary>
            /// 更新时间
            /// </summary>
            updatetime,
            /// <summary>
            /// 日期时间
            /// </summary>
            datetime,
            /// <summary>
            /// 风格
            /// </summary>
            style,
            /// <summary>
            /// 栏目ID
            /// </summary>
            catid,
            /// <summary>
            /// 专栏页面
            /// </summary>
            speid,
            /// <summary>
            /// 标题
            /// </summary>
            title,
            /// <summary>
            /// 缩略图
            /// </summary>
            pic,
            /// <summary>
            /// URL
            /// </summary>
            url,
            /// <summary>
            /// 录入人
            /// </summary>
            author,
            /// <summary>
            /// 来自于
            /// </summary>
            comefrom,
            /// <summary>
            /// 关键字
            /// </summary>
            keyword,
            /// <summary>
            /// 模板文件
            /// </summary>
            template,
            /// <summary>
            /// 推荐位
            /// </summary>
            posid,
            /// <summary>
            /// 是否审核
            /// </summary>
            isaudit,
            /// <summary>
            /// 视频文件
            /// </summary>
            video,
            /// <summary>
            /// 自定义类别
            /// </summary>
            classify,
            /// <summary>
            /// 自定义单选类别
            /// </summary>
            oneclassify,
            /// <summary>
            /// 智能菜单
            /// </summary>
            intelligent,
            /// <summary>
            /// 文件列表
            /// </summary>
            filelist,
            /// <summary>
            /// 排序
            /// </summary>
            order,
            /// <summary>
            /// 自定义附加表
            /// </summary>
            openmodel,
            /// <summary>
            /// 自定义附加表字段
            /// </summary>
            field,
            /// <summary>
            /// 获取ARTIID
            /// </summary>
            artiid,
            /// <summary>
            /// Google地图
            /// </summary>
            googlemap,
            /// <summary>
            /// [字段]直接调用处理过的任何自定义字段系统
            /// </summary>
            fieldcall


        }

        /// <summary>
        /// fieldID, modelID, description, tips, fieldType, parameters, longRange, regular and
        /// regularTips have no initializer, so on an object from the parameterless constructor
        /// their properties return null; only fieldName and likeSearch start as "".
        /// </summary>
        private string fieldID;
        private string modelID;
        private string fieldName = "";
        private string description;
        private string tips;
        private string fieldType;
        private string parameters;
        private string longRange;
        private string regular;
        private string regularTips;
        /// <summary>
        /// The flags and the order are ints defaulting to 0, unlike most other models here, which
        /// keep such values as strings.
        /// </summary>
        private int isBaseInfo;
        private int isSearchCondition;
        private int orderID;
        private int isSys;
        private int isAuto;
        /// <summary>
        /// isDisable is the one field that no constructor sets, so IsDisable stays 0 until assigned
        /// through the property.
        /// </summary>
        private int isDisable;
        private int isList;
        private int parentid;
        private string likeSearch = "";

        public string FieldID
        {
            get { return this.fieldID; }
            set { this.fieldID = value; }
        }
        public string ModelID
        {
            get { return this.modelID; }
            set { this.modelID = value; }
        }
        public string FieldName
        {
            get { return this.fieldName; }
            set { this.fieldName = value; }
        }
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }
        public string Tips
        {
            get { return this.tips; }
            set { this.tips = value; }
        }
        /// <summary>
        /// FieldType is free text. Nothing in this class checks it against FieldTypeEnum, which is
        /// private and so cannot be named outside Model_Field.
        /// </summary>
        public string FieldType
        {
            get { return this.fieldType; }
            set { this.fieldType = value; }
        }
        public string Parameters
        {
            get { return this.parameters; }
            set { this.parameters = value; }
        }
        public string LongRange
        {
            get { return this.longRange; }
            set { this.longRange = value; }
        }
        public string Regular
        {
            get { return this.regular; }
            set { this.regular = value; }
        }
        public string RegularTips
        {
            get { return this.regularTips; }
            set { this.regularTips = value; }
        }
        /// <summary>
        /// TableField sorts on IsBaseInfo descending, so a field with 1 here comes before any field
        /// with 0 whatever its OrderID.
        /// </summary>
        public int IsBaseInfo
        {
            get { return this.isBaseInfo; }
            set { this.isBaseInfo = value; }
        }
        public int IsSearchCondition
        {
            get { return this.isSearchCondition; }
            set { this.isSearchCondition = value; }
        }
        /// <summary>
        /// OrderID is an int, so it sorts numerically, matching the ascending OrderID in
        /// TableField's ORDER BY.
        /// </summary>
        public int OrderID
        {
            get { return this.orderID; }
            set { this.orderID = value; }
        }
        public int IsSys
        {
            get { return this.isSys; }
            set { this.isSys = value; }
        }
        public int IsAuto
        {
            get { return this.isAuto; }
            set { this.isAuto = value; }
        }
        public int IsDisable
        {
            get { return this.isDisable; }
            set { this.isDisable = value; }
        }
        public int IsList
        {
            get { return this.isList; }
            set { this.isList = value; }
        }

        public int ParentID
        {
            get { return this.parentid; }
            set { this.parentid = value; }
        }

        /// <summary>字段名在搜索条件中的模糊排查类型0相等1开始2包含3结束
        /// </summary>	
        public string LikeSearch
        {
            // likeSearch is a string, so the codes in the summary arrive as "0" to "3", and a new
            // object holds "" rather than "0".
            get { return this.likeSearch; }
            set { this.likeSearch = value; }
        }

        /// <summary>
        /// {0} takes the table and {1} the condition, for example through string.Format, and both
        /// are pasted in exactly as written. With {1} set to [ModelID]=3, rows come back with
        /// base-info fields first, then by OrderID, and FieldID breaks ties, so two fields that
        /// both have OrderID 2 appear in FieldID order.
        /// </summary>
        public const string TableField = "Select [FieldID],[OrderID],[FieldName],[Description],[FieldType],[LongRange],[IsSys],[IsSearchCondition],[IsBaseInfo],[IsAuto],[IsList],[IsDisable],[ModelID],[Tips],[Parameters],[Regular],[RegularTips],[LikeSearch],[ParentID] From {0} Where {1} ORDER BY [IsBaseInfo] desc,[OrderID] ASC, [FieldID] ASC";
    }
    #endregion
}
