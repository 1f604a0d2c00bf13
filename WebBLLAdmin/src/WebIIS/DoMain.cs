/*
 * Provides business-layer entry points for domain records by handing each call, with its arguments
 * unchanged, to a single Web.DAL.Admin.WebIIS.DoMain object and returning whatever that object
 * returns. Reads, existence checks, inserts, updates, deletes, status changes and a paged View all
 * pass through without added logic. The meaning of each result, such as the int values, is
 * therefore set by the data layer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.WebIIS
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.WebIIS.DoMain
    /// </summary>
    public class DoMain
    {
        /// <summary>
        /// Each DoMain instance builds its own data object when it is constructed and uses it for
        /// every call.
        /// </summary>
        private Web.DAL.Admin.WebIIS.DoMain DoMainDAL = new Web.DAL.Admin.WebIIS.DoMain();

        public int ExistID(Web.Model.Admin.WebIIS.DoMain DModel)
        {
            return DoMainDAL.ExistID(DModel);
        }

        public int Exist(Web.Model.Admin.WebIIS.DoMain DModel)
        {
            return DoMainDAL.Exist(DModel);
        }

        public int Update(Web.Model.Admin.WebIIS.DoMain DModel)
        {
            return DoMainDAL.Update(DModel);
        }

        /// <summary>
        /// Insert returns the model that the data layer hands back.
        /// </summary>
        public Web.Model.Admin.WebIIS.DoMain Insert(Web.Model.Admin.WebIIS.DoMain DoMainModel)
        {
            return DoMainDAL.Insert(DoMainModel);
        }

        public int Delete(string id)
        {
            return DoMainDAL.Delete(id);
        }

        public void SetStatus(string status, string id)
        {
            DoMainDAL.SetStatus(status, id);
        }

        public Web.Model.Admin.WebIIS.DoMain Read(string id)
        {
            return DoMainDAL.Read(id);
        }

        public List<Web.Model.Admin.WebIIS.DoMain> ReadList_Special(string ClassId, string id)
        {
            return DoMainDAL.ReadList_Special(ClassId, id);
        }

        public List<Web.Model.Admin.WebIIS.DoMain> ReadList_Category(string ClassId, string id)
        {
            return DoMainDAL.ReadList_Category(ClassId, id);
        }

        public List<Web.Model.Admin.WebIIS.DoMain> ReadList()
        {
            return DoMainDAL.ReadList();
        }

        public string View(int PageSize, string webname, string domainname, string path)
        {
            return DoMainDAL.View(PageSize, webname, domainname, path);
        }
    }
}
