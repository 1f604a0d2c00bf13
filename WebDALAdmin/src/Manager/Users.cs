/*
 * Admin accounts in Manager_Users. RoleIDS is a comma list of role IDs (1 = super admin). The
 * password is stored as the caller passes it (the UI hashes it).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.Fun;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// All reads go through the private ReadList, and the login, lock and logout updates go through
    /// Exe; each call opens and disposes its own Database.
    /// </summary>
    public class Users
    {
        /// <summary>
        /// Every read selects this list, and ReadList reads each of these columns by name, so a
        /// column removed here makes the row mapping throw.
        /// </summary>
        private const string Fields = "[UserID],[DepartmentID],[AdminDepartmentID],[UserName],[UserPass],[Email],[RoleIDS],[IsLock],[LoginTimes],[LastLoginTime],[LastLoginIP],[LastLoginOutTime],[LoginErrorTimes]";
        private static string Table { get { return TablePrefix.GetTableName("Manager_Users"); } }

        /// <summary>
        /// 按ID读取，没有为null
        /// </summary>
        public Web.Model.Admin.Manager.Users Read(string UserID)
        {
            // Text that fun.pnumeric rejects returns null without running a query.
            if (!fun.pnumeric(UserID)) return null;
            // ReadList orders by UserID, so when several rows match, the first row is returned.
            List<Web.Model.Admin.Manager.Users> list = ReadList("[UserID]=@Key", int.Parse(UserID), DbType.Int32);
            return list.Count > 0 ? list[0] : null;
        }

        /// <summary>
        /// 按用户名读取，没有为null
        /// </summary>
        public Web.Model.Admin.Manager.Users ReadName(string UserName)
        {
            // A null name is searched as the empty string, and when several users share a name,
            // the one with the lowest UserID wins.
            List<Web.Model.Admin.Manager.Users> list = ReadList("[UserName]=@Key", UserName ?? "", DbType.String);
            return list.Count > 0 ? list[0] : null;
        }

        public List<Web.Model.Admin.Manager.Users> Readlist()
        {
            // An empty Where leaves out the WHERE clause, so every user is returned; @Key is still
            // bound but not referenced.
            return ReadList("", "", DbType.String);
        }

        private List<Web.Model.Admin.Manager.Users> ReadList(string Where, object Key, DbType KeyType)
        {
            List<Web.Model.Admin.Manager.Users> list = new List<Web.Model.Admin.Manager.Users>();
            using (Database db = new Database())
            {
                DataTable dt = db.GetData("Select " + Fields + " From [" + Table + "]" + (Where.Length > 0 ? " Where " + Where : "") + " order by [UserID]", db.CreateParameter("@Key", Key, KeyType));
                foreach (DataRow dr in dt.Rows)
                {
                    // UserID is parsed directly, while IsLock, LoginTimes and LoginErrorTimes go
                    // through fun.IsZero first; the three time columns stay as text, so a NULL
                    // time becomes an empty string.
                    list.Add(new Web.Model.Admin.Manager.Users(int.Parse(dr["UserID"].ToString()), dr["DepartmentID"].ToString(), dr["AdminDepartmentID"].ToString(), dr["UserName"].ToString(), dr["UserPass"].ToString(), dr["Email"].ToString(), dr["RoleIDS"].ToString(),
                        int.Parse(fun.IsZero(dr["IsLock"].ToString())), int.Parse(fun.IsZero(dr["LoginTimes"].ToString())), dr["LastLoginTime"].ToString(), dr["LastLoginIP"].ToString(), dr["LastLoginOutTime"].ToString(), int.Parse(fun.IsZero(dr["LoginErrorTimes"].ToString()))));
                }
                dt.Dispose();
            }
            return list;
        }

        /// <summary>
        /// 同名用户数(不计ExcludeID)
        /// </summary>
        public int GetUserCount(string UserName, string ExcludeID)
        {
            using (Database db = new Database())
            {
                // Leaving out ExcludeID lets an edit keep its own name: renaming user 5 to a name
                // only user 5 holds counts 0.
                return Convert.ToInt32(db.GetValue("Select count(*) From [" + Table + "] Where [UserName]=@UserName and [UserID]<>@UserID", db.CreateParameter("@UserName", UserName ?? "", DbType.String), db.CreateParameter("@UserID", int.Parse(fun.IsZero(ExcludeID)), DbType.Int32)));
            }
        }

        /// <summary>
        /// 添加，登录次数与错误次数为0，两个时间为现在；返回带UserID的实体(失败时UserID为0)
        /// </summary>
        public Web.Model.Admin.Manager.Users Insert(Web.Model.Admin.Manager.Users model)
        {
            using (Database db = new Database())
            {
                // LoginTimes and LoginErrorTimes are fixed at 0 in the SQL, and @Time fills both
                // LastLoginTime and LastLoginOutTime, so a new user's login and logout times are
                // equal.
                object id = db.GetNewID("Insert into [" + Table + "]([DepartmentID],[AdminDepartmentID],[UserName],[UserPass],[Email],[RoleIDS],[IsLock],[LoginTimes],[LastLoginTime],[LastLoginIP],[LastLoginOutTime],[LoginErrorTimes]) values(@DepartmentID,@AdminDepartmentID,@UserName,@UserPass,@Email,@RoleIDS,@IsLock,0,@Time,@IP,@Time,0)",
                    db.CreateParameter("@DepartmentID", model.DepartmentID ?? "", DbType.String), db.CreateParameter("@AdminDepartmentID", model.AdminDepartmentID ?? "", DbType.String),
                    db.CreateParameter("@UserName", model.UserName ?? "", DbType.String), db.CreateParameter("@UserPass", model.UserPass ?? "", DbType.String),
                    db.CreateParameter("@Email", model.Email ?? "", DbType.String), db.CreateParameter("@RoleIDS", model.RoleIDS ?? "", DbType.String),
                    db.CreateParameter("@IsLock", model.IsLock, DbType.Int32), db.CreateParameter("@Time", DateTime.Now, DbType.DateTime), db.CreateParameter("@IP", model.LastLoginIP ?? "", DbType.String));
                // A null id gives UserID 0; otherwise the text passes through fun.IsZero before
                // int.Parse.
                model.UserID = id == null ? 0 : int.Parse(fun.IsZero(id.ToString()));
            }
            return model;
        }

        /// <summary>
        /// 修改名称、邮箱、角色与部门；UserPass不为空时改密码；IsOperate时改锁定并清零错误次数。返回影响行数
        /// </summary>
        public int Update(Web.Model.Admin.Manager.Users model, bool IsOperate)
        {
            using (Database db = new Database())
            {
                List<DbParameter> ps = new List<DbParameter>();
                // The base SET always rewrites name, email, roles and both department fields, so
                // the model must carry the full current values and not only the changed ones.
                string sql = "Update [" + Table + "] Set [UserName]=@UserName,[Email]=@Email,[RoleIDS]=@RoleIDS,[DepartmentID]=@DepartmentID,[AdminDepartmentID]=@AdminDepartmentID";
                ps.Add(db.CreateParameter("@UserName", model.UserName ?? "", DbType.String));
                ps.Add(db.CreateParameter("@Email", model.Email ?? "", DbType.String));
                ps.Add(db.CreateParameter("@RoleIDS", model.RoleIDS ?? "", DbType.String));
                ps.Add(db.CreateParameter("@DepartmentID", model.DepartmentID ?? "", DbType.String));
                ps.Add(db.CreateParameter("@AdminDepartmentID", model.AdminDepartmentID ?? "", DbType.String));
                // A null or empty UserPass leaves the stored password unchanged.
                if (!String.IsNullOrEmpty(model.UserPass))
                {
                    sql += ",[UserPass]=@UserPass";
                    ps.Add(db.CreateParameter("@UserPass", model.UserPass, DbType.String));
                }
                // The lock state is written only when IsOperate is true, and then the error count
                // is reset as well; for example, unlocking with IsLock 0 also sets LoginErrorTimes
                // to 0.
                if (IsOperate)
                {
                    sql += ",[IsLock]=@IsLock,[LoginErrorTimes]=0";
                    ps.Add(db.CreateParameter("@IsLock", model.IsLock, DbType.Int32));
                }
                // The WHERE clause is appended only after the optional SET parts, so it stays at
                // the end of the statement.
                ps.Add(db.CreateParameter("@UserID", model.UserID, DbType.Int32));
                // Returns the affected-row count, which is 0 when no user has that UserID.
                return db.GetRowCount_List(sql + " Where [UserID]=@UserID", ps);
            }
        }

        /// <summary>
        /// 设锁定状态并清零错误次数
        /// </summary>
        public int SetLock(string UserID, int IsLock)
        {
            // Sets the lock and clears the error counter in one statement.
            return Exe("[IsLock]=@Value,[LoginErrorTimes]=0", UserID, IsLock, DbType.Int32);
        }

        /// <summary>
        /// 登录失败：错误次数加1，IsLock为1时锁定
        /// </summary>
        public int LoginError(string UserID, int IsLock)
        {
            // The counter is raised from its stored value inside the database, so no earlier read
            // is needed; IsLock is written as passed, so a 0 here also clears a lock.
            return Exe("[LoginErrorTimes]=[LoginErrorTimes]+1,[IsLock]=@Value", UserID, IsLock, DbType.Int32);
        }

        /// <summary>
        /// 登录成功：登录次数加1，错误次数清零，记下时间与IP
        /// </summary>
        public int LoginSuccess(string UserID, string IP)
        {
            // Exe binds @Time to the current time, and the IP goes in as @Value, with a null IP
            // stored as the empty string.
            return Exe("[LoginTimes]=[LoginTimes]+1,[LoginErrorTimes]=0,[LastLoginTime]=@Time,[LastLoginIP]=@Value", UserID, IP ?? "", DbType.String);
        }

        /// <summary>
        /// 退出：记下时间
        /// </summary>
        public int Logout(string UserID)
        {
            // Only @Time is referenced; the empty Value is bound as @Value but not used.
            return Exe("[LastLoginOutTime]=@Time", UserID, "", DbType.String);
        }

        /// <summary>
        /// 部门删除后，其下用户的部门设为0
        /// </summary>
        public int Update_DepartmentID(string DepartmentID)
        {
            using (Database db = new Database())
            {
                // Every user in that department gets the text '0', and the return value is how
                // many users were moved; the column is compared and written as a string.
                return db.GetRowCount("Update [" + Table + "] Set [DepartmentID]='0' Where [DepartmentID]=@DepartmentID", db.CreateParameter("@DepartmentID", DepartmentID ?? "", DbType.String));
            }
        }

        /// <summary>
        /// 修改一个用户；@Value为Value，@Time为现在
        /// </summary>
        private int Exe(string Set, string UserID, object Value, DbType ValueType)
        {
            using (Database db = new Database())
            {
                // Set is spliced into the SQL as text and may use @Value, @Time and @UserID, which
                // are bound on every call; UserID goes through fun.IsZero and int.Parse.
                return db.GetRowCount("Update [" + Table + "] Set " + Set + " Where [UserID]=@UserID", db.CreateParameter("@Value", Value, ValueType), db.CreateParameter("@Time", DateTime.Now, DbType.DateTime), db.CreateParameter("@UserID", int.Parse(fun.IsZero(UserID)), DbType.Int32));
            }
        }
    }
}
