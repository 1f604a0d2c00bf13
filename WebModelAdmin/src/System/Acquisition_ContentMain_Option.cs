/*
 * Holds four string members, all empty by default, that pick which tag occurrence to read and what
 * to take from it.
 */
namespace Web.Model.Admin.System
{
    /// <summary>采集内容选项：取第Num个TagName标签(All为全部)的NodeValue
    /// </summary>
    public class Acquisition_ContentMain_Option
    {
        public string Num { get; set; } = "";
        public string All { get; set; } = "";
        public string TagName { get; set; } = "";
        public string NodeValue { get; set; } = "";
    }
}
