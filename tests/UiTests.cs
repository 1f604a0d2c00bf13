using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Base.Conn;
using Web.UI.Admin.Manager;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 后台基页与用户登录，对velbevio_test里自建的管理表
    /// </summary>
    [Collection("velbevio_test")]
    public class UiTests
    {
        /// <summary>
        /// 测试程序集所在目录当作网站目录
        /// </summary>
        private static readonly string Assembly = new Uri(typeof(UiTests).Assembly.CodeBase).LocalPath;
        private static readonly string AppDir = Path.GetDirectoryName(Assembly) + "/";

        private class Request : SimpleWorkerRequest
        {
            private readonly string path;
            private readonly byte[] form;
            public Request(string path, TextWriter output, string form = null) : base("/", AppDir, path.TrimStart('/'), "", output)
            {
                this.path = path;
                this.form = form == null ? null : System.Text.Encoding.UTF8.GetBytes(form);
            }
            public override string GetUriPath() { return path; }
            public override string MapPath(string virtualPath) { return Path.Combine(AppDir, virtualPath.TrimStart('/')); }
            public override string GetHttpVerbName() { return form == null ? "GET" : "POST"; }
            public override byte[] GetPreloadedEntityBody() { return form; }
            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderReferer) return "http://127.0.0.1/Admin/";
                if (index == HeaderHost) return "127.0.0.1";
                if (index == HeaderContentType && form != null) return "application/x-www-form-urlencoded";
                if (index == HeaderContentLength && form != null) return form.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }
        }

        private class AdminPage : Web.UI.Permissions
        {
        }

        /// <summary>
        /// 网站配置由SiteFixture备好；这里检查它并建表
        /// </summary>
        static UiTests()
        {
            NewRequest("/Default.aspx");
            Assert.Equal("Free Version", System.Web.Configuration.WebConfigurationManager.AppSettings["VelbeVio_RunKey"]);
            CreateTables();
        }

        /// <summary>
        /// 按页面生命周期处理请求(检查在OnPreLoad)，返回页面与输出
        /// </summary>
        private static AdminPage Run(StringWriter output, out string text)
        {
            AdminPage page = new AdminPage();
            page.ProcessRequest(HttpContext.Current);
            HttpContext.Current.Response.Flush();
            text = output.ToString();
            return page;
        }

        /// <summary>
        /// 按安装程序的表结构(004_VelbeVioAdmin/web/Install/SQL/Table)建表，写入角色、菜单与权限
        /// </summary>
        internal static void CreateTables()
        {
            DirectoryInfo root = new DirectoryInfo(AppDir);
            while (!Directory.Exists(Path.Combine(root.FullName, "004_VelbeVioAdmin"))) root = root.Parent;
            string sql = Path.Combine(root.FullName, "004_VelbeVioAdmin", "web", "Install", "SQL", "Table");
            using (Database db = new Database())
            {
                foreach (string table in new[] { "Manager_Users", "Manager_Roles", "Manager_MenuClass", "Manager_MenuFiles", "Manager_FilePermissions", "WebSiteInfo" })
                {
                    db.ExeSql("DROP TABLE IF EXISTS `" + table + "`");
                    Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(Path.Combine(sql, table + ".xml"))), table);
                }
                foreach (string text in new[] {
                    "INSERT INTO WebSiteInfo (WebName, AllowAdminIP, AdminLoginErrorTimes, PageSize) VALUES ('test', '', 3, '15')",
                    "INSERT INTO Manager_Roles (RoleName) VALUES ('超级管理员'), ('编辑')",
                    "INSERT INTO Manager_MenuClass (Pid, Name, DirectoryName, Ishow, Issys) VALUES (0, '内容', '', 1, 1)",
                    "INSERT INTO Manager_MenuFiles (Mcid, FileName, Url, AllUrl, Ishow, Issys) VALUES (1, '文档', 'Arti/Lists.aspx', '/Arti/Lists.aspx?action=view', 1, 1)",
                    "INSERT INTO Manager_FilePermissions (RoleID, FileID, Pvalue) VALUES (2, 1, 1 | 8 | 16)"
                })
                {
                    Assert.True(db.ExeSql(text), db.ErrMessage + " : " + text);
                }
            }
            AddUser("admin", "1");
            AddUser("editor", "2");
            AddUser("locked", "2");
            using (Database db = new Database())
            {
                db.ExeSql("UPDATE Manager_Users SET IsLock=1 WHERE UserName='locked'");
            }
        }

        private static void AddUser(string name, string roles)
        {
            Web.Model.Admin.Manager.Users user = new Web.Model.Admin.Manager.Users(0, "0", "", name, Base.Fun.Md5.MD5("secret"), "", roles, 0, 0, DateTime.Now.ToString(), "", DateTime.Now.ToString(), 0);
            Assert.True(new Users().Add(ref user));
        }

        /// <summary>
        /// 新请求(新Session)，返回输出
        /// </summary>
        internal static StringWriter NewRequest(string path)
        {
            StringWriter output = new StringWriter();
            HttpContext context = new HttpContext(new Request(path, output));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("t", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 10, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            return output;
        }

        internal static string Login(string name, string password)
        {
            Base.Fun.Session.AddSession("CmsGetCode", "AB12");
            return Users.Login(name, password, "ab12");
        }

        /// <summary>
        /// 在同一Session里请求下一页
        /// </summary>
        internal static StringWriter NextRequest(string path, string form = null)
        {
            IHttpSessionState session = SessionStateUtility.GetHttpSessionStateFromContext(HttpContext.Current);
            StringWriter output = new StringWriter();
            HttpContext context = new HttpContext(new Request(path, output, form));
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
            return output;
        }

        [Fact]
        public void PageWithoutLoginAnswersMinusOne()
        {
            string text;
            AdminPage page = Run(NewRequest("/Arti/Lists.aspx"), out text);
            Assert.Equal("['-1']", text);
            Assert.False(page.IsAdd);
        }

        [Fact]
        public void RoleWithoutAddBitGetsNoAdd()
        {
            NewRequest("/Arti/Lists.aspx");
            Assert.Equal("", Login("editor", "secret"));
            string text;
            AdminPage page = Run(NextRequest("/Arti/Lists.aspx"), out text);
            Assert.Equal("", text);
            Assert.False(page.SuperAdmin);
            Assert.True(page.IsModi && page.IsDel);
            Assert.False(page.IsAdd || page.IsOperate);
            Assert.True(Users.CheckPermission("/Arti/Lists.aspx", 8));
            Assert.False(Users.CheckPermission("/Arti/Lists.aspx", 4));
            Assert.Contains("TopMenu_1", MenuClass.ReadTopBanner(""));
            Assert.Contains("/Arti/Lists.aspx?action=view", MenuClass.ReadLeft("1"));
            Assert.Equal("/Arti/Lists.aspx?action=view", MenuFiles.GetAllUrl("1", "Arti/Lists.aspx"));

            Run(NextRequest("/Arti/Add.aspx"), out text);
            Assert.Contains("没有权限", text);
        }

        [Fact]
        public void SuperAdminGetsAllRights()
        {
            NewRequest("/Arti/Lists.aspx");
            Assert.Equal("", Login("admin", "secret"));
            string text;
            AdminPage page = Run(NextRequest("/Arti/Add.aspx"), out text);
            Assert.Equal("", text);
            Assert.True(page.SuperAdmin && page.IsAdd && page.IsModi && page.IsDel && page.IsOperate && page.IsAudit && page.IsOrder && page.IsPush && page.IsLayout && page.IsRecycle);
            Assert.Equal("admin", page.UserName);
        }

        /// <summary>
        /// 后台登录页(验证码、密码)，登录后顶部菜单页给出菜单而不是['-1']
        /// </summary>
        [Fact]
        public void AdminLoginPageOpensTheMenu()
        {
            NewRequest("/Admin/Default.aspx");
            Base.Fun.Session.AddSession("CmsGetCode", "AB12");
            Assert.StartsWith("['0'", Post(new VelbeVio.Admin.Login(), "/Admin/Login.aspx", "UserName=admin&PassWord=wrong&Code=ab12"));
            Base.Fun.Session.AddSession("CmsGetCode", "AB12");
            Assert.StartsWith("['1'", Post(new VelbeVio.Admin.Login(), "/Admin/Login.aspx", "UserName=admin&PassWord=secret&Code=ab12"));
            VelbeVio.Admin.Banner banner = new VelbeVio.Admin.Banner();
            Assert.Equal("", Post(banner, "/Admin/Banner.aspx", "x=1"));
            Assert.Contains("TopMenu_1", (string)typeof(VelbeVio.Admin.Banner).GetField("str", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(banner));
        }

        internal static string Post(System.Web.UI.Page page, string path, string form)
        {
            StringWriter output = NextRequest(path, form);
            try
            {
                page.ProcessRequest(HttpContext.Current);
            }
            catch (System.Threading.ThreadAbortException)
            {
                System.Threading.Thread.ResetAbort();
            }
            HttpContext.Current.Response.Flush();
            return output.ToString();
        }

        [Fact]
        public void LoginRefusesWrongPasswordAndLockedUser()
        {
            NewRequest("/Default.aspx");
            Assert.NotEqual("", Login("editor", "wrong"));
            Assert.False(Users.CheckLogin());
            Assert.Contains("锁定", Login("locked", "secret"));
            Assert.False(Users.CheckLogin());
            Assert.NotEqual("", Users.Login("editor", "secret", "bad code"));
            Assert.Equal("", Login("editor", "secret"));
            Assert.True(Users.CheckLogin());
        }
    }
}
