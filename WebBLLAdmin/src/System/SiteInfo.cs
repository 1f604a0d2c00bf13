/*
 * Forwards site-settings calls to a DAL.Admin.System.SiteInfo instance held by each object. These
 * cover update, a read with cache time, the auto-delete flag, a DataTable read of one field and a
 * version string update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.SiteInfo
    /// </summary>
    public class SiteInfo
    {
        private Web.DAL.Admin.System.SiteInfo SiteInfoDAL = new Web.DAL.Admin.System.SiteInfo();

        public int Update(Web.Model.Admin.System.SiteInfo SIModel)
        {
            return SiteInfoDAL.Update(SIModel);
        }

        /// <summary>
        /// CacheTime is passed on; unlike Special's Read_Depth and Read_ParentPath, there is no
        /// overload without it.
        /// </summary>
        public Web.Model.Admin.System.SiteInfo Read(int CacheTime)
        {
            return SiteInfoDAL.Read(CacheTime);
        }

        public void SetIsAutoDel(string IsAutoDel)
        {
            SiteInfoDAL.SetIsAutoDel(IsAutoDel);
        }

        public DataTable Read_DataTable(string FieldName)
        {
            return SiteInfoDAL.Read_DataTable(FieldName);
        }

        /// <summary>
        /// The new string comes first and the old second, the order in which the DAL receives them.
        /// </summary>
        public void UpdateVersion(string newstring, string oldstring)
        {
            SiteInfoDAL.UpdateVersion(newstring, oldstring);
        }
    }
}
