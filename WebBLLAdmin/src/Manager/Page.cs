/*
 * Forwards page-record operations to one DAL.Admin.Manager.Page instance held by each object:
 * insert, update, delete, CSS time stamp, paged view, lists and single reads. Arguments and
 * results pass through unchanged, so null or empty ids reach the DAL as given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Manager.Page
    /// </summary>
    public class Page
    {
        private Web.DAL.Admin.Manager.Page PageDAL = new Web.DAL.Admin.Manager.Page();

        public Web.Model.Admin.Manager.Page Insert(Web.Model.Admin.Manager.Page PageModel)
        {
            return PageDAL.Insert(PageModel);
        }

        public int Update(Web.Model.Admin.Manager.Page PageModel)
        {
            return PageDAL.Update(PageModel);
        }

        public int Delete(string id)
        {
            return PageDAL.Delete(id);
        }

        public void UpdateCssTime(string id)
        {
            PageDAL.UpdateCssTime(id);
        }

        /// <summary>
        /// The overload is chosen by argument type: an int page size returns the listing as a
        /// string, while View(string) below returns one model.
        /// </summary>
        public string View(int PageSize)
        {
            return PageDAL.View(PageSize);
        }

        public List<Web.Model.Admin.Manager.Page> ReadList()
        {
            return PageDAL.ReadList();
        }

        public List<Web.Model.Admin.Manager.Page> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return PageDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        public Web.Model.Admin.Manager.Page View(string id)
        {
            return PageDAL.View(id);
        }
    }
}
