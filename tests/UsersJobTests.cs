/*
 * Runs admin jobs end to end in-process: the shortcut bar, admin users, roles and their
 * permissions, the front-end script setting, and member rank rights. Each job posts forms to page
 * classes through the UiTests helpers and checks the answer text and the database rows. The static
 * constructor rebuilds the management tables through UiTests.CreateTables before any test in the
 * class runs. Each test then logs in as admin through AdminLogin, which starts a fresh session.
 * Tests that need more tables build them themselves, such as Manager_Fast_Bar and the All_*
 * tables, and Value reads single database values back.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// [users]的作业(4 快捷栏、26 管理员、27 角色权限、28 网站设置、38 会员等级权限)：经页面类在进程内运行，表与管理员admin由UiTests备好
    /// </summary>
    [Collection("velbevio_test")]
    public class UsersJobTests
    {
        /// <summary>
        /// Absolute path of the web project, found from the repository root.
        /// </summary>
        private static readonly string WebDir = Path.Combine(UiTests.RepoRoot(), "VelbeVioAdmin", "web");

        /// <summary>
        /// Runs once before the class is first used, so every test here shares one set of rebuilt
        /// tables and sees rows that earlier tests left.
        /// </summary>
        static UsersJobTests()
        {
            UiTests.CreateTables();
        }

        private static string Value(string sql)
        {
            // Opens and disposes its own connection for each query and returns the value as a
            // string.
            using (Database db = new Database())
            {
                return db.GetValue(sql).ToString();
            }
        }

        private static void AdminLogin()
        {
            // A new session first, so no earlier login remains, then the admin login must answer
            // "".
            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login("admin", "secret"));
        }

        [Fact]
        public void ShortcutBarAddsTheWorkPageAndReordersTwo()
        {
            using (Database db = new Database())
            {
                // The shortcut-bar table is dropped and rebuilt so the test starts with no
                // entries.
                db.ExeSql("DROP TABLE IF EXISTS `Manager_Fast_Bar`");
            }
            Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(Path.Combine(WebDir, "Install", "SQL", "Table", "Manager_Fast_Bar.xml"))));
            AdminLogin();
            // An empty Name is refused with ['0'.
            Assert.StartsWith("['0'", UiTests.Post(new VelbeVio.Admin.AdminFun.Add_Comm(), "/AdminFun/Add_Comm.aspx", "Name=&Url=Arti%2FLists.aspx"));
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.AdminFun.Add_Comm(), "/AdminFun/Add_Comm.aspx", "Name=Docs&Url=Arti%2FLists.aspx%3Faction%3Dview"));
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.AdminFun.Add_Comm(), "/AdminFun/Add_Comm.aspx", "Name=Users&Url=Manager%2FUsers%2FLists.aspx%3Faction%3Dview"));
            string docs = Value("SELECT ID FROM Manager_Fast_Bar WHERE Name='Docs'"), users = Value("SELECT ID FROM Manager_Fast_Bar WHERE Name='Users'");
            string list = new Web.UI.Admin.Manager.FastBar().ShowPageLists();
            // Before any reordering, the later-added Users is listed before Docs.
            Assert.True(list.IndexOf("\"Users\"") < list.IndexOf("\"Docs\""), list);

            // 快捷栏把“Docs”移到前面：OrderID=序号,ID,序号,ID
            UiTests.Post(new VelbeVio.Admin.AdminFun.Lists_Comm(), "/AdminFun/Lists_Comm.aspx", "OrderID=1," + docs + ",2," + users);
            list = new Web.UI.Admin.Manager.FastBar().ShowPageLists();
            // After the reorder Docs comes first, and the URL is stored decoded, as
            // "Arti/Lists.aspx?action=view".
            Assert.True(list.IndexOf("\"Docs\"") < list.IndexOf("\"Users\"") && list.Contains("Arti/Lists.aspx?action=view"), list);
        }

        [Fact]
        public void AddedAdminLockedByTheListCannotLogIn()
        {
            AdminLogin();
            // Differing password and confirmation are refused with the mismatch text; ObjSelect
            // carries the role id.
            Assert.Contains("不一致", UiTests.Post(new VelbeVio.Admin.Manager.Users.Add(), "/Manager/Users/Add.aspx", "action=save&userName=user26&uPass=pw-1&userCPass=pw-2&ObjSelect=2"));
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Manager.Users.Add(), "/Manager/Users/Add.aspx", "action=save&userName=user26&uPass=pw-1&userCPass=pw-1&ObjSelect=2"));
            string id = Value("SELECT UserID FROM Manager_Users WHERE UserName='user26'");
            // Posting only the UserID to Operate locks that user.
            Assert.StartsWith("['1','用户已锁定。']", UiTests.Post(new VelbeVio.Admin.Manager.Users.Operate(), "/Manager/Users/Operate.aspx", "UserID=" + id));
            UiTests.NewRequest("/Default.aspx");
            // A fresh session so the admin login is gone, then the locked user is refused.
            Assert.Contains("锁定", UiTests.Login("user26", "pw-1"));
        }

        [Fact]
        public void NewRoleWithTickedRightsGivesItsUsersOnlyThoseMenus()
        {
            AdminLogin();
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Manager.Roles.Add(), "/Manager/Roles/Add.aspx", "action=save&RoleName=reviewer&RoleDescription=r"));
            // A second role with the same name is refused with the already-exists text.
            Assert.Contains("已存在", UiTests.Post(new VelbeVio.Admin.Manager.Roles.Add(), "/Manager/Roles/Add.aspx", "action=save&RoleName=reviewer"));
            string role = Value("SELECT ID FROM Manager_Roles WHERE RoleName='reviewer'");
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Manager.Roles.Modi(), "/Manager/Roles/Modi.aspx", "action=save&id=" + role + "&RoleName=reviewer2"));
            Assert.Equal("reviewer2", Value("SELECT RoleName FROM Manager_Roles WHERE ID=" + role));
            // Before saving, the rights list offers checkbox chk_3 with value 1_4 for the new
            // role.
            Assert.Contains("name=\"chk_3\" value=\"1_4\"", Web.UI.Admin.Manager.Manager_FilePermissions.ViewList(role));
            // Only chk_3=1_1 is ticked, so the role ends up with that single right.
            Assert.Equal("['1','权限保存成功。']", UiTests.Post(new VelbeVio.Admin.Manager.Roles.Operate(), "/Manager/Roles/Operate.aspx", "action=save&id=" + role + "&chk_3=1_1"));
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Manager.Users.Add(), "/Manager/Users/Add.aspx", "action=save&userName=user27&uPass=pw&userCPass=pw&ObjSelect=" + role));

            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login("user27", "pw"));
            // The new user sees top menu 1 and holds bit 1 but not bit 4 on /Category/Lists.aspx.
            Assert.Contains("TopMenu_1", Web.UI.Admin.Manager.MenuClass.ReadTopBanner(""));
            Assert.True(Web.UI.Admin.Manager.Users.CheckPermission("/Category/Lists.aspx", 1));
            Assert.False(Web.UI.Admin.Manager.Users.CheckPermission("/Category/Lists.aspx", 4));
        }

        [Fact]
        public void FrontScriptSavesAndReadsBack()
        {
            AdminLogin();
            // The tick count makes the script differ on each run, so reading back content from an
            // earlier run cannot pass.
            string js = "function VelbeVioJobTest(){return " + DateTime.Now.Ticks + ";}";
            Assert.StartsWith("['1'", UiTests.Post(new VelbeVio.Admin.Sys.SiteInfo.Modi_Js(), "/System/SiteInfo/Modi_Js.aspx", "action=save&JsContent=" + Uri.EscapeDataString(js)));
            VelbeVio.Admin.Sys.SiteInfo.Modi_Js page = new VelbeVio.Admin.Sys.SiteInfo.Modi_Js();
            UiTests.Post(page, "/System/SiteInfo/Modi_Js.aspx", "x=1");
            // Content is a private field read by reflection; a leading U+FEFF byte-order mark is
            // trimmed before comparing.
            Assert.Equal(js, ((string)typeof(VelbeVio.Admin.Sys.SiteInfo.Modi_Js).GetField("Content", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page)).TrimStart('\uFEFF'));
        }

        /// <summary>
        /// 会员菜单种子只指向存在的页面；后台菜单有会员等级权限一项，其页面保存勾选的会员菜单
        /// </summary>
        [Fact]
        public void MemberMenuSeedNamesPagesAndRankRightsAreReachedAndSaved()
        {
            string sql = Path.Combine(WebDir, "Install", "SQL");
            XDocument seed = XDocument.Load(Path.Combine(sql, "Value", "All_Users.xml"));
            // Every non-empty Url field in the member seed must name a file under the web
            // directory; the URL is the failure message.
            foreach (string url in seed.Descendants("Field").Where(f => (string)f.Attribute("Name") == "Url" && f.Value.Length > 0).Select(f => f.Value))
            {
                Assert.True(File.Exists(Path.Combine(WebDir, url.TrimStart('/'))), url);
            }
            // Finds the admin menu entry that opens the rank rights page; the id in its query is
            // used for the save below.
            string entry = XDocument.Load(Path.Combine(sql, "Value", "Menu.xml")).Descendants("Field").Select(f => f.Value).FirstOrDefault(v => v.StartsWith("/User/Rank/Jurisdiction.aspx?id="));
            Assert.NotNull(entry);
            Assert.True(File.Exists(Path.Combine(WebDir, "Admin", "User", "Rank", "Jurisdiction.aspx")));

            using (Database db = new Database())
            {
                // Every All_* table is dropped and rebuilt from its schema, and the member seed is
                // loaded before logging in.
                foreach (string xml in Directory.GetFiles(Path.Combine(sql, "Table"), "All_*.xml"))
                {
                    db.ExeSql("DROP TABLE IF EXISTS `" + Path.GetFileNameWithoutExtension(xml) + "`");
                    Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(xml)), xml);
                }
            }
            Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", File.ReadAllText(Path.Combine(sql, "Value", "All_Users.xml")));
            AdminLogin();
            // Takes the digits after "id=", e.g. "?id=3" gives "3".
            string rank = Regex.Match(entry, @"id=(\d+)").Groups[1].Value;
            Assert.Equal("['1','权限已保存。']", UiTests.Post(new VelbeVio.UserAdmin.Rank.Jurisdiction(), "/User/Rank/Jurisdiction.aspx", "action=save&id=" + rank + "&UserRankMenuID=2,4"));
            // The saved menu ids are read back and sorted, so the order of "2,4" in the form does
            // not matter.
            Assert.Equal(new[] { "2", "4" }, new WebLogin.DAL.RankJurisdiction().ReadList(rank).Select(r => r.menuID).OrderBy(m => m));
            // Saving with id 99 answers with text containing the error word.
            Assert.Contains("错误", UiTests.Post(new VelbeVio.UserAdmin.Rank.Jurisdiction(), "/User/Rank/Jurisdiction.aspx", "action=save&id=99&UserRankMenuID=4"));
            // 会员菜单的添加、删除之后在工作区重绘菜单列表；第三方登录不收空名称
            string list = "<script type=\"text/javascript\">AjaxFun('User/Menu/Lists.aspx','',' ','.Rnr');</script>";
            Assert.Contains(list, UiTests.Post(new VelbeVio.UserAdmin.Menu.Add(), "/User/Menu/Add.aspx", "action=save&ParentID=0&Title=Temp"));
            // Deletes the row with the highest ID, which is the menu just added when IDs grow.
            Assert.Contains(list, UiTests.Post(new VelbeVio.UserAdmin.Menu.Del(), "/User/Menu/Del.aspx", "id=" + Value("SELECT MAX(ID) FROM All_UserMenu")));
            // An empty Title is refused with ['0' and the fill-in-name message.
            Assert.StartsWith("['0','请填写名称。']", UiTests.Post(new VelbeVio.UserAdmin.Three.Modi(), "/User/Three/Modi.aspx", "action=save&id=1&Title=&OpenID=1&OpenKey=k"));
        }
    }
}
