/*
 * Forwards acquisition keyword records to a DAL.Admin.System.Acquisition_KeyWord instance held by
 * each object. These cover insert, update, an existence check, delete by an id string, a paged
 * view taking old and new titles, single read and full list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.Acquisition_KeyWord
    /// </summary>
    public class Acquisition_KeyWord
    {
        private Web.DAL.Admin.System.Acquisition_KeyWord Acquisition_KeyWordDAL = new Web.DAL.Admin.System.Acquisition_KeyWord();

        public Web.Model.Admin.System.Acquisition_KeyWord Insert(Web.Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            return Acquisition_KeyWordDAL.Insert(KeyWordModel);
        }

        public int Update(Web.Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            return Acquisition_KeyWordDAL.Update(KeyWordModel);
        }

        /// <summary>
        /// Returns the DAL's string rather than a bool, so callers compare its value themselves.
        /// </summary>
        public string IsExist(Web.Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            return Acquisition_KeyWordDAL.IsExist(KeyWordModel);
        }

        public int Delete(string Ids)
        {
            return Acquisition_KeyWordDAL.Delete(Ids);
        }

        /// <summary>
        /// oldtitle and newtitle go to the DAL in this order, after PageSize.
        /// </summary>
        public string View(int PageSize, string oldtitle, string newtitle)
        {
            return Acquisition_KeyWordDAL.View(PageSize, oldtitle, newtitle);
        }

        public Web.Model.Admin.System.Acquisition_KeyWord ReadOne(string ID)
        {
            return Acquisition_KeyWordDAL.ReadOne(ID);
        }

        public List<Web.Model.Admin.System.Acquisition_KeyWord> ReadList()
        {
            return Acquisition_KeyWordDAL.ReadList();
        }
    }
}
