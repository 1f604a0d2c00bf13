/*
 * Stores who approves each step of a workflow in the prefixed Sys_WorkFlow_User table. Type 0 rows
 * name an admin user and Type 1 rows name a role, both through the UserID column. Insert adds one
 * assignment, and Delete clears all assignments of a workflow. ReadList_User and ReadList_Role
 * read the assignments back, joined to Manager_Users or Manager_Roles so each entry carries a
 * display name. Each method opens and disposes its own Base.Conn.Database, with no shared state.
 */
using System;
using System.Collections.Generic;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 用途：工作流管理员操作类
    /// </summary>
    public class Workflow_User
    {
        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="WFUModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.System.Workflow_User Insert(Web.Model.Admin.System.Workflow_User WFUModel)
        {
            Base.Conn.Database WFUDB = new Base.Conn.Database();
            // UserID is bound as String, while WFID, Type, Step and IsAudit are Int32. The column
            // holds a user ID when Type is 0 and a role ID when Type is 1.
            global::System.Data.Common.DbParameter[] WFUPara = {
			    WFUDB.CreateParameter("@WFID",WFUModel.WFID,global::System.Data.DbType.Int32),
			    WFUDB.CreateParameter("@Type",WFUModel.Type,global::System.Data.DbType.Int32),
			    WFUDB.CreateParameter("@UserID",WFUModel.UserID,global::System.Data.DbType.String),
			    WFUDB.CreateParameter("@Step",WFUModel.Step,global::System.Data.DbType.Int32),
			    WFUDB.CreateParameter("@IsAudit",WFUModel.IsAudit,global::System.Data.DbType.Int32)
			};
            WFUDB.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Sys_WorkFlow_User") + "] ([WFID],[Type],[UserID],[Step],[IsAudit])VALUES (@WFID,@Type,@UserID,@Step,@IsAudit)", WFUPara);
            WFUDB.Dispose();
            // The model is returned as passed in, and no generated ID is read back.
            return WFUModel;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="WFID">WFID</param>
        public bool Delete(string WFID)
        {
            Base.Conn.Database WFUDB = new Base.Conn.Database();
            // Removes every user and role assignment of the workflow in one statement and returns
            // ExeSql's result.
            bool result= WFUDB.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_WorkFlow_User") + "] Where [WFID]=@WFID", WFUDB.CreateParameter("@WFID", WFID, global::System.Data.DbType.Int32));
            WFUDB.Dispose();
            return result;
        }
        /// <summary>
        /// 读取管理员
        /// </summary>
        /// <param name="WFID">WFID</param>
        /// <returns></returns>
        public global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_User>  ReadList_User(string WFID)
        {
            //注意与管理员表中关联
            Base.Conn.Database WFUDB= new Base.Conn.Database();
            // The inner join leaves out any assignment whose UserID has no row in Manager_Users,
            // but the assignment row itself stays in the table. Rows are sorted by Step ascending,
            // so step 1 approvers come before step 2 approvers.
            global::System.Data.DataTable WFUFrom= WFUDB.GetData("SELECT a.[UserID],b.[UserName],a.[Step],a.[IsAudit] FROM [" + TablePrefix.GetTableName("Sys_WorkFlow_User") + "] as a inner join [" + TablePrefix.GetTableName("Manager_Users") + "] as b on a.[UserID]=b.[UserID] Where a.[Type]=0 and a.[WFID]=@WFID order by a.[Step] asc", WFUDB.CreateParameter("@WFID", WFID, global::System.Data.DbType.Int32));
            WFUDB.Dispose();

            global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_User> Li = new global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_User>();
            Web.Model.Admin.System.Workflow_User WFUModel;

            // With no matching rows, the list stays empty and is still returned, never null.
            if (WFUFrom.Rows.Count > 0)
            {
                foreach (global::System.Data.DataRow WFURow in WFUFrom.Rows)
                {
                    WFUModel = new Web.Model.Admin.System.Workflow_User();
                    // WFID and Type come from the argument and the query's Type=0 filter, not from
                    // the row. The user's name goes into Name.
                    WFUModel.WFID = WFID;
                    WFUModel.Type = "0";
                    WFUModel.UserID = WFURow["UserID"].ToString();
                    WFUModel.Name = WFURow["UserName"].ToString();
                    WFUModel.Step = WFURow["Step"].ToString();
                    WFUModel.IsAudit = WFURow["IsAudit"].ToString();
                    Li.Add(WFUModel);
                }
            }
            WFUFrom.Dispose();
            return Li;
        }
        /// <summary>
        /// 读取角色
        /// </summary>
        /// <param name="WFID">WFID</param>
        /// <returns></returns>
        public global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_User>  ReadList_Role(string WFID)
        {
            Base.Conn.Database WFUDB = new Base.Conn.Database();
            // This works like ReadList_User, but Type=1 rows join Manager_Roles on its [ID]. Here
            // UserID holds a role ID, Name receives RoleName, and roles missing from Manager_Roles
            // are left out.
            global::System.Data.DataTable WFUFrom = WFUDB.GetData("SELECT a.[UserID],b.[RoleName],a.[Step],a.[IsAudit] FROM [" + TablePrefix.GetTableName("Sys_WorkFlow_User") + "] as a inner join [" + TablePrefix.GetTableName("Manager_Roles") + "] as b on a.[UserID]=b.[ID] Where a.[Type]=1 and a.[WFID]=@WFID order by a.[Step] asc", WFUDB.CreateParameter("@WFID", WFID, global::System.Data.DbType.Int32));
            WFUDB.Dispose();
            global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_User> Li = new global::System.Collections.Generic.List<Web.Model.Admin.System.Workflow_User>();
            Web.Model.Admin.System.Workflow_User WFUModel;


            if (WFUFrom.Rows.Count > 0)
            {
                foreach (global::System.Data.DataRow WFURow in WFUFrom.Rows)
                {
                    WFUModel = new Web.Model.Admin.System.Workflow_User();
                    WFUModel.WFID = WFID;
                    WFUModel.Type = "1";
                    WFUModel.UserID = WFURow["UserID"].ToString();
                    WFUModel.Name = WFURow["RoleName"].ToString();
                    WFUModel.Step = WFURow["Step"].ToString();
                    WFUModel.IsAudit = WFURow["IsAudit"].ToString();
                    Li.Add(WFUModel);
                }
            }
            WFUFrom.Dispose();
            return Li;
        }
    }
}
