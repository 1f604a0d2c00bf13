/*
 * Forwards custom-set records to a DAL.Admin.System.Custom instance held by each object. These
 * cover an insert returning a string, update, close flag, delete, single read, full list and a
 * paged view taking UserRoleID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.Custom
    /// </summary>
    public class Custom
    {
        private Web.DAL.Admin.System.Custom CustomDAL = new Web.DAL.Admin.System.Custom();

        /// <summary>
        /// Insert returns the DAL's string, not a model, while Update returns an int.
        /// </summary>
        public string Insert(Web.Model.Admin.System.Custom cModel)
        {
            return CustomDAL.Insert(cModel);
        }

        public int Update(Web.Model.Admin.System.Custom cModel)
        {
            return CustomDAL.Update(cModel);
        }

        public int SetIsClose(string ID, string IsClose)
        {
            return CustomDAL.SetIsClose(ID, IsClose);
        }

        public int Delete(string ID)
        {
            return CustomDAL.Delete(ID);
        }

        public Web.Model.Admin.System.Custom Read(string ID)
        {
            return CustomDAL.Read(ID);
        }

        public List<Web.Model.Admin.System.Custom> ReadList()
        {
            return CustomDAL.ReadList();
        }

        /// <summary>
        /// UserRoleID goes straight to the DAL with PageSize; this layer does no role check.
        /// </summary>
        public string View(int PageSize, string UserRoleID)
        {
            return CustomDAL.View(PageSize, UserRoleID);
        }
    }
}
