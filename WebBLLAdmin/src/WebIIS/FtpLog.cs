/*
 * Forwards inserts, updates, reads, deletes and a paged View of FtpLog records to one
 * Web.DAL.Admin.WebIIS.FtpLog object, passing arguments and results through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.WebIIS
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.WebIIS.FtpLog
    /// </summary>
    public class FtpLog
    {
        /// <summary>
        /// Created per FtpLog instance and shared by all of its methods.
        /// </summary>
        private Web.DAL.Admin.WebIIS.FtpLog FtpLogDAL = new Web.DAL.Admin.WebIIS.FtpLog();

        /// <summary>
        /// Insert returns the data layer's string result as it is, while Update returns nothing.
        /// </summary>
        public string Insert(Web.Model.Admin.WebIIS.FtpLog flModel)
        {
            return FtpLogDAL.Insert(flModel);
        }

        public void Update(Web.Model.Admin.WebIIS.FtpLog flModel)
        {
            FtpLogDAL.Update(flModel);
        }

        public Web.Model.Admin.WebIIS.FtpLog Read(string ID)
        {
            return FtpLogDAL.Read(ID);
        }

        public List<Web.Model.Admin.WebIIS.FtpLog> ReadList()
        {
            return FtpLogDAL.ReadList();
        }

        public bool Delete(string ID)
        {
            return FtpLogDAL.Delete(ID);
        }

        public string View(int PageSize, string Name)
        {
            return FtpLogDAL.View(PageSize, Name);
        }
    }
}
