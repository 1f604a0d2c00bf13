/*
 * Role helpers over the business-layer Roles class. They look up roles by comma-separated id
 * lists, optionally narrowed to a department's role list, build an HTML option list, and delete
 * roles together with their file permissions. The super-admin checks defer to Users.
 */
using System.Collections.Generic;
using System.Text;
using Base.Fun;
using Base.Log;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 角色；ID为1的是超级管理员
    /// </summary>
    public class Roles
    {
        /// <summary>
        /// 当前用户是否超级管理员
        /// </summary>
        public static bool GetRolePer()
        {
            return Users.UserSuperAdmin();
        }

        public static bool IsAdmin()
        {
            return Users.UserSuperAdmin();
        }

        /// <summary>
        /// 角色ID列表中是否有超级管理员
        /// </summary>
        public static bool GetSuperRole(string roleIds)
        {
            // Wrapping both sides in commas matches whole ids only: 3,1,5 matches, while 11 or 21
            // do not.
            return ("," + roleIds + ",").Contains(",1,");
        }

        public static List<Web.Model.Admin.Manager.Roles> GetRoleLists()
        {
            return new Web.BLL.Admin.Manager.Roles().ReadList();
        }

        /// <summary>
        /// ids中的角色
        /// </summary>
        public static List<Web.Model.Admin.Manager.Roles> GetRoleIds(string ids)
        {
            // The id list must be numeric once its commas are removed; otherwise an empty list is
            // returned without any query.
            return fun.pnumeric(ids.Replace(",", "")) ? new Web.BLL.Admin.Manager.Roles().ReadList(ids) : new List<Web.Model.Admin.Manager.Roles>();
        }

        /// <summary>
        /// ids中、且在deptRoles中的角色
        /// </summary>
        public static List<Web.Model.Admin.Manager.Roles> GetRoleIds(string ids, string deptRoles)
        {
            // Keeps only the roles whose Id appears as a whole comma-separated item in deptRoles.
            return GetRoleIds(ids).FindAll(r => ("," + deptRoles + ",").Contains("," + r.Id + ","));
        }

        /// <summary>
        /// 不在ids中的角色
        /// </summary>
        public static List<Web.Model.Admin.Manager.Roles> GetNoRoleIds(string ids)
        {
            // When ids fail the numeric check nothing is excluded, so every role is returned.
            return fun.pnumeric(ids.Replace(",", "")) ? new Web.BLL.Admin.Manager.Roles().ReadListNoIDS(ids) : GetRoleLists();
        }

        /// <summary>
        /// 不在ids中、且在deptRoles中的角色
        /// </summary>
        public static List<Web.Model.Admin.Manager.Roles> GetNoRoleIds(string ids, string deptRoles)
        {
            return GetNoRoleIds(ids).FindAll(r => ("," + deptRoles + ",").Contains("," + r.Id + ","));
        }

        public static string GetOptionList(string selectId)
        {
            StringBuilder sb = new StringBuilder();
            foreach (Web.Model.Admin.Manager.Roles r in GetRoleLists())
            {
                // Marks the option whose Id equals selectId as selected; RoleName is appended
                // exactly as stored.
                sb.Append("<option value=\"" + r.Id + "\"" + (r.Id == selectId ? " selected=\"selected\"" : "") + ">" + r.RoleName + "</option>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 删除角色(不删ID为1)及其文件权限
        /// </summary>
        public bool Del(string ids)
        {
            // File permissions are removed and the deletion is logged only when at least one role
            // row was deleted.
            if (new Web.BLL.Admin.Manager.Roles().Delete(ids) <= 0)
            {
                return false;
            }
            Manager_FilePermissions.DeleteRoles(ids);
            Log.Add(3, Web.BLL.TablePrefix.GetTableName("Manager_Roles"));
            return true;
        }
    }
}
