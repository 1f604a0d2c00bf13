/*
 * Data access for All_Users: lookups by email or name, a paged admin listing as JSON, profile,
 * password and status updates, registration, and the login read that also loads rank and menu
 * rights. Each method opens its own Database, runs a parameterised statement and disposes the
 * connection before returning; the listing builds its filters into a Dividepage instead. Passwords
 * are hashed with Md5.MD5 wherever this class writes one or takes a plain password, while the
 * login reads View(UserName, UserPass) and ReadLogin expect the caller to pass the hash. Status
 * values drive the account flow: 0 while awaiting verification, 1 normal and 2 locked, as set by
 * SetStatus, UserEmailReg and FilePassModiPass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.Conn;
using System.Data.Common;
using System.Data;
using Base.Log;
using Base.Page;
using Base.Fun;
using Base.DataBase;
using WebLogin.Model;
using Base.Error;

namespace WebLogin.DAL
{
    /// <summary>
    /// 用户操作类
    /// </summary>
    public class User
    {
        /// <summary>
        /// 根据用户邮箱判断是否已经存在
        /// </summary>
        /// <param name="UserEmail">邮箱地址</param>
        /// <returns>返回该邮箱的地址对应的用户ID</returns>
        public string IsExitEmail(string UserEmail)
        {
            string result = "";
            Database DataBaseConn = new Database();
            // The matching UserID comes back as text; callers use it to tell whether the email is
            // already registered.
            result = DataBaseConn.GetValue("SELECT [UserID] FROM [All_Users] Where UserEmail=@UserEmail", DataBaseConn.CreateParameter("@UserEmail", UserEmail, DbType.String)).ToString();
            DataBaseConn.Dispose();
            return result;
        }

        /// <summary>
        /// 根据用户名判断是否已经存在
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <returns>返回该用户名对应的用户ID</returns>
        public string IsExitUserName(string UserName)
        {
            string result = "";
            Database DataBaseConn = new Database();
            // Same lookup as IsExitEmail, keyed by user name.
            result = DataBaseConn.GetValue("SELECT [UserID] FROM [All_Users] Where UserName=@UserName", DataBaseConn.CreateParameter("@UserName", UserName, DbType.String)).ToString();
            DataBaseConn.Dispose();
            return result;
        }

        /// <summary>
        /// 取得用户的状态
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns></returns>
        public string UserStatus(string UserID)
        {
            string result = "";
            Database DataBaseConn = new Database();
            // The status column is returned as text, e.g. "0", "1" or "2".
            result = DataBaseConn.GetValue("Select [Status] From [All_Users] Where UserID=@UserID", DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32)).ToString();
            DataBaseConn.Dispose();
            return result;
        }

        /// <summary>
        /// 用户列表分页
        /// </summary>
        /// <param name="PageSize">单页容量</param>
        /// <param name="UserName">用户名</param>
        /// <param name="UserEmail">用户邮箱</param>
        /// <param name="Status">状态</param>
        /// <returns>用户列表json，内含"count"总页数，"list"用户列表</returns>
        public string View(int PageSize, string UserName, string UserEmail, string Status)
        {
            string result = "";
            DataTable dtResult = new DataTable();
            Dividepage DividepageConn = new Dividepage();
            try
            {
                // A page size of zero or less falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                DividepageConn.PageSize = PageSize;
                // The left join keeps users that have no matching rank row in the listing.
                DividepageConn.TableName = "[All_Users] as a Left join [All_UserRank] as b on a.[UserRank]=b.[ID]";
                DividepageConn.OrderBy = "order by a.[UserID] Desc";
                DividepageConn.Index = "a.[UserID]";
                DividepageConn.Field = "a.[UserID],a.[UserName],b.[RankName],a.[UserEmail],a.[RegisterTime],a.[LoginTime],a.[LoginIp],a.[ThreeLogin],a.[Status]";
                //搜索用户名
                string l = Difference.BigN("");
                if (UserName.Length > 0)
                {
                    // The search text goes through fun.NoCon and sits between % wildcards, so the
                    // name only has to contain it.
                    DividepageConn.FilterList.Add(" a.[UserName] like " + l + "'%" + fun.NoCon(UserName) + "%'");
                }
                if (UserEmail.Length > 0)
                {
                    DividepageConn.FilterList.Add(" a.[UserEmail] like " + l + "'%" + fun.NoCon(UserEmail) + "%'");
                }
                // The status filter is added to the SQL only when fun.IsNumeric accepts the value;
                // otherwise no status filter applies.
                if (fun.IsNumeric(Status))
                {
                    DividepageConn.FilterList.Add(" a.[Status]=" + Status);
                }
                // The pager applies the filters, order and page size and returns one page;
                // DataTable2Json packs the page number, total row count and rows together.
                dtResult = DividepageConn.getrows();
                result = Base.Conn.Json.DataTable2Json(DividepageConn.Page, DividepageConn.TotalRow, dtResult, null);
            }
            catch (Exception ex)
            {
                // Any error is logged and the empty string is returned in place of JSON.
                Error.WriteError(ex);
            }
            finally
            {
                dtResult.Dispose();
                DividepageConn.Dispose();
            }
            return result;
        }

        /// <summary>
        /// 设置头像
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="UserFaceUrl">头像地址</param>
        public void SetUserFaceUrl(string UserID, string UserFaceUrl)
        {
            Database DataBaseConn = new Database();
            DataBaseConn.ExeSql("Update [All_Users] Set [UserFaceUrl]=@UserFaceUrl Where [UserID]=@UserID", DataBaseConn.CreateParameter("@UserFaceUrl", UserFaceUrl, DbType.String), DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
            DataBaseConn.Dispose();
        }

        /// <summary>
        /// 设置用户权限
        /// </summary>
        /// <param name="parameters">当前的用户等级，设定为新的用户等级</param>
        public void SetUserRank(string OldUserRank,string NewUserRank)
        {
            Database DataBaseConn = new Database();
            // Moves every user holding OldUserRank to NewUserRank in one statement; users of other
            // ranks are untouched.
            DataBaseConn.ExeSql("Update [All_Users] Set [UserRank]=@NewUserRank Where [UserRank]=@OldUserRank", DataBaseConn.CreateParameter("@NewUserRank", NewUserRank, DbType.Int32), DataBaseConn.CreateParameter("@OldUserRank", OldUserRank, DbType.Int32));
            DataBaseConn.Dispose();
        }

        /// <summary>
        /// 设置用户密码【通过登录框】
        /// </summary>
        /// <param name="parameters">用户ID,原密码,新密码</param>
        /// <returns>返回旧密码是否正确</returns>
        public bool SetUserPassWord(string UserID,string Old_PassWord,string New_PassWord)
        {
            Database DataBaseConn = new Database();
            // Both passwords are hashed and the old hash is part of the WHERE clause, so the row
            // changes only when the old password matches; zero affected rows means a wrong
            // password or an unknown user.
            int upts = DataBaseConn.GetRowCount("Update [All_Users] Set [UserPassWord]=@New_PassWord Where [UserID]=@UserID and [UserPassWord]=@Old_PassWord", DataBaseConn.CreateParameter("@New_PassWord", Md5.MD5(New_PassWord), DbType.String), DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32), DataBaseConn.CreateParameter("@Old_PassWord", Md5.MD5(Old_PassWord), DbType.String));
            DataBaseConn.Dispose();
            if (upts < 1)//更新失败
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 转换状态
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <returns>修改状态后的按钮状态</returns>
        public string SetStatus(string UserID)
        {
            string a = "";
            // The user is read first; when no row exists, Model.UserID does not equal the
            // requested ID and nothing is changed.
            WebLogin.Model.User Model = View(UserID);
            if (Model.UserID.Equals(UserID))//用户是存在的
            {
                Database DataBaseConn = new Database();
                // Status 0 becomes 1; the next check still reads the old Model.Status, so the same
                // call does not go on to lock the account.
                if (Model.Status.Equals("0"))//如果状态为未验证的话,把状态设为正常
                {
                    DataBaseConn.ExeSql("UPDATE [All_Users] SET [Status]=1 WHERE [UserID]=@UserID", DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
                    a = "正常(<font color='red'>×</font>)";
                }
                // Status 1 becomes 2 and 2 becomes 1, and the returned HTML label names the new
                // state; any other status leaves the row unchanged and the label empty, but the
                // log entry is still written.
                if (Model.Status.Equals("1"))
                {
                    DataBaseConn.ExeSql("UPDATE [All_Users] SET [Status]=2 WHERE [UserID]=@UserID", DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
                    a = "锁定(<font color='blue'>√</font>)";
                }
                else if (Model.Status.Equals("2"))
                {
                    DataBaseConn.ExeSql("UPDATE [All_Users] SET [Status]=1 WHERE [UserID]=@UserID", DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
                    a = "正常(<font color='red'>×</font>)";
                }
                DataBaseConn.Dispose();
                Base.Log.Log.Add(4, "All_Users");
            }
            return a;
        }

        /// <summary>
        /// 设置用户密码【通过密保】
        /// </summary>
        /// <param name="parameters">用户ID,用户密码</param>
        /// <returns>返回成功</returns>
        public bool SetUserPassWord(string UserID, string PassWord)
        {
            Database DataBaseConn = new Database();
            // Sets the password without checking the old one; false is returned only when no row
            // has this UserID.
            int upts = DataBaseConn.GetRowCount("Update [All_Users] Set [UserPassWord]=@UserPassWord Where [UserID]=@UserID", DataBaseConn.CreateParameter("@UserPassWord", Md5.MD5(PassWord), DbType.String), DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
            DataBaseConn.Dispose();
            if (upts < 1)//更新失败
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 设置用户文件密码
        /// </summary>
        /// <param name="parameters">用户ID,密码</param>
        /// <returns>成功与否</returns>
        public bool SetPassCode(string UserID, string PassCode)
        {
            Database DataBaseConn = new Database();
            // The pass code is stored as given, unlike the passwords, which are hashed.
            int upts = DataBaseConn.GetRowCount("Update [All_Users] Set [PassCode]=@PassCode Where [UserID]=@UserID", DataBaseConn.CreateParameter("@PassCode", PassCode, DbType.String), DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
            DataBaseConn.Dispose();
            if (upts < 1)//更新失败
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <param name="UserID">要删除的用户ID</param>
        /// <returns>返回删除结果,失败false成功true</returns>
        public bool Del(string UserID)
        {
            Database DataBaseConn = new Database();
            // The log entry is written whether or not a row was deleted.
            int upts = DataBaseConn.GetRowCount("Delete From [All_Users] Where [UserID]=@UserID", DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
            DataBaseConn.Dispose();
            Base.Log.Log.Add(3, "All_Users");
            if (upts < 1)//更新失败
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 读取用户
        /// </summary>
        /// <param name="UserID">用户ID主键</param>
        /// <returns>查询的结果</returns>
        public WebLogin.Model.User View(string UserID)
        {
            WebLogin.Model.User Model = new WebLogin.Model.User();
            Database DataBaseConn = new Database();
            // The column list has no UserID, so the model's UserID is set from the argument only
            // when a row is found; otherwise every field keeps its default, which the existence
            // check in SetStatus depends on.
            DataTable dtResult = DataBaseConn.GetData("SELECT [UserName],[Name],[UserEmail],[UserPassWord],[UserFaceUrl],[RegisterIp],[RegisterTime],[LoginTime],[LoginIp],[Status],[UserSex],[UserType],[UserRank],[PassCode],[EmailCode],[ThreeLogin],[OpenID],[AccessToken] FROM [All_Users] Where [UserID]=@UserID", DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
            DataBaseConn.Dispose();
            if (dtResult.Rows.Count > 0)
            {
                Model.UserID = UserID;
                Model.UserName = dtResult.Rows[0]["UserName"].ToString();
                Model.Name = dtResult.Rows[0]["Name"].ToString();
                Model.UserEmail = dtResult.Rows[0]["UserEmail"].ToString();
                Model.UserPassword = dtResult.Rows[0]["UserPassword"].ToString();
                Model.UserFaceUrl = dtResult.Rows[0]["UserFaceUrl"].ToString();
                Model.RegisterIP = dtResult.Rows[0]["RegisterIp"].ToString();
                Model.RegisterTime = dtResult.Rows[0]["RegisterTime"].ToString();
                Model.LoginTime = dtResult.Rows[0]["LoginTime"].ToString();
                Model.LoginIP = dtResult.Rows[0]["LoginIp"].ToString();
                Model.Status = dtResult.Rows[0]["Status"].ToString();
                Model.UserSex = dtResult.Rows[0]["UserSex"].ToString();
                Model.UserType = dtResult.Rows[0]["UserType"].ToString();
                Model.UserRank = dtResult.Rows[0]["UserRank"].ToString();
                Model.PassCode = dtResult.Rows[0]["PassCode"].ToString();
                Model.EmailCode = dtResult.Rows[0]["EmailCode"].ToString();
                Model.ThreeLogin = dtResult.Rows[0]["ThreeLogin"].ToString();
                Model.OpenID = dtResult.Rows[0]["OpenID"].ToString();
                Model.AccessToken = dtResult.Rows[0]["AccessToken"].ToString();
            }
            dtResult.Dispose();
            return Model;
        }

        /// <summary>
        /// 读取用户【登录用】
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="UserPass">密码【加密后】</param>
        /// <returns></returns>
        public WebLogin.Model.User View(string UserName, string UserPass)
        {
            WebLogin.Model.User Model = new WebLogin.Model.User();
            Database DataBaseConn = new Database();
            // UserPass is compared as given, so the caller must pass the hashed password, not the
            // plain one.
            DataTable dtResult = DataBaseConn.GetData("SELECT [UserID],[UserName],[Name],[UserEmail],[UserPassWord],[UserFaceUrl],[RegisterIp],[RegisterTime],[LoginTime],[LoginIp],[Status],[UserSex],[UserType],[UserRank],[PassCode],[EmailCode],[ThreeLogin],[OpenID],[AccessToken] FROM [All_Users] Where [UserName]=@UserName and [UserPassWord]=@UserPassWord", DataBaseConn.CreateParameter("@UserName", UserName, DbType.String), DataBaseConn.CreateParameter("@UserPassWord", UserPass, DbType.String));
            DataBaseConn.Dispose();
            if (dtResult.Rows.Count > 0)
            {
                Model.UserID = dtResult.Rows[0]["UserID"].ToString();
                Model.UserName = dtResult.Rows[0]["UserName"].ToString();
                Model.Name = dtResult.Rows[0]["Name"].ToString();
                Model.UserEmail = dtResult.Rows[0]["UserEmail"].ToString();
                Model.UserPassword = dtResult.Rows[0]["UserPassword"].ToString();
                Model.UserFaceUrl = dtResult.Rows[0]["UserFaceUrl"].ToString();
                Model.RegisterIP = dtResult.Rows[0]["RegisterIp"].ToString();
                Model.RegisterTime = dtResult.Rows[0]["RegisterTime"].ToString();
                Model.LoginTime = dtResult.Rows[0]["LoginTime"].ToString();
                Model.LoginIP = dtResult.Rows[0]["LoginIp"].ToString();
                Model.Status = dtResult.Rows[0]["Status"].ToString();
                Model.UserSex = dtResult.Rows[0]["UserSex"].ToString();
                Model.UserType = dtResult.Rows[0]["UserType"].ToString();
                Model.UserRank = dtResult.Rows[0]["UserRank"].ToString();
                Model.PassCode = dtResult.Rows[0]["PassCode"].ToString();
                Model.EmailCode = dtResult.Rows[0]["EmailCode"].ToString();
                Model.ThreeLogin = dtResult.Rows[0]["ThreeLogin"].ToString();
                Model.OpenID = dtResult.Rows[0]["OpenID"].ToString();
                Model.AccessToken = dtResult.Rows[0]["AccessToken"].ToString();
            }
            dtResult.Dispose();
            return Model;
        }

        /// <summary>
        /// 判断用户名和邮箱是否一致【密保找回】
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="UserEmail">用户邮箱</param>
        /// <param name="UserID">用户的ID</param>
        /// <returns>找到用户的UserID返回真，否则返回假</returns>
        public bool IsUserNameAndUserEmail(string UserName, string UserEmail, ref string UserID)
        {
            Database DataBaseConn = new Database();
            // Only accounts with status 1 match; the ID read is handed back through UserID, and
            // the result is fun.pnumeric's verdict on it.
            UserID = DataBaseConn.GetValue("Select [UserID] From [All_Users] Where [Status]=1 and [UserName]=@UserName and [UserEmail]=@UserEmail", DataBaseConn.CreateParameter("@UserName", UserName, DbType.String), DataBaseConn.CreateParameter("@UserEmail", UserEmail, DbType.String)).ToString();
            DataBaseConn.Dispose();
            return fun.pnumeric(UserID);
        }

        /// <summary>
        /// 判断密保是否正确【密保找回】
        /// </summary>
        /// <param name="UserID">用户的ID</param>
        /// <param name="PassCode">用户输入的密保</param>
        /// <returns>正确返回真，错误返回假</returns>
        public bool IsFilePass(string UserID, string PassCode)
        {
            Database DataBaseConn = new Database();
            // Only accounts in status 0 or 1 are read, so a locked account is excluded by the
            // query.
            string FilePass = DataBaseConn.GetValue("Select [PassCode] From [All_Users] Where ([Status]=1 or [Status]=0) and [UserID]=@UserID", DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32)).ToString();
            DataBaseConn.Dispose();
            // The comparison is exact and case-sensitive.
            return (FilePass.Equals(PassCode));
        }

        /// <summary>
        /// 判断Email验证码是否正确，且未验证之前
        /// </summary>
        /// <param name="UserID">用户的ID</param>
        /// <param name="EmailCode">用户Email验证码</param>
        /// <returns>正确返回真，错误返回假</returns>
        public bool IsEmailReg(string UserID, string EmailCode)
        {
            Database DataBaseConn = new Database();
            // Only accounts still in status 0 are read, so a code stops working once the account
            // leaves that state.
            string Email = DataBaseConn.GetValue("Select [EmailCode] From [All_Users] Where [Status]=0 and [UserID]=@UserID", DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32)).ToString();
            DataBaseConn.Dispose();
            return (Email.Equals(EmailCode));
        }

        /// <summary>
        /// 密保方式下，修改密码
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="PassCode">密保</param>
        /// <param name="UserPass">新密码</param>
        /// <returns>操作结果</returns>
        public bool FilePassModiPass(string UserID, string PassCode, string UserPass)
        {
            Database DataBaseConn = new Database();
            DbParameter[] parameters = {
                                           DataBaseConn.CreateParameter("@UserPassWord",Md5.MD5(UserPass),DbType.String),
                                           DataBaseConn.CreateParameter("@UserID",UserID,DbType.Int32),
                                           DataBaseConn.CreateParameter("@PassCode",PassCode,DbType.String)
                                       };
            // The pass code is checked in the WHERE clause and cleared in the same statement,
            // which also sets status 1; a second use of the same code matches no row and returns
            // false.
            int ModiPassResult = DataBaseConn.GetRowCount("Update [All_Users] Set [UserPassWord]=@UserPassWord,[PassCode]='',[Status]=1 Where ([Status]=1 or [Status]=0) and [UserID]=@UserID and [PassCode]=@PassCode", parameters);
            DataBaseConn.Dispose();
            return (ModiPassResult > 0);
        }

        /// <summary>
        /// 更新登录的时间，和IP
        /// </summary>
        /// <param name="UserID">用户的ID</param>
        public void UpdateLogin(string UserID, string LoginTime, string LoginIP)
        {
            Database DataBaseConn = new Database();
            DbParameter[] parameters = {
                                           DataBaseConn.CreateParameter("@LoginTime",LoginTime,DbType.DateTime),
                                           DataBaseConn.CreateParameter("@LoginIP",LoginIP,DbType.String),
                                           DataBaseConn.CreateParameter("@UserID",UserID,DbType.Int32)
                                       };
            // LoginTime arrives as a string and is bound with DbType.DateTime.
            DataBaseConn.ExeSql("Update [All_Users] set [LoginTime]=@LoginTime,[LoginIP]=@LoginIP Where [UserID]=@UserID", parameters);
            DataBaseConn.Dispose();
        }

        /// <summary>
        /// 根据Email验证注册
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="EmailCode">EmailCode</param>
        public void UserEmailReg(string UserID, string EmailCode)
        {
            Database DataBaseConn = new Database();
            // Puts the account back into status 0 and stores the code that IsEmailReg later
            // compares.
            DataBaseConn.ExeSql("UPDATE [All_Users] set [Status]=0,[EmailCode]=@EmailCode Where [UserID]=@UserID", DataBaseConn.CreateParameter("@EmailCode", EmailCode, DbType.String), DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
            DataBaseConn.Dispose();
        }

        /// <summary>
        /// 设置Email验证注册用户的状态
        /// </summary>
        /// <param name="UserID">用户ID</param>
        /// <param name="UserEmail">用户邮箱</param>
        /// <param name="Status">状态</param>
        public void SetEmailStatus(string UserID, string UserEmail, string Status)
        {
            Database DataBaseConn = new Database();
            // Status is bound as an integer, and the email is replaced at the same time.
            DataBaseConn.ExeSql("UPDATE [All_Users] set [Status]=@Status,[UserEmail]=@UserEmail Where [UserID]=@UserID", DataBaseConn.CreateParameter("@Status", Status, DbType.Int32), DataBaseConn.CreateParameter("@UserEmail", UserEmail, DbType.String), DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
            DataBaseConn.Dispose();
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="UserModel">用户模型</param>
        /// <returns>注册好的新用户模型【带新用户ID】</returns>
        public WebLogin.Model.User Add(WebLogin.Model.User UserModel)
        {
            Database DataBaseConn = new Database();
            List<DbParameter> parameters = new List<DbParameter>();
            parameters.Add(DataBaseConn.CreateParameter("@UserName", UserModel.UserName, DbType.String));
            parameters.Add(DataBaseConn.CreateParameter("@Name", UserModel.Name, DbType.String));
            parameters.Add(DataBaseConn.CreateParameter("@UserEmail", UserModel.UserEmail, DbType.String));
            parameters.Add(DataBaseConn.CreateParameter("@UserPassWord", Md5.MD5(UserModel.UserPassword), DbType.String));
            parameters.Add(DataBaseConn.CreateParameter("@UserFaceUrl", UserModel.UserFaceUrl, DbType.String));
            parameters.Add(DataBaseConn.CreateParameter("@RegisterIp", UserModel.RegisterIP, DbType.String));
            // DateTime.Parse throws if RegisterTime is not a parsable date, before any insert
            // runs.
            parameters.Add(DataBaseConn.CreateParameter("@RegisterTime", DateTime.Parse(UserModel.RegisterTime), DbType.DateTime));
            parameters.Add(DataBaseConn.CreateParameter("@Status", UserModel.Status, DbType.Int32));
            // Sex, type and rank go through fun.IsZero before binding.
            parameters.Add(DataBaseConn.CreateParameter("@UserSex", fun.IsZero(UserModel.UserSex), DbType.Int32));
            parameters.Add(DataBaseConn.CreateParameter("@UserType", fun.IsZero(UserModel.UserType), DbType.Int32));
            parameters.Add(DataBaseConn.CreateParameter("@UserRank", fun.IsZero(UserModel.UserRank), DbType.Int32));
            parameters.Add(DataBaseConn.CreateParameter("@ThreeLogin", UserModel.ThreeLogin, DbType.String));
            parameters.Add(DataBaseConn.CreateParameter("@OpenID", UserModel.OpenID, DbType.String));
            parameters.Add(DataBaseConn.CreateParameter("@AccessToken", UserModel.AccessToken, DbType.String));
            // GetNewID_List runs the insert and returns the new ID, which is written into the same
            // model that is returned.
            UserModel.UserID = DataBaseConn.GetNewID_List("INSERT INTO [All_Users]([UserName],[Name],[UserEmail],[UserPassWord],[UserFaceUrl],[RegisterIp],[RegisterTime],[Status],[UserSex],[UserType],[UserRank],[ThreeLogin],[OpenID],[AccessToken])VALUES(@UserName,@Name,@UserEmail,@UserPassWord,@UserFaceUrl,@RegisterIp,@RegisterTime,@Status,@UserSex,@UserType,@UserRank,@ThreeLogin,@OpenID,@AccessToken)", parameters).ToString();
            DataBaseConn.Dispose();
            return UserModel;
        }

        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <param name="UserModel">新的用户数据实体</param>
        public void Update(WebLogin.Model.User UserModel)
        {
            Database DataBaseConn = new Database();
            List<DbParameter> parameters = new List<DbParameter>();
            parameters.Add(DataBaseConn.CreateParameter("@UserName", UserModel.UserName, DbType.String));
            parameters.Add(DataBaseConn.CreateParameter("@Name", UserModel.Name, DbType.String));
            parameters.Add(DataBaseConn.CreateParameter("@UserEmail", UserModel.UserEmail, DbType.String));
            // An empty password leaves the stored hash unchanged; the parameter and the SET
            // fragment are both added only when a password is given, so the two conditions must
            // stay in step.
            if (UserModel.UserPassword.Length > 0)
            {
                parameters.Add(DataBaseConn.CreateParameter("@UserPassWord", Md5.MD5(UserModel.UserPassword), DbType.String));
            }
            parameters.Add(DataBaseConn.CreateParameter("@UserSex", UserModel.UserSex, DbType.Int32));
            parameters.Add(DataBaseConn.CreateParameter("@UserID", UserModel.UserID, DbType.Int32));
            // The ToString result is discarded, so the outcome of the update is not reported to
            // the caller.
            DataBaseConn.ExeSql_List("Update [All_Users] set [UserName]=@UserName,[Name]=@Name,[UserEmail]=@UserEmail" + (UserModel.UserPassword.Length > 0 ? ",[UserPassWord]=@UserPassWord" : "") + ",[UserSex]=@UserSex Where [UserID]=@UserID", parameters).ToString();
            DataBaseConn.Dispose();
        }

        /// <summary>
        /// 修改用户相关信息【暂时开放昵称和性别，其他项禁止管理员修改用户】
        /// </summary>
        /// <param name="parameters">性别，用户昵称，指定修改对象用户ID</param>
        public void Update(string UserSex, string Name, string UserID)
        {
            Database DataBaseConn = new Database();
            DbParameter[] parameters = {
                                            DataBaseConn.CreateParameter("@UserSex",UserSex,DbType.String),
                                            DataBaseConn.CreateParameter("@Name",Name,DbType.String),
                                            DataBaseConn.CreateParameter("@UserID",UserID,DbType.Int32)
                                       };
            // Only sex and display name are changed here; all other columns keep their values.
            DataBaseConn.ExeSql("Update [All_Users] Set [UserSex]=@UserSex,[Name]=@Name Where [UserID]=@UserID", parameters);
            DataBaseConn.Dispose();
        }

        /// <summary>
        /// 登录专用
        /// </summary>
        /// <param name="parameters">用户ID,密码【加密后】</param>
        /// <returns>用户登录对象模型</returns>
        public Login ReadLogin(string UserID, string UserPass)
        {

            Login Model = new Login();
            Database DataBaseConn = new Database();
            // The row is read by ID only; the password check happens in code in the next step,
            // against the hash the caller passed.
            DataTable dtResult = DataBaseConn.GetData("select top 1 [UserID],[UserName],[Name],[UserEmail],[UserFaceUrl],[UserRank],[UserType],[UserPassWord],[ThreeLogin] from [All_Users] where [UserID]=@UserID", DataBaseConn.CreateParameter("@UserID", UserID, DbType.Int32));
            DataBaseConn.Dispose();
            if (dtResult.Rows.Count > 0)
            {
                // A wrong password, or no row, returns the empty Login model with no fields
                // filled.
                if (dtResult.Rows[0]["UserPassWord"].ToString().Equals(UserPass))
                {
                    Model.UserID = dtResult.Rows[0]["UserID"].ToString();
                    Model.UserName = dtResult.Rows[0]["UserName"].ToString();
                    Model.Name = dtResult.Rows[0]["Name"].ToString();
                    Model.UserEmail = dtResult.Rows[0]["UserEmail"].ToString();
                    Model.UserFaceUrl = dtResult.Rows[0]["UserFaceUrl"].ToString();
                    Model.UserPassWord = dtResult.Rows[0]["UserPassWord"].ToString();
                    Model.UserType = dtResult.Rows[0]["UserType"].ToString();
                    //读取用户等级权限
                    UserRank rank = new UserRank();
                    // The user's own rank is loaded only when the stored rank value is numeric.
                    if (fun.pnumeric(dtResult.Rows[0]["UserRank"].ToString()))
                    {
                        Model.UserRank = rank.Read(dtResult.Rows[0]["UserRank"].ToString());
                    }
                    // If no rank with a numeric id was found, the default rank from ReadOnDef is
                    // used instead.
                    if (!fun.pnumeric(Model.UserRank.id))
                    {
                        Model.UserRank = rank.ReadOnDef();
                    }
                    // Menu rights are loaded through RankJurisdiction.ReadList only when a rank
                    // with a numeric id was resolved.
                    if (fun.pnumeric(Model.UserRank.id))
                    {
                        RankJurisdiction rankJ = new RankJurisdiction();
                        Model.UserMenu = rankJ.ReadList(Model.UserRank.id);
                    }
                    // A non-empty ThreeLogin column sets UserThree on the login model.
                    if (dtResult.Rows[0]["ThreeLogin"].ToString().Length > 0)
                    {
                        Model.UserThree = true;
                    }
                }
            }
            dtResult.Dispose();
            return Model;
        }
    }
}
