/*
 * Forwards repeat-URL records to a DAL.Admin.Repeat_Url instance held by each object. Only Update
 * reports a count; Install and Delete return nothing, so they give the caller no result to check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Repeat_Url
    /// </summary>
    public class Repeat_Url
    {
        private Web.DAL.Admin.Repeat_Url Repeat_UrlDAL = new Web.DAL.Admin.Repeat_Url();

        public int Update(Web.Model.Admin.Repeat_Url UrlModel)
        {
            return Repeat_UrlDAL.Update(UrlModel);
        }

        public void Install(Web.Model.Admin.Repeat_Url UrlModel)
        {
            Repeat_UrlDAL.Install(UrlModel);
        }

        public void Delete(Web.Model.Admin.Repeat_Url UrlModel)
        {
            Repeat_UrlDAL.Delete(UrlModel);
        }

        /// <summary>
        /// Both filters go to the DAL exactly as given.
        /// </summary>
        public List<Web.Model.Admin.Repeat_Url> ReadList(string ClassID, string Url)
        {
            return Repeat_UrlDAL.ReadList(ClassID, Url);
        }
    }
}
