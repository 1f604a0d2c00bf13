/*
 * Exposes table-level reads and updates to callers above the data layer by forwarding every call,
 * with the same arguments in the same order, to one Web.DAL.ModelTable instance and returning its
 * result unchanged. The class adds no checks or conversions of its own, so any rule about argument
 * form, empty input or failure comes from the data layer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.ModelTable
    /// </summary>
    public class ModelTable
    {
        /// <summary>
        /// Created once per ModelTable instance and shared by every method below. The business
        /// object holds no other state.
        /// </summary>
        private Web.DAL.ModelTable ModelTableDAL = new Web.DAL.ModelTable();

        public void Update(string tableName, string FieldName, string FieldValue, string FieldIDName, string ID)
        {
            ModelTableDAL.Update(tableName, FieldName, FieldValue, FieldIDName, ID);
        }

        public void DelOpenModelField(string TableName, string FieldName, string FieldValue)
        {
            ModelTableDAL.DelOpenModelField(TableName, FieldName, FieldValue);
        }

        public string ReadModelMdbFieldValue(string TableName, string FieldName, string WhereFieldName, string WhereFieldValue)
        {
            return ModelTableDAL.ReadModelMdbFieldValue(TableName, FieldName, WhereFieldName, WhereFieldValue);
        }

        public DataTable ReadModelMdbClassDataTable(string TableName, string ViewField, string WhereFieldName, string WhereFieldValue)
        {
            return ModelTableDAL.ReadModelMdbClassDataTable(TableName, ViewField, WhereFieldName, WhereFieldValue);
        }

        public int Read_FieldWhereCount(string IDName, string TableName, string Where)
        {
            return ModelTableDAL.Read_FieldWhereCount(IDName, TableName, Where);
        }

        public void Update_Url(string MdbName, string ClassIDName, string ClassId, string Url, string NewWebDomain, string OldWebDomain)
        {
            ModelTableDAL.Update_Url(MdbName, ClassIDName, ClassId, Url, NewWebDomain, OldWebDomain);
        }

        /// <summary>
        /// The two Update_Url overloads differ only in OldWebDomain. Each one maps to the
        /// data-layer overload with the same parameter list.
        /// </summary>
        public void Update_Url(string MdbName, string ClassIDName, string ClassId, string Url, string NewWebDomain)
        {
            ModelTableDAL.Update_Url(MdbName, ClassIDName, ClassId, Url, NewWebDomain);
        }

        /// <summary>
        /// Update_UrlReplace takes OldWebDomain but no NewWebDomain, and forwards those five
        /// arguments as it receives them.
        /// </summary>
        public void Update_UrlReplace(string MdbName, string ClassIDName, string ClassId, string Url, string OldWebDomain)
        {
            ModelTableDAL.Update_UrlReplace(MdbName, ClassIDName, ClassId, Url, OldWebDomain);
        }

        public void Update_FieldValue(string MdbName, string FieldName, string FieldValue, string ID)
        {
            ModelTableDAL.Update_FieldValue(MdbName, FieldName, FieldValue, ID);
        }
    }
}
