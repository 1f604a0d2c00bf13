/*
 * Passes role-management calls to a DAL.Admin.Manager.Roles instance held by each object. These
 * cover create, update, delete, id lookup by name, lists filtered by an id string, and copying
 * file permissions between two role ids. No method here validates or transforms its arguments.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Manager.Roles
    /// </summary>
    public class Roles
    {
        private Web.DAL.Admin.Manager.Roles RolesDAL = new Web.DAL.Admin.Manager.Roles();

        public Web.Model.Admin.Manager.Roles Insert(Web.Model.Admin.Manager.Roles RoleModel)
        {
            return RolesDAL.Insert(RoleModel);
        }

        public int Update(Web.Model.Admin.Manager.Roles RoleModel)
        {
            return RolesDAL.Update(RoleModel);
        }

        public int Delete(string ids)
        {
            return RolesDAL.Delete(ids);
        }

        public string GetRID(string RoleName)
        {
            return RolesDAL.GetRID(RoleName);
        }

        /// <summary>
        /// The two GetRID overloads map one-to-one onto the DAL overloads; this one passes RoleID
        /// along with the name.
        /// </summary>
        public string GetRID(string RoleName, string RoleID)
        {
            return RolesDAL.GetRID(RoleName, RoleID);
        }

        public Web.Model.Admin.Manager.Roles View(string id)
        {
            return RolesDAL.View(id);
        }

        public List<Web.Model.Admin.Manager.Roles> ReadList()
        {
            return RolesDAL.ReadList();
        }

        public List<Web.Model.Admin.Manager.Roles> ReadList(string Ids)
        {
            return RolesDAL.ReadList(Ids);
        }

        /// <summary>
        /// Takes the same Ids string as ReadList(string) but goes to a separate DAL method,
        /// ReadListNoIDS.
        /// </summary>
        public List<Web.Model.Admin.Manager.Roles> ReadListNoIDS(string Ids)
        {
            return RolesDAL.ReadListNoIDS(Ids);
        }

        public string View(int PageSize, string roleName)
        {
            return RolesDAL.View(PageSize, roleName);
        }

        /// <summary>
        /// Argument order is kept as FromID then ToID, the order the DAL method receives them in;
        /// its int result is returned as is.
        /// </summary>
        public int CopyFilePermissions(string FromID, string ToID)
        {
            return RolesDAL.CopyFilePermissions(FromID, ToID);
        }
    }
}
