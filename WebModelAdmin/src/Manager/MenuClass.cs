/*
 * Data holder for an admin menu category, all strings. A new instance has Pid "0", Ishow "1",
 * Issys "0" and empty text members.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>后台菜单分类(Manager_MenuClass表)：Pid为0是顶级，Key为模型/插件标识
    /// </summary>
    public class MenuClass
    {
        public string Id { get; set; } = "";
        public string Pid { get; set; } = "0";
        public string Name { get; set; } = "";
        public string DirectoryName { get; set; } = "";
        public string Ishow { get; set; } = "1";
        public string Issys { get; set; } = "0";
        public string Key { get; set; } = "";
    }
}
