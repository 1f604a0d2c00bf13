/*
 * Business-layer facade for departments. Each method forwards to one data-layer object built with
 * the instance and returns its result unchanged. It covers insert, update, delete, reads and a
 * paged view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Manager.Department
    /// </summary>
    public class Department
    {
        private Web.DAL.Admin.Manager.Department DepartmentDAL = new Web.DAL.Admin.Manager.Department();

        /// <summary>
        /// Returns the entity handed back by the data layer, not a count.
        /// </summary>
        public Web.Model.Admin.Manager.Department Insert(Web.Model.Admin.Manager.Department DModel)
        {
            return DepartmentDAL.Insert(DModel);
        }

        public int Update(Web.Model.Admin.Manager.Department DModel)
        {
            return DepartmentDAL.Update(DModel);
        }

        public Web.Model.Admin.Manager.Department Read(string ID)
        {
            return DepartmentDAL.Read(ID);
        }

        /// <summary>
        /// IDs is one string that may carry several ids. The parameterless overload passes no
        /// filter at all.
        /// </summary>
        public List<Web.Model.Admin.Manager.Department> ReadList(string IDs)
        {
            return DepartmentDAL.ReadList(IDs);
        }

        public List<Web.Model.Admin.Manager.Department> ReadList()
        {
            return DepartmentDAL.ReadList();
        }

        public int Delete(string ID)
        {
            return DepartmentDAL.Delete(ID);
        }

        public string GetDID(string DName)
        {
            return DepartmentDAL.GetDID(DName);
        }

        /// <summary>
        /// Adds an ID to the name lookup; how that ID is used is set by the data layer.
        /// </summary>
        public string GetDID(string DName, string ID)
        {
            return DepartmentDAL.GetDID(DName, ID);
        }

        public string View(int PageSize, string Title)
        {
            return DepartmentDAL.View(PageSize, Title);
        }
    }
}
