/*
 * Business-layer facade for file permissions by role. Reads, updates and deletes are forwarded
 * unchanged to one data-layer object created with the instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Manager.Manager_FilePermissions
    /// </summary>
    public class Manager_FilePermissions
    {
        private Web.DAL.Admin.Manager.Manager_FilePermissions Manager_FilePermissionsDAL = new Web.DAL.Admin.Manager.Manager_FilePermissions();

        public DataTable ReadRoleFiles(string RoleIDs)
        {
            return Manager_FilePermissionsDAL.ReadRoleFiles(RoleIDs);
        }

        public DataTable ReadFileList()
        {
            return Manager_FilePermissionsDAL.ReadFileList();
        }

        /// <summary>
        /// FileValues maps int keys to int values and is passed through as-is. The bool result is
        /// the data layer's.
        /// </summary>
        public bool Update(string RoleID, Dictionary<int, int> FileValues)
        {
            return Manager_FilePermissionsDAL.Update(RoleID, FileValues);
        }

        /// <summary>
        /// RoleIDs is one string that may name several roles.
        /// </summary>
        public int DeleteRoles(string RoleIDs)
        {
            return Manager_FilePermissionsDAL.DeleteRoles(RoleIDs);
        }
    }
}
