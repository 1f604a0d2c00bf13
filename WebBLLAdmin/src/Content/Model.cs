using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace Web.BLL.Admin.Content
{
    /// <summary>
    /// 模型信息
    /// </summary>
    public class Model
    {
        /// <summary>
        /// Each instance creates its own data-layer object.
        /// </summary>
        private Web.DAL.Admin.Content.Model ModelDAL = new Web.DAL.Admin.Content.Model();

        ///<summary>
        ///插入数据到DataTable
        ///</summary>
        ///<param name="dt">datatable</param>
        ///<param name="DataRow_i">行数</param>
        ///<param name="TableValue">HashTable</param>
        ///<returns>datatable</returns>
        public string AddDataTableData(DataTable dt, int DataRow_i, Hashtable TableValue)
        {
            // DataTable is a reference type, so any rows the data layer adds to dt are visible to
            // the caller. The return value is a string.
            return ModelDAL.AddDataTableData(dt, DataRow_i, TableValue);
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="ModelModel">获得模型信息的实体</param>
        /// <returns>影响行数</returns>
        public Web.Model.Admin.Content.Model Insert(Web.Model.Admin.Content.Model ModelModel)
        {
            // Returns the model entity the data layer hands back.
            return ModelDAL.Insert(ModelModel);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="modelIDs">模型编号字符，用逗号分开</param>
        public void Del(string modelIDs)
        {
            // modelIDs is a comma-separated list, for example "3,7,12", sent in one call.
            ModelDAL.Del(modelIDs);
        }

        ///<summary>
        /// 应用或者禁用所选模型
        ///</summary>
        /// <param name="ModelID">模型编码</param>
        ///<param name="IsOpen">应用或者禁用字符串</param>
        ///<returns>影响行数</returns>
        public int SetIsOpen(string ModelID, string IsOpen)
        {
            // IsOpen is a string flag forwarded unchanged.
            return ModelDAL.SetIsOpen(ModelID, IsOpen);
        }

        /// <summary>
        /// 读取模型信息
        /// </summary>
        /// <param name="CacheTime"></param>
        /// <returns>模型信息集</returns>
        public DataTable Content_ModelListDataTable(int CacheTime)
        {
            // Same cached source as Content_ModelList, returned as a DataTable instead of
            // entities.
            return ModelDAL.Content_ModelListDataTable(CacheTime);
        }

        /// <summary>
        /// 读取模型信息
        /// </summary>
        /// <param name="CacheTime"></param>
        /// <returns>模型实体集</returns>
        public List<Web.Model.Admin.Content.Model> Content_ModelList(int CacheTime)
        {
            return ModelDAL.Content_ModelList(CacheTime);
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="ModelModel">获得模型信息的实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.Content.Model ModelModel)
        {
            // Returns the data layer's row count.
            return ModelDAL.Update(ModelModel);
        }

        /// <summary>
        /// 更新模型文件名
        /// </summary>
        /// <param name="ModelID">模型编码</param>
        /// <param name="FileName">文件名</param>
        /// <returns>影响行数</returns>
        public int ModiFileName(string ModelID, string FileName)
        {
            return ModelDAL.ModiFileName(ModelID, FileName);
        }

        /// <summary>
        /// 建图新表
        /// </summary>
        /// <param name="tableName">模型表名</param>
        public void CreateTable(string tableName)
        {
            // A schema change, separate from Insert. Nothing here links adding a model record to
            // creating its table.
            ModelDAL.CreateTable(tableName);
        }


        /// <summary>
        /// 修改内容模型表名
        /// </summary>
        /// <param name="OldTableName">原表名</param>
        /// <param name="NewTableName">新表名</param>
        public void ModiTableName(string OldTableName, string NewTableName)
        {
            // Renames the content table only. The model record keeps whatever table name it held
            // unless it is updated separately.
            ModelDAL.ModiTableName(OldTableName, NewTableName);
        }

        ///<summary>
        /// 删除表
        ///</summary>
        /// <param name="tableName"></param>
        public void DelTable(string tableName)
        {
            // Del and DelTable are separate calls. Nothing here ties removing a model record to
            // dropping its table.
            ModelDAL.DelTable(tableName);
        }

        ///<summary>
        ///获取模型值
        ///</summary>
        ///<param name="t"></param>
        ///<param name="CacheTime"></param>
        ///<returns></returns>
        public List<Web.Model.Admin.Content.Model> GetModelValue(Predicate<Web.Model.Admin.Content.Model> t,int CacheTime)
        {
            // The predicate decides which cached models are kept. CacheTime controls how fresh the
            // list is.
            return ModelDAL.GetModelValue(t, CacheTime);
        }

        /// <summary>
        /// 按文件名查找
        /// </summary>
        /// <param name="FileNameSchema">路径架构</param>
        /// <param name="FileName">文件名</param>
        /// <returns>内容实体集</returns>
        public List<Web.Model.Admin.Content.Model> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            // FileNameSchema is the path pattern, and FileName is matched within it.
            return ModelDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }
    }
}
