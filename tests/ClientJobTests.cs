/*
 * Exercises the server pages the admin client relies on: the upload handler, the licence view, the
 * shortcut download and the editor field value. Page classes run in process under a hand-built
 * worker request. Run logs in a dedicated manager, moves that login's session into a new
 * HttpContext built on Request, and processes the page, so each page sees an authenticated session
 * plus the verb, body and headers Request supplies. Settings writes the upload settings and clears
 * the SiteInfo cache before the upload test relies on them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using Base.Conn;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 后台客户端依靠的服务端：上传处理页、工作区打开的页面、下载、编辑器字段的值。
    /// 网站目录是测试程序集所在目录(UiTests备好的Web.config与管理表)
    /// </summary>
    [Collection("velbevio_test")]
    public class ClientJobTests
    {
        /// <summary>
        /// Site root for the hosted requests is the folder of the test assembly, ending in a slash
        /// so relative paths can be appended directly.
        /// </summary>
        private static readonly string AppDir = Path.GetDirectoryName(new Uri(typeof(ClientJobTests).Assembly.CodeBase).LocalPath) + "/";

        /// <summary>
        /// Creates the management tables before the first test of this class runs.
        /// </summary>
        static ClientJobTests()
        {
            UiTests.CreateTables();
        }

        /// <summary>
        /// 同站POST(可带一个文件，multipart)，记下响应头
        /// </summary>
        private class Request : SimpleWorkerRequest
        {
            /// <summary>
            /// path is returned as the URI path. type holds the multipart content type and is set
            /// only when a file is attached.
            /// </summary>
            private readonly string path, type;
            private readonly byte[] body;
            /// <summary>
            /// Collects response headers outside the known-header set, such as Content-Disposition,
            /// for the shortcut test to read.
            /// </summary>
            public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
            /// <summary>
            /// The base request gets application path '/' and the page path without its leading
            /// slash. With no fileName the body stays null and the request carries no content.
            /// </summary>
            public Request(string path, string query, TextWriter output, string verb, string fileName, byte[] file) : base("/", AppDir, path.TrimStart('/'), query, output)
            {
                this.path = path;
                Verb = verb;
                if (fileName == null) return;
                // The boundary comes from the clock ticks in hex. The body is one part named
                // FileData holding the raw file, then the closing boundary, built in memory and
                // served as the preloaded entity body.
                string boundary = "----job" + DateTime.Now.Ticks.ToString("x");
                type = "multipart/form-data; boundary=" + boundary;
                MemoryStream ms = new MemoryStream();
                byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"FileData\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                ms.Write(head, 0, head.Length);
                ms.Write(file, 0, file.Length);
                ms.Write(tail, 0, tail.Length);
                body = ms.ToArray();
            }
            /// <summary>
            /// Assigned in the constructor and returned by GetHttpVerbName, so pages see POST or
            /// GET as the caller chose.
            /// </summary>
            private string Verb;
            public override string GetUriPath() { return path; }
            /// <summary>
            /// Virtual paths map under AppDir, so pages read and write files inside the test
            /// folder.
            /// </summary>
            public override string MapPath(string virtualPath) { return Path.Combine(AppDir, virtualPath.TrimStart('/')); }
            public override string GetHttpVerbName() { return Verb; }
            public override byte[] GetPreloadedEntityBody() { return body; }
            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderReferer) return "http://127.0.0.1/Admin/Default.aspx";
                if (index == HeaderHost) return "127.0.0.1";
                if (index == HeaderContentType && body != null) return type;
                if (index == HeaderContentLength) return body == null ? "0" : body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }
            public override void SendUnknownResponseHeader(string name, string value) { Headers[name] = value; }
        }

        /// <summary>
        /// 以登录的管理员在同一Session里运行页面，返回输出
        /// </summary>
        private static string Run(System.Web.UI.Page page, string path, string query, string verb = "POST", string fileName = null, byte[] file = null, Request request = null)
        {
            // NewRequest and Login leave HttpContext.Current holding a logged-in session for
            // clientjob; the user is added once if the Manager_Users table lacks it.
            UiTests.NewRequest("/Admin/Default.aspx");
            using (Database db = new Database())
            {
                if (Convert.ToInt32(db.GetValue("SELECT COUNT(*) FROM Manager_Users WHERE UserName='clientjob'")) == 0)
                {
                    Web.Model.Admin.Manager.Users user = new Web.Model.Admin.Manager.Users(0, "0", "", "clientjob", Base.Fun.Md5.MD5("secret"), "", "1", 0, 0, DateTime.Now.ToString(), "", DateTime.Now.ToString(), 0);
                    Assert.True(new Web.UI.Admin.Manager.Users().Add(ref user));
                }
            }
            Assert.Equal("", UiTests.Login("clientjob", "secret"));
            // The login's session is lifted from that context and attached to the new one, so the
            // page runs as the logged-in manager while reading the worker request built here.
            IHttpSessionState session = SessionStateUtility.GetHttpSessionStateFromContext(HttpContext.Current);
            StringWriter output = new StringWriter();
            // A caller-supplied request takes precedence, so a test can keep the instance to read
            // Headers; path, query, verb and file are then ignored.
            Request wr = request ?? new Request(path, query, output, verb, fileName, file);
            HttpContext context = new HttpContext(wr);
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            HttpContext.Current = context;
            try
            {
                // A page that ends the response aborts the thread; ResetAbort cancels that so the
                // test goes on and still collects the output.
                page.ProcessRequest(context);
            }
            catch (System.Threading.ThreadAbortException)
            {
                System.Threading.Thread.ResetAbort();
            }
            // Flush pushes buffered output into the StringWriter before it is read.
            context.Response.Flush();
            return output.ToString();
        }

        /// <summary>
        /// Writes the upload directory, allowed extensions and size limit into every WebSiteInfo
        /// row, asserting with the database error message. It then clears SiteInfo's cache by
        /// reflection so the pages read the new values.
        /// </summary>
        private static void Settings(string path, string ext, string size)
        {
            using (Database db = new Database())
            {
                Assert.True(db.ExeSql("UPDATE WebSiteInfo SET UpFilePath='" + path + "', UpFileExt='" + ext + "', UpFileSize='" + size + "'"), db.ErrMessage);
            }
            typeof(Web.UI.Admin.System.SiteInfo).GetMethod("ClearCache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>
        /// 上传处理页(UploadFile、图片字段、各处的zip)：文件存入设置的上传目录、回执给出地址；
        /// 设置之外的类型、超出大小、没有文件都只答错误，不存文件
        /// </summary>
        [Fact]
        public void UploadHandlerStoresTheFileWhereTheSettingsSay()
        {
            // Allows png and zip with a size limit of 1024; the 2000-byte upload below is expected
            // to exceed it. The upload folder is deleted so the file count at the end starts from
            // zero.
            Settings("/JobUpload/", "png|zip", "1024");
            if (Directory.Exists(AppDir + "JobUpload")) Directory.Delete(AppDir + "JobUpload", true);
            byte[] zip = Encoding.ASCII.GetBytes("PK-job-zip");

            // The reply is split on single quotes and piece 5 is the stored URL. For example,
            // ['1','x','/JobUpload/a.zip'] splits into [, 1, ',', x, ',', /JobUpload/a.zip, ].
            string text = Run(new VelbeVio.Admin.AdminFun.UpFile(), "/Admin/AdminFun/UpFile.aspx", "UploadID=t1&type=|zip|", "POST", "plugin.zip", zip);
            Assert.StartsWith("['1',", text);
            string url = text.Split('\'')[5];
            Assert.StartsWith("/JobUpload/", url);
            Assert.EndsWith(".zip", url);
            // The stored file, found by mapping the URL under AppDir, holds exactly the uploaded
            // bytes.
            Assert.Equal(zip, File.ReadAllBytes(AppDir + url.TrimStart('/')));

            // Each of these refusals starts with '0': an .exe outside the allowed list, a
            // 2000-byte zip over the limit, and a post with no file.
            Assert.StartsWith("['0'", Run(new VelbeVio.Admin.AdminFun.UpFile(), "/Admin/AdminFun/UpFile.aspx", "type=File", "POST", "run.exe", zip));
            Assert.StartsWith("['0'", Run(new VelbeVio.Admin.AdminFun.UpFile(), "/Admin/AdminFun/UpFile.aspx", "type=|zip|", "POST", "big.zip", new byte[2000]));
            Assert.StartsWith("['0'", Run(new VelbeVio.Admin.AdminFun.UpFile(), "/Admin/AdminFun/UpFile.aspx", "type=Pic", "POST"));
            // Only the first upload left a file, counting every subfolder.
            Assert.Single(Directory.GetFiles(AppDir + "JobUpload", "*", SearchOption.AllDirectories));
        }

        /// <summary>
        /// 左侧菜单的“授权信息”(System/SiteInfo/Lists.aspx?action=view)：只对同站POST给出表单，
        /// 所以工作区以POST载入页面
        /// </summary>
        [Fact]
        public void LicencePageOfTheMenuAnswersThePost()
        {
            VelbeVio.Admin.Sys.SiteInfo.Lists page = new VelbeVio.Admin.Sys.SiteInfo.Lists();
            Run(page, "/Admin/System/SiteInfo/Lists.aspx", "action=view");
            // keyName is read by reflection after the run. The POST fills it, while the GET below
            // leaves it empty.
            Assert.Equal("Free Version", typeof(VelbeVio.Admin.Sys.SiteInfo.Lists).GetField("keyName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(page));

            page = new VelbeVio.Admin.Sys.SiteInfo.Lists();
            Run(page, "/Admin/System/SiteInfo/Lists.aspx", "action=view", "GET");
            Assert.Equal("", typeof(VelbeVio.Admin.Sys.SiteInfo.Lists).GetField("keyName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).GetValue(page));
        }

        /// <summary>
        /// 下载(DownFileWin)：桌面快捷方式页答附件 网站名.url，其图标是后台 images/favicon.ico
        /// </summary>
        [Fact]
        public void ShortcutDownloadIsAnAttachmentWithTheAdminIcon()
        {
            // The request is built here so its Headers can be read afterwards; the null path and
            // query passed to Run go unused.
            StringWriter output = new StringWriter();
            Request wr = new Request("/Admin/System/SiteInfo/Link.aspx", "", output, "GET", null, null);
            Run(new VelbeVio.Admin.Sys.SiteInfo.Link(), null, null, request: wr);
            Assert.Contains("attachment", wr.Headers["Content-Disposition"]);
            // The header is URL-decoded before looking for .url, since the site name in the file
            // name may be encoded.
            Assert.Contains(".url", HttpUtility.UrlDecode(wr.Headers["Content-Disposition"]));
            // Takes what follows the host on the IconFile line of the .url body. That path must
            // end with the admin icon, and the icon file must exist in the admin images folder of
            // the repository.
            string icon = System.Text.RegularExpressions.Regex.Match(output.ToString(), "IconFile=http://[^/]+/(.*)").Groups[1].Value.Trim();
            Assert.EndsWith("images/favicon.ico", icon);
            Assert.True(File.Exists(Path.Combine(UiTests.RepoRoot(), "VelbeVioAdmin", "web", "Admin", "images", "favicon.ico")));
        }

        /// <summary>
        /// 编辑器字段：存储的正文放进文本框时经HTML编码，读回即原文(换行不变成 &lt;br /&gt;，&amp;nbsp; 等实体不被解开)
        /// </summary>
        [Fact]
        public void EditorFieldGivesTheStoredBodyBackUnchanged()
        {
            // Single-row table whose body has blank lines, an &amp; and an &nbsp;. The editor
            // value must contain no raw '<' and HTML-decode back to the exact body.
            DataTable t = new DataTable();
            t.Columns.Add("Content");
            string body = "<p>第一段</p>\n\n<p>a &amp; b&nbsp;c</p>\n";
            t.Rows.Add(body);
            string value = Web.UI.Admin.Content.Model_Field.GetFieldValue(t, "Content", "editor", "");
            Assert.DoesNotContain("<", value);
            Assert.Equal(body, HttpUtility.HtmlDecode(value));
        }
    }
}
