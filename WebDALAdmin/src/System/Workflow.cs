/*
 * Stores approval workflow definitions (title, content, audit level, audit type and an open flag)
 * in the prefixed Sys_WorkFlow table. Insert, Update, SetIsOpen, Read and Delete each open a
 * Base.Conn.Database, run one parameterised statement and dispose it, so they share no state.
 * There are two listing paths: a paged JSON listing through Base.Page.Dividepage and a list of
 * open workflows read through Base.Cache.Cache. Numeric fields are strings on the model and are
 * bound as Int32 parameters.
 */
using System;
using System.Collections.Generic;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 用途：审核流程数据库操作
    /// </summary>
    public class Workflow
    {
        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="WFModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.System.Workflow Insert(Web.Model.Admin.System.Workflow WFModel)
        {
            Base.Conn.Database WFDB = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] WFPara = {
			    WFDB.CreateParameter("@Title",WFModel.Title,global::System.Data.DbType.String),
			    WFDB.CreateParameter("@Content",WFModel.Content,global::System.Data.DbType.String),
			    WFDB.CreateParameter("@AuditLevel",WFModel.AuditLevel,global::System.Data.DbType.Int32),
			    WFDB.CreateParameter("@AuditType",WFModel.AuditType,global::System.Data.DbType.Int32),
			    WFDB.CreateParameter("@IsOpen",WFModel.IsOpen,global::System.Data.DbType.Int32)
			};
            // GetNewID runs the insert and returns the generated key. That key is written back to
            // WFModel.ID as a string, so the caller gets the same object back with its new ID.
            WFModel.ID = WFDB.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] ([Title],[Content],[AuditLevel],[AuditType],[IsOpen])VALUES (@Title,@Content,@AuditLevel,@AuditType,@IsOpen)", WFPara).ToString();
            WFDB.Dispose();
            return WFModel;
        }
        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="WFModel"></param>
        /// <returns></returns>
        public int Update(Web.Model.Admin.System.Workflow WFModel)
        {
            Base.Conn.Database WFDB = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] WFPara = {
			    WFDB.CreateParameter("@Title",WFModel.Title,global::System.Data.DbType.String),
			    WFDB.CreateParameter("@Content",WFModel.Content,global::System.Data.DbType.String),
			    WFDB.CreateParameter("@AuditLevel",WFModel.AuditLevel,global::System.Data.DbType.Int32),
			    WFDB.CreateParameter("@AuditType",WFModel.AuditType,global::System.Data.DbType.Int32),
			    WFDB.CreateParameter("@IsOpen",WFModel.IsOpen,global::System.Data.DbType.Int32),
                WFDB.CreateParameter("@ID",WFModel.ID,global::System.Data.DbType.Int32)
			};
            // GetRowCount returns the number of affected rows, so 0 means no workflow has that ID.
            int result= WFDB.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] SET [Title] = @Title,[Content] = @Content,[AuditLevel] = @AuditLevel,[AuditType] = @AuditType,[IsOpen] = @IsOpen WHERE [ID]=@ID", WFPara);
            WFDB.Dispose();
            return result;
        }
        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public Web.Model.Admin.System.Workflow Read(string ID)
        {
            Web.Model.Admin.System.Workflow WFModel = new  Web.Model.Admin.System.Workflow();
            Base.Conn.Database WFDB = new Base.Conn.Database();
            global::System.Data.DataTable WFFrom= WFDB.GetData("SELECT [Title],[Content],[AuditLevel],[AuditType],[IsOpen] FROM [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] Where [ID]=@ID", WFDB.CreateParameter("@ID", ID, global::System.Data.DbType.Int32));
            WFDB.Dispose();
            // When no row matches, the model comes back with its fields unset rather than as null.
            // ID is never filled in here; only the five selected columns are copied.
            if (WFFrom.Rows.Count > 0)
            {
                WFModel.Title = WFFrom.Rows[0]["Title"].ToString();
                WFModel.Content= WFFrom.Rows[0]["Content"].ToString();
                WFModel.AuditLevel = WFFrom.Rows[0]["AuditLevel"].ToString();
                WFModel.AuditType = WFFrom.Rows[0]["AuditType"].ToString();
                WFModel.IsOpen = WFFrom.Rows[0]["IsOpen"].ToString();
            }
            WFFrom.Dispose(); 
            return WFModel;
        }
        /// <summary>
        /// 设置启用状态
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="IsOpen"></param>
        /// <returns></returns>
        public int SetIsOpen(string ID,string IsOpen)
        {
            Base.Conn.Database WFDB = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] WFPara = {
			    WFDB.CreateParameter("@IsOpen",IsOpen,global::System.Data.DbType.Int32),
                WFDB.CreateParameter("@ID",ID,global::System.Data.DbType.Int32)
			};
            // Only the open flag changes. The list in ReadList(string, int) selects rows with
            // IsOpen=1 only, so this flag decides whether the workflow appears whenever that query
            // runs.
            int result = WFDB.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] SET [IsOpen] = @IsOpen WHERE [ID]=@ID", WFPara);
            WFDB.Dispose();
            return result;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="ID"></param>
        public bool Delete(string ID)
        {
            Base.Conn.Database WFDB = new Base.Conn.Database();
            // Only the workflow row is removed and ExeSql's result is returned. Its step
            // assignments in Sys_WorkFlow_User are not touched here; Workflow_User.Delete with the
            // same ID removes them.
            bool result= WFDB.ExeSql("DELETE FROM [" + TablePrefix.GetTableName("Sys_WorkFlow") + "] WHERE [ID]=@ID", WFDB.CreateParameter("@ID", ID, global::System.Data.DbType.Int32));
            WFDB.Dispose();
            return result;
        }

        /// <summary>
        /// 读取列表信息
        /// </summary>
        /// <param name="PageSize">页记录数</param>
        /// <returns></returns>
        public string ReadList(int PageSize)
        {
            string result = "";
            global::System.Data.DataTable LFrom = new global::System.Data.DataTable();
            Base.Page.Dividepage LPage = new Base.Page.Dividepage();
            try
            {
                // A non-positive page size falls back to 15, so PageSize 0 or -5 both give 15-row
                // pages.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                LPage.PageSize = PageSize;
                LPage.TableName = "[" + TablePrefix.GetTableName("Sys_WorkFlow") + "]";
                // Ordering by [id] desc with [id] as the index puts the newest workflows first.
                // The page number is never set here, so LPage.Page below is whatever Dividepage
                // holds.
                LPage.OrderBy = "order by [id] desc";
                LPage.Index = "[id]";
                LPage.Field = "[Id],[Title],[AuditLevel],[AuditType],[IsOpen]";
                LFrom = LPage.getrows();
                result = Base.Conn.Json.DataTable2Json(LPage.Page, LPage.TotalRow, LFrom);
            }
            catch (Exception Error)
            {
                // Any failure is logged and swallowed, and result stays "", so callers get an
                // empty string on error.
                Base.Error.Error.WriteError(Error);
            }
            finally
            {
                // This runs on both paths. LFrom starts as an empty DataTable, so disposing it is
                // valid even when getrows throws.
                LFrom.Dispose();
                LPage.Dispose();
            }
            return result;
        }
        /// <summary>
        /// 读取列表信息
        /// </summary>
        /// <param name="CacheName">缓存名</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns></returns>
        public global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow> ReadList(string CacheName, int CacheTime)
        {
            //这段代码：可根据是否使用缓存进行更换
            Base.Cache.Cache IDB = new Base.Cache.Cache();
            // Only open workflows (IsOpen=1) are listed, newest first. The rows come from
            // Base.Cache.Cache under CacheName for CacheTime. IsOpen is not selected or copied,
            // since every row returned has it set.
            global::System.Data.DataTable IFrom = IDB.getrows(CacheName, "Select [ID],[Title],[AuditLevel],[AuditType] From " + TablePrefix.GetTableName("Sys_WorkFlow") + " Where [IsOpen]=1 Order by [ID] desc", CacheTime);
            IDB.Dispose();
            global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow> ListData = new global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow>();
            Web.Model.Admin.System.Workflow Model;
            foreach (global::System.Data.DataRow ICRow in IFrom.Rows)
            {
                Model = new Web.Model.Admin.System.Workflow();
                Model.ID = ICRow["ID"].ToString();
                Model.Title = ICRow["Title"].ToString();
                Model.AuditLevel = ICRow["AuditLevel"].ToString();
                Model.AuditType = ICRow["AuditType"].ToString();
                ListData.Add(Model);
            }
            IFrom.Dispose();
            return ListData;
        }
    }
}
