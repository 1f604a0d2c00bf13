/*
 * Business-layer facade for model fields. Every public method passes its arguments unchanged to
 * the same-named method on one data-layer object and returns that method's result. All storage,
 * caching and validation rules therefore sit in the data layer. The class holds no other state, so
 * its calls need no set order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Content
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Content.Model_Field
    /// </summary>
    public class Model_Field
    {
        /// <summary>
        /// The field initializer creates this object once per facade instance, and every method
        /// below shares it. Nothing reassigns it.
        /// </summary>
        private Web.DAL.Admin.Content.Model_Field Model_FieldDAL = new Web.DAL.Admin.Content.Model_Field();

        /// <summary>
        /// DataTable is a reference type, so any changes the data layer makes to dt are visible to
        /// the caller. The string returned is the data layer's.
        /// </summary>
        public string AddDataTableData(DataTable dt, int DataRow_i, global::System.Collections.Hashtable ht)
        {
            return Model_FieldDAL.AddDataTableData(dt, DataRow_i, ht);
        }

        /// <summary>
        /// Returns the field entity the data layer hands back, not a row count.
        /// </summary>
        public Web.Model.Admin.Content.Model_Field Install(Web.Model.Admin.Content.Model_Field FieldModel)
        {
            return Model_FieldDAL.Install(FieldModel);
        }

        /// <summary>
        /// Takes a table name, a field name and a type-and-value object, and returns nothing. The
        /// caller gets no success signal from this layer.
        /// </summary>
        public void CreateMdbFieldSetDefaultValue(string tableName, string fieldName, Web.Model.Admin.Content.Model_FieldTypeAndValue arr)
        {
            Model_FieldDAL.CreateMdbFieldSetDefaultValue(tableName, fieldName, arr);
        }

        public List<Web.Model.Admin.Content.Model_Field> GetInfo(string fieldID)
        {
            return Model_FieldDAL.GetInfo(fieldID);
        }

        public string GetInfo_ModelID(string fieldID)
        {
            return Model_FieldDAL.GetInfo_ModelID(fieldID);
        }

        /// <summary>
        /// fieldIDs is one string that may carry several ids. The count returned comes straight
        /// from the data layer.
        /// </summary>
        public int Del(string fieldIDs)
        {
            return Model_FieldDAL.Del(fieldIDs);
        }

        public int SetDisable(string isDisable, string fieldID)
        {
            return Model_FieldDAL.SetDisable(isDisable, fieldID);
        }

        public int SetList(string isList, string fieldID)
        {
            return Model_FieldDAL.SetList(isList, fieldID);
        }

        public int SetBaseInfo(string isBaseInfo, string fieldID)
        {
            return Model_FieldDAL.SetBaseInfo(isBaseInfo, fieldID);
        }

        /// <summary>
        /// This overload takes no field or flag, so which rows it touches is decided entirely in
        /// the data layer.
        /// </summary>
        public int SetBaseInfo()
        {
            return Model_FieldDAL.SetBaseInfo();
        }

        public int SetBaseInfoOnNoDisable(string isBaseInfo, string fieldID)
        {
            return Model_FieldDAL.SetBaseInfoOnNoDisable(isBaseInfo, fieldID);
        }

        public int SetOrder(string OrderID, string FieldID)
        {
            return Model_FieldDAL.SetOrder(OrderID, FieldID);
        }

        /// <summary>
        /// idStr, OrderID and IsBaseInfo are strings forwarded as-is for the given ModelID.
        /// </summary>
        public int SetOrderAndBaseInfo(string ModelID, string idStr, string OrderID, string IsBaseInfo)
        {
            return Model_FieldDAL.SetOrderAndBaseInfo(ModelID, idStr, OrderID, IsBaseInfo);
        }

        public int SetLikeSearchKong(string ModelID)
        {
            return Model_FieldDAL.SetLikeSearchKong(ModelID);
        }

        public int SetSearch(string Modelid, string Fieldid, string LikeSearch, string IsSearchCondition)
        {
            return Model_FieldDAL.SetSearch(Modelid, Fieldid, LikeSearch, IsSearchCondition);
        }

        public int Update(Web.Model.Admin.Content.Model_Field ModelFieldModel)
        {
            return Model_FieldDAL.Update(ModelFieldModel);
        }

        /// <summary>
        /// The argument order differs between the readers: here CacheTime comes before Path, while
        /// GetAllModel_Field takes Path before CacheTime.
        /// </summary>
        public DataTable GetInfoDataTable(string ModelID, int CacheTime, string Path)
        {
            return Model_FieldDAL.GetInfoDataTable(ModelID, CacheTime, Path);
        }

        public List<Web.Model.Admin.Content.Model_Field> GetAllModel_Field(string ModelID, string Path, int CacheTime)
        {
            return Model_FieldDAL.GetAllModel_Field(ModelID, Path, CacheTime);
        }

        public List<Web.Model.Admin.Content.Model_Field> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return Model_FieldDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }
    }
}
