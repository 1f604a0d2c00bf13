/*
 * Business-layer facade for category permissions. Each method forwards to one data-layer object
 * and returns its result. Update alone alters the result, turning the data layer's count into a
 * bool. Records are addressed by type, class id and role id, with overloads that drop the role or
 * class filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Manager.CatagroyPermissions
    /// </summary>
    public class CatagroyPermissions
    {
        private Web.DAL.Admin.Manager.CatagroyPermissions CatagroyPermissionsDAL = new Web.DAL.Admin.Manager.CatagroyPermissions();

        public int Delete(string Type, string ClassID)
        {
            return CatagroyPermissionsDAL.Delete(Type, ClassID);
        }

        /// <summary>
        /// Adds RoleID to narrow the two-argument Delete.
        /// </summary>
        public int Delete(string Type, string ClassID, string RoleID)
        {
            return CatagroyPermissionsDAL.Delete(Type, ClassID, RoleID);
        }

        public int DeleteRole(string Type, string RoleID)
        {
            return CatagroyPermissionsDAL.DeleteRole(Type, RoleID);
        }

        /// <summary>
        /// The source class id comes before the target. Swapping them copies in the wrong
        /// direction.
        /// </summary>
        public int CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            return CatagroyPermissionsDAL.CopyAdd(SourceClassID, TargetClassID, Type);
        }

        /// <summary>
        /// RoleIDS is one string that may name several roles.
        /// </summary>
        public List<Web.Model.Admin.Manager.UserPermissionsCatagroy> ReadListClassID(string Type, string RoleIDS)
        {
            return CatagroyPermissionsDAL.ReadListClassID(Type, RoleIDS);
        }

        public int Insert(Web.Model.Admin.Manager.CatagroyPermissions CPModel)
        {
            return CatagroyPermissionsDAL.Insert(CPModel);
        }

        /// <summary>
        /// True only when the data layer reports a count above zero. For example, 1 gives true,
        /// while 0 or any negative count gives false.
        /// </summary>
        public bool Update(Web.Model.Admin.Manager.CatagroyPermissions CPModel)
        {
            return CatagroyPermissionsDAL.Update(CPModel) > 0;
        }

        public Web.Model.Admin.Manager.CatagroyPermissions Read(string Type, string ClassID, string RoleID)
        {
            return CatagroyPermissionsDAL.Read(Type, ClassID, RoleID);
        }

        public List<Web.Model.Admin.Manager.CatagroyPermissions> ReadList(string Type, string ClassID, string RoleIDs)
        {
            return CatagroyPermissionsDAL.ReadList(Type, ClassID, RoleIDs);
        }

        public List<Web.Model.Admin.Manager.CatagroyPermissions> ReadList(string Type, string RoleIDs)
        {
            return CatagroyPermissionsDAL.ReadList(Type, RoleIDs);
        }

        /// <summary>
        /// Returns entities that combine permissions with role names. Url is forwarded unchanged.
        /// </summary>
        public List<Web.Model.Admin.Manager.CategoryPermissionsAndRoleName> ReadCate(string Type, string ClassID, string Url)
        {
            return CatagroyPermissionsDAL.ReadCate(Type, ClassID, Url);
        }
    }
}
