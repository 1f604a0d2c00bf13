/*
 * Writes, lists and removes workflow log entries by forwarding each call unchanged to a
 * data-access Workflow_Log object that every instance creates for itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.Workflow_Log
    /// </summary>
    public class Workflow_Log
    {
        private Web.DAL.Admin.System.Workflow_Log Workflow_LogDAL = new Web.DAL.Admin.System.Workflow_Log();

        /// <summary>
        /// Insert and Delete return nothing, so the caller cannot learn from this layer how many
        /// entries were written or removed.
        /// </summary>
        public void Insert(Web.Model.Admin.System.Workflow_Log WFLModel)
        {
            Workflow_LogDAL.Insert(WFLModel);
        }

        public global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_Log> ReadList(string Type, string ClassID, string ArtiID)
        {
            return Workflow_LogDAL.ReadList(Type, ClassID, ArtiID);
        }

        public void Delete(string Type, string ClassID, string ArtiID)
        {
            Workflow_LogDAL.Delete(Type, ClassID, ArtiID);
        }
    }
}
