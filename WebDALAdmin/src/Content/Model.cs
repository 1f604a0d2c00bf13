/*
 * Manages content model definitions in the Content_Model table together with the physical data
 * tables each model owns. Single-row writes use parameters and return a new ID or an affected-row
 * count. Reads go through a cache under one key, DataRowToModel maps the rows into a list, and
 * GetModelValue can filter that list. Table creation, renaming and removal are handed to
 * Base.DataBase, and models can also be read from an XML file. Several methods catch exceptions,
 * log them with Error.WriteError and return a default instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using Base.Conn;
using System.Data;
using Web.Model.Admin.Content;
using Base.Error;
using Base.DataBase;
using Base.Fun;
using Base.Cache;
using System.Data.Common;
using System.Collections;

namespace Web.DAL.Admin.Content
{
    public class Model
    {
        /// <summary>
        /// 将记录添加到指定数据库表中
        /// </summary>
        /// <param name="dt">模型</param>
        /// <param name="DataRow_i">数据库字段</param>
        /// <param name="TableValue">赋值</param>
        /// <returns>返回更新ID值</returns>
        public string AddDataTableData(DataTable dt, int DataRow_i, Hashtable TableValue)
        {
            // Stays empty if building or running the insert fails, so an empty return means no row
            // was added.
            string NewID = "";
            DataBase dab = new DataBase();
            // The statement is built from row DataRow_i of dt with the values in TableValue, and
            // the builder is disposed before the statement runs on a separate connection.
            string SQLStr = dab.DataTable2SQLOne(dt, TablePrefix.GetTableName("Content_Model"), DataRow_i, TableValue);
            dab.Dispose();
            Database sdb = new Database();
            try
            {
                // GetNewID runs the insert and yields the new row's ID; any exception is logged
                // and swallowed.
                NewID = sdb.GetNewID(SQLStr).ToString();
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                sdb.Dispose();
            }
            return NewID;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="ModelModel">实体类</param>
        public Web.Model.Admin.Content.Model Insert(Web.Model.Admin.Content.Model ModelModel)
        {
            Database sdb = new Database();
            try
            {
                DbParameter[] parameters ={
			sdb.CreateParameter("@ModelName",ModelModel.ModelName,DbType.String),
			sdb.CreateParameter("@Description",ModelModel.Description,DbType.String),
			sdb.CreateParameter("@TableName",ModelModel.TableName,DbType.String),
            sdb.CreateParameter("@Type",fun.IsZero(((int)ModelModel.Type).ToString()),DbType.Int32),
			sdb.CreateParameter("@FileName",ModelModel.FileName,DbType.String),
			sdb.CreateParameter("@IsOpen",ModelModel.IsOpen,DbType.Int32)
			};
                // On success ModelID is set to the new identity; on failure the error is logged
                // and the same object comes back with ModelID as the caller left it.
                ModelModel.ModelID = sdb.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Content_Model") + "]([ModelName],[Description],[TableName],[Type],[FileName],[IsOpen]) VALUES(@ModelName,@Description,@TableName,@Type,@FileName,@IsOpen)", parameters).ToString();
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                sdb.Dispose();
            }
            return ModelModel;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="modelIDs">ID列表</param>
        public void Del(string modelIDs)
        {
            // The IDs are parsed before any SQL runs, so a bad list throws without deleting
            // anything.
            string idList = ToIdList(modelIDs);
            Database sdb = new Database();
            try
            {
                // Field rows are removed first, for every listed ID whose model is not Type 1.
                sdb.ExeSql(String.Format("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Field") + "] WHERE [ModelID] in(SELECT [ModelID] FROM [" + TablePrefix.GetTableName("Content_Model") + "] WHERE [Type]<>1 and [ModelID] in({0}))", idList));
                // Model rows with Type 1 are kept, together with their field rows.
                sdb.ExeSql(String.Format("DELETE FROM [" + TablePrefix.GetTableName("Content_Model") + "] WHERE [Type]<>1 and [ModelID] in({0})", idList));
            }
            finally
            {
                sdb.Dispose();
            }
        }

        /// <summary>
        /// Parses "1, 5" into "1,5"; an empty item throws FormatException.
        /// </summary>
        private static string ToIdList(string ids)
        {
            string[] items = ids.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = int.Parse(items[i].Trim()).ToString();
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="ModelModel">实体类</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.Content.Model ModelModel)
        {
            Database sdb = new Database();
            DbParameter[] parameters ={
			sdb.CreateParameter("@ModelName",ModelModel.ModelName,DbType.String),
			sdb.CreateParameter("@Description",ModelModel.Description,DbType.String),
			sdb.CreateParameter("@TableName",ModelModel.TableName,DbType.String),
			sdb.CreateParameter("@FileName",ModelModel.FileName,DbType.String),
			sdb.CreateParameter("@ModelID",ModelModel.ModelID,DbType.Int32)
			};
            // Type and IsOpen are not written here; IsOpen is changed through SetIsOpen, and Type
            // is set only by Insert.
            int i = sdb.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model") + "] SET [ModelName] = @ModelName,[Description] = @Description,[TableName] = @TableName,[FileName]=@FileName WHERE [ModelID]=@ModelID", parameters);
            sdb.Dispose();
            return i;
        }

        /// <summary>
        /// 是否启用模型
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="IsOpen">是否启用</param>
        /// <returns></returns>
        public int SetIsOpen(string ModelID, string IsOpen)
        {
            Database sdb = new Database();
            DbParameter optionparameter = sdb.CreateParameter("@IsOpen", IsOpen, DbType.Int32);
            DbParameter ForeignKeyparameter = sdb.CreateParameter("@ModelID", ModelID, DbType.Int32);
            // Returns the affected count; 0 means no model has that ID.
            int i = sdb.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model") + "] SET [IsOpen] = @IsOpen WHERE [ModelID]=@ModelID", new DbParameter[] { optionparameter, ForeignKeyparameter });
            sdb.Dispose();
            return i;
        }

        /// <summary>
        /// 修改模型页面文件名
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <param name="FileName">页面文件名</param>
        /// <returns>影响行数</returns>
        public int ModiFileName(string ModelID, string FileName)
        {
            // Starts at 0, so a failed update, which is logged rather than thrown, returns 0.
            int i = 0;
            Database sdb = new Database();
            try
            {
                DbParameter[] parameters ={
			sdb.CreateParameter("@FileName",FileName,DbType.String),
			sdb.CreateParameter("@ModelID",ModelID,DbType.Int32)
			};
                i = sdb.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model") + "] SET [FileName]=@FileName WHERE [ModelID]=@ModelID", parameters);
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                sdb.Dispose();
            }
            return i;
        }

        /// <summary>
        /// 建立数据表
        /// </summary>
        /// <param name="tableName"></param>
        public void CreateTable(string tableName)
        {
            DataBase db = new DataBase();
            // Only the physical table is created; the Content_Model row is added separately
            // through Insert.
            db.CreateMdbID(tableName);
            db.Dispose();
        }

        /// <summary>
        /// 修改表名
        /// </summary>
        /// <param name="OldTableName">旧表名</param>
        /// <param name="NewTableName">新表名</param>
        public void ModiTableName(string OldTableName, string NewTableName)
        {
            DataBase db = new DataBase();
            // Only the physical table is renamed; the TableName column in Content_Model is changed
            // through Update.
            db.ModiMdbName(OldTableName, NewTableName);
            db.Dispose();
        }

        /// <summary>
        /// 删除数据表
        /// </summary>
        /// <param name="tableName">数据表名</param>
        public void DelTable(string tableName)
        {
            DataBase sdb = new DataBase();
            // Drops only the physical table; the model's rows are removed through Del.
            sdb.DeleteMdb(tableName);
            sdb.Dispose();
        }

        /// <summary>
        /// 返回数据集缓存形式
        /// </summary>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public DataTable Content_ModelListDataTable(int CacheTime)
        {
            Cache cache = new Cache();
            DataTable mdt = new DataTable();

            // All callers share the cache key "Content_ModelList", and the rows come sorted by
            // ModelID ascending; CacheTime is handed to the cache along with the query.
            mdt = cache.getrows("Content_ModelList", "SELECT [ModelID],[ModelName],[Description],[TableName],[IsOpen],[Type],[FileName] FROM [" + TablePrefix.GetTableName("Content_Model") + "] order by [modelid] asc", CacheTime);
            cache.Dispose();

            return mdt;
        }

        /// <summary>
        /// 返回内容模型列表
        /// </summary>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model> Content_ModelList(int CacheTime)
        {
            List<Web.Model.Admin.Content.Model> ModelModelList = new List<Web.Model.Admin.Content.Model>();
            DataTable mdt = new DataTable();
            try
            {
                // A failure while reading or mapping is logged and the models mapped so far are
                // returned, so a non-numeric Type in one row cuts the list short at that row.
                mdt = Content_ModelListDataTable(CacheTime);
                foreach (DataRow dr in mdt.Rows)
                {
                    ModelModelList.Add(DataRowToModel(dr));
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                mdt.Dispose();
            }

            return ModelModelList;
        }

        /// <summary>
        /// 根据模型地址导出基本信息
        /// </summary>
        /// <param name="FileNameSchema">模型文件Schema地址</param>
        /// <param name="FileName">模型文件地址名</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Content.Model> ModelModelList = new List<Web.Model.Admin.Content.Model>();
            DataTable mdt = new DataTable();
            // The schema is read first so the table has its columns and types before ReadXml loads
            // the rows.
            mdt.ReadXmlSchema(FileNameSchema);
            mdt.ReadXml(FileName);
            if (mdt != null && mdt.Rows.Count > 0)
            {
                // Lower-cased column names make each presence check below ignore casing; a column
                // missing from the file leaves that property at its default.
                Dictionary<string, string> dictColName = new Dictionary<string, string>();
                foreach (DataColumn dc in mdt.Columns)
                {
                    dictColName.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }

                foreach (DataRow dr in mdt.Rows)
                {
                    Web.Model.Admin.Content.Model ma = new Web.Model.Admin.Content.Model();
                    // The indexer uses a fixed casing, but DataTable column lookup falls back to a
                    // case-insensitive match, so a column named "modelid" in the file still
                    // resolves.
                    if (dictColName.ContainsKey("modelid")) { ma.ModelID = dr["ModelID"].ToString(); }
                    if (dictColName.ContainsKey("modelname")) { ma.ModelName = dr["ModelName"].ToString(); }
                    if (dictColName.ContainsKey("description")) { ma.Description = dr["Description"].ToString(); }
                    if (dictColName.ContainsKey("tablename")) { ma.TableName = dr["TableName"].ToString(); }
                    // Type goes through fun.IsZero and int.Parse before the enum cast, as in
                    // DataRowToModel; a non-numeric value throws and, unlike in Content_ModelList,
                    // is not caught.
                    if (dictColName.ContainsKey("type")) { ma.Type = (Web.Model.Admin.Content.Model.TypeEnum)int.Parse(fun.IsZero(dr["Type"].ToString())); }
                    if (dictColName.ContainsKey("filename")) { ma.FileName = dr["FileName"].ToString(); }
                    if (dictColName.ContainsKey("isopen")) { ma.IsOpen = dr["IsOpen"].ToString(); }
                    ModelModelList.Add(ma);
                }
            }
            mdt.Dispose();

            return ModelModelList;
        }

        /// <summary>
        /// 将数据集转换成实体类
        /// </summary>
        /// <param name="dr">数据集</param>
        /// <returns>实体类</returns>
        private Web.Model.Admin.Content.Model DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Content.Model m = new Web.Model.Admin.Content.Model();
            m.ModelID = dr["ModelID"].ToString();
            m.ModelName = dr["ModelName"].ToString();
            m.Description = dr["Description"].ToString();
            m.TableName = dr["TableName"].ToString();
            // Type goes through fun.IsZero and int.Parse before the enum cast, so a non-numeric
            // Type throws; the other columns use ToString, which turns DBNull into an empty
            // string.
            m.Type = (Web.Model.Admin.Content.Model.TypeEnum)int.Parse(fun.IsZero(dr["Type"].ToString()));
            m.FileName = dr["FileName"].ToString();
            m.IsOpen = dr["IsOpen"].ToString();
            return m;
        }

        /// <summary>
        /// 根据条件返回多个模型值
        /// </summary>
        /// <param name="t">条件函数</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Content.Model> GetModelValue(Predicate<Web.Model.Admin.Content.Model> t, int CacheTime)
        {
            List<Web.Model.Admin.Content.Model> ModelModelList = new List<Web.Model.Admin.Content.Model>();
            try
            {
                ModelModelList = Content_ModelList(CacheTime);
                // A null predicate returns the full list; otherwise FindAll builds a new list of
                // the matches, so m => m.IsOpen == "1" keeps only models whose IsOpen is "1".
                if (t != null)
                {
                    ModelModelList = ModelModelList.FindAll(t);
                }
            }
            catch (Exception ex)
            {
                // Content_ModelList logs its own errors, so this catch mainly covers the
                // predicate; if the predicate throws, the unfiltered list is returned.
                Error.WriteError(ex);
            }

            return ModelModelList;
        }
    }
}
