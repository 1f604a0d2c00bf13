/*
 * Keeps per-class field titles in the Content_Model_Name table, one row per field, class and type.
 * Copy duplicates one class's titles onto another, Delete clears a class and type, Insert adds one
 * title, and ReadList loads a class and type's titles through the cache. Each call opens and
 * disposes its own Database or Cache, and numeric keys in concatenated SQL pass through SafeNumber
 * first.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Base.Conn;
using Base.Cache;
using Base.Page;
using Base.Fun;
using Web.Model.Admin.Content;
using Base;
using Base.Error;
namespace Web.DAL.Admin.Content
{
    /// <summary>
    /// 数据访问类:Model_Name
    /// </summary>
    public class Model_Name
    {
        public Model_Name()
        { }
        #region  BasicMethod
        /// <summary>
        /// 复制模式
        /// </summary>
        public int Copy(string SourceClassID, string TargetClassID, string Type)
        {
            Database database = new Database();
            // INSERT ... SELECT copies every row of the source class and type, putting the target
            // class ID in as a literal in place of ClassID. For example, 4 title rows under class
            // 3, type 1 become 4 new rows under class 7, and 4 is returned. Rows already under the
            // target are not removed, so repeating the copy adds the rows again.
            int result;
            try
            {
                result = database.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_Name") + "]([FieldID],[Type],[Title],[ClassID])" +
                    "SELECT [FieldID],[Type],[Title]," + SafeNumber(TargetClassID) + " FROM [" + TablePrefix.GetTableName("Content_Model_Name") + "] Where [Classid]=" + SafeNumber(SourceClassID) + " and [Type]=" + SafeNumber(Type));
            }
            finally
            {
                database.Dispose();
            }
            return result;//复制模型
        }
        /// <summary>
        /// 根据类型和栏目ID删除数据
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <returns>int</returns>
        public int Delete(string Type, string ClassID)
        {
            Database database = new Database();
            // Removes all titles of one class and type; non-numeric arguments become 0 through
            // SafeNumber.
            int result;
            try
            {
                result = database.GetRowCount("Delete From [" + TablePrefix.GetTableName("Content_Model_Name") + "] Where [Classid]=" + SafeNumber(ClassID) + " and [Type]=" + SafeNumber(Type));
            }
            finally
            {
                database.Dispose();
            }
            return result;
        }

        public int Insert(Web.Model.Admin.Content.Model_Name NameModel)
        {
            Database database = new Database();
            int result;
            try
            {
                List<DbParameter> sqlpar = new List<DbParameter>();
                sqlpar.Add(database.CreateParameter("@FieldID", NameModel.FieldID, DbType.Int32));
                sqlpar.Add(database.CreateParameter("@Type", NameModel.Type, DbType.Int32));
                sqlpar.Add(database.CreateParameter("@Title", NameModel.Title, DbType.String));
                sqlpar.Add(database.CreateParameter("@ClassID", NameModel.ClassID, DbType.Int32));

                // Calls the list overload GetRowCount_List because the parameters were collected in a
                // List rather than an array.
                result = database.GetRowCount_List("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_Name") + "]([FieldID],[Type],[Title],[ClassID])VALUES(@FieldID,@Type,@Title,@ClassID)", sqlpar);
            }
            finally
            {
                database.Dispose();
            }
            return result;
        }
        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 根据ClassID、Type获取数据列表
        /// </summary>
        /// <returns>List</returns>
        public List<Web.Model.Admin.Content.Model_Name> ReadList(string ClassID, string Type, int CacheTime)
        {
            Cache Cache = new Cache();
            // The cache key is built from Type and ClassID, so each pair gets its own entry held
            // for CacheTime; the SQL itself uses the SafeNumber forms of the same values.
            DataTable objTab;
            try
            {
                objTab = Cache.getrows("Content_Model_Name_" + Type + "_" + ClassID, "Select [Type],[ClassID],[FieldID],[Title] From [" + TablePrefix.GetTableName("Content_Model_Name") + "] Where [ClassID]=" + SafeNumber(ClassID) + " and [Type]=" + SafeNumber(Type), CacheTime);
            }
            finally
            {
                Cache.Dispose();
            }
            List<Web.Model.Admin.Content.Model_Name> mList = new List<Web.Model.Admin.Content.Model_Name>();
            foreach (DataRow dr in objTab.Rows)
            {
                mList.Add(DataRowToModel(dr));
            }
            objTab.Dispose();
            return mList;
        }
        /// <summary>
        /// DataRow到模型实体
        /// </summary>
        private Web.Model.Admin.Content.Model_Name DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Content.Model_Name Model = new Web.Model.Admin.Content.Model_Name();
            // All four fields are kept as strings, and a NULL column becomes an empty string.
            Model.Type = dr["Type"].ToString();
            Model.ClassID = dr["ClassID"].ToString();
            Model.FieldID = dr["FieldID"].ToString();
            Model.Title = dr["Title"].ToString();
            return Model;
        }

        /// <summary>
        /// 转换为数字字符串,非数字返回0
        /// </summary>
        private static string SafeNumber(string value)
        {
            long number;
            // Same conversion as in Model_Layout: digits with an optional sign, or "0" when the
            // text does not parse as a long.
            return long.TryParse(value, out number) ? number.ToString() : "0";
        }
        #endregion  ExtensionMethod
    }
}
