/*
 * Forwards acquisition-task records to a DAL.Admin.System.Acquisition instance held by each
 * object. These cover insert, update, single read, getting and setting the export value, delete, a
 * last-time stamp and paged listing. Every result is returned exactly as the DAL gives it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.Acquisition
    /// </summary>
    public class Acquisition
    {
        private Web.DAL.Admin.System.Acquisition AcquisitionDAL = new Web.DAL.Admin.System.Acquisition();

        public Web.Model.Admin.System.Acquisition Insert(Web.Model.Admin.System.Acquisition AcModel)
        {
            return AcquisitionDAL.Insert(AcModel);
        }

        public int Update(Web.Model.Admin.System.Acquisition AcModel)
        {
            return AcquisitionDAL.Update(AcModel);
        }

        public Web.Model.Admin.System.Acquisition ReadOne(string ID)
        {
            return AcquisitionDAL.ReadOne(ID);
        }

        /// <summary>
        /// SetExport and GetExport are a set/read pair keyed by ID; the Export string crosses this
        /// layer unconverted.
        /// </summary>
        public void SetExport(string ID, string Export)
        {
            AcquisitionDAL.SetExport(ID, Export);
        }

        public string GetExport(string ID)
        {
            return AcquisitionDAL.GetExport(ID);
        }

        public int Delete(string id)
        {
            return AcquisitionDAL.Delete(id);
        }

        /// <summary>
        /// Takes only the ID; this layer supplies no time value.
        /// </summary>
        public void SetLastTime(string ID)
        {
            AcquisitionDAL.SetLastTime(ID);
        }

        public string View(int PageSize)
        {
            return AcquisitionDAL.View(PageSize);
        }
    }
}
