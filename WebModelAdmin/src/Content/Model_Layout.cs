/*
 * Describes one window layout of a content model: which model, column, role and layout kind it
 * applies to, the layout content, and the window size and movability. The TypeLayout enum names
 * the kinds, and its aliases and explicit numbers let several names map to one value.
 * TypeLayoutStr gives labels for a subset of those numbers, and Model_Layout_Size repeats the
 * three window properties in a separate class.
 */
using System;

namespace Web.Model.Admin.Content
{
    #region 自定义模型窗口管理类
    /// <summary>自定义模型窗口管理类
    ///修改记录
    ///创建时间:2010-2-26 18:13:14
    ///(自动生成)
    /// </summary>
    public partial class Model_Layout
    {
        #region 构造函数
        /// <summary>
        /// This leaves Type at its zero value, SystemAdd, which Add and 添加 share.
        /// </summary>
        public Model_Layout() { }

        /// <summary>
        /// The constructors set values through the properties, and any value not passed keeps its
        /// field default, such as RoleID "0" and ID "".
        /// </summary>
        public Model_Layout(TypeLayout type)
        {
            Type = type;
        }

        public Model_Layout(string modelid, TypeLayout type, string content)
        {
            ModelID = modelid;
            Type = type;
            Content = content;
        }

        public Model_Layout(string id, string modelid, TypeLayout type)
        {
            ID = id;
            ModelID = modelid;
            Type = type;
        }
        public Model_Layout(string id, string modelid, TypeLayout type, string content)
        {
            ID = id;
            ModelID = modelid;
            Type = type;
            Content = content;
        }
        #endregion

        /// <summary>
        /// This is a list of quoted "key":"label" pairs with no surrounding braces, so it has to be
        /// wrapped in { } before a JSON parser reads it as an object. Its keys 0 to 5, 10 and 1000
        /// match the numbers of SystemAdd to WebView, SystemList and SystemSearch; the values 11 to
        /// 15 have no label here.
        /// </summary>
        public static string TypeLayoutStr = "\"0\":\"后台添加\",\"1\":\"后台修改\",\"2\":\"后台详情\",\"3\":\"前台添加\",\"4\":\"前台修改\",\"5\":\"前台详情\",\"10\":\"系统列表\",\"1000\":\"系统搜索\"";

        #region 属性选项

        private string id = "";

        /// <summary>主键
        /// </summary>	
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        private string roleid = "0";

        /// <summary>角色ID
        /// </summary>	
        public string RoleID
        {
            get { return this.roleid; }
            set { this.roleid = value; }
        }

        private string modelid = "";

        /// <summary>模型ID
        /// </summary>	
        public string ModelID
        {
            get { return this.modelid; }
            set { this.modelid = value; }
        }

        private TypeLayout type;

        /// <summary>布局类型
        /// </summary>	
        public TypeLayout Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        private string catetype = "0";

        public string CateType
        {
            get { return this.catetype; }
            set { this.catetype = value; }
        }
        private string classid = "0";

        /// <summary>栏目ID
        /// </summary>	
        public string ClassID
        {
            get { return this.classid; }
            set { this.classid = value; }
        }

        private string content = "";

        /// <summary>内容
        /// </summary>	
        public string Content
        {
            get { return this.content; }
            set { this.content = value; }
        }

        /// <summary>
        /// Window size and movability are strings starting at "0", and nothing here parses or
        /// range-checks them.
        /// </summary>
        private string winHeight = "0";

        /// <summary>窗口高度
        /// </summary>	
        public string WinHeight
        {
            get { return this.winHeight; }
            set { this.winHeight = value; }
        }
        private string winWidth = "0";

        /// <summary>窗口宽度
        /// </summary>	
        public string WinWidth
        {
            get { return this.winWidth; }
            set { this.winWidth = value; }
        }
        private string winMove = "0";

        /// <summary>窗口是否可以移动
        /// </summary>	
        public string WinMove
        {
            get { return this.winMove; }
            set { this.winMove = value; }
        }
        #endregion

        /// <summary>
        /// Values are explicit and not contiguous: 0 to 5, 10 to 15 and 1000. Declaration order does not
        /// follow value order. Casting any other int gives an unnamed value rather than an error.
        /// </summary>
        public enum TypeLayout
        {
            /// <summary>
            /// 后台文章添加
            /// </summary>		
            SystemAdd = 0,
            /// <summary>
            /// 后台文章修改
            /// </summary>		
            SystemModi = 1,
            /// <summary>
            /// 后台文章查看
            /// </summary>		
            SystemView = 2,
            /// <summary>
            /// 系统列表
            /// </summary>		
            SystemList = 10,
            /// <summary>
            /// 系统搜索
            /// </summary>		
            SystemSearch = 1000,
            /// <summary>
            /// 前台文章添加
            /// </summary>		
            WebAdd = 3,
            /// <summary>
            /// 前台文章修改
            /// </summary>		
            WebModi = 4,
            /// <summary>
            /// 前台文章查看
            /// </summary>		
            WebView = 5,
            /// <summary>
            /// Each alias equals an earlier member; for example, Modify, State and Modi all equal
            /// SystemModi, 1, and cannot be told apart once stored.
            /// </summary>
            Add = SystemAdd, 添加 = SystemAdd, Modi = SystemModi, Modify = SystemModi, State = SystemModi, View = SystemView, 查看 = SystemView,
            ViewLayout = SystemList, Search = SystemSearch,
            /// <summary>
            /// Order is set to 11 and the next four count on from it, so Vertical is 12, User 13,
            /// SysTem 14 and Form 15.
            /// </summary>
            Order = 11, Vertical, User, SysTem, Form
        }
    }
    /// <summary>模板界面属性</summary>
    public partial class Model_Layout_Size
    {
        /// <summary>
        /// Model_Layout_Size is a separate class, not a base of Model_Layout, so its values move to
        /// or from a layout only by copying each property.
        /// </summary>
        private string winHeight = "0";

        /// <summary>窗口高度
        /// </summary>	
        public string WinHeight
        {
            get { return this.winHeight; }
            set { this.winHeight = value; }
        }
        private string winWidth = "0";

        /// <summary>窗口宽度
        /// </summary>	
        public string WinWidth
        {
            get { return this.winWidth; }
            set { this.winWidth = value; }
        }
        private string winMove = "0";

        /// <summary>窗口是否可以移动
        /// </summary>	
        public string WinMove
        {
            get { return this.winMove; }
            set { this.winMove = value; }
        }
    }
    #endregion
}
