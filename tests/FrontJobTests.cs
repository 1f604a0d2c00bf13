/*
 * Runs the public pages in process against the installer's test data. The static constructor
 * prepares admin tables, opens a request, restores the data tables other than the admin ones, then
 * restores template files with RestoreVelbeVio. Get fakes a first-time visitor and captures raw
 * page output through a response filter. Admin checks instead log in and post through UiTests. The
 * tests cover the dynamic rewrite page, ajax-paged blocks, document preview with stored or
 * category templates, and the captcha's session value.
 */
using System;
using System.IO;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// [front]的作业(34 动态页、35 区块引用与分页、36 后台预览、37 访客辅助)：经页面类在进程内运行。
    /// 数据与模板是安装程序的测试数据(Install/TestData/VelbeVio_Test.zip)，像安装程序一样解出、还原并写出模板文件；管理表与管理员admin由UiTests备好
    /// </summary>
    [Collection("velbevio_test")]
    public class FrontJobTests
    {
        /// <summary>
        /// CodeBase is the assembly's original location as a URI. Its local folder, with a trailing
        /// slash, is the application directory passed to RestoreVelbeVio.
        /// </summary>
        private static readonly string AppDir = Path.GetDirectoryName(new Uri(typeof(FrontJobTests).Assembly.CodeBase).LocalPath) + "/";

        static FrontJobTests()
        {
            UiTests.CreateTables();
            // The restore steps below run with an HttpContext for /Default.aspx already current.
            UiTests.NewRequest("/Default.aspx");
            // 安装程序还原时不动菜单与网站设置；这里另外不动 UiTests.CreateTables 建的管理员与角色表
            ContentJobTests.RestoreTestData(ContentJobTests.AdminTables);
            string message = "";
            // message is filled by ref and becomes the failure text.
            Assert.True(Web.UI.Admin.System.DataBase.RestoreVelbeVio(AppDir, "VelbeVio", ref message), message);
        }

        /// <summary>
        /// Opens a connection for each call and returns the query's first value as a string.
        /// </summary>
        private static string Value(string sql)
        {
            using (Database db = new Database())
            {
                return Convert.ToString(db.GetValue(sql));
            }
        }

        /// <summary>
        /// 访客请求(新Session)；回答取自输出流，页面改过输出编码的也读得到
        /// </summary>
        private static string Get(System.Web.UI.Page page, string path, string form)
        {
            // NewRequest starts a fresh session, then NextRequest applies the path and form, so
            // each Get acts as a new visitor.
            UiTests.NewRequest(path);
            UiTests.NextRequest(path, form);
            MemoryStream capture = new MemoryStream();
            // Pages write through this filter stream, so the encoded bytes are captured even when
            // a page changes its output encoding.
            System.Web.HttpContext.Current.Response.Filter = capture;
            try
            {
                page.ProcessRequest(System.Web.HttpContext.Current);
            }
            catch (System.Threading.ThreadAbortException)
            {
                System.Threading.Thread.ResetAbort();
            }
            // Flush pushes buffered output through the filter before the bytes are decoded as
            // UTF-8.
            System.Web.HttpContext.Current.Response.Flush();
            return System.Text.Encoding.UTF8.GetString(capture.ToArray());
        }

        /// <summary>
        /// 测试数据装好后，动态页给出栏目页(导航、栏目的内容行、分页条)与内容页(标题与正文)
        /// </summary>
        [Fact]
        public void DemoCategoryAndDocumentRenderThroughTheDynamicPage()
        {
            // Category index page for ClassID 1. The missing 国际展会见闻 item and the page-2 link show
            // the list is split across pages.
            string category = Get(new VelbeVio.Plus.DefaultReWriter.DefaultReWriter(), "/Plus/DefaultReWriter/DefaultReWriter.aspx", "ClassID=1&IsCategory=1&IsIndex=1");
            Assert.Contains(">行业动态</a>", category);
            Assert.Contains("<h2>公司新闻</h2>", category);
            Assert.Contains("公司荣获年度优秀企业称号</a>", category);
            Assert.Contains("新版网站正式上线</a>", category);
            Assert.DoesNotContain("国际展会见闻", category);
            Assert.Contains("<span class=\"current\">1</span>", category);
            Assert.Contains("page=2\">下一页</a>", category);
            Assert.DoesNotContain("<velbevio", category);

            // With ID given, the same page renders one document instead of the list.
            string document = Get(new VelbeVio.Plus.DefaultReWriter.DefaultReWriter(), "/Plus/DefaultReWriter/DefaultReWriter.aspx", "ClassID=4&ID=4&IsCategory=1");
            Assert.Contains("<h2>国际展会见闻</h2>", document);
            Assert.Contains("<p>我们参加了本年度的国际展会，以下是展会见闻。</p>", document);
        }

        /// <summary>
        /// 区块以 view=ajax 分页时，请求的 page 决定给出哪一页(页面只读 page，不另传给模板引擎)
        /// </summary>
        [Fact]
        public void BlockPagedWithAjaxAnswersTheRequestedPage()
        {
            // view=html answers with a document.write script whose pager links switch to
            // view=ajax, page 2 and ObjI=0.
            string first = Get(new VelbeVio.TemResolve.Default(), "/TemResolve/Default.aspx", "TemPresolveId=3&view=html");
            Assert.StartsWith("document.write(", first);
            Assert.Contains("TemPresolveId=3&amp;page=2&amp;ObjI=0&amp;view=ajax", first);

            // The ajax answer is a VelbeVioPageView call with ObjI first and the page HTML as a
            // script string, so closing tags show as <\/span>.
            string second = Get(new VelbeVio.TemResolve.Default(), "/TemResolve/Default.aspx", "TemPresolveId=3&view=ajax&page=2&ObjI=0&otherurl=1");
            Assert.StartsWith("VelbeVioPageView('0','<div Class=\"VelbeVio_Tem_PageList_3\">", second);
            Assert.Contains("<span class=\"current\">2<\\/span>", second);
            Assert.Contains("国内行业会议在京召开", second);
            // The page-1 item must be absent, showing page 2 was served.
            Assert.DoesNotContain("公司荣获年度优秀企业称号", second);
        }

        /// <summary>
        /// 内容的修改表单存下所选模板；没有自己模板的内容在后台预览时用栏目的内容页模板
        /// </summary>
        [Fact]
        public void DocumentPreviewUsesTheChosenOrTheCategoryTemplate()
        {
            UiTests.NewRequest("/Default.aspx");
            Assert.Equal("", UiTests.Login("admin", "secret"));
            // Template_1_1 and Template_1_2 are stored joined as "1|3". A reply starting with ['1'
            // means the save succeeded.
            string saved = UiTests.Post(new VelbeVio.Admin.Arti.Modi(), "/Arti/Modi.aspx", "action=save&classid=3&Type=0&id=3&Title_1=国内行业会议在京召开&Content_1=会议&Url_1=/industry/domestic/3.html&Template_1_1=1&Template_1_2=3&StatusValue_1=0&IsAudit_1=1");
            Assert.StartsWith("['1'", saved);
            Assert.Equal("1|3", Value("SELECT Template FROM VelbeVio_News WHERE ID=3"));

            using (Database db = new Database())
            {
                // Emptying document 2's template makes the preview use its category's content
                // template.
                db.ExeSql("UPDATE VelbeVio_News SET Template='' WHERE ID=2");
            }
            string preview = UiTests.Post(new VelbeVio.TemResolve.ViewContent(), "/TemResolve/ViewContent.aspx", "Url=/company/2.html&ID=2&ClassID=1&Type=0");
            Assert.Contains("<h2>新版网站正式上线</h2>", preview);
            Assert.Contains("<style type=\"text/css\" id=\"TemModuleStyle\">", preview);
            // An id with no document gives an empty reply.
            Assert.Equal("", UiTests.Post(new VelbeVio.TemResolve.ViewContent(), "/TemResolve/ViewContent.aspx", "Url=/company/99.html&ID=99&ClassID=1&Type=0"));
        }

        /// <summary>
        /// 访客验证码页把4位验证码放进Session
        /// </summary>
        [Fact]
        public void VisitorCaptchaKeepsItsCodeInTheSession()
        {
            UiTests.NewRequest("/Plus/CheckCode.aspx");
            // A null form posts nothing, and the captcha page answers with a JPEG image.
            UiTests.Post(new VelbeVio.Plus.CheckCode(), "/Plus/CheckCode.aspx", null);
            Assert.Equal("image/jpeg", System.Web.HttpContext.Current.Response.ContentType.ToLower());
            Assert.Equal(4, Convert.ToString(System.Web.HttpContext.Current.Session["CmsPlusGetCode"]).Length);
        }
    }
}
