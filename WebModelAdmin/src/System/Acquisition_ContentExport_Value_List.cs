/*
 * Three string members, all empty until set, that describe one extra export output.
 */
namespace Web.Model.Admin.System
{
    /// <summary>采集项附加导出：Type为pic、string或keyword，Num为数量
    /// </summary>
    public class Acquisition_ContentExport_Value_List
    {
        public string Field { get; set; } = "";
        public string Num { get; set; } = "";
        public string Type { get; set; } = "";
    }
}
