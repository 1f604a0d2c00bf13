/*
 * Keeps per-class field settings: for each Type, ClassID and FieldID triple, a row holds a display
 * Title and an IsClose flag. Update, Insert and both Delete overloads use parameters, while Read
 * and ReadList paste int-parsed values into the query. Read maps a row through DataRowToModel, and
 * ReadList returns only FieldID and Title. CopyAdd duplicates one class's rows onto another class
 * in a single INSERT ... SELECT. Each call opens and disposes its own connection.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using Web.Model.Admin;

namespace Web.DAL.Admin
{
    /// <summary>
    /// 设置基本信息表
    /// </summary>
    public class Config
    {
        public Config()
        {
        }

        /// <summary>
        /// 修改设置基本信息表
        /// </summary>
        /// <param name="ConfigModel">实体类</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.Config ConfigModel)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DbParameter[] parameters = {
			sdb.CreateParameter("@Title",ConfigModel.Title,DbType.String),
			sdb.CreateParameter("@IsClose",ConfigModel.IsClose,DbType.Int32),
            sdb.CreateParameter("@Type",ConfigModel.Type,DbType.Int32),
            sdb.CreateParameter("@ClassID",ConfigModel.ClassID,DbType.Int32),
            sdb.CreateParameter("@FieldID",ConfigModel.FieldID,DbType.Int32)
			};
            // Returns the number of rows changed; 0 means no row exists for that triple, and
            // nothing is added, because this method never inserts.
            int i = sdb.GetRowCount("update [" + TablePrefix.GetTableName("Category_Config") + "] set [Title]=@Title,[IsClose]=@IsClose where [Type]=@Type and [ClassID]=@ClassID and [FieldID]=@FieldID", parameters);
            sdb.Dispose();
            return i;
        }

        /// <summary>
        /// 增加设置基本信息表
        /// </summary>
        /// <param name="ConfigModel"></param>
        public void Insert(Web.Model.Admin.Config ConfigModel)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DbParameter[] parameters = {
            sdb.CreateParameter("@Title",ConfigModel.Title,DbType.String),
            sdb.CreateParameter("@Type",ConfigModel.Type,DbType.Int32),
            sdb.CreateParameter("@ClassID",ConfigModel.ClassID,DbType.Int32),
            sdb.CreateParameter("@FieldID",ConfigModel.FieldID,DbType.Int32),
            sdb.CreateParameter("@IsClose",ConfigModel.IsClose,DbType.Int32)
			};
            // No existence check is made, so inserting a triple that already has a row adds a
            // second one, and Read then returns only the first.
            sdb.ExeSql("insert into [" + TablePrefix.GetTableName("Category_Config") + "] ([Title],[Type],[Classid],[FieldID],[IsClose]) values(@Title,@Type,@Classid,@FieldID,@IsClose)", parameters);
            sdb.Dispose();
        }

        /// <summary>
        /// 删除视图
        /// </summary>
        /// <param name="ConfigModel">包含参数的实体类</param>
        public void Delete(Web.Model.Admin.Config ConfigModel)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DbParameter[] parameters = {
            sdb.CreateParameter("@Type",ConfigModel.Type,DbType.Int32),
            sdb.CreateParameter("@ClassID",ConfigModel.ClassID,DbType.Int32),
            sdb.CreateParameter("@FieldID",ConfigModel.FieldID,DbType.Int32)
            };
            // Removes just the one field's row for this class and leaves the class's other field
            // settings in place.
            sdb.ExeSql("Delete From [" + TablePrefix.GetTableName("Category_Config") + "] Where [Type]=@Type and [ClassID]=@ClassID and [FieldID]=@FieldID",parameters);
            sdb.Dispose();
        }

        /// <summary>
        /// 返回视图信息
        /// </summary>
        /// <param name="ConfigModel">包含查询条件的实体类</param>
        /// <returns>实体类</returns>
        public Web.Model.Admin.Config Read(Web.Model.Admin.Config ConfigModel)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            // Type passes through fun.IsZero before int.Parse, while ClassID and FieldID are
            // parsed directly and throw FormatException if they are empty or non-numeric.
            DataTable dt = sdb.GetData("Select [Title],[Type],[Classid],[FieldID],[IsClose] From [" + TablePrefix.GetTableName("Category_Config") + "] Where [Type]=" + int.Parse(Base.Fun.fun.IsZero(ConfigModel.Type)).ToString() + " and [ClassID]=" + int.Parse(ConfigModel.ClassID).ToString() + " and [FieldID]=" + int.Parse(ConfigModel.FieldID).ToString());
            sdb.Dispose();
            // Reassigning the parameter leaves the caller's object untouched; the method returns a
            // new instance, or null when no row matches.
            ConfigModel = null;
            if (dt.Rows.Count > 0)
            {
                ConfigModel = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            return ConfigModel;
        }

        /// <summary>
        /// 返回视图字段名称列表
        /// </summary>
        /// <param name="Type">类型 文章：1 图片：2 下载：3 标签：4</param>
        /// <param name="ClassID">栏目标识</param>
        /// <param name="IsClose">是否关闭此项</param>
        /// <returns></returns>
        public List<Model.Admin.Content.Model_Name> ReadList(string Type, string ClassID, string IsClose)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            // Only rows with the requested IsClose value and a FieldID above 0 are returned, so a
            // row with FieldID 0 never appears in the list.
            DataTable dt = sdb.GetData("Select [FieldID],[Title] From [" + TablePrefix.GetTableName("Category_Config") + "] Where [Type]=" + int.Parse(Base.Fun.fun.IsZero(Type)).ToString() + " and [ClassID]=" + int.Parse(ClassID).ToString() + " and [IsClose]=" + int.Parse(IsClose).ToString() + " and [FieldID]>0");
            sdb.Dispose();
            List<Model.Admin.Content.Model_Name> List = new List<Model.Admin.Content.Model_Name>();
            foreach (DataRow dr in dt.Rows)
            {
                Model.Admin.Content.Model_Name cmn = new Model.Admin.Content.Model_Name();
                // Only FieldID and Title are filled; the model's other properties stay at their
                // defaults.
                cmn.FieldID = dr["FieldID"].ToString();
                cmn.Title = dr["Title"].ToString();
                List.Add(cmn);
            }
            dt.Dispose();
            return List;
        }

        /// <summary>
        /// 复制到其他栏目
        /// </summary>
        public void CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DbParameter[] parameters = {
            sdb.CreateParameter("@ClassID",SourceClassID,DbType.Int32),
            sdb.CreateParameter("@Type",Type,DbType.Int32)
            };
            // Copies every source row of the given Type and replaces ClassID with the parsed
            // target ID, so source 4 and target 9 put copies of class 4's rows under class 9.
            // Existing rows of the target are not removed, so a repeated call adds the same rows
            // again.
            sdb.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Category_Config") + "]([FieldID],[IsClose],[Title],[Type],[ClassID]) SELECT [FieldID],[IsClose],[Title],[Type]," + int.Parse(TargetClassID).ToString() + " FROM [" + TablePrefix.GetTableName("Category_Config") + "] Where [Classid]=@ClassID and [Type]=@Type", parameters);
            sdb.Dispose();
        }

        /// <summary>
        /// 设置关闭的相应栏目删除相应的字段
        /// </summary>
        public void Delete(string Type, string ClassID, string FieldID)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            // ClassID may be a comma list such as "2,5,8", which is parsed into integers before it
            // goes into the IN clause.
            string idList = ToIdList(ClassID);
            DbParameter[] parameters = {
            sdb.CreateParameter("@Type",Type,DbType.Int32),
            sdb.CreateParameter("@FieldID",FieldID,DbType.Int32)
            };
            // Only rows with IsClose=1 are deleted, so a field still shown on a class keeps its
            // row.
            sdb.ExeSql("DELETE FROM [" + TablePrefix.GetTableName("Category_Config") + "] WHERE [Type]=@Type AND [ClassID] IN (" + idList + ") AND [FieldID]=@FieldID AND [IsClose]=1", parameters);
            sdb.Dispose();
        }

        /// <summary>
        /// Parses each comma-separated item to int and rejoins them, so " 2, 5" becomes "2,5"; an
        /// empty item throws FormatException.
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

        private Web.Model.Admin.Config DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Config ConfigModel = new Web.Model.Admin.Config();
            ConfigModel.Title = dr["Title"].ToString();
            ConfigModel.Type = dr["Type"].ToString();
            // The column is read as "Classid", the casing used in the SELECT; a DataRow lookup by
            // name falls back to a case-insensitive match.
            ConfigModel.ClassID = dr["Classid"].ToString();
            ConfigModel.FieldID = dr["FieldID"].ToString();
            ConfigModel.IsClose = dr["IsClose"].ToString();
            return ConfigModel;
        }
    }
}
