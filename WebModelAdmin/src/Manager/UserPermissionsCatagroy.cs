/*
 * Carries a single category ID as a string, empty by default.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>用户有权限设置的栏目ID
    /// </summary>
    public class UserPermissionsCatagroy
    {
        public string ClassID { get; set; } = "";
    }
}
