/*
 * Data holder for one role's rights on a category or special; all five members are strings and
 * each starts as "0" until set.
 */
namespace Web.Model.Admin.Manager
{
    /// <summary>栏目/专题权限(Manager_CatagroyPermissions表)：Type 0栏目 1专题，Pvalue/PArtiValue为去除的权限位
    /// </summary>
    public class CatagroyPermissions
    {
        public string Type { get; set; } = "0";
        public string ClassID { get; set; } = "0";
        public string RoleID { get; set; } = "0";
        public string Pvalue { get; set; } = "0";
        public string PArtiValue { get; set; } = "0";
    }
}
