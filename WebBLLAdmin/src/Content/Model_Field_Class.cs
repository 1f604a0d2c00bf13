/*
 * Business-layer facade for field classes. Each method forwards unchanged to one data-layer object
 * created with the instance and returns its int or list result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Content
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Content.Model_Field_Class
    /// </summary>
    public class Model_Field_Class
    {
        private Web.DAL.Admin.Content.Model_Field_Class Model_Field_ClassDAL = new Web.DAL.Admin.Content.Model_Field_Class();

        public List<Web.Model.Admin.Content.Model_Field_Class> ReadClass(string LayoutID)
        {
            return Model_Field_ClassDAL.ReadClass(LayoutID);
        }

        /// <summary>
        /// Takes no arguments, so what gets added and what the returned count means are both set by
        /// the data layer.
        /// </summary>
        public int Add()
        {
            return Model_Field_ClassDAL.Add();
        }

        public int Del_ID(string LayoutID)
        {
            return Model_Field_ClassDAL.Del_ID(LayoutID);
        }

        public int Insert(Web.Model.Admin.Content.Model_Field_Class ModelFieldClassModel)
        {
            return Model_Field_ClassDAL.Insert(ModelFieldClassModel);
        }
    }
}
