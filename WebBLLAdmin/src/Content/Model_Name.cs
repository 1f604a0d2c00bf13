/*
 * Business-layer facade for model names. Each method forwards to one data-layer object and returns
 * its result unchanged. Copy and Delete address rows by class id and type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Content
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Content.Model_Name
    /// </summary>
    public class Model_Name
    {
        private Web.DAL.Admin.Content.Model_Name Model_NameDAL = new Web.DAL.Admin.Content.Model_Name();

        /// <summary>
        /// The source class id comes before the target, then the type. Swapping the ids reverses
        /// the copy.
        /// </summary>
        public int Copy(string SourceClassID, string TargetClassID, string Type)
        {
            return Model_NameDAL.Copy(SourceClassID, TargetClassID, Type);
        }

        public int Delete(string Type, string ClassID)
        {
            return Model_NameDAL.Delete(Type, ClassID);
        }

        public int Insert(Web.Model.Admin.Content.Model_Name NameModel)
        {
            return Model_NameDAL.Insert(NameModel);
        }

        /// <summary>
        /// CacheTime is forwarded, so the data layer decides how stale the list may be. Note that
        /// ClassID comes before Type here.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Name> ReadList(string ClassID, string Type, int CacheTime)
        {
            return Model_NameDAL.ReadList(ClassID, Type, CacheTime);
        }
    }
}
