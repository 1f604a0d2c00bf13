/*
 * Stores task messages in Sys_TaskMess, each tied to a user or role and to a Type, ClassID and
 * ArtiID. ReadList loads the whole table through Cache.getrows under a caller-supplied key and
 * maps each row to a TaskMess model. Insert, Update and the Delete overloads each open their own
 * Database and run one parameterized statement. The write methods go straight to the table and do
 * not touch the cache entry ReadList reads through. Insert and Update both set AddTime to the
 * current server time and never use a time from the model.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Web.Model;
using Base;
using Base.DataBase;
using Base.Conn;
using Base.Page;
using Base.Fun;
using Base.Cache;
namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 任务消息数据访问层
    /// </summary>
    public class TaskMess
    {
        /// <summary>
        /// 读取任务列表
        /// </summary>
        /// <returns>任务信息</returns>
        public List<Model.Admin.System.TaskMess> ReadList(string CacheName, int CacheTime, ref bool isCache)
        {
            Cache Cache = new Cache();

            // The whole table is loaded with no filter or ORDER BY, so any selection by user, role
            // or type happens in the caller, on rows in no fixed order.
            DataTable Dt = Cache.getrows(CacheName, "SELECT [ID],[MessType],[UserID],[RoleID],[Type],[ClassID],[ArtiID],[Content],[AddTime] FROM [Sys_TaskMess]", CacheTime);
            // The cache's IsCache flag is copied out through the ref parameter so the caller can
            // see it after the cache is disposed.
            isCache = Cache.IsCache;
            Cache.Dispose();
            List<Model.Admin.System.TaskMess> tmList = new List<Model.Admin.System.TaskMess>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Model.Admin.System.TaskMess tmModel = new Model.Admin.System.TaskMess();

                tmModel.ID = Dr["ID"].ToString();
                tmModel.MessType =Dr["MessType"].ToString();
                tmModel.UserID = Dr["UserID"].ToString();
                tmModel.RoleID = Dr["RoleID"].ToString();
                tmModel.Type = Dr["Type"].ToString();
                tmModel.ClassID = Dr["ClassID"].ToString();
                tmModel.ArtiID = Dr["ArtiID"].ToString();
                tmModel.Content = Dr["Content"].ToString();
                // DateTime.Parse throws on a NULL or unreadable AddTime, and nothing here catches
                // it, so one bad row fails the whole list.
                tmModel.AddTime = DateTime.Parse(Dr["AddTime"].ToString());
                tmList.Add(tmModel);
            }
            return tmList;
        }
        /// <summary>
        /// 删除任务
        /// </summary>
        public void Delete(string ID)
        {
            Database Database = new Database();
            // ID is bound as a string, matching Insert, where the caller supplies the ID rather
            // than the database generating it.
            string Sql = "Delete From [Sys_TaskMess] Where ID=@ID";
            DbParameter[] cmdParms ={
                     Database.CreateParameter("@ID",ID,DbType.String)
            };
            Database.ExeSql(Sql, cmdParms);
            Database.Dispose();
        }
        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="Type">类型 0禁止发布类型1栏目2文章</param>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="ArtiID">文章编号</param>
        public void Delete(string Type, string ClassID, string ArtiID)
        {
            Database Database = new Database();
            // A row is removed only when all three of Type, ClassID and ArtiID match; the overload
            // below drops the ArtiID condition to clear a whole ClassID.
            string Sql = "Delete From [Sys_TaskMess] Where Type=@Type and ClassID=@ClassID and ArtiID=@ArtiID";
            DbParameter[] cmdParms ={
                     Database.CreateParameter("@Type",fun.IsZero(Type),DbType.Int32),
                     Database.CreateParameter("@ClassID",fun.IsZero(ClassID),DbType.Int32),
                     Database.CreateParameter("@ArtiID",fun.IsZero(ArtiID),DbType.Int32)
            };
            Database.ExeSql(Sql, cmdParms);
            Database.Dispose();
        }
        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="Type">类型 0禁止发布类型1栏目2文章</param>
        public void Delete(string Type, string ClassID)
        {
            Database Database = new Database();
            // Without ArtiID in the condition, this removes every message of the given Type and
            // ClassID, whatever their ArtiID.
            string Sql = "Delete From [Sys_TaskMess] Where Type=@Type and ClassID=@ClassID";
            DbParameter[] cmdParms ={
                     Database.CreateParameter("@Type",fun.IsZero(Type),DbType.Int32),
                     Database.CreateParameter("@ClassID",fun.IsZero(ClassID),DbType.Int32)
            };
            Database.ExeSql(Sql, cmdParms);
            Database.Dispose();
        }
        /// <summary>
        /// 增加任务
        /// </summary>
        /// <param name="tmModel">Task实体</param>
        public void Insert(Model.Admin.System.TaskMess tmModel)
        {
            Database Database = new Database();
            // The ID column is filled from tmModel.ID, so the caller must supply a unique ID
            // before inserting.
            string Sql = "INSERT INTO [Sys_TaskMess]([ID],[MessType],[UserID],[RoleID],[Type],[ClassID],[ArtiID],[Content],[AddTime])VALUES (@ID,@MessType,@UserID,@RoleID,@Type,@ClassID,@ArtiID,@Content,@AddTime)";
            // Each numeric field passes through fun.IsZero before being bound as Int32. AddTime
            // ignores the model and is formatted from DateTime.Now as "yyyy-MM-dd HH:mm:ss".
            DbParameter[] cmdParms ={
                     Database.CreateParameter("@ID",tmModel.ID,DbType.String),
                     Database.CreateParameter("@MessType",fun.IsZero(tmModel.MessType),DbType.Int32),
                     Database.CreateParameter("@UserID",fun.IsZero(tmModel.UserID),DbType.Int32),
                     Database.CreateParameter("@RoleID",fun.IsZero(tmModel.RoleID),DbType.Int32),
                     Database.CreateParameter("@Type",fun.IsZero(tmModel.Type),DbType.Int32),
                     Database.CreateParameter("@ClassID",fun.IsZero(tmModel.ClassID),DbType.Int32),
                     Database.CreateParameter("@ArtiID",fun.IsZero(tmModel.ArtiID),DbType.Int32),
                     Database.CreateParameter("@Content",tmModel.Content,DbType.String),                     
                     Database.CreateParameter("@AddTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime)
            };
            Database.ExeSql(Sql, cmdParms);
            Database.Dispose();
        }
        /// <summary>
        /// 修改任务
        /// </summary>
        /// <param name="tmModel">Task实体</param>
        public void Update(Model.Admin.System.TaskMess tmModel)
        {
            Database Database = new Database();
            // Every column except ID is overwritten, and AddTime is reset to the current time, so
            // an edited message looks newly added.
            string Sql = "Update [Sys_TaskMess] set [MessType]=@MessType,[UserID]=@UserID,[RoleID]=@RoleID,[Type]=@Type,[ClassID]=@ClassID,[ArtiID]=@ArtiID,[Content]=@Content,[AddTime]=@AddTime Where [ID]=@ID";
            DbParameter[] cmdParms ={
                     Database.CreateParameter("@MessType",fun.IsZero(tmModel.MessType),DbType.Int32),
                     Database.CreateParameter("@UserID",fun.IsZero(tmModel.UserID),DbType.Int32),
                     Database.CreateParameter("@RoleID",fun.IsZero(tmModel.RoleID),DbType.Int32),
                     Database.CreateParameter("@Type",fun.IsZero(tmModel.Type),DbType.Int32),
                     Database.CreateParameter("@ClassID",fun.IsZero(tmModel.ClassID),DbType.Int32),
                     Database.CreateParameter("@ArtiID",fun.IsZero(tmModel.ArtiID),DbType.Int32),
                     Database.CreateParameter("@Content",tmModel.Content,DbType.String),  
                     Database.CreateParameter("@AddTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
                     Database.CreateParameter("@ID",tmModel.ID,DbType.String)
            };
            Database.ExeSql(Sql, cmdParms);
            Database.Dispose();
        }
    }
}
