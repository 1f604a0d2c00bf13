/*
 * Data holder for one acquisition project, all strings: IsDirectLink and OrderBy start as "0" and
 * the rest start empty. Acquisition_ContentExport extends it with the export settings used when
 * collected items are stored.
 */
namespace Web.Model.Admin.System
{
    /// <summary>采集项目(Sys_Acquisition表)，Content/Export为XML设置
    /// </summary>
    public class Acquisition
    {
        public string ID { get; set; } = "";
        public string Title { get; set; } = "";
        public string Url { get; set; } = "";
        public string DoMainCode { get; set; } = "";
        public string IsDirectLink { get; set; } = "0";
        public string LinkUrl { get; set; } = "";
        public string Content { get; set; } = "";
        public string OrderBy { get; set; } = "0";
        public string Export { get; set; } = "";
        public string LastTime { get; set; } = "";
        public string ModelID { get; set; } = "";
    }
}
