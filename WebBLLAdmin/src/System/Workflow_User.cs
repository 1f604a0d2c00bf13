/*
 * Links users and roles to workflows by forwarding every call to a data-access Workflow_User
 * object owned by the instance and returning its result unchanged. Delete and both list methods
 * take only a workflow ID, WFID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.Workflow_User
    /// </summary>
    public class Workflow_User
    {
        private Web.DAL.Admin.System.Workflow_User Workflow_UserDAL = new Web.DAL.Admin.System.Workflow_User();

        public Web.Model.Admin.System.Workflow_User Insert(Web.Model.Admin.System.Workflow_User WFUModel)
        {
            return Workflow_UserDAL.Insert(WFUModel);
        }

        public bool Delete(string WFID)
        {
            return Workflow_UserDAL.Delete(WFID);
        }

        /// <summary>
        /// ReadList_User and ReadList_Role take the same WFID and return the same model type, and
        /// which rows each one yields is decided in the data-access layer.
        /// </summary>
        public global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_User> ReadList_User(string WFID)
        {
            return Workflow_UserDAL.ReadList_User(WFID);
        }

        public global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_User> ReadList_Role(string WFID)
        {
            return Workflow_UserDAL.ReadList_Role(WFID);
        }
    }
}
