/*
 * Drives the CmsHtml template engine end to end. The static constructor builds the needed tables,
 * seeds a private Engine_News table and categories 9101 to 9103, registers that table as tag
 * source EN, and writes template files under a per-run temporary root. Create renders a category
 * through Category.CreateClass. The tests then inspect the written HTML, CreateFileList and the
 * collected CSS. The preview test renders with IsDemo 1, then calls CreateHtml directly with
 * IsPreview and checks that text comes back while no file appears.
 */
using System;
using System.IO;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 模板引擎 CmsHtml：通过 Category.CreateClass 生成栏目页（区块、变量、列表标签），预览不写文件
    /// </summary>
    [Collection("velbevio_test")]
    public class EngineTests
    {
        /// <summary>
        /// A new GUID folder keeps runs apart. Backslashes become slashes and a trailing slash is
        /// added because every path is built by string concatenation, such as Root + "Template/".
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "engine_site_" + Guid.NewGuid().ToString("N")).Replace("\\", "/") + "/";
        /// <summary>
        /// Passed to CreateClass as its progress file; no test reads it.
        /// </summary>
        static readonly string Progress = Root + "progress.txt";

        /// <summary>
        /// Runs once before either test, so both share the same tables, data source and template
        /// files.
        /// </summary>
        static EngineTests()
        {
            CreateTables();
            WriteTemplate();
        }

        /// <summary>
        /// 用到的表由安装表定义（Install/SQL/Table/表名.xml）建立（已有的不动）；内容表 Engine_News 是测试自己的
        /// </summary>
        static void CreateTables()
        {
            string dir = Path.Combine(RepoRoot(), "VelbeVioAdmin", "web", "Install", "SQL", "Table");
            // The assert message is the table name, so a failed load names the table.
            foreach (string table in new[] { "Category", "Tem_Mdb_List", "Tem_Mdb_Word", "Tem_Tem_List", "WebIIS_DoMain" })
            {
                Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(Path.Combine(dir, table + ".xml"))), table);
            }
            using (Database db = new Database())
            {
                // The statements run in order, and each must succeed. Engine_News is recreated
                // with 9101 rows inserted as Gamma, Alpha, Removed, Beta, so only sorting by
                // OrderID yields Alpha, Beta, Gamma. Removed has IsDel 1, Other belongs to 9103,
                // and 9102 gets no rows. Categories are deleted before being reinserted so reruns
                // do not collide. Word rows are deleted before the EN list row because their
                // subquery reads Ids from Tem_Mdb_List.
                foreach (string sql in new[] {
                    "DROP TABLE IF EXISTS Engine_News",
                    "CREATE TABLE Engine_News (ID INT AUTO_INCREMENT PRIMARY KEY, ClassID INT, Title VARCHAR(200), OrderID INT, IsDel INT DEFAULT 0)",
                    "INSERT INTO Engine_News (ClassID, Title, OrderID, IsDel) VALUES (9101, 'Gamma', 3, 0), (9101, 'Alpha', 1, 0), (9101, 'Removed', 2, 1), (9103, 'Other', 1, 0), (9101, 'Beta', 2, 0)",
                    "DELETE FROM Category WHERE ClassId IN (9101, 9102, 9103)",
                    "INSERT INTO Category (ClassId, ClassName, ParentId, ParentPath, Depth, Type, OrderId, Index_Tem, ClassUrl, DoMainID) VALUES " +
                        "(9101, 'Engine news', 0, '0', 0, 0, 9101, 'List:9001;', '/enginenews/index.html', '0'), " +
                        "(9102, 'Engine empty', 0, '0', 0, 0, 9102, 'List:9001;', '/engineempty/index.html', '0'), " +
                        "(9103, 'Engine preview', 0, '0', 0, 0, 9103, 'List:9001;', '/enginepreview/index.html', '0')",
                    "DELETE FROM Tem_Mdb_Word WHERE MdbId IN (SELECT Id FROM Tem_Mdb_List WHERE ShortName='EN')",
                    "DELETE FROM Tem_Mdb_List WHERE ShortName='EN'"
                })
                {
                    Assert.True(db.ExeSql(sql), db.ErrMessage + " : " + sql);
                }
            }
            // 标签数据源登记：表 Engine_News，简称 EN；IsDel 为默认条件（=0）
            Web.Model.Admin.Tem.Mdb mdb = new Web.DAL.Admin.Tem.Mdb().Insert(new Web.Model.Admin.Tem.Mdb { Title = "引擎测试", SqlLink = "VelbeVio", Mdbname = "Engine_News", Shortname = "EN", IsSetup = "0", IsView = "1", IsSys = "0" });
            // Each array holds field name, Iscolstat, IsDefault and DefaultValue. ID alone has
            // Iscolstat 1. IsDel alone has IsDefault 2 with value 0, and the test expects this to
            // keep out the IsDel=1 row.
            foreach (string[] w in new[] { new[] { "ID", "1", "0", "" }, new[] { "ClassID", "0", "0", "" }, new[] { "Title", "0", "0", "" }, new[] { "OrderID", "0", "0", "" }, new[] { "IsDel", "0", "2", "0" } })
            {
                new Web.DAL.Admin.Tem.Word().Insert(new Web.Model.Admin.Tem.Word { Title = w[0], Wordname = w[0], Type = "1", Show = "1", Search = "1", Sort = "1", Get = "0", Mdbid = mdb.Id, Iscolstat = w[1], IsProperty = "0", IsFullSearch = "0", IsDefault = w[2], DefaultValue = w[3] });
            }
            // Drops any cached Category_List, so the categories inserted by raw SQL are not hidden
            // behind an earlier cached copy.
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear("Category_List");
            cache.Dispose();
        }

        /// <summary>
        /// 后台写给引擎的模板文件：模板 9001（路径缓存、Index.Html）、区块 9002、样式模块 9003
        /// </summary>
        static void WriteTemplate()
        {
            // These two files hold folder names relative to Template/, and the Index.Html of
            // template 9001 is written under the first one.
            Write("Velbevio_List/Path_9001.yq", "EngineTest/cat");
            Write("Velbevio_List/ParentPath_9001.yq", "EngineTest");
            // The page uses four tag types. varvalue sets slogan, var prints it inside h1,
            // template inlines block 9002, and list renders EN rows through style module 9003,
            // ordered by OrderID. The item binds ClassID to VELBEVIO_ClassID, which the test
            // relies on to keep 9103's Other row out.
            Write("EngineTest/cat/Index.Html", "<html><body><velbevio type=\"varvalue\" name=\"slogan\">Hello Engine</velbevio>"
                + "<h1><velbevio type=\"var\" name=\"slogan\"></velbevio></h1>"
                + "<velbevio type=\"template\" id=\"9002\"></velbevio>"
                + "<velbevio type=\"list\" name=\"EN\" style=\"0\" stylemoduleid=\"9003\" order=\"OrderID\"><item value=\"ClassID\">VELBEVIO_ClassID</item></velbevio>"
                + "</body></html>");
            Write("Velbevio_Tem/Html_9002.yq", "<div id=\"block\">Block 9002</div>");
            Write("Velbevio_Tem/Css_9002.yq", "#block{color:red}");
            // The style module is split into header, item, separator, footer, no-item and CSS
            // parts, and each part is its own file suffixed with 9003.
            Write("Velbevio_StyleModule/HeaderItem_9003.yq", "<ul class=\"news\">");
            Write("Velbevio_StyleModule/Item_9003.yq", "<li><velbevio type=\"word\" name=\"EN.Title\"></velbevio></li>");
            Write("Velbevio_StyleModule/SeparItem_9003.yq", ",");
            Write("Velbevio_StyleModule/FooterItem_9003.yq", "</ul>");
            Write("Velbevio_StyleModule/NoItem_9003.yq", "<p class=\"empty\">No news</p>");
            Write("Velbevio_StyleModule/Css_9003.yq", ".news li{float:left}");
        }

        /// <summary>
        /// Writes text to a path relative to Root/Template, creating missing folders first.
        /// </summary>
        static void Write(string rel, string text)
        {
            string path = Root + "Template/" + rel;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Walks up from the binary folder until one contains VelbeVioAdmin, and returns the binary
        /// folder if none does.
        /// </summary>
        static string RepoRoot()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (d != null && !Directory.Exists(Path.Combine(d.FullName, "VelbeVioAdmin"))) d = d.Parent;
            return d == null ? AppDomain.CurrentDomain.BaseDirectory : d.FullName;
        }

        /// <summary>
        /// With isDemo 0 the page is rendered and written. With isDemo 1 the preview test expects
        /// no file. The caller owns the returned Html and disposes it.
        /// </summary>
        static CmsHtml.Html Create(string classId, int isDemo)
        {
            CmsHtml.Html html = new CmsHtml.Html(Root);
            html.IsDemo = isDemo;
            new Web.UI.Admin.Category().CreateClass(html, classId, Progress);
            return html;
        }

        [Fact]
        public void CategoryPageShowsBlockVariableAndItemsInModuleLayout()
        {
            CmsHtml.Html html = Create("9101", 0);
            string file = Root + "enginenews/index.html";
            Assert.True(File.Exists(file));
            string page = File.ReadAllText(file);
            Assert.Contains("<h1>Hello Engine</h1>", page);
            Assert.Contains("<div id=\"block\">Block 9002</div>", page);
            // The exact string proves OrderID sorting, commas only between items, and wrapping by
            // header and footer.
            Assert.Contains("<ul class=\"news\"><li>Alpha</li>,<li>Beta</li>,<li>Gamma</li></ul>", page);
            Assert.DoesNotContain("Removed", page);
            Assert.DoesNotContain("Other", page);
            // No velbevio text may remain, so every tag must have been resolved.
            Assert.DoesNotContain("velbevio", page);
            // CreateFileList records the page by its ClassUrl, not its disk path.
            Assert.Contains("/enginenews/index.html", html.CreateFileList);
            // Css() gathers the styles of both the inlined block and the style module used in
            // rendering.
            Assert.Contains("#block{color:red}", html.Css());
            Assert.Contains(".news li{float:left}", html.Css());
            html.Dispose();

            // 没有内容行的栏目：样式模块的 NoItem 部分
            Create("9102", 0).Dispose();
            string empty = File.ReadAllText(Root + "engineempty/index.html");
            Assert.Contains("<p class=\"empty\">No news</p>", empty);
            Assert.DoesNotContain("<ul", empty);
        }

        [Fact]
        public void PreviewWritesNothing()
        {
            CmsHtml.Html html = Create("9103", 1);
            Assert.False(File.Exists(Root + "enginepreview/index.html"));
            Assert.Empty(html.CreateFileList);

            // The same object is then switched to preview template 9001 with ClassID 9101 in the
            // query string. CreateHtml returns the rendered text, and both no-file checks are
            // repeated.
            html.TemId = "9001";
            html.SetQuerystring = "?ClassID=9101";
            html.IsPreview = true;
            html.IsDemo = 0;
            html.FileName = "/enginepreview/index.html";
            Assert.Contains("<li>Alpha</li>,<li>Beta</li>,<li>Gamma</li>", html.CreateHtml());
            Assert.False(File.Exists(Root + "enginepreview/index.html"));
            Assert.Empty(html.CreateFileList);
            html.Dispose();
        }
    }
}
