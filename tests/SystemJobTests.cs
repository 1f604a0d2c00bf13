/*
 * Exercises the system administration jobs inside the test process: database links, zip backup and
 * restore of site folders, sub-sites and the rewriting of their URLs, the FTP sync log, plugin
 * install and upgrade, online version upgrade, and page crawling. The static constructor builds
 * the admin tables and recreates the listed system tables from the install XML definitions, so
 * each run starts with fresh copies of them. Tests either call the UI and BLL classes directly
 * under a hand-made HttpContext from NewRequest, or post to page classes after a UiTests login.
 * Where a test changes the culture, starts a listener or moves the site version away from 1.0, it
 * restores it in a finally block or at its end.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 系统管理的工作：数据库连接、网站文件备份还原、多站点、插件、程序升级、网页采集。
    /// 网站目录是测试程序集所在目录(UiTests备好的Web.config)；厂商服务器是本机替身 stubs/VendorServer（test.sh 在 127.0.0.1:8071 启动）
    /// </summary>
    [Collection("velbevio_test")]
    public class SystemJobTests
    {
        /// <summary>
        /// Assembly folder with a trailing slash, used as the site root for backups, uploads,
        /// sub-site folders, FTP task files and crawl results.
        /// </summary>
        private static readonly string AppDir = Path.GetDirectoryName(new Uri(typeof(SystemJobTests).Assembly.CodeBase).LocalPath) + "/";

        /// <summary>
        /// Runs once before the first test of this class. It drops each system table the tests
        /// write to and reloads its definition from the install XML; if loading fails, the test
        /// fails with the table's name.
        /// </summary>
        static SystemJobTests()
        {
            UiTests.CreateTables();
            // Folder in the repository checkout that holds the install table definitions, one XML
            // file per table.
            string sql = Path.Combine(UiTests.RepoRoot(), "VelbeVioAdmin", "web", "Install", "SQL", "Table");
            using (Database db = new Database())
            {
                foreach (string table in new[] { "System_AutoTak", "Sys_Acquisition", "Sys_Acquisition_Content", "Sys_Acquisition_KeyWords", "Plus_Management", "WebIIS_DoMain", "WebIIS_Setup", "Sys_WebIIS_FtpLog", "Category", "Special" })
                {
                    // Backquotes keep each name a plain identifier in MySQL.
                    db.ExeSql("DROP TABLE IF EXISTS `" + table + "`");
                    Assert.True(Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", File.ReadAllText(Path.Combine(sql, table + ".xml"))), table);
                }
            }
        }

        /// <summary>一个带Session的请求，query 为请求参数</summary>
        private static void NewRequest(string query = "")
        {
            HttpContext context = new HttpContext(new HttpRequest("", "http://127.0.0.1/", query), new HttpResponse(new StringWriter()));
            // Attaches an in-process session with a 10-minute timeout, so code under test that
            // reads the session finds one.
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 10, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // Makes this the current context for the code under test.
            HttpContext.Current = context;
        }

        private static void SetVersion(string version)
        {
            // Passes the same version string as both arguments.
            Web.UI.Admin.System.SiteInfo.UpdateVersion(version, version);
        }

        /// <summary>
        /// 数据库连接：连不上的服务器不写入(答“测试不成功”而不是抛出)；代码为MySQL写的提供程序名按MySQL连接与处理
        /// (写入web.config的一步不在进程内测：它清掉配置缓存，之后本进程读不到配置)
        /// </summary>
        [Fact]
        public void MySqlLinkIsTestedBeforeItIsAdded()
        {
            NewRequest();
            // Port 1 with a 3-second connect timeout makes the connection fail quickly.
            // AddWebConfigDataBase must answer false instead of throwing.
            Assert.False(Web.UI.Admin.System.DataBase.AddWebConfigDataBase("JobExtra", "2", "Server=127.0.0.1;Port=1;Database=x;Uid=a;Pwd=b;Connect Timeout=3;"));
            // The refused link must not have been written to Web.config.
            Assert.DoesNotContain("JobExtra", File.ReadAllText(AppDir + "Web.config"));

            // Opens the configured working connection with the provider name written for MySQL,
            // which shows that this name works as a MySQL connection.
            string link = System.Configuration.ConfigurationManager.ConnectionStrings["VelbeVio"].ConnectionString;
            Database db = new Database(link, "System.Data.MySqlClient");
            Assert.True(db.Open());
            db.Close();
            // The same provider name must also map to the MySql database type.
            Assert.Equal(Base.DataBase.Difference.DataBaseType.MySql, Base.DataBase.Difference.GetDataBaseType("System.Data.MySqlClient"));
        }

        /// <summary>
        /// 网站文件：两个目录备份成zip(备份目录已被删除时重建)，改动后由还原第一步恢复
        /// </summary>
        [Fact]
        public void WebFileBackupOfTwoFoldersRestoresChangedFile()
        {
            // Starts the request with query nodel=1 for the backup and restore calls.
            NewRequest("nodel=1");
            // Deleting SystemWebZip as well checks that the backup recreates its output folder,
            // and it leaves exactly one zip to find.
            foreach (string d in new[] { "JobFilesA", "JobFilesB", "SystemWebZip" }) if (Directory.Exists(AppDir + d)) Directory.Delete(AppDir + d, true);
            Directory.CreateDirectory(AppDir + "JobFilesA");
            Directory.CreateDirectory(AppDir + "JobFilesB");
            File.WriteAllText(AppDir + "JobFilesA/a.txt", "original A");
            File.WriteAllText(AppDir + "JobFilesB/b.txt", "original B");

            // Backs up both folders, given as a comma list, into a single zip.
            Assert.True(Web.UI.Admin.NoTable.WebFile.WebBakWeb("JobFilesA,JobFilesB", AppDir));
            string[] zips = Directory.GetFiles(AppDir + "SystemWebZip", "*.zip");
            Assert.Single(zips);

            // Changes one file and deletes the other, so the restore has to both overwrite a file
            // and recreate one.
            File.WriteAllText(AppDir + "JobFilesA/a.txt", "changed");
            File.Delete(AppDir + "JobFilesB/b.txt");
            // The restore takes the zip's site-relative path.
            Assert.True(Web.UI.Admin.NoTable.WebFile.WebFileReduction("/SystemWebZip/" + Path.GetFileName(zips[0])), "reduction");
            Assert.Equal("original A", File.ReadAllText(AppDir + "JobFilesA/a.txt"));
            Assert.Equal("original B", File.ReadAllText(AppDir + "JobFilesB/b.txt"));
        }

        /// <summary>
        /// 多站点：绑定子站点的栏目里添加的内容(地址是子站点的)保存时交出单篇生成，生成在子站点目录下，未生成时预览按模板显示；
        /// 专题绑定子站点(修改 → 绑定站点)时专题页与其内容的地址得到子站点域名，绑回主站时去掉；
        /// 删除子站点时(本机无IIS可切换)删除记录并清理子站点复制的Bin与配置，绑定它的栏目地址回到主站(生成读的栏目缓存里也是)；
        /// 同步日志的全部重新同步带上各行的id：服务器仍不通时更新那一行而不另加一行
        /// (加入子站点会改写配置文件，不在进程内测；内容与模板是安装程序的测试数据，如 FrontJobTests)
        /// </summary>
        [Fact]
        public void SubSiteDeleteRemovesRowAndCleansItsFolder()
        {
            UiTests.NewRequest("/Default.aspx");
            // Restores the admin tables and then the install test data, so category 1 and its news
            // documents exist for the URL checks; message carries the reason on failure.
            ContentJobTests.RestoreTestData(ContentJobTests.AdminTables);
            string message = "";
            Assert.True(Web.UI.Admin.System.DataBase.RestoreVelbeVio(AppDir, "VelbeVio", ref message), message);
            NewRequest();
            // Inserts sub-site JobSite with path /jobsite/. Insert returns the row, whose new ID
            // must be numeric.
            Web.Model.Admin.WebIIS.DoMain model = new Web.BLL.Admin.WebIIS.DoMain().Insert(new Web.Model.Admin.WebIIS.DoMain { WebName = "JobSite", DoMainName = "jobsite.local", Path = "/jobsite/", FtpPassive = "0", FtpPort = "21", FtpPath = "/", DelSourceFile = "0", IsDoMain = "0" });
            Assert.True(Base.Fun.fun.pnumeric(model.ID));

            // 公司新闻绑定子站点(修改页以存着的栏目与所选站点调 ModiyDomainUrl)：它已有的内容与内容页规则带上一次站点域名；
            // 添加内容的回答带单篇生成，生成写在子站点目录下；预览不出错
            if (Directory.Exists(AppDir + "jobsite")) Directory.Delete(AppDir + "jobsite", true);
            Web.Model.Admin.Category company = new Web.Model.Admin.Category();
            // Reads category 1 as it is stored.
            Assert.True(new Web.UI.Admin.Category().ViewOne(ref company, "1"));
            // Binds the category to the sub-site, passing its current templates and URLs as the
            // modify page does.
            new Web.UI.Admin.Category().ModiyDomainUrl(company, model.ID, company.Index_Tem, company.ClassUrl, company.List_Tem, company.ListUrl);
            // The content URL rule and the URLs of category 1's three existing documents must now
            // begin with the sub-site's domain.
            using (Database db = new Database()) Assert.Equal("http://jobsite.local/company/[ID].html|http://jobsite.local/company/1.html,http://jobsite.local/company/2.html,http://jobsite.local/company/5.html",
                db.GetValue("SELECT CONCAT(Content_Url, '|', (SELECT GROUP_CONCAT(Url ORDER BY ID) FROM VelbeVio_News WHERE ClassID=1)) FROM Category WHERE ClassID=1"));
            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login("admin", "secret"));
            // Adds a document in the bound category with a sub-site URL rule and templates. The
            // answer must contain the single-page generation call for its new ID.
            string added = UiTests.Post(new VelbeVio.Admin.Arti.Add(), "/Arti/Add.aspx", "action=save&classid=1&Type=0&Title_1=JobSiteDoc&Content_1=site+doc&Url_1=http://jobsite.local/company/[ID].html&Template_1_1=1&Template_1_2=3&StatusValue_1=0&IsAudit_1=1");
            string doc;
            using (Database db = new Database()) doc = db.GetValue("SELECT ID FROM VelbeVio_News WHERE Title='JobSiteDoc'").ToString();
            Assert.Contains("CreateHtml('action=contentone&classid=1&specialid=1&id=" + doc + "&ClassType=0',1);", added);
            // The preview page renders the template title even though the page has not been
            // generated.
            Assert.Contains("<h2>JobSiteDoc</h2>", UiTests.Post(new VelbeVio.TemResolve.ViewContent(), "/TemResolve/ViewContent.aspx", "Url=http://jobsite.local/company/" + doc + ".html&ID=" + doc + "&ClassID=1&Type=0"));
            // Generates the document into AppDir; the file must land under jobsite/ because of the
            // binding.
            Web.UI.Admin.CreateArti.Create("action=contentone&classid=1&id=" + doc + "&ClassType=0", "", AppDir);
            Assert.Contains("<h2>JobSiteDoc</h2>", File.ReadAllText(AppDir + "jobsite/company/" + doc + ".html"));

            // 专题(有内容)绑定子站点再绑回主站：修改页以存着的专题与新站点调 ModiyDomainUrl，再存下新站点(这里改 bound.DoMainId)
            using (Database db = new Database())
            {
                // Topic 82, bound to no site, with one document added below.
                Assert.True(db.ExeSql("INSERT INTO Special (SpecialID, SpecialName, Type, ModelID, Depth, SpecialUrl, Index_Tem, Content_Url, Content_Tem, DoMainID) VALUES (82, 'JobTopicBound', 0, 1, 0, '/topic2/index.html', 'Class:1;List:2;', '/topic2/[ID].html', 'Class:1;List:3;', 0)"), db.ErrMessage);
                Assert.True(db.ExeSql("INSERT INTO VelbeVio_News_Special (Title, ClassID, Url, IsDel, StatusValue, IsAudit) VALUES ('JobTopicDoc', 82, '/topic2/1.html', 0, 0, 1)"), db.ErrMessage);
            }
            Web.UI.Admin.Special special = new Web.UI.Admin.Special();
            Web.Model.Admin.Special bound = null;
            Assert.True(special.ViewOne(ref bound, "82"));
            // Binds topic 82 to the sub-site. The topic page URL and its document's URL both gain
            // the domain.
            special.ModiyDomainUrl(bound, model.ID, bound.Index_Tem, bound.SpecialUrl, bound.List_Tem, bound.ListUrl);
            using (Database db = new Database()) Assert.Equal("http://jobsite.local/topic2/index.html|http://jobsite.local/topic2/1.html", db.GetValue("SELECT SpecialUrl FROM Special WHERE SpecialID=82") + "|" + db.GetValue("SELECT Url FROM VelbeVio_News_Special WHERE ClassID=82"));
            // 换到另一个子站点，再绑回主站
            Web.Model.Admin.WebIIS.DoMain other = new Web.BLL.Admin.WebIIS.DoMain().Insert(new Web.Model.Admin.WebIIS.DoMain { WebName = "JobSite2", DoMainName = "jobsite2.local", Path = "/jobsite2/", FtpPassive = "0", FtpPort = "21", FtpPath = "/", DelSourceFile = "0", IsDoMain = "0" });
            // ModiyDomainUrl takes the currently bound site from DoMainId, so the first binding is
            // set on the object here.
            bound.DoMainId = model.ID;
            special.ModiyDomainUrl(bound, other.ID, bound.Index_Tem, bound.SpecialUrl, bound.List_Tem, bound.ListUrl);
            // Rebinding to the second sub-site swaps in that domain.
            using (Database db = new Database()) Assert.Equal("http://jobsite2.local/topic2/1.html", db.GetValue("SELECT Url FROM VelbeVio_News_Special WHERE ClassID=82"));
            bound.DoMainId = other.ID;
            // Site 0 is the main site. Binding to it removes the domain and restores the relative
            // URLs.
            special.ModiyDomainUrl(bound, "0", bound.Index_Tem, bound.SpecialUrl, bound.List_Tem, bound.ListUrl);
            using (Database db = new Database()) Assert.Equal("/topic2/index.html|/topic2/1.html", db.GetValue("SELECT SpecialUrl FROM Special WHERE SpecialID=82") + "|" + db.GetValue("SELECT Url FROM VelbeVio_News_Special WHERE ClassID=82"));

            // 下面的栏目行直接写入表：不读上面读进缓存的栏目列表
            Base.Cache.Cache.RemoveAllCache();
            // A fresh request for the sub-site delete and the category cache reads.
            NewRequest();
            // A copied Bin folder with a DLL and a Web.Config in the sub-site folder, which the
            // delete must remove.
            Directory.CreateDirectory(AppDir + "jobsite/Bin");
            File.WriteAllText(AppDir + "jobsite/Bin/x.dll", "");
            File.WriteAllText(AppDir + "jobsite/Web.Config", "<configuration/>");
            // A category bound to the sub-site through DoMainID, with an absolute sub-site URL.
            using (Database db = new Database()) Assert.True(db.ExeSql("INSERT INTO Category (ClassName, ClassUrl, DoMainID) VALUES ('JobSiteNews', 'http://jobsite.local/news/index.html', " + model.ID + ")"));
            Web.BLL.Admin.Category category = new Web.BLL.Admin.Category();
            // Loads the category list into the cache using the site's cache time. The later check
            // on the same list then shows that the cached copy is refreshed as well.
            Assert.Contains(category.Category_List(Web.UI.Admin.System.SiteInfo.CacheTime), c => c.ClassUrl == "http://jobsite.local/news/index.html");
            using (Database db = new Database()) Assert.True(db.ExeSql("INSERT INTO Special (SpecialID, SpecialName, SpecialUrl, Content_Url, DoMainID) VALUES (81, 'JobSiteTopic', 'http://jobsite.local/topic/index.html', 'http://jobsite.local/topic/[ID].html', " + model.ID + ")"));
            // GetSpecialFileName returns topic 81's content URL rule.
            Assert.Equal("http://jobsite.local/topic/[ID].html", Web.UI.Admin.Special.GetSpecialFileName("81"));

            // Deletes the sub-site row and the files it copied.
            Assert.True(new Web.UI.Admin.WebIIS.DoMain().Del(model.ID));
            // Del清除了配置缓存(ConfigWrite.Reload)：这里的请求映射不出网站目录，配置须在请求之外重读
            HttpContext.Current = null;
            // Reading the deleted row must give null.
            Assert.Null(new Web.BLL.Admin.WebIIS.DoMain().Read(model.ID));
            Assert.False(File.Exists(AppDir + "jobsite/Web.Config"));
            Assert.False(Directory.Exists(AppDir + "jobsite/Bin"));
            // 删除页随后改栏目地址(WebIIS/Del.aspx)
            Web.UI.Admin.Category.DelDomain(model.ID, model.DoMainName, model.Path);
            // The category URL must lose the domain and its DoMainId must become 0, as read
            // through the cached list.
            Assert.Contains(category.Category_List(Web.UI.Admin.System.SiteInfo.CacheTime), c => c.ClassUrl == "/news/index.html" && c.DoMainId == "0");
            // Topic 81 is unbound in the same way as the categories.
            Web.UI.Admin.Special.DelDoMain(model.ID, model.DoMainName, model.Path);
            Assert.Equal("/topic/[ID].html", Web.UI.Admin.Special.GetSpecialFileName("81"));
            Web.Model.Admin.Special topic = new Web.BLL.Admin.Special().ReadAllBasic("81");
            // The topic's page URL must be relative again and its DoMainId must be 0.
            Assert.Equal("/topic/index.html|0", topic.SpecialUrl + "|" + topic.DoMainId);

            // 同步日志：服务器不通时记下的一行，全部重新同步(FtpCmd 处理它写的任务文件)仍失败时更新这一行；日期参数需网站的zh-CN区域(FtpCmd 亦然)
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Switches the culture to zh-CN; the finally block restores the previous one.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
            try
            {
                Web.BLL.Admin.WebIIS.FtpLog log = new Web.BLL.Admin.WebIIS.FtpLog();
                Assert.True(Base.Fun.fun.pnumeric(log.Insert(new Web.Model.Admin.WebIIS.FtpLog { Name = "/a.html", FtpContent = "FtpIP:\"127.0.0.1\";FtpUName:\"u\";FtpUPass:\"p\";FtpPort:\"1\";IsDir:\"0\";IsCreate:\"1\";FilePath:\"" + AppDir + "a.html\";Error:\"0\";", addTime = DateTime.Now.ToString() })));
                // Removes older task files so that the single file read below is the one Add_All
                // writes.
                if (Directory.Exists(AppDir + "FtpFile")) Directory.Delete(AppDir + "FtpFile", true);
                UiTests.NewRequest("/Default.aspx");
                Assert.Equal("", UiTests.Login("admin", "secret"));
                // Resync all must report that the sync command was published.
                Assert.Contains("已发布同步命令", UiTests.Post(new VelbeVio.Admin.WebIIS.FtpLog.Add_All(), "/WebIIS/FtpLog/Add_All.aspx", "x=1"));
                // FtpFile runs the written task file. Port 1 still refuses the connection, and the
                // log must keep just one row.
                Assert.True(Web.UI.Admin.WebIIS.DoMain.FtpFile(AppDir, File.ReadAllText(Directory.GetFiles(AppDir + "FtpFile")[0]), 3));
                Assert.Single(log.ReadList());
                // 再次重新同步仍失败：仍是这一行(行里存的任务不带上次加的FtpID)
                Directory.Delete(AppDir + "FtpFile", true);
                // A second resync all after clearing the task folder.
                Assert.Contains("已发布同步命令", UiTests.Post(new VelbeVio.Admin.WebIIS.FtpLog.Add_All(), "/WebIIS/FtpLog/Add_All.aspx", "x=1"));
                Assert.True(Web.UI.Admin.WebIIS.DoMain.FtpFile(AppDir, File.ReadAllText(Directory.GetFiles(AppDir + "FtpFile")[0]), 3));
                // Still one row after the second failure.
                Assert.Single(log.ReadList());
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        /// <summary>
        /// 插件：厂商服务器(替身)的插件列表给出可安装的插件；上传的插件包安装后登记、带帮助文件与样式，卸载后登记消失
        /// </summary>
        [Fact]
        public void PluginFromVendorListAndUploadedZipInstallsAndUninstalls()
        {
            NewRequest();
            // Sets the site version to 1.0 before asking for the plugin list.
            SetVersion("1.0");
            Web.UI.Admin.Plus.Management plus = new Web.UI.Admin.Plus.Management();
            // The list entry gives the plugin name, its zip file name and its version.
            Assert.Contains("NoticeBoard,NoticeBoard_1.0.zip,1.0", plus.View("", "www"));

            // Removes a NoticeBoard install left by an earlier run.
            if (Directory.Exists(AppDir + "Plus/NoticeBoard")) Directory.Delete(AppDir + "Plus/NoticeBoard", true);
            // 网站的后台目录(插件的后台页面装在其中)，如 start.sh 摆出的网站
            Directory.CreateDirectory(AppDir + "Admin");
            string zip = "UpLoadFile/Temp/jobplus.zip";
            Directory.CreateDirectory(AppDir + "UpLoadFile/Temp");
            using (WebClient wc = new WebClient())
            {
                // Downloads the plugin zip into the temp upload folder; Install takes the
                // site-relative path.
                wc.DownloadFile(Base.Network.Down.VendorUrl("http://plugins.example/cms/NoticeBoard_1.0.zip"), AppDir + zip);
            }
            string error = "";
            // On failure, error carries the reason.
            Assert.True(plus.Install(zip, ref error), error);
            Web.Model.Admin.Plus.Management row = new Web.Model.Admin.Plus.Management { PlusID = "NoticeBoard" };
            Web.BLL.Admin.Plus.Management bll = new Web.BLL.Admin.Plus.Management();
            // isexist fills row, including the ID that the uninstall below uses.
            Assert.True(bll.isexist(ref row), "row");
            // The help file goes under the directory returned by RealManagementDirectory; the
            // failure message shows that directory.
            Assert.True(File.Exists(Base.Fun.Management.RealManagementDirectory() + "Plus/NoticeBoard/Help/ReadHelp.txt"), Base.Fun.Management.RealManagementDirectory());
            Assert.True(File.Exists(AppDir + "Plus/NoticeBoard/Css/blue/Style.css"), "css");
            // The script for the CssStyle call comes back URL-encoded.
            Assert.Contains("plusname=\"NoticeBoard\"", HttpUtility.UrlDecode(Web.UI.Admin.Plus.Management.ReadJavascript("NoticeBoard", "CssStyle", "")));

            // 升级包再装(菜单已有)：新菜单项照样加入
            string pack = AppDir + "UpLoadFile/jobplus11/";
            zip = "UpLoadFile/jobplus11.zip";
            if (Directory.Exists(pack)) Directory.Delete(pack, true);
            using (WebClient wc = new WebClient())
            {
                wc.DownloadFile(Base.Network.Down.VendorUrl("http://plugins.example/cms/NoticeBoard_1.0.zip"), AppDir + zip);
            }
            // Unpacks the same package so it can be edited into version 1.1.
            Assert.True(new Base.IO.ZipClass().UnZipFile(AppDir + zip, pack));
            File.Delete(AppDir + zip);
            string readName = pack + "Admin/Plus/NoticeBoard/Install/ReadName.xml";
            // Raises the version to 1.1 and adds one menu item before the closing menu tag.
            File.WriteAllText(readName, File.ReadAllText(readName).Replace("<version>1.0</version>", "<version>1.1</version>")
                .Replace("</menu>", "<list name=\"公告栏帮助\" url=\"Plus/Management/Lists_Help.aspx\" show=\"1\" /></menu>"));
            // Zips the edited folder back to the upload path.
            Assert.True(new Base.IO.ZipClass().Compress(pack, AppDir + zip, true));
            Directory.Delete(pack, true);
            // Installing over the existing plugin must still add the new menu item.
            Assert.True(plus.Install(zip, ref error), error);
            using (Database db = new Database())
            {
                // NoticeBoard's menu class must now hold two menu files.
                Assert.Equal("2", db.GetValue("SELECT COUNT(*) FROM Manager_MenuFiles f JOIN Manager_MenuClass c ON f.Mcid=c.Id WHERE c.DirectoryName='NoticeBoard'").ToString());
            }

            // Uninstalling by the row's ID must remove the registration.
            Assert.True(plus.UnInstall(row.ID));
            Assert.False(bll.ExistPlusID("NoticeBoard"));
        }

        /// <summary>
        /// 升级(System/Update 的页面)：版本检查页问升级服务器(替身)，答出新版本与在线升级；升级页下载升级包、解压到网站目录、记下新版本；
        /// 没有此版本的包时答“下载升级包失败”
        /// </summary>
        [Fact]
        public void VersionCheckOffersUpgradeAndOnlineUpgradeInstallsIt()
        {
            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login("admin", "secret"));
            // Starts from version 1.0 so the check has a newer version to offer.
            SetVersion("1.0");
            string offer = UiTests.Post(new Web.Install.UpdatePage.Version(), "/System/Update/Version.aspx", "x=1");
            Assert.Contains("最新版本 1.1", offer);
            Assert.Contains("NewVerSion=1.1", offer);

            // Deletes the 1.1 update log, so finding it again later shows the package was
            // unpacked.
            if (File.Exists(AppDir + "Template/UpdateLog/1.1.txt")) File.Delete(AppDir + "Template/UpdateLog/1.1.txt");
            // There is no package for 9.9, so the page must report the download failure and leave
            // the version at 1.0.
            Assert.Contains("错误：下载升级包失败。", UiTests.Post(new Web.Install.UpdatePage.Update(), "/System/Update/Update.aspx", "action=update&NewVerSion=9.9&OldVerSion=1.0"));
            Assert.Equal("1.0", new Web.UI.Admin.System.SiteInfo().GetInfo().VerSion);

            // The 1.1 upgrade must produce no error text, unpack the update log and record 1.1.
            Assert.DoesNotContain("错误", UiTests.Post(new Web.Install.UpdatePage.Update(), "/System/Update/Update.aspx", "action=update&NewVerSion=1.1&OldVerSion=1.0"));
            Assert.True(File.Exists(AppDir + "Template/UpdateLog/1.1.txt"));
            Assert.Equal("1.1", new Web.UI.Admin.System.SiteInfo().GetInfo().VerSion);
            // Puts the version back to 1.0 for the other tests.
            SetVersion("1.0");
        }

        /// <summary>
        /// 网页采集(System/Acquisition 的页面)：添加的规则采集时，本机列表页的两条链接被采到，各自的标题(h1)与正文(div class="body")按规则截取(脚本去掉，标签保留)；
        /// 替换词的修改窗口读出已存的词
        /// </summary>
        [Fact]
        public void CrawlOfLocalPagesKeepsTitlesAndBodies()
        {
            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login("admin", "secret"));
            // Adds a replacement word with order 3.
            Assert.Contains("添加成功", UiTests.Post(new VelbeVio.Admin.Sys.Acquisition.KeyWords.Add(), "/System/Acquisition/KeyWords/Add.aspx", "action=save&OldTitle=job+old&NewTitle=job+new&OrderID=3"));
            VelbeVio.Admin.Sys.Acquisition.KeyWords.Modi word = new VelbeVio.Admin.Sys.Acquisition.KeyWords.Modi();
            using (Database db = new Database())
            {
                // Opens the modify page for the newest word with that old title.
                UiTests.Post(word, "/System/Acquisition/KeyWords/Modi.aspx", "ID=" + db.GetValue("SELECT MAX(ID) FROM Sys_Acquisition_KeyWords WHERE OldTitle='job old'"));
            }
            // Reads OldTitle, NewTitle and OrderID by reflection from the page's non-public
            // instance fields, the values its window would show.
            Assert.Equal("job old|job new|3", string.Join("|", new[] { "OldTitle", "NewTitle", "OrderID" }.Select(n => typeof(VelbeVio.Admin.Sys.Acquisition.KeyWords.Modi).GetField(n, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(word))));
            HttpListener http = new HttpListener();
            // A port chosen at random from 18000 to 18999.
            int port = 18000 + new Random().Next(1000);
            string site = "http://127.0.0.1:" + port + "/";
            http.Prefixes.Add(site);
            http.Start();
            // Serves list.html with one link outside the news list and two inside it, one absolute
            // and one relative. Any other path gets a page with a decoy h1 inside a script, a real
            // h1 title and a body div.
            Thread server = new Thread(() =>
            {
                while (http.IsListening)
                {
                    HttpListenerContext c;
                    // GetContext throws once the listener is stopped, and that ends the thread.
                    try { c = http.GetContext(); } catch (Exception) { return; }
                    string page = c.Request.Url.AbsolutePath.Trim('/');
                    string html = page == "list.html"
                        ? "<html><body><a href=\"/about.html\">About</a><ul class=\"news\"><li><a href=\"" + site + "a1.html\">1</a></li><li><a href=\"a2.html\">2</a></li></ul></body></html>"
                        : "<html><head><script>var x = '<h1>no</h1>';</script></head><body><h1>Title " + page + "</h1><div class=\"body\"><p>Body <b>" + page + "</b></p></div></body></html>";
                    byte[] b = Encoding.UTF8.GetBytes(html);
                    c.Response.ContentType = "text/html; charset=utf-8";
                    c.Response.OutputStream.Write(b, 0, b.Length);
                    c.Response.Close();
                }
            });
            // A background thread does not keep the test process alive.
            server.IsBackground = true;
            server.Start();
            try
            {
                // List rule: only links inside a ul with class news.
                string list = "<list><option tagname=\"ul\">class=\"news\"</option></list>";
                // Content rules: the h1 becomes the title with delall=1, and the div with class
                // body becomes the content.
                string content = "<content><option tagname=\"h1\"></option><value name=\"title\" delall=\"1\"></value></content>"
                    + "<content><option tagname=\"div\">class=\"body\"</option><value name=\"content\"></value></content>";
                Assert.Contains("成功", UiTests.Post(new VelbeVio.Admin.Sys.Acquisition.Add(), "/System/Acquisition/Add.aspx", "action=save&Title=Job+crawl&DoMainCode=utf-8&Url=" + Uri.EscapeDataString(site + "list.html")
                    + "&Acquisition_List=" + Uri.EscapeDataString(list) + "&Acquisition_Content=" + Uri.EscapeDataString(content)));
                string rule;
                using (Database db = new Database())
                {
                    rule = db.GetValue("SELECT MAX(ID) FROM Sys_Acquisition WHERE Title='Job crawl'").ToString();
                }
                // Runs the crawl once for this rule.
                UiTests.Post(new VelbeVio.Admin.Sys.Acquisition.Lists_Crawl(), "/System/Acquisition/Lists_Crawl.aspx", "action=one&ID=" + rule);

                string all = "";
                // ReadDown gives the IDs of the downloaded items, and each has an XML file under
                // Template/Acquisition/List.
                foreach (string id in new Web.BLL.Admin.System.Acquisition_Content().ReadDown(rule))
                {
                    all += File.ReadAllText(AppDir + "Template/Acquisition/List/" + id + ".xml");
                }
                // The titles must come from the real h1, not from the one inside the script.
                Assert.Contains("<![CDATA[Title a1.html]]>", all);
                Assert.Contains("<![CDATA[Title a2.html]]>", all);
                // The body is kept with its tags.
                Assert.Contains("<p>Body <b>a1.html</b></p>", all);
                // The About link outside the list must not have been crawled.
                Assert.DoesNotContain("About", all);
            }
            finally
            {
                // Stopping the listener ends the server thread.
                http.Stop();
            }
        }
    }
}
