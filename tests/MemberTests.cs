/*
 * Exercises member registration and login through WebLogin.UI.User against tables rebuilt from the
 * install definitions. Mail activation is switched on and SMTP points at a local receiver that
 * saves messages under .run/mail. NewRequest installs a fresh HttpContext with an in-process
 * session before each step, because login state is read from the session. One test walks
 * registration, mailed activation, login, third-party logins and a wrong password. The other turns
 * activation on through the admin settings page. Both run under zh-CN and restore the culture and
 * HttpContext afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 会员模块(WebLogin.UI.User)：注册 → 激活邮件(本机SMTP收件器127.0.0.1:2525，存于.run/mail) → 登录；错误密码
    /// </summary>
    [Collection("velbevio_test")]
    public class MemberTests
    {
        /// <summary>
        /// Repository root, used to find the install SQL files and the .run/mail folder.
        /// </summary>
        private static readonly string Root = UiTests.RepoRoot();

        static MemberTests()
        {
            // UiTests.CreateTables prepares the admin tables and the admin account used by the
            // settings test.
            UiTests.CreateTables();
        }

        /// <summary>
        /// 安装表定义建All_*表并载入会员初始数据(默认等级、菜单、设置)，开启邮件激活；站点信息的SMTP指向本机收件器
        /// </summary>
        private static void CreateTables()
        {
            string sql = Path.Combine(Root, "VelbeVioAdmin", "web", "Install", "SQL");
            using (Database db = new Database())
            {
                // Only All_* tables are dropped and rebuilt, so each test starts with fresh member
                // tables before the All_Users seed loads.
                foreach (string xml in Directory.GetFiles(Path.Combine(sql, "Table"), "All_*.xml"))
                {
                    db.ExeSql("DROP TABLE IF EXISTS `" + Path.GetFileNameWithoutExtension(xml) + "`");
                    Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(xml)), xml);
                }
                Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", File.ReadAllText(Path.Combine(sql, "Value", "All_Users.xml")));
                // WebSiteInfo is built from its definition. A row is inserted only when none
                // exists, so the UPDATE below always has one row to change.
                Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(Path.Combine(sql, "Table", "WebSiteInfo.xml"))));
                if (Convert.ToInt32(db.GetValue("SELECT COUNT(*) FROM WebSiteInfo")) == 0) db.ExeSql("INSERT INTO WebSiteInfo (WebName) VALUES ('test')");
                Assert.True(db.ExeSql("UPDATE WebSiteInfo SET EmailSmtp='127.0.0.1:2525', EmailFrom='webmaster@localhost', EmailCnName='test'"), db.ErrMessage);
                // IsEmail=1 puts new registrations into the pending mail-activation state.
                Assert.True(db.ExeSql("UPDATE All_UserSetup SET IsEmail=1"), db.ErrMessage);
            }
            // Clears caches so values cached before these updates are not used.
            Base.Cache.Cache.RemoveAllCache();
        }

        /// <summary>
        /// 一个带Session的请求；网站配置(Web.config、应用目录)由UiTests的静态构造备好
        /// </summary>
        private static void NewRequest()
        {
            // Forces the UiTests static constructor, which prepares Web.config and the application
            // directory, even if no UiTests member has been touched yet.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UiTests).TypeHandle);
            HttpContext context = new HttpContext(new HttpRequest("", "http://127.0.0.1/User/register.aspx", ""), new HttpResponse(new StringWriter()));
            // Attaches an empty in-process session with a 10-minute timeout, so each call drops
            // any earlier login.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("m", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 10, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
        }

        [Fact]
        public void RegisterActivateByMailThenLogInAndRefuseWrongPassword()
        {
            // 数据层把DateTime.Now.ToString()作为日期参数，需网站的zh-CN区域(web.config的globalization)
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            try
            {
                NewRequest();
                CreateTables();
                // Ticks make the name unique, so reruns never meet an existing account.
                string name = "member" + DateTime.Now.Ticks, email = name + "@localhost";
                string json = WebLogin.UI.User.Add(new WebLogin.Model.User { UserName = name, UserEmail = email, UserPassword = "secret1" });
                Assert.Contains("\"start\":\"1\"", json);
                // Before activation LoginIn returns 3. After activation it returns 1, and a wrong
                // password returns 2.
                Assert.Equal(3, WebLogin.UI.User.LoginIn(name, Base.Fun.Md5.MD5("secret1")));

                // 激活邮件里的地址：/User/register.aspx?UserID=..&EmailCode=..
                string mail = Directory.GetFiles(Path.Combine(Root, ".run", "mail"), "*.txt").OrderBy(f => f).Select(File.ReadAllText).LastOrDefault(t => t.StartsWith("To: " + email + "\n"));
                Assert.NotNull(mail);
                // The ampersand may be raw or HTML-escaped as &amp;. Group 1 is the user id and
                // group 2 the code.
                Match link = Regex.Match(mail, @"/User/register\.aspx\?UserID=(\d+)&(?:amp;)?EmailCode=(\w+)");
                Assert.True(link.Success, mail);
                // A wrong code must be refused before the real code activates the account.
                Assert.False(WebLogin.UI.User.EmailReg(link.Groups[1].Value, "wrong"));
                Assert.True(WebLogin.UI.User.EmailReg(link.Groups[1].Value, link.Groups[2].Value));

                NewRequest();
                Assert.Equal(1, WebLogin.UI.User.LoginIn(name, Base.Fun.Md5.MD5("secret1")));
                // A successful login stores a WebLogin.Model.Login under UserInfo, with the
                // default rank 普通会员.
                WebLogin.Model.Login login = (WebLogin.Model.Login)HttpContext.Current.Session["UserInfo"];
                Assert.Equal(name, login.UserName);
                Assert.Equal("普通会员", login.UserRank.rankName);
                System.Text.StringBuilder one = new System.Text.StringBuilder(), two = new System.Text.StringBuilder();
                // ReadMenu fills two builders, and the second must list the change-password entry.
                WebLogin.UI.RankJurisdiction.ReadMenu(login, ref one, ref two);
                Assert.Contains("修改密码", two.ToString());

                // QQ/新浪微博的新会员与注册的一样得默认等级
                NewRequest();
                // The first QQ login creates a member whose stored rank is expected to be "1", the
                // same as a registered member.
                string three = WebLogin.UI.User.LoginOnThree(new WebLogin.Model.User { UserName = "QQ" + name, UserPassword = "x", ThreeLogin = "QQ" }).UserID;
                Assert.Equal("1", new WebLogin.DAL.User().View(three).UserRank);
                // 再来的第三方会员只凭原来的密码登录
                NewRequest();
                // The same name with another password yields a different UserID, while the
                // original password returns the first account.
                Assert.NotEqual(three, WebLogin.UI.User.LoginOnThree(new WebLogin.Model.User { UserName = "QQ" + name, UserPassword = "y", ThreeLogin = "QQ" }).UserID);
                NewRequest();
                Assert.Equal(three, WebLogin.UI.User.LoginOnThree(new WebLogin.Model.User { UserName = "QQ" + name, UserPassword = "x", ThreeLogin = "QQ" }).UserID);

                NewRequest();
                // After a wrong password no UserInfo is placed in the fresh session.
                Assert.Equal(2, WebLogin.UI.User.LoginIn(name, Base.Fun.Md5.MD5("wrong")));
                Assert.Null(HttpContext.Current.Session["UserInfo"]);
            }
            finally
            {
                // Restoring culture and clearing HttpContext.Current keeps later tests in the
                // collection unaffected.
                Thread.CurrentThread.CurrentCulture = culture;
                HttpContext.Current = null;
            }
        }

        /// <summary>
        /// 会员设置页(User/Setup.aspx)经Setup.Update保存并清除缓存的设置：开启邮件激活后，新会员待邮件激活
        /// </summary>
        [Fact]
        public void MemberSettingsPageSwitchesMailActivationOn()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("zh-CN");
            try
            {
                NewRequest();
                CreateTables();
                // Activation starts off. The cache is cleared so Setup.Read returns the database
                // value.
                using (Database db = new Database()) db.ExeSql("UPDATE All_UserSetup SET IsEmail=0");
                Base.Cache.Cache.RemoveAllCache();
                Assert.Equal("0", WebLogin.UI.Setup.Read().IsEmail);

                // Switches to the admin context and posts the settings form. EmailContent carries
                // the URL-escaped [#LinkUrl#] placeholder.
                UiTests.NewRequest("/Default.aspx");
                Assert.Equal("", UiTests.Login("admin", "secret"));
                Assert.Equal("['1','会员设置已保存。']", UiTests.Post(new VelbeVio.UserAdmin.Setup(), "/User/Setup.aspx", "action=save&IsReg=1&IsEmail=1&EmailTime=24&EmailContent=" + Uri.EscapeDataString("<p>[#LinkUrl#]</p>") + "&IpTime=0"));
                // Reading 1 right after the save shows the save cleared the cached settings.
                Assert.Equal("1", WebLogin.UI.Setup.Read().IsEmail);

                // A fresh visitor session follows. The registration reply mentions 信箱, and login
                // returns 3, the pre-activation value.
                NewRequest();
                string name = "setup" + DateTime.Now.Ticks;
                Assert.Contains("信箱", WebLogin.UI.User.Add(new WebLogin.Model.User { UserName = name, UserEmail = name + "@localhost", UserPassword = "secret1" }));
                Assert.Equal(3, WebLogin.UI.User.LoginIn(name, Base.Fun.Md5.MD5("secret1")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                HttpContext.Current = null;
            }
        }
    }
}
