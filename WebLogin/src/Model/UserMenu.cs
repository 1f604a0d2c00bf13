/*
 * Holds one menu item. parentID links a sub-item to its directory and a directory to its top item,
 * and every value is the text that DAL.UserMenu.ToModel read from the row.
 */
namespace WebLogin.Model
{
    /// <summary>
    /// 会员中心菜单（All_UserMenu）
    /// </summary>
    public class UserMenu
    {
        public string id { get; set; } = "";
        public string parentID { get; set; } = "";
        /// <summary>0顶部 1目录 2子菜单</summary>
        public string depth { get; set; } = "";
        public string title { get; set; } = "";
        public string url { get; set; } = "";
        /// <summary>1右侧框架打开</summary>
        public string isframe { get; set; } = "";
        /// <summary>可见的会员类型，逗号分隔，空为全部</summary>
        public string UserType { get; set; } = "";
    }
}
