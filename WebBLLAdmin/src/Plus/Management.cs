/*
 * Forwards plug-in management calls to a DAL.Admin.Plus.Management instance held by each object:
 * add, version update, paged listing by title, existence checks, single read, file-call lookup,
 * list and delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Plus
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Plus.Management
    /// </summary>
    public class Management
    {
        private Web.DAL.Admin.Plus.Management ManagementDAL = new Web.DAL.Admin.Plus.Management();

        /// <summary>
        /// The model is passed by ref, so if the DAL assigns a new object to it, the caller's
        /// variable holds that object after the call.
        /// </summary>
        public void Add(ref Web.Model.Admin.Plus.Management PlusModel)
        {
            ManagementDAL.Add(ref PlusModel);
        }

        public void UpdateVerSion(Web.Model.Admin.Plus.Management PlusModel)
        {
            ManagementDAL.UpdateVerSion(PlusModel);
        }

        public string View(int PageSize, string Title)
        {
            return ManagementDAL.View(PageSize, Title);
        }

        /// <summary>
        /// Also passed by ref; the bool from the DAL is returned as is.
        /// </summary>
        public bool isexist(ref Web.Model.Admin.Plus.Management PlusModel)
        {
            return ManagementDAL.isexist(ref PlusModel);
        }

        public Web.Model.Admin.Plus.Management View(string ID)
        {
            return ManagementDAL.View(ID);
        }

        public bool ExistPlusID(string PlusID)
        {
            // Turns the DAL's int into a bool: 0 or less gives false, and 1 or more gives true.
            return ManagementDAL.ExistPlusID(PlusID) > 0;
        }

        public string GetFileCall(string id)
        {
            return ManagementDAL.GetFileCall(id);
        }

        public List<Web.Model.Admin.Plus.Management> ReadList()
        {
            return ManagementDAL.ReadList();
        }

        public void Del(string ID)
        {
            ManagementDAL.Del(ID);
        }
    }
}
