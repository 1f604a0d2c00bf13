/*
 * Data holder for one admin menu file, all strings. A new instance has Mcid "0", Ishow "1" and
 * Issys "0", the same flag defaults as MenuClass, with empty names and addresses.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>后台菜单文件(Manager_MenuFiles表)：Mcid为所属菜单分类，AllUrl为后台目录下的完整地址
    /// </summary>
    public class MenuFiles
    {
        public string ID { get; set; } = "";
        public string Mcid { get; set; } = "0";
        public string FileName { get; set; } = "";
        public string Url { get; set; } = "";
        public string AllUrl { get; set; } = "";
        public string Ishow { get; set; } = "1";
        public string Issys { get; set; } = "0";
        public string Key { get; set; } = "";
    }
}
