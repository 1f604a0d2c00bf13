/*
 * Business-layer facade for model layouts. Each method forwards its arguments unchanged to a
 * single data-layer object built with the instance and returns its result, with no checks or
 * caching here. The overloads of Delete_ModelID and ReadList differ only in which filters they
 * pass. Callers can narrow by model, layout type, category type, class or role.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Content
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Content.Model_Layout
    /// </summary>
    public class Model_Layout
    {
        private Web.DAL.Admin.Content.Model_Layout Model_LayoutDAL = new Web.DAL.Admin.Content.Model_Layout();

        public int Update(Web.Model.Admin.Content.Model_Layout ModelLayoutModel)
        {
            return Model_LayoutDAL.Update(ModelLayoutModel);
        }

        /// <summary>
        /// Returns a bool from the data layer for the given model and layout type, not a row count.
        /// </summary>
        public bool Select(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            return Model_LayoutDAL.Select(ModelID, Type);
        }

        public string SelectID(string CateType, string ClassID, string ModelID, string RoleID, Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            return Model_LayoutDAL.SelectID(CateType, ClassID, ModelID, RoleID, Type);
        }

        /// <summary>
        /// Returns a string rather than an entity or a row count. Its meaning is set by the data
        /// layer.
        /// </summary>
        public string Insert(Web.Model.Admin.Content.Model_Layout ModelLayoutModel)
        {
            return Model_LayoutDAL.Insert(ModelLayoutModel);
        }

        public int Delete_Class(string CateType, string ModelID)
        {
            return Model_LayoutDAL.Delete_Class(CateType, ModelID);
        }

        public int Delete(string ID)
        {
            return Model_LayoutDAL.Delete(ID);
        }

        public int Delete_ModelID(string ModelID)
        {
            return Model_LayoutDAL.Delete_ModelID(ModelID);
        }

        /// <summary>
        /// Adds the layout type to narrow the one-argument Delete_ModelID, which passes only the
        /// model id.
        /// </summary>
        public int Delete_ModelID(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            return Model_LayoutDAL.Delete_ModelID(ModelID, lType);
        }

        /// <summary>
        /// Read and Read_ID return raw DataTables, while ReadID returns a single entity.
        /// </summary>
        public DataTable Read(string ModelID)
        {
            return Model_LayoutDAL.Read(ModelID);
        }

        public Web.Model.Admin.Content.Model_Layout ReadID(string id)
        {
            return Model_LayoutDAL.ReadID(id);
        }

        public DataTable Read_ID(string ID)
        {
            return Model_LayoutDAL.Read_ID(ID);
        }

        /// <summary>
        /// The four ReadList overloads filter by: model, type, class and role; category type and
        /// class; model only; or model and layout type. The two-string overload takes a category
        /// type first, not a model id, so argument order matters.
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID, string Type, string ClassID, string RoleID)
        {
            return Model_LayoutDAL.ReadList(ModelID, Type, ClassID, RoleID);
        }

        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string CateType, string ClassID)
        {
            return Model_LayoutDAL.ReadList(CateType, ClassID);
        }

        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID)
        {
            return Model_LayoutDAL.ReadList(ModelID);
        }

        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            return Model_LayoutDAL.ReadList(ModelID, lType);
        }

        /// <summary>
        /// PageSize is passed through as an int, and the returned string is built by the data
        /// layer.
        /// </summary>
        public string View(int PageSize, string modelID, string CateType, string ClassID)
        {
            return Model_LayoutDAL.View(PageSize, modelID, CateType, ClassID);
        }

        public List<Web.Model.Admin.Content.Model_Layout> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return Model_LayoutDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }
    }
}
