/*
 * Integration tests that drive the admin template back end and the CmsHtml engine against one
 * shared database and a Template/ directory beside the test assembly. The static constructor
 * prepares everything once: it builds tables from the install XML, clears and reseeds the data
 * source and label rows, inserts category 7101, clears the category cache and removes group
 * directories left by earlier runs. The Group, Template and Block helpers build the group,
 * template and block chain that most tests start from. Render runs the engine over a text and
 * query string inside a fresh fake HttpContext. Each test uses its own group directory name
 * because all tests share the same database.
 */
using System;
using System.IO;
using System.Web;
using System.Web.SessionState;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 模板的工作（18–24、5、39）：模板组与全局样式、模板、区块、数据源关联、样式模块、扩展样式、标签生成、静态生成，
    /// 以及 MySQL 上的 T-SQL “top N”。网站目录是测试程序集所在目录（UiTests 备好的 Web.config），模板文件写在其 Template/ 下；
    /// 表按安装表定义建立（已有的不动），数据源与标签按安装数据写入
    /// </summary>
    [Collection("velbevio_test")]
    public class TemplateJobTests
    {
        /// <summary>
        /// The assembly CodeBase URI is turned into a local path, its backslashes become forward
        /// slashes, and a trailing slash is added so that "Template/..." can be appended directly.
        /// For example, C:\x\bin becomes "C:/x/bin/".
        /// </summary>
        static readonly string AppDir = Path.GetDirectoryName(new Uri(typeof(TemplateJobTests).Assembly.CodeBase).LocalPath).Replace("\\", "/") + "/";
        static readonly string Install;

        /// <summary>
        /// Runs once before the first test in the class. The order matters: tables must exist
        /// before the DELETEs, and the DELETEs must come before the value XML is reloaded, so
        /// reseeded rows do not collide with rows from a previous run.
        /// </summary>
        static TemplateJobTests()
        {
            UiTests.CreateTables();
            Install = Path.Combine(UiTests.RepoRoot(), "VelbeVioAdmin", "web", "Install", "SQL");
            using (Database db = new Database())
            {
                // Each name is read from Install/Table/<name>.xml, and the table name is the
                // assert message, so a failure shows which table definition did not load.
                foreach (string table in new[] { "Tem_Tem_Class", "Tem_Tem_List", "Tem_Tem_Tem", "Tem_Tem_Relationship", "Tem_Tem_StyleModule", "Tem_Tem_ListSpread", "Tem_Tem_Label", "Tem_Mdb_List", "Tem_Mdb_Word", "Tem_Mdb_Relation", "Category", "Manager_Page" })
                {
                    Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(Path.Combine(Install, "Table", table + ".xml"))), table);
                }
            }
            using (Database db = new Database())
            {
                // Clears the rows that the value files and the INSERT below write again. Removing
                // the MdbID=3 relations lets RelationReuseReadsTheRelationTable start with no
                // relation row.
                foreach (string sql in new[] { "DELETE FROM Tem_Mdb_Word WHERE MdbID<=4", "DELETE FROM Tem_Mdb_List WHERE ID<=4", "DELETE FROM Tem_Tem_Label", "DELETE FROM Category WHERE ClassId=7101", "DELETE FROM Tem_Mdb_Relation WHERE MdbID=3" })
                    Assert.True(db.ExeSql(sql), db.ErrMessage);
            }
            Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", File.ReadAllText(Path.Combine(Install, "Value", "Tem_Mdb.xml")));
            Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", File.ReadAllText(Path.Combine(Install, "Value", "Tem_StyleModule.xml")));
            using (Database db = new Database())
            {
                // Category 7101, with ClassUrl /temnews/index.html, is the category that the
                // navigate, seo and static build tests resolve through ?ClassID=7101.
                Assert.True(db.ExeSql("INSERT INTO Category (ClassId, ClassName, ParentId, ParentPath, Depth, Type, OrderId, ClassUrl, DoMainID) VALUES (7101, 'Tem news', 0, '0', 0, 0, 7101, '/temnews/index.html', '0')"), db.ErrMessage);
            }
            // Drops the cached category list so readers reload it with row 7101 included.
            ClearCache();
            if (Directory.Exists(AppDir + "Template"))
                foreach (string d in Directory.GetDirectories(AppDir + "Template", "job*")) Directory.Delete(d, true);
            // 模板路径的文件缓存(按模板ID)由本库的行重建：别的类或上次运行留下的属于别的行
            if (Directory.Exists(AppDir + "Template/Velbevio_List")) Directory.Delete(AppDir + "Template/Velbevio_List", true);
        }

        /// <summary>一个带 Session 的请求（路径、日志经 HttpContext）</summary>
        static void NewRequest()
        {
            // A request for the site root whose response is written to a StringWriter that is
            // thrown away.
            HttpContext context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", ""), new HttpResponse(new StringWriter()));
            // In-process session with id "s", a 10 minute timeout, marked as new and not
            // read-only.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 10, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // Each call replaces HttpContext.Current, so no session items carry over from one
            // helper call to the next.
            HttpContext.Current = context;
        }

        static void ClearCache()
        {
            Base.Cache.Cache cache = new Base.Cache.Cache();
            // Uses the same cache key as the category list cleared after Category rows change.
            cache.clear("Category_List");
            cache.Dispose();
        }

        static string Group(string path)
        {
            NewRequest();
            // Inserts the group with the directory name used as both Title and Path, then creates
            // that directory under Template/. The request is set up first because the insert works
            // through HttpContext.
            Web.Model.Admin.Tem.Class c = new Web.BLL.Admin.Tem.Class().Insert(new Web.Model.Admin.Tem.Class { Title = path, Path = path, MdbId = "1", Isyes = "0" });
            Directory.CreateDirectory(AppDir + "Template/" + path);
            return c.Id;
        }

        static string Template(string classId, string path, string fileName = "")
        {
            // ListID "0" means the template is attached to no other template. Add fills l.Id
            // through the ref argument.
            Web.Model.Admin.Tem.List l = new Web.Model.Admin.Tem.List { Title = path, Path = path, Classid = classId, FileName = fileName, ListID = "0" };
            Assert.True(new Web.UI.Admin.Tem.List().Add(ref l));
            return l.Id;
        }

        static string Block(string listId, string title, string html)
        {
            // The block's label is a template label without an id. IsJs "0" is passed as is.
            Web.Model.Admin.Tem.Tem t = new Web.Model.Admin.Tem.Tem { Listid = listId, Title = title, Html = html, Css = "", Label = "<velbevio type=\"template\"></velbevio>", IsJs = "0" };
            Assert.True(new Web.UI.Admin.Tem.Tem().Add(ref t));
            return t.Id;
        }

        static string Render(string text, string query)
        {
            NewRequest();
            // IsDemo = 1 renders the way a preview does. SetQuerystring supplies values such as
            // ClassID and x that labels read.
            CmsHtml.Html html = new CmsHtml.Html(AppDir) { TemContent = text, SetQuerystring = query, IsDemo = 1 };
            string s = html.CreateHtml();
            html.Dispose();
            return s;
        }

        /// <summary>MySQL 没有 T-SQL 的 top：给出的 SQL（子查询里的也一样）照样执行，字面量里的 “top 1” 不动</summary>
        [Fact]
        public void TopNRunsOnMySql()
        {
            using (Database db = new Database())
            {
                // Bracketed identifiers and "top 1" must be rewritten for MySQL. With the seeded
                // label rows, the first ID above 1 is expected to be 2.
                Assert.Equal("2", db.GetValue("select top 1 [ID] from [Tem_Tem_Label] where [ID]>1 order by [ID]").ToString());
                // The "top 1" in the subquery is rewritten, but the one inside the string literal
                // 'select top 1' must stay as it is. ErrMessage then has to be empty.
                Assert.Equal("9", db.GetValue("select (select top 1 [ID] from [Tem_Tem_Label] order by [ID] desc) from [Tem_Tem_Label] where [Title]<>'select top 1' and [ID]=1").ToString());
                Assert.Equal("", db.ErrMessage);
            }
        }

        /// <summary>18 模板组：全局样式列表以文件名为行、default.yq 定默认；删除组答成功并删去其模板的区块</summary>
        [Fact]
        public void GroupCssListAndDelete()
        {
            string id = Group("jobgroup");
            string dir = AppDir + "Template/jobgroup/";
            File.WriteAllText(dir + "main.css", "a{}");
            File.WriteAllText(dir + "alt.css", "b{}");
            File.WriteAllText(dir + "default.yq", "alt");
            string json = new Web.UI.Admin.Tem.Class().ViewCssList(id);
            // Each cell holds a row number, the CSS file name without extension, and a default
            // flag. alt is named in default.yq, so it comes first with flag "1", and main follows
            // as row 2 with "0".
            Assert.Contains("{\"id\":\"alt\", \"cell\":[\"1\",\"alt\",\"1\"]}", json);
            Assert.Contains("{\"id\":\"main\", \"cell\":[\"2\",\"main\",\"0\"]}", json);

            // A block two levels below the group, used to check that deleting the group removes it
            // as well.
            string block = Block(Template(id, "page"), "组内区块", "<p>x</p>");
            Assert.Equal("['1','模板组删除成功。']", new Web.UI.Admin.Tem.Class().Del("", id));
            // View returns null once the block row is gone.
            Assert.Null(new Web.UI.Admin.Tem.Tem().View(block));
        }

        /// <summary>19 模板删除：区块被别的模板引用时（MySQL 上的引用查询）先列出引用，模板不删</summary>
        [Fact]
        public void TemplateDeleteListsBlocksUsedElsewhere()
        {
            string group = Group("jobuse");
            string owner = Template(group, "owner"), user = Template(group, "user");
            string block = Block(owner, "共用区块", "<p>u</p>");
            // Recording a template label that points at the block under the user template makes
            // the owner's block referenced by another template.
            new Web.UI.Admin.Tem.Relationship().Update("<velbevio type=\"template\" id=\"" + block + "\"></velbevio>", user);
            NewRequest();
            // A new request before the list call, because the previous helpers replaced the
            // context.
            Assert.Contains("\"1\",\"loadjs\"]", new Web.UI.Admin.Tem.Tem().ViewList(owner));
            string answer = new Web.UI.Admin.Tem.List().Del("", owner);
            Assert.Contains("模板下区块在以下模板中引用", answer);
            // Each reference is written as group path and template title joined by
            // "&nbsp;—>>&nbsp;".
            Assert.Contains("jobuse&nbsp;—>>&nbsp;user", answer);
            // The template row survives because its block is still in use.
            Assert.NotNull(new Web.UI.Admin.Tem.List().View(owner));
        }

        /// <summary>20/22 区块与样式模块：写到引擎读的目录，template、BasicTem 标签照样显示</summary>
        [Fact]
        public void BlockAndStyleModuleRenderInTheEngine()
        {
            string block = Block(Template(Group("jobblock"), "p"), "区块甲", "<div id=\"jb\">Block</div>");
            Web.Model.Admin.Tem.StyleModule m = new Web.Model.Admin.Tem.StyleModule { Title = "模块甲", Mdbid = "3", IsTem = "0", HeaderItem = "<ul>", Item = "<li>i</li>", FooterItem = "</ul>", NoItem = "", SeparItem = "", AlterItem = "", Css = "", Path = "", IsSysid = "0" };
            Assert.True(new Web.UI.Admin.Tem.StyleModule().Add(ref m));
            // The literal | between the two labels passes through unchanged, so it separates the
            // two outputs in the result.
            string s = Render("<velbevio type=\"template\" id=\"" + block + "\"/>|<velbevio type=\"BasicTem\" id=\"" + m.Id + "\"/>", "");
            // The style module output is HeaderItem, one Item, then FooterItem.
            Assert.Equal("<div id=\"jb\">Block</div>|<ul><li>i</li></ul>", s);
        }

        /// <summary>20 可视化编辑（IsNoGoUrl）：最外层标签的输出前后带注释（内有标签本身），页面存回模板时换回标签；预览不带</summary>
        [Fact]
        public void VisualEditMarksOuterLabelsWithTheLabel()
        {
            // The block's HTML holds a var label, so its output depends on the varvalue label
            // placed before it in text.
            string label = "<velbevio type=\"template\" id=\"" + Block(Template(Group("jobvisual"), "p"), "区块乙", "<div>B<velbevio type=\"var\" name=\"v\"/></div>") + "\"/>";
            string text = "<velbevio type=\"varvalue\" name=\"v\">1</velbevio>" + label;
            NewRequest();
            CmsHtml.Html html = new CmsHtml.Html(AppDir) { TemContent = text, IsDemo = 1, IsNoGoUrl = true };
            // The wrapper is the URI-escaped outer label inside an HTML comment, and a closing
            // comment follows the output. Only the template label is wrapped in this expected
            // string, and the var inside it is not.
            Assert.Equal("<!--velbevio:" + Uri.EscapeDataString(label) + "--><div>B1</div><!--/velbevio-->", html.CreateHtml());
            html.Dispose();
            // A plain preview of the same text has no wrapper comments.
            Assert.Equal("<div>B1</div>", Render(text, ""));
        }

        /// <summary>21 数据源关联：关联的保存（同 Tem/Mdb/Modi_Relation：Add1、每条关联 AddValue、Add2）写下关联；再存一次时重用关联表（Tem_Mdb_Relation）里的那一行</summary>
        [Fact]
        public void RelationReuseReadsTheRelationTable()
        {
            NewRequest();
            // Runs the save sequence Add1, AddValue and Add2, then reads every MdbID=3 relation
            // row as "ID:IsJoin" pairs joined by commas using MySQL GROUP_CONCAT.
            Func<string> save = () =>
            {
                Web.UI.Admin.Tem.Relation bll = new Web.UI.Admin.Tem.Relation();
                Web.Model.Admin.Tem.Relation model = new Web.Model.Admin.Tem.Relation { Mdbid = "3" };
                bll.Add1(model);
                model.Relationid = "1";
                model.MdbWordid = "31";
                model.RelationWordid = "1";
                model.IsJoin = "0";
                Assert.True(bll.AddValue(model));
                bll.Add2(model);
                using (Database db = new Database())
                {
                    return db.GetValue("SELECT GROUP_CONCAT(ID, ':', IsJoin) FROM Tem_Mdb_Relation WHERE MdbID=3").ToString();
                }
            };
            string first = save();
            // The pattern allows only one pair, so the first save must leave exactly one row with
            // IsJoin 0.
            Assert.Matches(@"^\d+:0$", first);
            // The second save must return the same string, which means the same row ID and no
            // extra row.
            Assert.Equal(first, save());
        }

        /// <summary>23 扩展样式：删除答成功，行与它的文件(CssName_、Css_、StyleModule_N.yq)都不在了</summary>
        [Fact]
        public void SpreadDeleteAnswersSuccess()
        {
            Web.Model.Admin.Tem.ListSpread s = new Web.Model.Admin.Tem.ListSpread { ListId = Template(Group("jobspread"), "p"), StyleModuleId = "1", CssName = "sp", Css = ".sp{}" };
            Assert.True(new Web.UI.Admin.Tem.ListSpread().Add(ref s));
            string[] files = { "CssName_", "Css_", "StyleModule_" };
            // Each file is the prefix plus the spread Id plus ".yq". For Id 5 that gives
            // CssName_5.yq, Css_5.yq and StyleModule_5.yq.
            foreach (string f in files) Assert.True(File.Exists(AppDir + "Template/Velbevio_Spread/" + f + s.Id + ".yq"), f);
            Assert.Equal("['1','扩展样式删除成功。']", new Web.UI.Admin.Tem.ListSpread().Del("del", s.Id));
            using (Database db = new Database())
            {
                // The row is checked directly in the table, separately from the answer string.
                Assert.Equal("0", db.GetValue("SELECT COUNT(*) FROM Tem_Tem_ListSpread WHERE ID=" + s.Id).ToString());
            }
            foreach (string f in files) Assert.False(File.Exists(AppDir + "Template/Velbevio_Spread/" + f + s.Id + ".yq"), f);
        }

        /// <summary>23 扩展样式：新加的扩展写在引擎读的 Template/Velbevio_Spread/ 下，list 标签的 style 不经修改就套用</summary>
        [Fact]
        public void NewSpreadRendersAtOnce()
        {
            Web.Model.Admin.Tem.StyleModule m = new Web.Model.Admin.Tem.StyleModule { Title = "模块乙", Mdbid = "3", IsTem = "0", HeaderItem = "", Item = "<li>i</li>", FooterItem = "", NoItem = "<p>none</p>", SeparItem = "", AlterItem = "", Css = "", Path = "", IsSysid = "0" };
            Assert.True(new Web.UI.Admin.Tem.StyleModule().Add(ref m));
            Web.Model.Admin.Tem.ListSpread s = new Web.Model.Admin.Tem.ListSpread { ListId = Template(Group("jobspreadnew"), "p"), StyleModuleId = m.Id, CssName = "spnew", Css = ".spnew{}" };
            Assert.True(new Web.UI.Admin.Tem.ListSpread().Add(ref s));
            // The list renders the module's NoItem text inside a div whose class is the spread's
            // CssName.
            Assert.Equal("<div class=\"spnew\"><p>none</p></div>", Render("<velbevio type=\"list\" style=\"" + s.Id + "\"/>", ""));
        }

        /// <summary>24 标签生成：安装的标签按类列出，点选调入 LabelLoad</summary>
        [Fact]
        public void LabelGeneratorListsSeededLabels()
        {
            // Each boolean turns on one group of label types. With all six true, every heading
            // checked below appears.
            string view = Web.UI.Admin.Tem.Label.ReadView(true, true, true, true, true, true);
            foreach (string t in new[] { "列表", "导航", "SEO", "条件", "循环", "或" })
                Assert.Contains("<h3>" + t + "</h3><ul><li>", view);
            // Seeded label 3 is loaded by the client-side LabelLoad call.
            Assert.Contains("onclick=\"LabelLoad(3);return false;\"", view);
            // With only the first flag set, no LabelType_2 section is written.
            Assert.DoesNotContain("LabelType_2", Web.UI.Admin.Tem.Label.ReadView(true, false, false, false, false, false));
        }

        /// <summary>标签 navigate、seo、if（| 为或）、for、Plus 按其选项显示</summary>
        [Fact]
        public void NewLabelTypesRender()
        {
            // ClassID 7101 selects the category inserted by the static constructor, and x=b feeds
            // the if labels.
            string q = "?ClassID=7101&x=b";
            // The navigate output is the home link, the separator, then a link built from the
            // category's ClassName and ClassUrl.
            Assert.Equal("<a href=\"/\">Home</a> / <a href=\"/temnews/index.html\">Tem news</a>", Render("<velbevio type=\"navigate\" home=\"Home\" separ=\" / \"/>", q));
            Assert.StartsWith("Tem news - ", Render("<velbevio type=\"seo\" name=\"title\"/>", q));
            // The first if matches because b is one of "a|b". The second gives nothing because b
            // is not a. The third uses op <> and b differs from a, so it prints "no". Joined by |
            // this gives "yes||no".
            Assert.Equal("yes||no", Render("<velbevio type=\"if\" name=\"x\" value=\"a|b\">yes</velbevio>|<velbevio type=\"if\" name=\"x\" value=\"a\">A</velbevio>|<velbevio type=\"if\" name=\"x\" value=\"a\" op=\"&lt;&gt;\">no</velbevio>", q));
            // i takes 1, 3 and 5, and the next step, 7, is past to=5.
            Assert.Equal("[1][3][5]", Render("<velbevio type=\"for\" from=\"1\" to=\"5\" step=\"2\">[<velbevio type=\"var\" name=\"i\"/>]</velbevio>", q));
            // The item values become the iframe's query string, with & escaped as &amp;, and the
            // width value also sets the iframe width.
            Assert.Equal("<iframe src=\"/Plus/BaiduMap/Default.aspx?zoom=12&amp;width=300\" width=\"300\" height=\"300\" frameborder=\"0\" scrolling=\"no\"></iframe>",
                Render("<velbevio type=\"Plus\" name=\"地图\" plusname=\"BaiduMap\"><item value=\"zoom\">12</item><item value=\"width\">300</item></velbevio>", q));
            // A plusname containing "../" renders nothing.
            Assert.Equal("", Render("<velbevio type=\"Plus\" plusname=\"../a/x\"></velbevio>", q));
        }

        /// <summary>5 静态生成：栏目页（“?Classid=N”）的栏目标签取该栏目；单页模板（首页）生成到它的文件名，修改表单附属于“无”保存后（不留文件名）生成到 目录名.html；
        /// 改成同组另一模板的名称被拒绝（同组有目录为空的模板时，空闲的名称照样可改；删除那个模板只去掉它自己，组里别的模板的文件留着）；附属于它的模板写在它旁边，同样附属于栏目模板的模板在栏目生成时写在栏目页旁</summary>
        [Fact]
        public void StaticBuildFillsCategoryLabelsAndWritesTheHomePage()
        {
            // The home template has the file name jobhome.html. The rss template has no file name
            // here and gets one later.
            string group = Group("jobbuild"), list = Template(group, "index", "jobhome.html"), rss = Template(group, "rss");
            // The engine reads a template's body from Template/<group>/<path>/Index.Html.
            File.WriteAllText(AppDir + "Template/jobbuild/index/Index.Html", "<h1><velbevio type=\"word\" name=\"C.ClassName\"/></h1>");
            // With ?Classid=7101 the C.ClassName word label resolves to the category name.
            Assert.Equal("<h1>Tem news</h1>", Render("<h1><velbevio type=\"word\" name=\"C.ClassName\"/></h1>", "?Classid=7101"));

            File.Delete(AppDir + "jobhome.html");
            Web.UI.Admin.CreateArti.Create("action=index&id=" + list, "", AppDir);
            // Building by template id alone supplies no category, so the word label comes out
            // empty.
            Assert.Equal("<h1></h1>", File.ReadAllText(AppDir + "jobhome.html"));

            // The Modi page posts need a logged-in admin session.
            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login("admin", "secret"));
            // A template with an empty directory in the same group. It must not block renaming or
            // take other templates' files when it is deleted.
            Web.Model.Admin.Tem.List blank = new Web.Model.Admin.Tem.List { Title = "blank", Path = "", Classid = group, FileName = "", ListID = "0" };
            Assert.True(new Web.UI.Admin.Tem.List().Add(ref blank));
            // After this save, the home page build writes to index.html, named after its
            // directory, as checked below.
            Assert.Contains("模板修改成功", UiTests.Post(new VelbeVio.Admin.Tem.List.Modi(), "/Tem/List/Modi.aspx", "action=save&id=" + list + "&Title=index&ListID=0&FileName=jobhome.html"));
            // Renaming rss to "index", the title of another template in the same group, is
            // refused.
            Assert.Contains("存在相同项，请检查。", UiTests.Post(new VelbeVio.Admin.Tem.List.Modi(), "/Tem/List/Modi.aspx", "action=save&id=" + rss + "&Title=index&ListID=" + list + "&FileName=rss.xml"));
            // Attaches rss to the home template with the file name rss.xml.
            Assert.Contains("模板修改成功", UiTests.Post(new VelbeVio.Admin.Tem.List.Modi(), "/Tem/List/Modi.aspx", "action=save&id=" + rss + "&Title=rss&ListID=" + list + "&FileName=rss.xml"));
            Assert.Equal("['1','模板删除成功。']", new Web.UI.Admin.Tem.List().Del("del", blank.Id));
            // The home template's file is still there after the blank template is deleted.
            Assert.True(File.Exists(AppDir + "Template/jobbuild/index/Index.Html"));
            File.WriteAllText(AppDir + "Template/jobbuild/rss/Index.Html", "<rss><velbevio type=\"word\" name=\"C.ClassName\"/></rss>");
            File.Delete(AppDir + "index.html");
            File.Delete(AppDir + "rss.xml");
            // Building the home page also writes the template attached to it, rss.xml, in the same
            // directory.
            Web.UI.Admin.CreateArti.Create("action=index&id=" + list, "", AppDir);
            Assert.Equal("<h1></h1>", File.ReadAllText(AppDir + "index.html"));
            Assert.Equal("<rss></rss>", File.ReadAllText(AppDir + "rss.xml"));
            // Index_Tem takes the form "Class:<group id>;List:<template id>;" and makes the home
            // template this category's page template.
            using (Database db = new Database()) Assert.True(db.ExeSql("UPDATE Category SET Index_Tem='Class:" + group + ";List:" + list + ";' WHERE ClassId=7101"), db.ErrMessage);
            // Clears the cached category list so the build reads the new Index_Tem value.
            ClearCache();
            if (Directory.Exists(AppDir + "temnews")) Directory.Delete(AppDir + "temnews", true);
            // The category build writes to the folder taken from ClassUrl, and the template
            // attached to it is written beside that page with the category name filled in.
            Web.UI.Admin.CreateArti.Create("action=class&Classid=7101", "", AppDir);
            Assert.Equal("<h1>Tem news</h1>", File.ReadAllText(AppDir + "temnews/index.html"));
            Assert.Equal("<rss>Tem news</rss>", File.ReadAllText(AppDir + "temnews/rss.xml"));
        }
    }
}
