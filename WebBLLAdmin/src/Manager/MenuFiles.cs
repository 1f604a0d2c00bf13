/*
 * Business-layer wrapper that hands menu-file inserts and file-name counts to its own
 * DAL.Admin.Manager.MenuFiles instance, adding no checks of its own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Manager.MenuFiles
    /// </summary>
    public class MenuFiles
    {
        /// <summary>
        /// Created once for each wrapper instance; both methods here go through it.
        /// </summary>
        private Web.DAL.Admin.Manager.MenuFiles MenuFilesDAL = new Web.DAL.Admin.Manager.MenuFiles();

        public Web.Model.Admin.Manager.MenuFiles Insert(Web.Model.Admin.Manager.MenuFiles model)
        {
            return MenuFilesDAL.Insert(model);
        }

        public int GetFileNameCount(string Mcid, string FileName)
        {
            return MenuFilesDAL.GetFileNameCount(Mcid, FileName);
        }
    }
}
