/*
 * Business-layer facade for model setup records. Insert, Update and Delete take an entity and
 * return a count, and ReadContent returns a string. All are forwarded unchanged to one data-layer
 * object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Content
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Content.Model_Setup
    /// </summary>
    public class Model_Setup
    {
        private Web.DAL.Admin.Content.Model_Setup Model_SetupDAL = new Web.DAL.Admin.Content.Model_Setup();

        public int Delete(Web.Model.Admin.Content.Model_Setup SetupModel)
        {
            return Model_SetupDAL.Delete(SetupModel);
        }

        public int Update(Web.Model.Admin.Content.Model_Setup SetupModel)
        {
            return Model_SetupDAL.Update(SetupModel);
        }

        public int Insert(Web.Model.Admin.Content.Model_Setup SetupModel)
        {
            return Model_SetupDAL.Insert(SetupModel);
        }

        /// <summary>
        /// Type comes before ClassID here, the reverse of the order in Model_Name.ReadList.
        /// </summary>
        public string ReadContent(string Type, string ClassID)
        {
            return Model_SetupDAL.ReadContent(Type, ClassID);
        }
    }
}
