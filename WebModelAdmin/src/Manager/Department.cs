/*
 * Data holder for a department row; its three string members all start empty.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>部门(Manager_Department表)，Roles为该部门可用的角色ID
    /// </summary>
    public class Department
    {
        public string ID { get; set; } = "";
        public string Title { get; set; } = "";
        public string Roles { get; set; } = "";
    }
}
