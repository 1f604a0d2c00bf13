/*
 * Holds the signed-in user's ID, name and role list as strings; Arti.User copies all three.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>当前登录的后台用户
    /// </summary>
    public class UserLogin
    {
        public string UserID { get; set; } = "";
        public string UserName { get; set; } = "";
        public string RoleIDS { get; set; } = "";
    }
}
