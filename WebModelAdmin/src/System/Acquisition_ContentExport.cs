/*
 * Adds export settings to the inherited acquisition project members. Value starts as an empty list
 * rather than null, so export field entries can be added straight away. Each entry names a target
 * field and carries its own list of extra outputs.
 */
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>采集项目的导出设置(ModelID等取自Acquisition)，开关项为"0"/"1"，IsAudit为0未审 1通过 2通过并生成
    /// </summary>
    public class Acquisition_ContentExport : Acquisition
    {
        public string ClassID { get; set; } = "";
        public string IsAudit { get; set; } = "";
        public string DelXml { get; set; } = "";
        public string LocalUrl { get; set; } = "";
        public string LocalPageUrl { get; set; } = "";
        public string LocalPageUrlGo { get; set; } = "";
        public string Pic { get; set; } = "";
        public List<Acquisition_ContentExport_Value> Value { get; set; } = new List<Acquisition_ContentExport_Value>();
    }
}
