/*
 * Exposes workflow records to the admin layer by passing each call to one data-access Workflow
 * object and returning its result. The only change made here is that Update turns the data layer's
 * int into a bool. No argument is checked and no exception is caught, so null IDs and database
 * errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.Workflow
    /// </summary>
    public class Workflow
    {
        private Web.DAL.Admin.System.Workflow WorkflowDAL = new Web.DAL.Admin.System.Workflow();

        public Web.Model.Admin.System.Workflow Insert(Web.Model.Admin.System.Workflow WFModel)
        {
            return WorkflowDAL.Insert(WFModel);
        }

        public bool Update(Web.Model.Admin.System.Workflow WFModel)
        {
            // Any value above zero gives true: a result of 1 returns true, while 0 or a negative
            // number returns false.
            return WorkflowDAL.Update(WFModel) > 0;
        }

        public Web.Model.Admin.System.Workflow Read(string ID)
        {
            return WorkflowDAL.Read(ID);
        }

        public int SetIsOpen(string ID, string IsOpen)
        {
            return WorkflowDAL.SetIsOpen(ID, IsOpen);
        }

        public bool Delete(string ID)
        {
            return WorkflowDAL.Delete(ID);
        }

        public string ReadList(int PageSize)
        {
            return WorkflowDAL.ReadList(PageSize);
        }

        /// <summary>
        /// This overload differs from ReadList(int) by its parameter types, and the compiler picks
        /// it when a string and an int are passed.
        /// </summary>
        public global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow> ReadList(string CacheName, int CacheTime)
        {
            return WorkflowDAL.ReadList(CacheName, CacheTime);
        }
    }
}
