/*
 * Records which admin user created which folder, as RootDir, DirPath and UserID rows in the
 * prefixed Sys_User_CreateDir table. Every method builds its own Base.Conn.Database, runs one
 * statement and disposes it, so calls share no connection or state and may come in any order. Rows
 * are added one at a time and removed by user and path, by path alone, by a RootDir pattern or by
 * a list of user IDs, and ReadList turns matching rows back into model objects.
 */
using System;
using System.Collections.Generic;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 用途：用户创建的栏目
    /// </summary>
    public class User_CreateDir
    {
        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="UCRModel"></param>
        public void Insert(Web.Model.Admin.System.User_CreateDir UCRModel)
        {
            // The table name goes through TablePrefix.GetTableName, and values travel only as
            // typed parameters.
            Base.Conn.Database UCRDB = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] UCRPara = {
                UCRDB.CreateParameter("@RootDir",UCRModel.RootDir,global::System.Data.DbType.String),
                UCRDB.CreateParameter("@DirPath",UCRModel.DirPath,global::System.Data.DbType.String),
                UCRDB.CreateParameter("@UserID",UCRModel.UserID,global::System.Data.DbType.Int32)
            };
            UCRDB.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] ([RootDir],[DirPath],[UserID]) VALUES (@RootDir,@DirPath,@UserID)", UCRPara);
            UCRDB.Dispose();
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="DirPath"></param>
        public void Delete(string UserID, string DirPath)
        {
            Base.Conn.Database UCRDB = new Base.Conn.Database();
            // UserID arrives as a string but is bound as Int32, so the match is numeric, and only
            // the one folder that user created at that path is removed.
            global::System.Data.Common.DbParameter[] UCRPara = {
                UCRDB.CreateParameter("@UserID",UserID ,global::System.Data.DbType.Int32),
                UCRDB.CreateParameter("@DirPath",DirPath,global::System.Data.DbType.String)    
            };
            UCRDB.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where [UserID]=@UserID and [DirPath]=@DirPath", UCRPara);
            UCRDB.Dispose();
        }
        /// <summary>
        /// 删除目录里所有
        /// </summary>
        /// <param name="DirPath"></param>
        public void Delete(string DirPath)
        {
            Base.Conn.Database UCRDB = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] UCRPara = {
                UCRDB.CreateParameter("@DirPath",DirPath,global::System.Data.DbType.String)    
            };
            // Unlike the two-argument overload, this has no user filter, so every user's row for
            // this exact path is removed.
            UCRDB.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where [DirPath]=@DirPath", UCRPara);
            UCRDB.Dispose();
        }
        /// <summary>
        /// 删除类似于目录的全部
        /// </summary>
        /// <param name="RootDir"></param>
        public void DeleteLike(string RootDir)
        {
            Base.Conn.Database UCRDB = new Base.Conn.Database();
            // The LIKE pattern is built by Base.DataBase.Difference.SplitJointString from the
            // @RootDir parameter and a '%' literal, so rows are matched by pattern and not by
            // equality. ReadList builds its pattern with a two-argument call to the same helper.
            UCRDB.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where [RootDir] Like " + Base.DataBase.Difference.SplitJointString("", "@RootDir", "'%'"), UCRDB.CreateParameter("@RootDir", RootDir, global::System.Data.DbType.String));
            UCRDB.Dispose();
        }
        /// <summary>
        /// 根据所删除的管理员，清除创建的栏目
        /// </summary>
        /// <param name="UserID"></param>
        public void DeleteUserID(string UserID)
        {
            // UserID goes straight into an IN list, so it must be integers separated by commas,
            // with optional spaces and minus signs. "3, 7,-2" passes and removes three users'
            // rows. Null (treated as ""), "" and "3;7" fail, and the method returns without
            // touching the table.
            if (!global::System.Text.RegularExpressions.Regex.IsMatch(UserID ?? "", @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$"))
            {
                return;
            }
            Base.Conn.Database UCRDB = new Base.Conn.Database();
            UCRDB.ExeSql("Delete From [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where [UserID] in(" + UserID + ")");
            UCRDB.Dispose();
        }
        /// <summary>
        /// 输出数据
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="RootDir"></param>
        /// <returns></returns>
        public global::System.Collections.Generic.List<Web.Model.Admin.System.User_CreateDir> ReadList(string UserID, string RootDir)
        {
            global::System.Collections.Generic.List<Web.Model.Admin.System.User_CreateDir> UCRStem = new global::System.Collections.Generic.List<Web.Model.Admin.System.User_CreateDir>();
            Base.Conn.Database UCRDB = new Base.Conn.Database();

            // The [UserID]= filter is added only when Base.Fun.fun.pnumeric accepts UserID.
            // Otherwise all users' folders matching the RootDir pattern are returned. The
            // DataTable keeps its rows in memory, so they can still be read after the Database is
            // disposed on the next line.
            global::System.Data.DataTable UCRFrom = UCRDB.GetData("SELECT [RootDir],[DirPath],[UserID] FROM [" + TablePrefix.GetTableName("Sys_User_CreateDir") + "] Where " + (Base.Fun.fun.pnumeric(UserID) ? "[UserID]=" + UserID + " and " : "") + "[RootDir] like " + Base.DataBase.Difference.SplitJointString("@RootDir", "'%'"), UCRDB.CreateParameter("@RootDir", RootDir, global::System.Data.DbType.String));
            UCRDB.Dispose();
            Web.Model.Admin.System.User_CreateDir UCRModel;
            foreach (global::System.Data.DataRow UCRRow in UCRFrom.Rows)
            {
                UCRModel = new Web.Model.Admin.System.User_CreateDir();
                UCRModel.RootDir = UCRRow["RootDir"].ToString();
                UCRModel.DirPath = UCRRow["DirPath"].ToString();
                UCRModel.UserID = UCRRow["UserID"].ToString();
                UCRStem.Add(UCRModel);
            }
            return UCRStem;
        }
    }
}
