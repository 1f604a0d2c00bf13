/*
 * Forwards website info operations to a data-access WebSiteInfo object owned by the instance. They
 * cover setting and reading an IsBeing marker, update, insert, deleting IsBeing rows and listing
 * all records.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.WebSiteInfo
    /// </summary>
    public class WebSiteInfo
    {
        private Web.DAL.Admin.Tem.WebSiteInfo WebSiteInfoDAL = new Web.DAL.Admin.Tem.WebSiteInfo();

        /// <summary>
        /// Takes no arguments, so the data layer alone fixes which rows it affects, and it returns
        /// no result.
        /// </summary>
        public void SetIsBeingValue()
        {
            WebSiteInfoDAL.SetIsBeingValue();
        }

        public string ReadIsBeing_ID()
        {
            return WebSiteInfoDAL.ReadIsBeing_ID();
        }

        public int Update(Web.Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            return WebSiteInfoDAL.Update(WSIModel);
        }

        public Web.Model.Admin.Tem.WebSiteInfo Insert(Web.Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            return WebSiteInfoDAL.Insert(WSIModel);
        }

        public void Delete_IsBeing()
        {
            WebSiteInfoDAL.Delete_IsBeing();
        }

        public List<Web.Model.Admin.Tem.WebSiteInfo> ReadList()
        {
            return WebSiteInfoDAL.ReadList();
        }
    }
}
