/*
 * Forwards acquired-content records to a DAL.Admin.System.Acquisition_Content instance held by
 * each object. These cover existence checks, download and export flags, and per-AcqID lists of
 * downloaded, not-downloaded and not-exported items. They also cover deletes and paged listing.
 * The two one-argument overloads at the end fix the flag value to "1", so callers need not spell
 * it out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.Acquisition_Content
    /// </summary>
    public class Acquisition_Content
    {
        private Web.DAL.Admin.System.Acquisition_Content Acquisition_ContentDAL = new Web.DAL.Admin.System.Acquisition_Content();

        public Web.Model.Admin.System.Acquisition_Content Insert(Web.Model.Admin.System.Acquisition_Content ACModel)
        {
            return Acquisition_ContentDAL.Insert(ACModel);
        }

        /// <summary>
        /// Returns the DAL's string, not a bool; callers interpret its value themselves.
        /// </summary>
        public string IsExist(Web.Model.Admin.System.Acquisition_Content ACModel)
        {
            return Acquisition_ContentDAL.IsExist(ACModel);
        }

        public Web.Model.Admin.System.Acquisition_Content ReadOne(string ID)
        {
            return Acquisition_ContentDAL.ReadOne(ID);
        }

        public void SetIsDown(string ID, string Value)
        {
            Acquisition_ContentDAL.SetIsDown(ID, Value);
        }

        /// <summary>
        /// IDs is passed whole to the DAL as one string.
        /// </summary>
        public void SetIsDownZero(string IDs)
        {
            Acquisition_ContentDAL.SetIsDownZero(IDs);
        }

        public void SetIsExport(string ID, string Value)
        {
            Acquisition_ContentDAL.SetIsExport(ID, Value);
        }

        /// <summary>
        /// Typed as List&lt;object&gt;, unlike ReadDown's List&lt;string&gt;, so callers cast each
        /// item themselves.
        /// </summary>
        public List<object> ReadNoDown(string AcqID)
        {
            return Acquisition_ContentDAL.ReadNoDown(AcqID);
        }

        /// <summary>
        /// Removes items by their parent AcqID, whereas Delete below takes a string of item IDs.
        /// </summary>
        public void DeleteOnAcqID(string AcqID)
        {
            Acquisition_ContentDAL.DeleteOnAcqID(AcqID);
        }

        public void Delete(string IDs)
        {
            Acquisition_ContentDAL.Delete(IDs);
        }

        public List<string> ReadDown(string AcqID)
        {
            return Acquisition_ContentDAL.ReadDown(AcqID);
        }

        public List<Web.Model.Admin.System.Acquisition_Content> ReadNoExport(string AcqID)
        {
            return Acquisition_ContentDAL.ReadNoExport(AcqID);
        }

        public string View(int PageSize, string AcqID)
        {
            return Acquisition_ContentDAL.View(PageSize, AcqID);
        }

        /// <summary>
        /// 标为已下载
        /// </summary>
        public void SetIsDown(string ID)
        {
            // Makes the same DAL call as SetIsDown(ID, Value), with Value fixed to "1".
            Acquisition_ContentDAL.SetIsDown(ID, "1");
        }

        /// <summary>
        /// 标为已导出
        /// </summary>
        public void SetIsExport(string ID)
        {
            // Makes the same DAL call as SetIsExport(ID, Value), with Value fixed to "1".
            Acquisition_ContentDAL.SetIsExport(ID, "1");
        }
    }
}
