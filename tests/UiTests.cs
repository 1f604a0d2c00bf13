/*
 * Drives the admin pages of the web app in-process under xUnit, with no web server. A custom
 * SimpleWorkerRequest fakes each request, and NewRequest starts a fresh session. NextRequest
 * carries the current session into the next request, and Post runs a page's ProcessRequest and
 * returns what it wrote. The Rows class fixture rebuilds the management tables through
 * CreateTables and adds an editor role and two users. Every helper replaces the static
 * HttpContext.Current, so calls must come in order: NewRequest, then Login, then Post. Sharing an
 * xUnit collection with UsersJobTests keeps the two classes from running in parallel over the same
 * context and database.
 */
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
    /// 后台页面的权限检查与用户登录：程序的管理员页面，按安装程序建的管理表、种子菜单与网站设置
    /// </summary>
    [Collection("velbevio_test")]
    public class UiTests : IClassFixture<UiTests.Rows>
    {
        /// <summary>
        /// 测试程序集所在目录当作网站目录
        /// </summary>
        private static readonly string Assembly = new Uri(typeof(UiTests).Assembly.CodeBase).LocalPath;
        /// <summary>
        /// AppDir ends in a slash; it is the physical root handed to SimpleWorkerRequest and the
        /// base that MapPath joins paths onto.
        /// </summary>
        private static readonly string AppDir = Path.GetDirectoryName(Assembly) + "/";

        /// <summary>
        /// A fake worker request that answers path, URL, header and body queries in place of IIS,
        /// so a Page can run against it.
        /// </summary>
        private class Request : SimpleWorkerRequest
        {
            private readonly string path;
            private readonly byte[] form;
            /// <summary>
            /// The base constructor gets virtual root "/", the page path without its leading slash,
            /// and an empty query string; a null form means a GET with no body.
            /// </summary>
            public Request(string path, TextWriter output, string form = null) : base("/", AppDir, path.TrimStart('/'), "", output)
            {
                this.path = path;
                // UTF-8 bytes are kept so the body and the Content-Length header agree, e.g. "x=1"
                // gives 3 bytes and a length of "3".
                this.form = form == null ? null : System.Text.Encoding.UTF8.GetBytes(form);
            }
            public override string GetUriPath() { return path; }
            public override string GetRawUrl() { return path; }
            public override string MapPath(string virtualPath) { return Path.Combine(AppDir, virtualPath.TrimStart('/')); }
            /// <summary>
            /// The verb follows the form alone: any non-null form, even an empty one, makes a POST.
            /// </summary>
            public override string GetHttpVerbName() { return form == null ? "GET" : "POST"; }
            public override byte[] GetPreloadedEntityBody() { return form; }
            public override string GetKnownRequestHeader(int index)
            {
                // Every request reports the same referer and host, whatever its path.
                if (index == HeaderReferer) return "http://127.0.0.1/Admin/";
                if (index == HeaderHost) return "127.0.0.1";
                // Content type and length are sent only for a POST; with them ASP.NET parses the
                // preloaded body into Request.Form.
                if (index == HeaderContentType && form != null) return "application/x-www-form-urlencoded";
                if (index == HeaderContentLength && form != null) return form.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }
        }

        /// <summary>
        /// 网站配置由SiteFixture备好；这里检查它
        /// </summary>
        static UiTests()
        {
            // Sets a current HttpContext before the configuration read, then checks the run-key
            // setting of the test site.
            NewRequest("/Default.aspx");
            Assert.Equal("Free Version", System.Web.Configuration.WebConfigurationManager.AppSettings["VelbeVio_RunKey"]);
        }

        /// <summary>
        /// 本类的测试之前：管理表，另有一个编辑角色(经角色权限的保存，对种子菜单“管理员”页只有查看、修改、删除)与它的用户 editor、已锁定的 locked
        /// </summary>
        public class Rows
        {
            /// <summary>
            /// As the class fixture, xUnit builds this once before the class's tests; the role must
            /// exist before its permissions are saved and before users point at its Id.
            /// </summary>
            public Rows()
            {
                CreateTables();
                Web.Model.Admin.Manager.Roles role = new Web.BLL.Admin.Manager.Roles().Insert(new Web.Model.Admin.Manager.Roles { RoleName = "编辑", RoleDescription = "" });
                // The three entries share the number before the underscore and differ in the bit
                // after it; RoleWithoutAddBitGetsNoAdd relies on bit 8 being granted and bit 4
                // not.
                Assert.Equal("['1','权限保存成功。']", Manager_FilePermissions.Update(role.Id, "39_1,39_8,39_16"));
                // The last argument is the lock flag: 0 leaves editor able to log in, 1 makes
                // LoginRefusesWrongPasswordAndLockedUser see "locked" refused.
                AddUser("editor", role.Id, 0);
                AddUser("locked", role.Id, 1);
            }
        }

        /// <summary>
        /// 仓库根目录(放着 VelbeVioAdmin 的目录)
        /// </summary>
        internal static string RepoRoot()
        {
            DirectoryInfo root = new DirectoryInfo(AppDir);
            while (!Directory.Exists(Path.Combine(root.FullName, "VelbeVioAdmin"))) root = root.Parent;
            return root.FullName;
        }

        /// <summary>
        /// 管理表像安装程序一样建立(每个用到它们的测试类在自己的测试之前调用)：表结构(Install/SQL/Table)，Setup3 写入的超级管理员角色，
        /// 种子的菜单与网站设置(Install/SQL/Value)，Setup4 那样添加的超级管理员 admin
        /// </summary>
        internal static void CreateTables()
        {
            // Sets HttpContext.Current before the Database and schema helpers run.
            NewRequest("/Default.aspx");
            string sql = Path.Combine(RepoRoot(), "VelbeVioAdmin", "web", "Install", "SQL");
            using (Database db = new Database())
            {
                foreach (string table in new[] { "Manager_Users", "Manager_Roles", "Manager_MenuClass", "Manager_MenuFiles", "Manager_FilePermissions", "WebSiteInfo" })
                {
                    // Each table is dropped and rebuilt from its XML schema, so every call starts
                    // from empty tables; the table name is the assertion message on failure.
                    db.ExeSql("DROP TABLE IF EXISTS `" + table + "`");
                    Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(Path.Combine(sql, "Table", table + ".xml"))), table);
                }
                // This is the first row of the freshly built roles table, which is why admin below
                // is added with role "1".
                Assert.True(db.ExeSql("INSERT INTO Manager_Roles (RoleName, RoleDescription) VALUES ('超级管理员', '超级管理员具有所有权限')"), db.ErrMessage);
            }
            foreach (string seed in new[] { "Menu.xml", "WebSiteInfo.xml" })
            {
                // Seed values load only after all tables exist; unlike the schema step, their
                // result is not checked.
                Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", File.ReadAllText(Path.Combine(sql, "Value", seed)));
            }
            AddUser("admin", "1", 0);
            // Clears cached data so menus and settings read afterwards come from the new rows.
            Base.Cache.Cache.RemoveAllCache();
        }

        /// <summary>
        /// Stores the MD5 of "secret" as the password, so every user made here logs in with
        /// "secret".
        /// </summary>
        private static void AddUser(string name, string roles, int isLock)
        {
            Web.Model.Admin.Manager.Users user = new Web.Model.Admin.Manager.Users(0, "0", "", name, Base.Fun.Md5.MD5("secret"), "", roles, isLock, 0, DateTime.Now.ToString(), "", DateTime.Now.ToString(), 0);
            // Add takes the model by ref and must report success.
            Assert.True(new Users().Add(ref user));
        }

        /// <summary>
        /// 新请求(新Session)，返回输出
        /// </summary>
        internal static StringWriter NewRequest(string path)
        {
            StringWriter output = new StringWriter();
            HttpContext context = new HttpContext(new Request(path, output));
            // A new in-process session with id "t", a 10-minute timeout and the new-session flag
            // set, so nothing from a previous request, including a login, carries over.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("t", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 10, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // Pages and helpers read this static, so it must be set before Login or Post.
            HttpContext.Current = context;
            return output;
        }

        internal static string Login(string name, string password)
        {
            // Stores "AB12" in the session and then passes "ab12", so a successful Login depends
            // on the code check ignoring case; the result is "" on success and a message
            // otherwise.
            Base.Fun.Session.AddSession("CmsGetCode", "AB12");
            return Users.Login(name, password, "ab12");
        }

        /// <summary>
        /// 在同一Session里请求下一页
        /// </summary>
        internal static StringWriter NextRequest(string path, string form = null)
        {
            // The session is taken from the old context before it is replaced, so values set by
            // Login survive into the page request.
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
            NewRequest("/Manager/Users/Lists.aspx");
            VelbeVio.Admin.Manager.Users.Lists page = new VelbeVio.Admin.Manager.Users.Lists();
            // Without a login the list page writes only ['-1'] and leaves IsAdd false.
            Assert.Equal("['-1']", Post(page, "/Manager/Users/Lists.aspx", null));
            Assert.False(page.IsAdd);
            // 改动数据的后台页同样先要登录
            foreach (System.Web.UI.Page admin in new System.Web.UI.Page[] { new VelbeVio.Admin.ArtiList.Add_KeyWords(), new VelbeVio.Admin.ArtiList.Operate_Property(), new VelbeVio.Admin.Sys.Acquisition.Content.Modi(),
                new VelbeVio.Admin.Sys.Acquisition.Add_Import(), new VelbeVio.Admin.Sys.Custom.Item.Lists_Import(), new VelbeVio.Admin.Tem.List.Modi_SqlTime(), new VelbeVio.Admin.Tem.Label.Lists_Load() })
            {
                // Each page gets a new session, so none is logged in; one form with fields for all
                // of them is posted, and StartsWith allows text after ['-1'].
                NewRequest("/Default.aspx");
                Assert.StartsWith("['-1']", Post(admin, "/Admin/Default.aspx", "action=save&id=1&modelID=1&GroupID=1&listid=1&AcqFileName=/x.xml&FileUrl=/x.txt"));
            }
        }

        [Fact]
        public void RoleWithoutAddBitGetsNoAdd()
        {
            NewRequest("/Manager/Users/Lists.aspx");
            Assert.Equal("", Login("editor", "secret"));
            VelbeVio.Admin.Manager.Users.Lists page = new VelbeVio.Admin.Manager.Users.Lists();
            Assert.Equal("", Post(page, "/Manager/Users/Lists.aspx", null));
            Assert.False(page.SuperAdmin);
            Assert.True(page.IsModi && page.IsDel);
            Assert.False(page.IsAdd || page.IsOperate);
            // For this page bit 8 is granted and bit 4 is not.
            Assert.True(Users.CheckPermission("/Manager/Users/Lists.aspx", 8));
            Assert.False(Users.CheckPermission("/Manager/Users/Lists.aspx", 4));
            // The top banner shows menu 4, which holds the page, but not menu 1.
            Assert.Contains("TopMenu_4", MenuClass.ReadTopBanner(""));
            Assert.DoesNotContain("TopMenu_1", MenuClass.ReadTopBanner(""));
            Assert.Contains("/Manager/Users/Lists.aspx?action=view", MenuClass.ReadLeft("4"));
            // GetAllUrl turns the relative page under menu 4 into the full path with action=view.
            Assert.Equal("/Manager/Users/Lists.aspx?action=view", MenuFiles.GetAllUrl("4", "Users/Lists.aspx"));

            // This role lacks the right the Operate page checks, so it answers with the
            // no-permission text.
            Assert.Contains("没有权限", Post(new VelbeVio.Admin.Manager.Users.Operate(), "/Manager/Users/Operate.aspx", null));
        }

        [Fact]
        public void SuperAdminGetsAllRights()
        {
            NewRequest("/Manager/Users/Lists.aspx");
            Assert.Equal("", Login("admin", "secret"));
            VelbeVio.Admin.Manager.Users.Lists page = new VelbeVio.Admin.Manager.Users.Lists();
            Assert.Equal("", Post(page, "/Manager/Users/Lists.aspx", null));
            // The super-admin role gets every flag without any permission rows of its own.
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
            // The code goes into the session again before each attempt; a wrong password answers
            // ['0' and the right one ['1'.
            Assert.StartsWith("['0'", Post(new VelbeVio.Admin.Login(), "/Admin/Login.aspx", "UserName=admin&PassWord=wrong&Code=ab12"));
            Base.Fun.Session.AddSession("CmsGetCode", "AB12");
            Assert.StartsWith("['1'", Post(new VelbeVio.Admin.Login(), "/Admin/Login.aspx", "UserName=admin&PassWord=secret&Code=ab12"));
            VelbeVio.Admin.Banner banner = new VelbeVio.Admin.Banner();
            Assert.Equal("", Post(banner, "/Admin/Banner.aspx", "x=1"));
            // Banner keeps its menu HTML in the private field "str", read by reflection after the
            // page has run.
            Assert.Contains("TopMenu_1", (string)typeof(VelbeVio.Admin.Banner).GetField("str", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(banner));
        }

        internal static string Post(System.Web.UI.Page page, string path, string form)
        {
            StringWriter output = NextRequest(path, form);
            try
            {
                // A page that ends the response throws ThreadAbortException; ResetAbort cancels
                // the abort so the test goes on and still returns the output.
                page.ProcessRequest(HttpContext.Current);
            }
            catch (System.Threading.ThreadAbortException)
            {
                System.Threading.Thread.ResetAbort();
            }
            // Flush pushes the buffered response into the StringWriter; without it the returned
            // text would be missing.
            HttpContext.Current.Response.Flush();
            return output.ToString();
        }

        [Fact]
        public void LoginRefusesWrongPasswordAndLockedUser()
        {
            NewRequest("/Default.aspx");
            // Each refused login must leave CheckLogin false before the last, successful one sets
            // it true.
            Assert.NotEqual("", Login("editor", "wrong"));
            Assert.False(Users.CheckLogin());
            Assert.Contains("锁定", Login("locked", "secret"));
            Assert.False(Users.CheckLogin());
            // The direct call uses a code that does not match the stored "AB12", so it is refused
            // even with the right password.
            Assert.NotEqual("", Users.Login("editor", "secret", "bad code"));
            Assert.Equal("", Login("editor", "secret"));
            Assert.True(Users.CheckLogin());
        }
    }
}
