/*
 * Data holder for one installed plugin record. Every member is a string; JsAuto starts as "0" and
 * the rest, including the add time held as text, start empty.
 */
namespace Web.Model.Admin.Plus
{
    /// <summary>插件(Plus_Management表)
    /// </summary>
    public class Management
    {
        public string ID { get; set; } = "";
        public string Title { get; set; } = "";
        public string PlusID { get; set; } = "";
        public string Path { get; set; } = "";
        public string Version { get; set; } = "";
        public string Content { get; set; } = "";
        public string FieldCall { get; set; } = "";
        public string JsAuto { get; set; } = "0";
        public string Addtime { get; set; } = "";
    }
}
