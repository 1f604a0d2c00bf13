/*
 * Business-layer facade for model sort records. Each method forwards its arguments to one
 * data-layer object built with the instance and returns its result unchanged. Insert hands back an
 * entity, while Update and the deletes return counts. The readers return one entity, a list, a
 * DataTable or a string view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Content
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Content.Model_Sort
    /// </summary>
    public class Model_Sort
    {
        private Web.DAL.Admin.Content.Model_Sort Model_SortDAL = new Web.DAL.Admin.Content.Model_Sort();

        /// <summary>
        /// Returns the entity the data layer gives back, unlike Update and Delete, which return
        /// counts.
        /// </summary>
        public Web.Model.Admin.Content.Model_Sort Insert(Web.Model.Admin.Content.Model_Sort SortModel)
        {
            return Model_SortDAL.Insert(SortModel);
        }

        public int Update(Web.Model.Admin.Content.Model_Sort SortModel)
        {
            return Model_SortDAL.Update(SortModel);
        }

        /// <summary>
        /// Delete removes by record id, while DeleteModel removes by model id.
        /// </summary>
        public int Delete(string ID)
        {
            return Model_SortDAL.Delete(ID);
        }

        public int DeleteModel(string ModelID)
        {
            return Model_SortDAL.DeleteModel(ModelID);
        }

        public Web.Model.Admin.Content.Model_Sort ReadOne(string ID)
        {
            return Model_SortDAL.ReadOne(ID);
        }

        /// <summary>
        /// ReadList takes an ID while ReadData takes a ModelID, and both return lists.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Sort> ReadList(string ID)
        {
            return Model_SortDAL.ReadList(ID);
        }

        public DataTable ReadDataTable(string ModelID)
        {
            return Model_SortDAL.ReadDataTable(ModelID);
        }

        public List<Web.Model.Admin.Content.Model_Sort> ReadData(string ModelID)
        {
            return Model_SortDAL.ReadData(ModelID);
        }

        public string View(string ModelID)
        {
            return Model_SortDAL.View(ModelID);
        }

        public List<Web.Model.Admin.Content.Model_Sort> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return Model_SortDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }
    }
}
