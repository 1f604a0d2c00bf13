/*
 * Business-layer facade for table field metadata, with every method forwarding to one data-layer
 * object created with the instance. Besides reading a table's fields and field descriptions, it
 * exposes schema operations. These include creating fields, defaults and indexes, renaming fields,
 * and dropping constraints or descriptions. Most write methods return nothing, so the caller has
 * no value to check; CreateMdbField alone reports a bool. Only the one-argument ReadList adds
 * anything: it supplies the SqlLink argument itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.FieldMessage
    /// </summary>
    public class FieldMessage
    {
        private Web.DAL.Admin.FieldMessage FieldMessageDAL = new Web.DAL.Admin.FieldMessage();

        /// <summary>
        /// SqlLink is forwarded unchanged. The one-argument overload below calls the same
        /// data-layer method with an empty string.
        /// </summary>
        public List<Base.DataBase.Model.Word> ReadList(string TableName, string SqlLink)
        {
            return FieldMessageDAL.ReadList(TableName, SqlLink);
        }

        public string ReadDataDescription(string TableName, string FieldName, string SqlLink)
        {
            return FieldMessageDAL.ReadDataDescription(TableName, FieldName, SqlLink);
        }

        public bool CreateMdbField(string tableName, string fieldName, string FieldType, string FieldDefaultValue)
        {
            return FieldMessageDAL.CreateMdbField(tableName, fieldName, FieldType, FieldDefaultValue);
        }

        public void DeleteWord(string tableName, string fieldName)
        {
            FieldMessageDAL.DeleteWord(tableName, fieldName);
        }

        public void DeleteFullText(string tableName, string fieldName)
        {
            FieldMessageDAL.DeleteFullText(tableName, fieldName);
        }

        public void AddDataDescription(string tableName, string fieldName, string description)
        {
            FieldMessageDAL.AddDataDescription(tableName, fieldName, description);
        }

        public void ModiyDataDescription(string tableName, string fieldName, string description)
        {
            FieldMessageDAL.ModiyDataDescription(tableName, fieldName, description);
        }

        public void DelDataDescription(string tableName, string fieldName)
        {
            FieldMessageDAL.DelDataDescription(tableName, fieldName);
        }

        public void DelConstraint(string tableName, string fieldName)
        {
            FieldMessageDAL.DelConstraint(tableName, fieldName);
        }

        /// <summary>
        /// The new name comes before the old one, the reverse of the old-then-new order in
        /// Model.ModiTableName. Swapping them renames in the wrong direction.
        /// </summary>
        public void ModiFieldName(string tableName, string newFieldName, string oldFieldName)
        {
            FieldMessageDAL.ModiFieldName(tableName, newFieldName, oldFieldName);
        }

        public void CreateWordDefault(string tableName, string fieldName, string FieldDefaultValue)
        {
            FieldMessageDAL.CreateWordDefault(tableName, fieldName, FieldDefaultValue);
        }

        public void LengthWord(string tableName, string fieldName, string fieldType)
        {
            FieldMessageDAL.LengthWord(tableName, fieldName, fieldType);
        }

        public void DeleteMdbIndex(string TableName, string IndexName)
        {
            FieldMessageDAL.DeleteMdbIndex(TableName, IndexName);
        }

        /// <summary>
        /// IndexIDList and IndexIDColumn are strings passed through as-is.
        /// </summary>
        public void AddMdbIndex(string TableName, string IndexName, string IndexIDList, string IndexIDColumn)
        {
            FieldMessageDAL.AddMdbIndex(TableName, IndexName, IndexIDList, IndexIDColumn);
        }

        /// <summary>
        /// 本站数据库中表的字段
        /// </summary>
        public List<Base.DataBase.Model.Word> ReadList(string TableName)
        {
            // Passes an empty string as SqlLink, so callers need not supply one.
            return FieldMessageDAL.ReadList(TableName, "");
        }
    }
}
