/*
 * Data holder for a role row: string Id, name and description, each starting empty.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>角色(Manager_Roles表)，ID为1的是超级管理员
    /// </summary>
    public class Roles
    {
        public string Id { get; set; } = "";
        public string RoleName { get; set; } = "";
        public string RoleDescription { get; set; } = "";
    }
}
