/*
 * Describes one target field of an export with string flags that start empty. List starts as an
 * empty list rather than null and holds that field's extra outputs.
 */
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    /// <summary>采集项导出到的字段
    /// </summary>
    public class Acquisition_ContentExport_Value
    {
        public string Field { get; set; } = "";
        public string Name { get; set; } = "";
        public string IsExist { get; set; } = "";
        public string IsKeyWords { get; set; } = "";
        public string IsNotNull { get; set; } = "";
        public List<Acquisition_ContentExport_Value_List> List { get; set; } = new List<Acquisition_ContentExport_Value_List>();
    }
}
