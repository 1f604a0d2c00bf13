/*
 * Holds the back-office login state and the page permission checks. Login verifies the captcha,
 * the IP allow list, the lock flag and the MD5 password, then stores a UserLogin and the login
 * time in ticks in Session. Edits elsewhere mark a user's password, lock or roles as changed by
 * storing a tick count in Application state through the *App methods. CheckLogin compares those
 * stamps with the session time to log the user out or to refresh roles. Permission checks map a
 * request URL to an admin-relative lowercase path, then OR the Pvalue bits of every role's
 * matching menu files, cached per request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using Base.Conn;
using Base.Fun;
using Base.Log;
using VelbeVio.Window;
using Web.BLL;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// 后台用户(Manager_Users)：登录状态存在Session，密码为Md5.MD5
    /// </summary>
    public class Users
    {
        /// <summary>
        /// Session keys for the logged-in UserLogin and for the tick count of the login or last
        /// role refresh; CheckLogin compares that tick count against the Application timestamps.
        /// </summary>
        private const string SessionUser = "VelbeVio_AdminUser", SessionTime = "VelbeVio_AdminTime";
        private static readonly Web.BLL.Admin.Manager.Users bll = new Web.BLL.Admin.Manager.Users();

        #region 登录
        /// <summary>
        /// 登录，成功返回空串，否则返回错误信息；验证码与Session["CmsGetCode"]比较
        /// </summary>
        public static string Login(string userName, string password, string code)
        {
            string sessionCode = Session.GetSession("CmsGetCode");
            // The captcha is cleared before comparing, so each code can be tried once whatever the
            // outcome; an empty stored code always fails.
            Session.ClearSession("CmsGetCode");
            if (sessionCode.Length == 0 || !sessionCode.Equals(code, StringComparison.OrdinalIgnoreCase))
            {
                return "错误：验证码不正确。";
            }
            Web.Model.Admin.System.SiteInfo site = new Web.UI.Admin.System.SiteInfo().GetInfo();
            if (!AllowIP(site.AllowAdminIP, Fetch.UserIp))
            {
                return "错误：您的IP不允许登录后台。";
            }
            Web.Model.Admin.Manager.Users user = bll.ReadName(userName);
            if (user == null)
            {
                return "错误：用户名或密码不正确。";
            }
            if (user.IsLock == 1)
            {
                return "错误：该用户已被锁定。";
            }
            // The MD5 of the typed password is compared case-insensitively with the stored hash.
            if (!Md5.MD5(password).Equals(user.UserPass, StringComparison.OrdinalIgnoreCase))
            {
                // An AdminLoginErrorTimes of 0 disables locking. With 5 allowed and 4 failures
                // recorded, 4+1>=5, so this failure passes 1 to LoginError and the lock message is
                // returned.
                bool locked = site.AdminLoginErrorTimes > 0 && user.LoginErrorTimes + 1 >= site.AdminLoginErrorTimes;
                bll.LoginError(user.UserID.ToString(), locked ? 1 : 0);
                return locked ? "错误：密码错误次数过多，该用户已被锁定。" : "错误：用户名或密码不正确。";
            }
            bll.LoginSuccess(user.UserID.ToString(), Fetch.UserIp);
            Web.Model.Admin.Manager.UserLogin login = new Web.Model.Admin.Manager.UserLogin();
            login.UserID = user.UserID.ToString();
            login.UserName = user.UserName;
            login.RoleIDS = user.RoleIDS;
            Session.AddObjSession(SessionUser, login);
            // This tick count is the baseline CheckLogin compares against later password, lock or
            // role changes.
            Session.AddObjSession(SessionTime, DateTime.Now.Ticks);
            return "";
        }

        /// <summary>
        /// IP列表(逗号、竖线或换行分隔，*结尾为前缀)，空为不限
        /// </summary>
        private static bool AllowIP(string list, string ip)
        {
            if (string.IsNullOrEmpty(list) || list.Trim().Length == 0)
            {
                return true;
            }
            foreach (string item in list.Split(new char[] { ',', '|', ';', '\r', '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (item.Equals(ip) || (item.EndsWith("*") && ip.StartsWith(item.TrimEnd('*'))))
                {
                    return true;
                }
            }
            return false;
        }

        public static void Logout()
        {
            // The stored login is read before the keys are cleared, so the business layer can
            // record the logout for that user id.
            Web.Model.Admin.Manager.UserLogin user = Session.GetObjSession(SessionUser) as Web.Model.Admin.Manager.UserLogin;
            if (user != null)
            {
                bll.Logout(user.UserID);
            }
            Session.ClearSession(SessionUser);
            Session.ClearSession(SessionTime);
        }

        /// <summary>
        /// 是否登录；密码或锁定在登录后被改动(UserPassApp/UserLookApp)则退出，角色被改动则重读角色
        /// </summary>
        public static bool CheckLogin()
        {
            Web.Model.Admin.Manager.UserLogin user = Session.GetObjSession(SessionUser) as Web.Model.Admin.Manager.UserLogin;
            if (user == null)
            {
                return false;
            }
            object time = Session.GetObjSession(SessionTime);
            // A missing or non-long session time counts as 0.
            long since = time is long ? (long)time : 0;
            // A password or lock change stamped after the login time ends the session, and the
            // user must log in again.
            if (AppTime("Pass", user.UserID) > since || AppTime("Look", user.UserID) > since)
            {
                Session.ClearSession(SessionUser);
                Session.ClearSession(SessionTime);
                return false;
            }
            if (AppTime("Roles", user.UserID) > since)
            {
                // A role change only refreshes RoleIDS on the session object. Resetting the
                // session time stops this re-read on later requests.
                user.RoleIDS = GetUserRoleIds(user.UserID);
                Session.AddObjSession(SessionTime, DateTime.Now.Ticks);
            }
            return true;
        }

        /// <summary>
        /// 当前登录用户，未登录时各项为空
        /// </summary>
        public static Web.Model.Admin.Manager.UserLogin GetUserInfo()
        {
            Web.Model.Admin.Manager.UserLogin user = Session.GetObjSession(SessionUser) as Web.Model.Admin.Manager.UserLogin;
            if (user == null)
            {
                // Callers get empty strings rather than null, so GetSuperRole and the string
                // checks also work for requests that are not logged in.
                user = new Web.Model.Admin.Manager.UserLogin();
                user.UserID = "";
                user.UserName = "";
                user.RoleIDS = "";
            }
            return user;
        }

        public static bool UserSuperAdmin()
        {
            return Roles.GetSuperRole(GetUserInfo().RoleIDS);
        }

        private static long AppTime(string kind, string uid)
        {
            HttpApplicationState app = HttpContext.Current.Application;
            // Keys look like VelbeVio_UserPass_ followed by the uid. A missing key or missing
            // Application state reads as 0, which never exceeds a session time.
            object value = app == null ? null : app["VelbeVio_User" + kind + "_" + uid];
            return value is long ? (long)value : 0;
        }

        /// <summary>
        /// op为0时记下改动时间，否则清除
        /// </summary>
        private static void SetApp(string kind, int op, string uid)
        {
            HttpApplicationState app = HttpContext.Current.Application;
            if (app == null)
            {
                return;
            }
            // op 0 stamps the current time; any other op removes the key, so CheckLogin no longer
            // sees a change.
            if (op == 0)
            {
                app["VelbeVio_User" + kind + "_" + uid] = DateTime.Now.Ticks;
            }
            else
            {
                app.Remove("VelbeVio_User" + kind + "_" + uid);
            }
        }

        public static void UserPassApp(int op, string uid)
        {
            SetApp("Pass", op, uid);
        }

        public static void UserLookApp(int op, string uid)
        {
            SetApp("Look", op, uid);
        }

        public static void UserRolesApp(int op, string uid)
        {
            SetApp("Roles", op, uid);
        }
        #endregion

        #region 权限
        /// <summary>
        /// 当前用户对某页面(地址)是否有某权限位
        /// </summary>
        public static bool CheckPermission(string url, int bit)
        {
            // Every bit in bit must be set in the page value; super admins skip the lookup
            // entirely.
            return UserSuperAdmin() || (GetPageValue(url) & bit) == bit;
        }

        /// <summary>
        /// 检查当前页面的登录与权限，不通过时回应并结束
        /// </summary>
        public static void CheckPermission()
        {
            if (!CheckPage())
            {
                // Ends the response after CheckPage has written its reply, so nothing of the page
                // is rendered.
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// 当前页面：未登录回应['-1']，无查看权限或无页面所需权限位时回应没有权限
        /// </summary>
        public static bool CheckPage()
        {
            string url = HttpContext.Current.Request.RawUrl;
            if (!CheckLogin())
            {
                // When the user is not logged in, the alert is written with its default reply.
                WindowsReturn.WindowsReturnAlert();
                return false;
            }
            // View is always required together with whatever bit the URL itself implies.
            if (!CheckPermission(url, GetPermissionsValue(url) | AdminFileType.View))
            {
                WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
                return false;
            }
            return true;
        }

        /// <summary>
        /// 权限类型名(add、modi…)的权限位；或某页面地址所需的权限位(按文件名前缀，其次action参数)
        /// </summary>
        public static int GetPermissionsValue(string name)
        {
            // A type name such as add is resolved directly; a name without a dot that is not a
            // type name returns 0.
            int value = AdminFileType.GetValue(name);
            if (value > 0 || name.IndexOf('.') < 0)
            {
                return value;
            }
            string path = UrlPath(name);
            string file = path.Substring(path.LastIndexOf('/') + 1);
            // For /admin/Arti/Add_Article.aspx?id=3, the file add_article.aspx gives the prefix
            // add. When the prefix maps to 0, the action query parameter is tried instead, so
            // lists.aspx?action=del falls back to del if lists maps to 0.
            value = AdminFileType.GetValue(file.Split('_', '.')[0]);
            if (value == 0 && name.Contains("?"))
            {
                value = AdminFileType.GetValue(HttpUtility.ParseQueryString(name.Substring(name.IndexOf('?') + 1)).Get("action") ?? "");
            }
            return value;
        }

        /// <summary>
        /// 当前用户各角色对页面的权限值(按位或)：按后台目录下的路径对应Manager_MenuFiles.AllUrl；没有时取同目录的Lists.aspx或其它菜单文件，再往上级目录找
        /// </summary>
        public static int GetPageValue(string url)
        {
            Dictionary<string, int> list = FileValues();
            string path = UrlPath(url);
            int value;
            if (list.TryGetValue(path, out value))
            {
                return value;
            }
            // Walks up folder by folder. For /arti/sub/edit.aspx it tries /arti/sub/lists.aspx,
            // then any key directly inside /arti/sub/ (the first in dictionary order), then the
            // same two checks in /arti/. The loop stops at /, so root-level files are never used
            // as fallbacks.
            for (string folder = path.Substring(0, path.LastIndexOf('/') + 1); folder.Length > 1; folder = folder.Substring(0, folder.LastIndexOf('/', folder.Length - 2) + 1))
            {
                if (list.TryGetValue(folder + "lists.aspx", out value))
                {
                    return value;
                }
                foreach (KeyValuePair<string, int> item in list)
                {
                    if (item.Key.StartsWith(folder) && item.Key.IndexOf('/', folder.Length) < 0)
                    {
                        return item.Value;
                    }
                }
            }
            // If no matching file is found in any folder, the result is 0, meaning no permission
            // bits.
            return 0;
        }

        /// <summary>
        /// 后台目录下的小写路径，如 /arti/lists.aspx
        /// </summary>
        private static string UrlPath(string url)
        {
            string path = url.Split('?')[0];
            int i = path.IndexOf("://");
            if (i >= 0)
            {
                i = path.IndexOf('/', i + 3);
                path = i < 0 ? "/" : path.Substring(i);
            }
            string dir = Management.GetDirectory();
            if (dir.Length > 1 && path.StartsWith(dir, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(dir.TrimEnd('/').Length);
            }
            return path.ToLower();
        }

        /// <summary>
        /// 当前用户角色的菜单文件权限(路径 → 权限值)，每次请求读一次
        /// </summary>
        private static Dictionary<string, int> FileValues()
        {
            Web.Model.Admin.Manager.UserLogin user = GetUserInfo();
            // Cached in HttpContext.Items under the role id string, so each request queries the
            // role files at most once per role set.
            string key = "VelbeVio_FileValues_" + user.RoleIDS;
            Dictionary<string, int> list = HttpContext.Current.Items[key] as Dictionary<string, int>;
            if (list != null)
            {
                return list;
            }
            list = new Dictionary<string, int>();
            DataTable dt = Manager_FilePermissions.ReadRoleFiles(user.RoleIDS);
            foreach (DataRow dr in dt.Rows)
            {
                string path = UrlPath(dr["AllUrl"].ToString());
                int value;
                // A path granted by several roles gets the OR of their Pvalue bits; TryGetValue
                // leaves 0 for a path not seen yet.
                list.TryGetValue(path, out value);
                list[path] = value | int.Parse(fun.IsZero(dr["Pvalue"].ToString()));
            }
            dt.Dispose();
            HttpContext.Current.Items[key] = list;
            return list;
        }
        #endregion

        #region 用户信息
        private static Web.Model.Admin.Manager.Users Read(string uid)
        {
            return bll.Read(uid);
        }

        public Web.Model.Admin.Manager.Users View(string id)
        {
            return Read(id);
        }

        public static string GetuName(string uid)
        {
            Web.Model.Admin.Manager.Users user = Read(uid);
            return user == null ? "" : user.UserName;
        }

        public static string GetUserRoleIds(string uid)
        {
            Web.Model.Admin.Manager.Users user = Read(uid);
            return user == null ? "" : user.RoleIDS;
        }

        public static string GetDepartmentID(string uid)
        {
            Web.Model.Admin.Manager.Users user = Read(uid);
            return user == null ? "" : user.DepartmentID;
        }

        public static string GetAdminDepartmentID(string uid)
        {
            Web.Model.Admin.Manager.Users user = Read(uid);
            return user == null ? "" : user.AdminDepartmentID;
        }

        /// <summary>
        /// 角色名称，逗号分隔
        /// </summary>
        public static string GetGroupName(string roleIds)
        {
            // Names come from GetRoleIds, so a non-numeric id list gives an empty string.
            return string.Join(",", Roles.GetRoleIds(roleIds).ConvertAll(r => r.RoleName).ToArray());
        }

        /// <summary>
        /// 用户分页列表(JSON)，按用户名包含userName筛选，空为不限
        /// </summary>
        public static string Lists(string userName)
        {
            using (Base.Page.Dividepage dp = new Base.Page.Dividepage())
            {
                dp.PageSize = Web.UI.Admin.System.SiteInfo.GetPageSize();
                dp.TableName = "[" + TablePrefix.GetTableName("Manager_Users") + "]";
                dp.Field = "[UserID],[UserName],[Email],[RoleIDS],[IsLock],[LoginTimes],[LastLoginTime],[LastLoginIP]";
                dp.Index = "[UserID]";
                if (!string.IsNullOrEmpty(userName))
                {
                    // The search text is wrapped in % and passed as a parameter, giving a
                    // contains-match LIKE.
                    dp.CreateParameter("@UserName", "%" + userName + "%", DbType.String);
                    dp.Filter = "[UserName] like @UserName";
                }
                DataTable dt = dp.getrows();
                return Json.DataTable2Json(dp.Page, dp.TotalRow, dt, null);
            }
        }

        /// <summary>
        /// 同名用户数(不计excludeId)
        /// </summary>
        public static int GetUserCount(string userName)
        {
            // An exclude id of 0 is used when checking a name for a new user.
            return GetUserCount(userName, "0");
        }

        public static int GetUserCount(string userName, string excludeId)
        {
            return bll.GetUserCount(userName, excludeId);
        }

        /// <summary>
        /// 除id外还有超级管理员，或id本身不是超级管理员(即改动id后仍有超级管理员)
        /// </summary>
        public bool IsAdmin(string id)
        {
            bool self = false, other = false;
            foreach (Web.Model.Admin.Manager.Users user in bll.Readlist())
            {
                if (Roles.GetSuperRole(user.RoleIDS))
                {
                    if (user.UserID.ToString() == id) self = true; else other = true;
                }
            }
            // Returns false only when id is the sole super admin, that is, self was found and no
            // other. A non-super-admin id, or the presence of a second super admin, gives true.
            return other || !self;
        }
        #endregion

        #region 添加修改
        public bool Add(ref Web.Model.Admin.Manager.Users user)
        {
            if (bll.Insert(user).UserID <= 0)
            {
                return false;
            }
            Log.Add(1, TablePrefix.GetTableName("Manager_Users"));
            return true;
        }

        /// <summary>
        /// 修改用户；UserPass不为空时改密码(明文，这里做Md5)；isOperate时才改锁定
        /// </summary>
        public bool Modi(Web.Model.Admin.Manager.Users user, bool isOperate)
        {
            if (!string.IsNullOrEmpty(user.UserPass))
            {
                // Only a non-empty UserPass is hashed; an empty one is passed to Update unchanged.
                user.UserPass = Md5.MD5(user.UserPass);
            }
            int rows = bll.Update(user, isOperate);
            if (rows > 0)
            {
                Log.Add(2, TablePrefix.GetTableName("Manager_Users"));
            }
            return rows > 0;
        }

        /// <summary>
        /// 锁定/解锁(切换)，返回回执；不能锁定最后一个超级管理员
        /// </summary>
        public string SetLock(string id)
        {
            Web.Model.Admin.Manager.Users user = Read(id);
            if (user == null)
            {
                return "";
            }
            // Toggles the flag: a locked user (1) becomes unlocked, and any other value becomes
            // locked.
            int isLock = user.IsLock == 1 ? 0 : 1;
            // Locking is refused when id is the last super admin; unlocking has no such check.
            if (isLock == 1 && !IsAdmin(id))
            {
                return "['0','错误：不能锁定最后一个超级管理员。']";
            }
            if (bll.SetLock(id, isLock) <= 0)
            {
                return "";
            }
            // Locking stamps the lock change, so the user's open sessions end at their next
            // CheckLogin; unlocking (op 2) removes the stamp.
            UserLookApp(isLock == 1 ? 0 : 2, id);
            Log.Add(4, TablePrefix.GetTableName("Manager_Users"));
            // The reply is a two-item array string of status and message, followed by a script
            // that reloads the grid row for id.
            return "['1','" + (isLock == 1 ? "用户已锁定。" : "用户已解锁。") + "']<script type=\"text/javascript\">$('#flex1').flexReload(null,'" + id + "');</script>";
        }
        #endregion
    }
}
