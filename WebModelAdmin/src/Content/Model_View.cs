/*
 * Data holder for one list-view column setting. Type, ClassID, ListType, IsType and UserID are
 * strings that start as "0"; Field and Width start empty.
 */
namespace Web.Model.Admin.Content
{
    /// <summary>列表显示字段(Content_Model_View表)
    /// </summary>
    public class Model_View
    {
        public string Type { get; set; } = "0";
        public string ClassID { get; set; } = "0";
        public string ListType { get; set; } = "0";
        public string IsType { get; set; } = "0";
        public string Field { get; set; } = "";
        public string UserID { get; set; } = "0";
        public string Width { get; set; } = "";
    }
}
