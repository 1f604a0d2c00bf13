/*
 * Holds one row of the column tree as string properties: identity and place in the tree, display
 * and link data, SEO text, template names and flags. A column's position is recorded in several
 * separate values (ParentId, Depth, ParentPath and ChildNum), and nothing in this class keeps them
 * in step, so whoever moves a column sets each one. Every numeric value is stored as text with a
 * default, and TypeList gives display labels for the three Type codes.
 */
using System;

namespace Web.Model.Admin
{ 
    /// <summary>分类表模型
    /// 创建时间:2010-9-17 15:06:39
    ///(自动生成)
    /// </summary>
	public partial class Category
    {
        public Category() { }

        /// <summary>
        /// classid starts "", while most other ID fields here start at "0".
        /// </summary>
        private string classid = "";
        private string domainid = "0";
        /// <summary>
        /// modelid and domainid start at "0", so a new column reports model "0" and project "0"
        /// until these are set.
        /// </summary>
        private string modelid = "0";
        /// <summary>
        /// classname has no initializer, so ClassName returns null, not "", on a new object.
        /// </summary>
        private string classname;
        private string property = "";
        /// <summary>
        /// ChildNum, Depth and ParentId are text; compared as strings, "10" orders before "9", so
        /// they need parsing before any numeric comparison.
        /// </summary>
        private string childnum = "0";
        private string depth = "0";
        /// <summary>
        /// "0" is the value a new object holds before any parent is assigned.
        /// </summary>
        private string parentid = "0";
        /// <summary>
        /// parentpath starts empty even though Depth and ParentId start at "0". A dot-separated
        /// value such as "0.1.2" split on '.' gives the ancestor IDs "0", "1" and "2".
        /// </summary>
        private string parentpath = "";
        private string orderid = "0";
        /// <summary>
        /// InsideOrderId and InsideMaxOrderId both start at "0", and no code in this class ties
        /// them to OrderId.
        /// </summary>
        private string insideorderid = "0";
        private string insidemaxorderid = "0";
        /// <summary>
        /// Type starts at "0"; parsed and used as an index into TypeList, "0" picks the first label
        /// and "2" picks the third.
        /// </summary>
        private string type = "0";
        private string classurl = "";
        private string listurl = "";
        private string content = "";
        private string summary = "";
        private string picurl = "";
        private string classpic = "";
        /// <summary>
        /// IsNavi and IsPrivileges start at "1", while the other flag-like values start at "0", so
        /// both read "1" on a new object.
        /// </summary>
        private string isnavi = "1";
        private string pagetitle = "";
        private string pagekeyword = "";
        private string pagedescription = "";
        /// <summary>
        /// The three template names and the output path start empty, and nothing in this class
        /// checks them.
        /// </summary>
        private string index_tem = "";
        private string list_tem = "";
        private string content_tem = "";
        private string content_url = "";
        private string class_model = "";
        private string hits="0";
        private string isPrivileges ="1";
        /// <summary>
        /// workflowid starts at "0" on a new column.
        /// </summary>
        private string workflowid = "0";

        /// <summary>栏目ID
        /// </summary>	
        public string ClassId
        {
            get { return this.classid; }
            set { this.classid = value; }
        }
        /// <summary>项目ID
        /// </summary>	
        public string DoMainId
        {
            get { return domainid; }
            set { domainid = value; }
        }
        /// <summary>分类标识
        /// </summary>	
        public string ClassName
        {
            get { return this.classname; }
            set { this.classname = value; }
        }
        /// <summary>模型ID
        /// </summary>	
        public string ModelId
        {
            get { return this.modelid; }
            set { this.modelid = value; }
        }
        /// <summary>属性
        /// </summary>	
        public string Property
        {
            get { return this.property; }
            set { this.property = value; }
        }
        /// <summary>子节点数量
        /// </summary>	
        public string ChildNum
        {
            get { return this.childnum; }
            set { this.childnum = value; }
        }
        /// <summary>深度
        /// </summary>	
        public string Depth
        {
            get { return this.depth; }
            set { this.depth = value; }
        }
        /// <summary>父节点ID
        /// </summary>	
        public string ParentId
        {
            get { return this.parentid; }
            set { this.parentid = value; }
        }
        /// <summary>父路径如0.1.2
        /// </summary>	
        public string ParentPath
        {
            get { return this.parentpath; }
            set { this.parentpath = value; }
        }
        /// <summary>排序ID
        /// </summary>	
        public string OrderId
        {
            get { return this.orderid; }
            set { this.orderid = value; }
        }
        /// <summary>内部排序ID
        /// </summary>	
        public string InsideOrderId
        {
            get { return this.insideorderid; }
            set { this.insideorderid = value; }
        }
        /// <summary>最大子栏目内部排序
        /// </summary>	
        public string InsideMaxOrderId
        {
            get { return this.insidemaxorderid; }
            set { this.insidemaxorderid = value; }
        }
        /// <summary>类型（0网页 1单网页 2外部连接）
        /// </summary>	
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        /// <summary>连接地址
        /// </summary>	
        public string ClassUrl
        {
            get { return this.classurl; }
            set { this.classurl = value; }
        }
        /// <summary>静态链接地址
        /// </summary>	
        public string ListUrl
        {
            get { return this.listurl; }
            set { this.listurl = value; }
        }
        /// <summary>栏目内容
        /// </summary>	
        public string Content
        {
            get { return this.content; }
            set { this.content = value; }
        }
        /// <summary>栏目描述
        /// </summary>	
        public string Summary
        {
            get { return this.summary; }
            set { this.summary = value; }
        }
        /// <summary>栏目图片
        /// </summary>	
        public string PicUrl
        {
            get { return this.picurl; }
            set { this.picurl = value; }
        }
        /// <summary>大图
        /// </summary>	
        public string ClassPic
        {
            get { return this.classpic; }
            set { this.classpic = value; }
        }
        /// <summary>是否导航栏目
        /// </summary>	
        public string IsNavi
        {
            get { return isnavi; }
            set { this.isnavi = value; }
        }
        /// <summary>SEO标题
        /// </summary>	
        public string PageTitle
        {
            get { return this.pagetitle; }
            set { this.pagetitle = value; }
        }
        /// <summary>SEO关键字
        /// </summary>	
        public string PageKeyWord
        {
            get { return this.pagekeyword; }
            set { this.pagekeyword = value; }
        }
        /// <summary>SEO描述
        /// </summary>	
        public string PageDescription
        {
            get { return this.pagedescription; }
            set { this.pagedescription = value; }
        }
        /// <summary>封面模板
        /// </summary>	
        public string Index_Tem
        {
            get { return this.index_tem; }
            set { this.index_tem = value; }
        }
        /// <summary>列表模板
        /// </summary>	
        public string List_Tem
        {
            get { return this.list_tem; }
            set { this.list_tem = value; }
        }
        /// <summary>内容页模板
        /// </summary>	
        public string Content_Tem
        {
            get { return this.content_tem; }
            set { this.content_tem = value; }
        }
        /// <summary>生成目录地址
        /// </summary>	
        public string Content_Url
        {
            get { return this.content_url; }
            set { this.content_url = value; }
        }
        /// <summary>栏目模型
        /// </summary>	
        public string Class_Model
        {
            get { return this.class_model; }
            set { this.class_model = value; }
        }
        /// <summary>点击率（未用）
        /// </summary>	
        public string Hits
        {
            get { return this.hits; }
            set { this.hits = value; }
        }

        /// <summary>会员权限
        /// </summary>	
        public string IsPrivileges
        {
            get { return this.isPrivileges; }
            set { this.isPrivileges = value; }
        }

        /// <summary>工作流ID
        /// </summary>	
        public string WorkFlowID
        {
            get { return this.workflowid; }
            set { this.workflowid = value; }
        }


        /// <summary>
        /// This array is static, so it is shared by every Category. It has three entries, indexes 0
        /// to 2, so indexing it with a parsed Type above 2 throws IndexOutOfRangeException.
        /// </summary>
        public static string[] TypeList = new string[] { "内部栏目", "单网页", "外部连接" };

    }
	
}
