/*
 * Data holder for one special (topic) row, mirroring the category model member for member. Every
 * value is a string. Numeric ones start as "0", except IsNavi and IsPrivileges, which start as
 * "1"; text ones start empty. Only SpecialName has no initializer, so on a new instance it is null
 * while every other member already holds a value.
 */
namespace Web.Model.Admin
{
    /// <summary>专题表模型，字段与Category对应（ClassId→SpecialId，ClassName→SpecialName，Class_Model→Special_Model）
    /// </summary>
    public class Special
    {
        public string SpecialId { get; set; } = "";
        /// <summary>
        /// Code that reads this from a freshly built instance must allow for null, unlike the other
        /// members.
        /// </summary>
        public string SpecialName { get; set; }
        public string DoMainId { get; set; } = "0";
        public string ModelId { get; set; } = "0";
        public string Property { get; set; } = "";
        public string ChildNum { get; set; } = "0";
        public string Depth { get; set; } = "0";
        public string ParentId { get; set; } = "0";
        public string ParentPath { get; set; } = "";
        public string OrderId { get; set; } = "0";
        public string Type { get; set; } = "0";
        public string SpecialUrl { get; set; } = "";
        public string ListUrl { get; set; } = "";
        public string Content { get; set; } = "";
        public string Summary { get; set; } = "";
        public string PicUrl { get; set; } = "";
        public string SpecialPic { get; set; } = "";
        public string IsNavi { get; set; } = "1";
        public string PageTitle { get; set; } = "";
        public string PageKeyWord { get; set; } = "";
        public string PageDescription { get; set; } = "";
        public string Index_Tem { get; set; } = "";
        public string List_Tem { get; set; } = "";
        public string Content_Tem { get; set; } = "";
        public string Content_Url { get; set; } = "";
        public string Special_Model { get; set; } = "";
        public string Hits { get; set; } = "0";
        public string IsPrivileges { get; set; } = "1";
        public string WorkFlowID { get; set; } = "0";
    }
}
