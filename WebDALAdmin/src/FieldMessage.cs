/*
 * Wraps schema operations of the Base.DataBase library: each method creates a DataBase, FullText
 * or Base.Conn Database object, makes one call and disposes it, so no state is kept between calls.
 * Only ReadList and ReadDataDescription take a connection string, and every other method uses the
 * parameterless constructor. The arguments are passed through unchanged except in CreateMdbField,
 * which filters the default value, and ModiFieldName, which reorders the two names.
 */
using System;
using System.Collections.Generic;
using Base.Conn;
using Base.DataBase;
using Base.DataBase.Model;

namespace Web.DAL.Admin
{
    /// <summary>
    /// 字段信息数据访问类
    /// </summary>
    public class FieldMessage
    {
        #region 数据库操作
        /// <summary>
        /// 读取数据库中字段信息
        /// </summary>
        /// <param name="TableName">表名称</param>
        /// <param name="SqlLink">数据库连接字符串</param>
        /// <returns></returns>
        public List<Word> ReadList(string TableName, string SqlLink)
        {
            // Uses the connection string the caller supplies and returns the list of Word objects
            // that ReadDataBase builds for the table.
            Base.DataBase.DataBase db = new Base.DataBase.DataBase(SqlLink);
            List<Word> List;
            try { List = db.ReadDataBase(TableName); }
            finally { db.Dispose(); }
            return List;

        }

        /// <summary>
        /// 读取数据库表中字段描述属性
        /// </summary>
        /// <param name="TableName">数据库表名称</param>
        /// <param name="FieldName">字段名称</param>
        /// <param name="SqlLink">数据库连接字符串</param>
        public string ReadDataDescription(string TableName, string FieldName, string SqlLink)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase(SqlLink);
            // Also opened with the caller's connection string; the description text comes back as
            // ReadDataDescription returns it.
            string Is;
            try { Is = db.ReadDataDescription(TableName, FieldName); }
            finally { db.Dispose(); }
            return Is;
        }
        /// <summary>
        /// 创建数据表字段
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="fieldName">字段名字</param>
        /// <param name="FieldType">字段数据类型</param>
        public bool CreateMdbField(string tableName, string fieldName, string FieldType, string FieldDefaultValue)
        {
            bool Is = false;
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            // A default is forwarded only when it is non-empty and is not exactly the
            // two-character text of two single quotes; null, an empty string and that text all
            // become an empty string, while a value such as 0 passes unchanged, and CreateWord's
            // bool is returned.
            try { Is = db.CreateWord(tableName, fieldName, (FieldType), (!string.IsNullOrEmpty(FieldDefaultValue) && !FieldDefaultValue.Equals("''") ? FieldDefaultValue : "")); }
            finally { db.Dispose(); }
            return Is;
        }
        #endregion
        #region 删除字段操作
        /// <summary>
        /// 删除字段
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="fieldName">字段名称</param>
        public void DeleteWord(string tableName, string fieldName)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            // The library's result is not passed back, so a caller cannot tell from this method
            // whether the column was removed.
            db.DeleteWord(tableName, fieldName);
            db.Dispose();
        }
        /// <summary>
        /// 删除数据库字段全文检索
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名</param>
        public void DeleteFullText(string tableName, string fieldName)
        {
            Base.DataBase.FullText FullText = new Base.DataBase.FullText();
            // The column is dropped from the full-text setup only when IsOpen reports true, but
            // Disable is called in either case.
            if (FullText.IsOpen())
            {
                FullText.TableName = tableName;
                FullText.ColumnName = fieldName;
                FullText.TableDropColumn();
            }
            FullText.Disable();
        }
        #endregion
        #region 属性操作
        /// <summary>
        /// 增加数据库表中字段描述属性
        /// </summary>
        /// <param name="tableName">数据库表名称</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="description">描述属性内容</param>
        public void AddDataDescription(string tableName, string fieldName, string description)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.AddDataDescription(tableName, fieldName, description);
            db.Dispose();
        }
        /// <summary>
        /// 修改数据库表中字段描述属性
        /// </summary>
        /// <param name="tableName">数据库表名称</param>
        /// <param name="fieldName">字段名称</param>
        /// <param name="description">描述属性内容</param>
        public void ModiyDataDescription(string tableName, string fieldName, string description)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.ModiyDataDescription(tableName, fieldName, description);
            db.Dispose();
        }
        /// <summary>
        /// 删除字段的属性
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名字</param>
        public void DelDataDescription(string tableName, string fieldName)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.DelDataDescription(tableName, fieldName);
            db.Dispose();
        }
        #endregion
        #region 对表结构的操作

        /// <summary>
        /// 删除指定表的指定字段的约束
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="fieldName">字段名称</param>
        public void DelConstraint(string tableName, string fieldName)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.DelConstraint(tableName, fieldName);
            db.Dispose();
        }
        /// <summary>
        /// 修改数据表字段名
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="newFieldName">新字段名字</param>
        /// <param name="oldFieldName">原字段名字</param>
        public void ModiFieldName(string tableName, string newFieldName, string oldFieldName)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            // This method takes the new name before the old one while ModiWordName takes the old
            // before the new, so callers must follow this method's order, not the library's.
            try { db.ModiWordName(tableName, oldFieldName, newFieldName); }
            finally { db.Dispose(); }
        }
        /// <summary>
        /// 修改字段的默认值
        /// </summary>
        /// <param name="tableName">表名称</param>
        /// <param name="fieldName">字段名</param>
        /// <param name="FieldDefaultValue">字段默认值</param>
        public void CreateWordDefault(string tableName, string fieldName, string FieldDefaultValue)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            // FieldDefaultValue is forwarded as given, without the empty-value filtering that
            // CreateMdbField applies.
            db.CreateWordDefault(tableName, fieldName, FieldDefaultValue);
            db.Dispose();
        }
        /// <summary>
        /// Forwards the table name, column name and type text unchanged to the library's LengthWord
        /// and returns nothing.
        /// </summary>
        public void LengthWord(string tableName, string fieldName, string fieldType)
        {
            Base.DataBase.DataBase db = new Base.DataBase.DataBase();
            db.LengthWord(tableName, fieldName, fieldType);
            db.Dispose();
        }

        /// <summary>
        /// 删除Access数据库表索引
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="IndexName">索引名称</param>
        public void DeleteMdbIndex(string TableName, string IndexName)
        {
            // Index operations use the Base.Conn Database connection rather than
            // Base.DataBase.DataBase and hand it to the static Index.Del.
            Database Conn = new Database();
            try { Index.Del(Conn, TableName, IndexName); }
            finally { Conn.Dispose(); }
        }
        /// <summary>
        /// 设置Access数据库表索引
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="IndexName"></param>
        /// <param name="IndexIDList"></param>
        /// <param name="IndexIDColumn"></param>
        public void AddMdbIndex(string TableName, string IndexName, string IndexIDList, string IndexIDColumn)
        {
            Database Conn = new Database();
            // The index name, IndexIDList and IndexIDColumn go to Index.Add unchanged over the
            // same kind of connection, which is disposed afterwards.
            try { Index.Add(Conn, TableName, IndexName, IndexIDList, IndexIDColumn); }
            finally { Conn.Dispose(); }

        }
        #endregion
    }
}
