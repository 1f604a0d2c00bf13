/*
 * Keeps the approval log in the prefixed Sys_WorkFlow_Log table, one row per action on an item.
 * Each item is keyed by Type, ClassID and ArtiID, and each row also holds the acting user name,
 * status, step, a note and a timestamp. Insert appends a row, ReadList returns an item's history
 * and Delete clears it. Each method uses its own Base.Conn.Database, disposed after a single
 * statement, and the three key values are always bound as Int32.
 */
using System;
using System.Collections.Generic;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 用途：工作流日志类
    /// </summary>
    public class Workflow_Log
    {
        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="WFLModel"></param>
        public void Insert(Web.Model.Admin.System.Workflow_Log WFLModel)
        {
            Base.Conn.Database WFLDB = new Base.Conn.Database();
            // AddTime is always the server's current local time, formatted as yyyy-MM-dd HH:mm:ss
            // and bound as DateTime. Any AddTime already set on the model is ignored.
            global::System.Data.Common.DbParameter[] WFLPara = {
			    WFLDB.CreateParameter("@Type",WFLModel.Type,global::System.Data.DbType.Int32),
			    WFLDB.CreateParameter("@ClassID",WFLModel.ClassID,global::System.Data.DbType.Int32),
			    WFLDB.CreateParameter("@ArtiID",WFLModel.ArtiID,global::System.Data.DbType.Int32),
			    WFLDB.CreateParameter("@UserName",WFLModel.UserName,global::System.Data.DbType.String),
			    WFLDB.CreateParameter("@Status",WFLModel.Status,global::System.Data.DbType.Int32),
			    WFLDB.CreateParameter("@Step",WFLModel.Step,global::System.Data.DbType.Int32),
			    WFLDB.CreateParameter("@Content",WFLModel.Content,global::System.Data.DbType.String),
                WFLDB.CreateParameter("@AddTime",global::System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),global::System.Data.DbType.DateTime)
			};
            WFLDB.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Sys_WorkFlow_Log") + "] ([Type],[ClassID],[ArtiID],[UserName],[Status],[Step],[Content],[AddTime])VALUES (@Type,@ClassID,@ArtiID,@UserName,@Status,@Step,@Content,@AddTime)", WFLPara);
            WFLDB.Dispose();
        }

        /// <summary>
        /// 读取日志内容
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="ArtiID"></param>
        /// <returns></returns>
        public global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_Log> ReadList(string Type, string ClassID, string ArtiID)
        {          
            Base.Conn.Database WFLDB = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] WFLPara = {
                WFLDB.CreateParameter("@Type",Type,global::System.Data.DbType.Int32),
                WFLDB.CreateParameter("@ClassID",ClassID,global::System.Data.DbType.Int32),
                WFLDB.CreateParameter("@ArtiID",ArtiID,global::System.Data.DbType.Int32)
            };
            // All three keys must match. Entries come back newest first by descending ID, not by
            // AddTime.
            global::System.Data.DataTable WFLFrom= WFLDB.GetData("SELECT [ID],[UserName],[Status],[Step],[Content],[AddTime] FROM [" + TablePrefix.GetTableName("Sys_WorkFlow_Log") + "] where [Type]=@Type and [ClassID]=@ClassID and [ArtiID]=@ArtiID order by [ID] desc", WFLPara);
            WFLDB.Dispose();

            global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_Log> Li = new global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_Log>();
            Web.Model.Admin.System.Workflow_Log WFLModel;
            foreach (global::System.Data.DataRow WFLRow in WFLFrom.Rows)
            {
                // Only the selected columns are copied, so Type, ClassID and ArtiID stay unset on
                // each returned model. Every value, AddTime included, is the column's string form.
                WFLModel = new Web.Model.Admin.System.Workflow_Log();
                WFLModel.ID = WFLRow["ID"].ToString();
                WFLModel.UserName = WFLRow["UserName"].ToString();
                WFLModel.Status = WFLRow["Status"].ToString();
                WFLModel.Step = WFLRow["Step"].ToString();
                WFLModel.Content = WFLRow["Content"].ToString();
                WFLModel.AddTime = WFLRow["AddTime"].ToString();
                Li.Add(WFLModel);
            }
            WFLFrom.Dispose();
            return Li;
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="ArtiID"></param>
        public void Delete(string Type, string ClassID, string ArtiID)
        {
            Base.Conn.Database WFLDB = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] WFLPara = {
                WFLDB.CreateParameter("@Type",Type,global::System.Data.DbType.Int32),
                WFLDB.CreateParameter("@ClassID",ClassID,global::System.Data.DbType.Int32),
                WFLDB.CreateParameter("@ArtiID",ArtiID,global::System.Data.DbType.Int32)
            };
            // Removes every log entry for the item with this Type, ClassID and ArtiID. The
            // statement runs through GetData, and the table it returns is not used.
            WFLDB.GetData("Delete FROM [" + TablePrefix.GetTableName("Sys_WorkFlow_Log") + "] where [Type]=@Type and [ClassID]=@ClassID and [ArtiID]=@ArtiID", WFLPara);
            WFLDB.Dispose();
        }        
    }
}
