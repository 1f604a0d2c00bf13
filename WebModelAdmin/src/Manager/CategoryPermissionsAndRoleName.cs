/*
 * Adds an ID, the role's name and description, and two page permission values that start as "0" to
 * the inherited category permission row.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>栏目权限加角色名称与页面权限值
    /// </summary>
    public class CategoryPermissionsAndRoleName : CatagroyPermissions
    {
        public string ID { get; set; } = "";
        public string RoleName { get; set; } = "";
        public string RoleDescription { get; set; } = "";
        public string Fpvalue { get; set; } = "0";
        public string FArtipvalue { get; set; } = "0";
    }
}
