/*
 * Data holder for one collected source address row; IsDown and IsExport start as "0" and the other
 * string members start empty.
 */
namespace Web.Model.Admin.System
{
    /// <summary>采集到的地址(Sys_Acquisition_Content表)
    /// </summary>
    public class Acquisition_Content
    {
        public string ID { get; set; } = "";
        public string AcqID { get; set; } = "";
        public string SourceUrl { get; set; } = "";
        public string IsDown { get; set; } = "0";
        public string IsExport { get; set; } = "0";
        public string AddTime { get; set; } = "";
    }
}
