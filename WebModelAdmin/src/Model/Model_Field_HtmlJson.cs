/*
 * Data holder for one form item parsed from a field's parameter JSON. All nine members are strings
 * that start empty rather than null, so unset items read as "".
 */
namespace Web.Model.Admin.Model
{
    /// <summary>字段参数中的表单项JSON
    /// </summary>
    public class Model_Field_HtmlJson
    {
        public string Type { get; set; } = "";
        public string Title { get; set; } = "";
        public string Value { get; set; } = "";
        public string Width { get; set; } = "";
        public string Size { get; set; } = "";
        public string Format { get; set; } = "";
        public string Content { get; set; } = "";
        public string Other1 { get; set; } = "";
        public string Other2 { get; set; } = "";
    }
}
