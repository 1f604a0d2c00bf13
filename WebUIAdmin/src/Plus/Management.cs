/*
 * Manages site plugins. It lists plugins as paged JSON, either from a remote catalog or from the
 * local store, installs a plugin from an uploaded ZIP package, and fully uninstalls one. Install
 * and uninstall both read the plugin's Install/ReadName.xml. That file drives the menu entries,
 * the web.config edits for the main site and every domain site, the autoplay blocks in
 * AdminFun/AutoPlay.aspx, the bundled DLLs and the database items. IsSqlVersion and the site
 * version check control both the catalog's install token and the real install. After the plugin
 * records change, CreateJs rewrites Js/Plus.js so the admin menu matches the stored list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Web.BLL.Admin.Plus;
using Web.Model.Admin.Plus;
using Web.Model.Admin.System;
using Web.Model.Admin.WebIIS;
using Web.UI.Admin.Manager;
using Web.UI.Admin.Tem;
using DataBaseType = Base.DataBase.Difference.DataBaseType;

namespace Web.UI.Admin.Plus
{
    /// <summary>
    /// 插件管理
    /// </summary>
    public class Management
    {
        /// <summary>
        /// Shared business-layer instance used by the instance methods UnInstall and Install; the
        /// static methods and View create their own.
        /// </summary>
        private Web.BLL.Admin.Plus.Management PlusBLL = new Web.BLL.Admin.Plus.Management();

        /// <summary>
        /// 是否为系统插件
        /// </summary>
        /// <param name="PlusName"></param>
        /// <returns></returns>
        public static bool IsSysPlus(string PlusName)
        {
            // Matches case-insensitively through ToLower, so "DownFile" and "USER" also count as
            // system plugins; any other name returns false.
            if (PlusName.ToLower() == "downfile" || PlusName.ToLower() == "user")
                return true;
            else
                return false;
        }

        /// <summary>
        /// 是否为支持的数据库类型
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="SqlLink"></param>
        /// <returns></returns>
        public static bool IsSqlVersion(string Sql, string SqlLink)
        {
            // Database type detected from the given connection string, compared below against the
            // keywords found in Sql.
            DataBaseType D = Base.DataBase.Difference.GetDataBaseType(SqlLink);
            // Starts false and is only ever set to true, so later branches cannot undo an earlier
            // match.
            bool States = false;
            // The exact value "all" accepts every database; the comparison is case-sensitive, so
            // "ALL" falls through to the keyword checks.
            if (Sql.Equals("all"))
                States = true;
            else
            {
                // An empty list is treated as SQL Server only: with Sql "" this branch passes only
                // when the detected type is SqlServer, and none of the Contains checks below can
                // match.
                if (string.IsNullOrEmpty(Sql)||Sql.Contains("sqlserver"))
                {
                    if (D.Equals(DataBaseType.SqlServer))
                    {
                        States = true;
                    }
                }

                // Keywords are found by substring, so a comma-separated list such as
                // "mysql,sqlite" is accepted on either a MySql or a SQLite database; each keyword
                // only counts when the detected type matches it.
                if (Sql.Contains("access") && D.Equals(DataBaseType.Access))
                    States = true;
                else if (Sql.Contains("mysql") && D.Equals(DataBaseType.MySql))
                    States = true;
                else if (Sql.Contains("oracle") && D.Equals(DataBaseType.Oracle))
                    States = true;
                else if (Sql.Contains("sqlite") && D.Equals(DataBaseType.SQLite))
                    States = true;
            }
            return States;
        }
        /// <summary>
        /// Overload for callers that need a message: it passes Sql with an empty connection string
        /// to the static overload and, when that returns false, writes the fixed error text into
        /// Msg; Msg is left untouched on success.
        /// </summary>
        public bool IsSqlVersion(string Sql, ref string Msg)
        {
            if (IsSqlVersion(Sql, ""))
                return true;
            Msg = "错误：插件不支持当前数据库。";
            return false;
        }

        /// <summary>
        /// 获取插件资料及版本控制
        /// </summary>
        /// <param name="title"></param>
        /// <param name="IsType"></param>
        /// <returns></returns>
        public string View(string title, string IsType)
        {
            // Rows per page from site settings; used for paging the remote catalog here and passed
            // to the local listing.
            int PageSize = Web.UI.Admin.System.SiteInfo.GetPageSize();
            StringBuilder json = new StringBuilder();
            
            // "www" selects the remote catalog; any other value lists the locally installed
            // plugins through the business layer, filtered by title.
            if (IsType.Equals("www"))
            {
                // Fetches the catalog as XML text; an empty response skips all output, so this
                // branch then returns an empty string rather than JSON.
                string postData = Base.Network.Down.DownloadContent("http://plus.example/plugins/");
                if (postData.Length > 0)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, external entities and DTD references in the downloaded XML
                    // are not fetched while parsing.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(postData);
                    // Each child of the root element is one catalog plugin; its name, summary,
                    // version, sql, minver, path and id children are read below.
                    XmlNodeList nodesList = xmlDoc.SelectSingleNode("root").ChildNodes;
                    string PlusName = "";
                    string PlusPath = "";
                    string PlusContent = "";
                    string PlusVersion = "";
                    string PlusMinVersion = "";
                    string PlusSql = "";
                    string PlusID = "";
                    // Requested page number taken from the request and passed through IsZero
                    // before parsing.
                    int page = int.Parse(Base.Fun.fun.IsZero(Base.Fun.Fetch.getpost("page")));
                    int len = nodesList.Count;
                    int b = 0;
                    // Page count rounded up: 23 items at 10 per page give 23 / 10 + 1 = 3 pages,
                    // while 20 items give exactly 2.
                    if (len % PageSize == 0)
                        b = len / PageSize;
                    else
                        b = len / PageSize + 1;
                    // The page is clamped into range, upper bound first; with no items b is 0, so
                    // the page drops to 0 and is then lifted back to 1.
                    if (page > b) page = b;
                    if (page < 1) page = 1;
                    // Slice bounds for the page: page 3 of 23 items at 10 per page gives start 20
                    // and end 30, trimmed to 23, so three rows are written.
                    int start = (page - 1) * PageSize;
                    int end = page * PageSize;
                    if (end > len) end = len;
                    // The JSON always holds page and total; the rows array is added only when the
                    // catalog is not empty.
                    json.Append("{");
                    json.Append("\"page\":" + page + ",");
                    json.Append("\"total\":" + len);
                    // Current site information, whose VerSion is compared with each plugin's
                    // minimum version.
                    SiteInfo S = new Web.UI.Admin.System.SiteInfo().GetInfo();
                    if (len > 0)
                    {
                        json.Append(",\"rows\": [");
                        for (int i = start; i < end; i++)
                        {
                            // Row ids are 1-based positions in the full catalog, not in the page,
                            // so the first row of page 3 is still numbered 21.
                            json.Append("{\"id\":\"" + (i + 1) + "\", \"cell\":[");
                            PlusName = ReadNodeValue(nodesList[i], "name");
                            PlusContent = ReadNodeValue(nodesList[i], "summary");
                            PlusVersion = ReadNodeValue(nodesList[i], "version");
                            PlusSql = ReadNodeValue(nodesList[i], "sql");
                            PlusMinVersion = ReadNodeValue(nodesList[i], "minver");
                            // Normalized through IsZero so it can be parsed as a number in the
                            // version test below; a result of "0" is shown as a blank cell.
                            PlusMinVersion = Base.Fun.fun.IsZero(PlusMinVersion);
                            PlusPath = ReadNodeValue(nodesList[i], "path");
                            PlusID = ReadNodeValue(nodesList[i], "id");
                            json.Append("\"" + (i + 1) + "\",");
                            // Each text cell goes through htmltojavascriptNoD before it is placed
                            // between double quotes.
                            json.Append("\"" + Base.Fun.JScript.htmltojavascriptNoD(PlusName) + "\",");
                            json.Append("\"" + Base.Fun.JScript.htmltojavascriptNoD(PlusContent) + "\",");
                            json.Append("\"" + Base.Fun.JScript.htmltojavascriptNoD(PlusVersion) + "\",");
                            json.Append("\"" + Base.Fun.JScript.htmltojavascriptNoD(PlusMinVersion == "0" ? "" : PlusMinVersion) + "\",");
                            json.Append("\"" + Base.Fun.JScript.htmltojavascriptNoD(PlusSql) + "\",");
                            // The last cell holds the install token only when the plugin's
                            // database list passes IsSqlVersion and the site version is at least
                            // minver; otherwise it is an empty string and the row has no install
                            // value.
                            if (IsSqlVersion(PlusSql, "") && double.Parse(S.VerSion) >= double.Parse(PlusMinVersion))
                            {
                                // The token joins id, path, version and the URL-encoded sql list
                                // with commas; encoding turns commas inside the sql list into %2c,
                                // so they cannot split the token.
                                json.Append("\"" + Base.Fun.JScript.htmltojavascriptNoD(PlusID + "," + PlusPath + "," + PlusVersion + "," + HttpUtility.UrlEncode(PlusSql)) + "\"");
                            }
                            else
                            {
                                json.Append("\"\"");
                            }
                            // A comma separates rows, so none follows the last row of the page.
                            json.Append("]}" + ((i + 1) < end ? "," : ""));
                        }
                        json.Append("]");
                    }
                    json.Append("}");
                    nodesList = null;
                    xmlDoc = null;
                }
            }
            else
            {
                // A local instance shadows the field; the business layer builds the whole JSON for
                // the local list from PageSize and title.
                Web.BLL.Admin.Plus.Management PlusBLL = new Web.BLL.Admin.Plus.Management();
                json.Append(PlusBLL.View(PageSize, title));
            }
            return json.ToString();
        }

        /// <summary>
        /// 获取NODE值
        /// </summary>
        /// <param name="node"></param>
        /// <param name="NodeName"></param>
        /// <returns></returns>
        private string ReadNodeValue(XmlNode node, string NodeName)
        {
            // The name is evaluated as an XPath relative to the node, normally a direct child
            // element.
            XmlNode tempNode = node.SelectSingleNode(NodeName);
            if (tempNode != null)
            {
                return tempNode.InnerText;
            }
            else
            {
                // A missing child yields an empty string, so absent catalog fields become empty
                // cells rather than errors.
                return "";
            }
        }

        /// <summary>
        /// 生成PlusJs
        /// </summary>
        public static void CreateJs()
        {
            // Rebuilds the admin menu script from the full plugin list read from storage.
            StringBuilder str = new StringBuilder();
            Web.BLL.Admin.Plus.Management PlusBLL = new Web.BLL.Admin.Plus.Management();
            List<Web.Model.Admin.Plus.Management> LPM = PlusBLL.ReadList();
            // The array is reset first, so the file reflects only the stored records and removed
            // plugins drop out.
            str.Append("Menu_Plus=[];");
            foreach (Web.Model.Admin.Plus.Management Model in LPM)
            {
                // Only plugins whose JsAuto is "1" get an entry; each entry is a path and title
                // pair.
                if (Model.JsAuto.Equals("1"))
                    str.Append("Menu_Plus.push([\"" + Model.Path + "\", \"" + Model.Title + "\"]);");
            }
            string DirStr = Base.Fun.Management.RealManagementDirectory();
            // Overwrites Js/Plus.js under the management directory, then registers the same
            // relative path with TaskMess.Add_Js.
            Base.IO.File.createfile(str.ToString(), DirStr + "Js/Plus.js");
            Web.UI.Admin.System.TaskMess.Add_Js("Js/Plus.js");
        }

        /// <summary>
        /// 读取特殊字段插件DropDownList
        /// </summary>
        /// <param name="PlusID"></param>
        /// <returns></returns>
        public static string ReadFieldCallList(string PlusID)
        {
            // Builds HTML option tags for a drop-down list from the stored plugins.
            StringBuilder str = new StringBuilder();
            Web.BLL.Admin.Plus.Management PlusBLL = new Web.BLL.Admin.Plus.Management();
            List<Web.Model.Admin.Plus.Management> LPM = PlusBLL.ReadList();
            foreach (Web.Model.Admin.Plus.Management Model in LPM)
            {
                // Only plugins that declare a field call appear; the option whose ID equals PlusID
                // is marked selected, and if none matches, no option is selected.
                if (Model.FieldCall.Length > 0)
                {
                    str.Append("<option value='" + Model.ID + "'" + ((PlusID.Equals(Model.ID)) ? " Selected='selected'" : "") + ">" + Model.Title + "</option>");
                }
            }
            return str.ToString();
        }

        /// <summary>
        /// 去除自动运行ASPX
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="PlusName"></param>
        /// <returns></returns>
        public static string RemoveAutoPlay(string Content, string PlusName)
        {
            // Matches one marked block per plugin name, lazily, so each block ends at its own
            // first End marker; Replace removes every such block, which covers the several blocks
            // AddAutoPlay writes for one plugin.
            Regex rx = new Regex("<!--Start" + PlusName + "-->([\\s\\S]*?)<!--End" + PlusName + "-->", RegexOptions.IgnoreCase | RegexOptions.Multiline);
            // The line break that AddAutoPlay puts before the Start marker lies outside the match
            // and stays in the content.
            Content = rx.Replace(Content, "");
            rx = null;
            return Content;
        }

        /// <summary>
        /// 加入自动运行ASPX
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="PlusName"></param>
        /// <param name="Url"></param>
        /// <returns></returns>
        public static string AddAutoPlay(string Content, string PlusName, string Url)
        {
            // Appends a block at the end of the content, framed by Start and End comments carrying
            // PlusName so RemoveAutoPlay can find it later; the body runs Url through
            // Server.Execute on the server.
            Content = Content + "\r\n<!--Start" + PlusName + "-->\r\n";
            Content = Content + "<%Server.Execute(\"" + Url + "\");%>\r\n";
            Content = Content + "<!--End" + PlusName + "-->";
            return Content;
        }

        /// <summary>
        /// 完全卸载插件
        /// </summary>
        /// <param name="PlusModel"></param>
        public static void UnInstallPlus(Web.Model.Admin.Plus.Management PlusModel)
        {
            //删除目录菜单
            MenuClass MC = new MenuClass();
            // Removes the plugin's admin menu by its directory path before any files are touched.
            MC.PathDel(PlusModel.Path);//删除菜单

            // Domain sites, whose own web.config and Bin folder are cleaned as well as the main
            // site's.
            List<DoMain> LD = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
            string ManDir = Base.Fun.Management.RealManagementDirectory();
            string PlusDir = ManDir + "Plus/";
            // The plugin's install description is read now, while its folder still exists; every
            // later step that needs mdbname, dll, webconfig or autoplay reads it from here, and
            // the folder is deleted last.
            Base.Xml.XmlHelper xml = new Base.Xml.XmlHelper(PlusDir + PlusModel.Path + "/Install/ReadName.xml", "");
            string Mdb = xml.GetValue("mdbname");
            string Dll = xml.GetValue("dll");

            //处理所有网站Web.Config-------------START
            int Number = xml.GetNodeLength("webconfig");
            // Physical site root; each domain site's path is appended to it below.
            string WebPath = Base.Fun.Management.RealDirectory();

            // Web.config entries are removed only for list items marked isdel="1"; for each one,
            // the first con child's name and value form the key that, with the item's wz and name
            // attributes, selects what removeElement drops.
            if (Number > 0)
            {
                Base.Xml.Config XMLConfig = new Base.Xml.Config(WebPath + "web.config");
                Dictionary<string, string> configKey = new Dictionary<string, string>();
                for (int n = 0; n < Number; n++)
                {
                    // configKey is cleared on every pass so one item's key never carries into the
                    // next removal.
                    configKey.Clear();
                    if (xml.GetNodeLength("webconfig/list") > 0)
                    {
                        if (xml.GetAttributeValue("webconfig/list", n, "isdel").Equals("1"))
                        {
                            configKey.Add(xml.GetAttributeValue("webconfig/list", n, "con", 0, "name"), xml.GetValue("webconfig/list", n, "con", 0));
                            XMLConfig.removeElement(xml.GetAttributeValue("webconfig/list", n, "wz"), xml.GetAttributeValue("webconfig/list", n, "name"), configKey);
                        }
                    }
                }
                configKey.Clear();
                // Changes are saved once after all items are processed; the same edits are then
                // repeated for each domain site's own web.config.
                XMLConfig.saveConfigDoc();
                File.createfile("/web.config");
                foreach (DoMain MD in LD)
                {
                    // A fresh Config for each domain site, opened on that site's path under the
                    // main site directory.
                    XMLConfig = new Base.Xml.Config(WebPath + MD.Path + "web.config");
                    for (int n = 0; n < Number; n++)
                    {
                        configKey.Clear();
                        if (xml.GetNodeLength("webconfig/list") > 0)
                        {
                            if (xml.GetAttributeValue("webconfig/list", n, "isdel").Equals("1"))
                            {
                                configKey.Add(xml.GetAttributeValue("webconfig/list", n, "con", 0, "name"), xml.GetValue("webconfig/list", n, "con", 0));
                                XMLConfig.removeElement(xml.GetAttributeValue("webconfig/list", n, "wz"), xml.GetAttributeValue("webconfig/list", n, "name"), configKey);
                            }
                        }
                    }
                    configKey.Clear();
                    XMLConfig.saveConfigDoc();
                    File.createfile(int.Parse(MD.ID), MD.Path + "web.config");
                }
            }
            //处理所有网站Web.Config-------------END

            //处理自动运行文件-------------START
            Number = xml.GetNodeLength("autoplay");
            // Autoplay blocks are removed only when the description lists autoplay entries; they
            // are matched by PlusModel.PlusID, the same name Install used when adding them.
            if (Number > 0)
            {
                // The shared AutoPlay.aspx is read, stripped of this plugin's blocks and written
                // back whole.
                string AutoPlayContent = Base.IO.File.ReadFile(ManDir + "AdminFun/AutoPlay.aspx");
                AutoPlayContent = RemoveAutoPlay(AutoPlayContent, PlusModel.PlusID);
                Base.IO.File.createfile(AutoPlayContent, ManDir + "AdminFun/AutoPlay.aspx");
            }
            //处理自动运行文件-------------END
            xml.Dispose();

            //删除MDB文件
            string[] MdbList = Mdb.Split(',');
            // Split always returns at least one element, so this check always passes; blank names
            // from an empty or trailing-comma list are skipped inside the loop instead.
            if (MdbList.Length > 0)
            {
                Base.DataBase.DataBase DB = new Base.DataBase.DataBase();
                for (int m = 0; m < MdbList.Length; m++)
                {
                    if (MdbList[m].Trim().Length > 0)
                    {
                        // Each named database item is dropped, then its table record is removed
                        // through Mdb.
                        DB.DeleteMdb(MdbList[m].Trim());
                        Mdb M = new Mdb();
                        M.DelTableName(MdbList[m].Trim());
                    }
                }
                DB.Dispose();
            }
            //删除Bin中DLL文件
            if (Dll.Length > 0)
            {
                // Each DLL is deleted from the main site's Bin, from the management Bin only when
                // the management directory is the site root, and from every domain site's Bin.
                string[] DllList = Dll.Split(',');
                if (DllList.Length > 0)
                {
                    for (int m = 0; m < DllList.Length; m++)
                    {
                        File.DelFileNoDir("/Bin/" + DllList[m]);
                        if (Base.Fun.Management.GetDirectory().Equals("/"))
                        {
                            Base.IO.File.DelFileNoDir(ManDir + "Bin/" + DllList[m]);
                        }
                        foreach (DoMain MD in LD)
                        {
                            File.DelFileNoDir(MD.Path + "Bin/" + DllList[m]);
                        }
                    }
                }
            }
            //删除管理目录
            Base.IO.Dir.DelDir(PlusDir + PlusModel.Path);
            // After the management copy under Plus/ is removed, the site-level /Plus/ folder of
            // the same name is removed too.
            Dir.DelDir("/Plus/" + PlusModel.Path);
        }

        /// <summary>
        /// Uninstalls by record ID. It returns false when no record exists or its Path is empty,
        /// which keeps the folder deletions from targeting the Plus directory itself. Otherwise
        /// files and settings go first, then the record, and then Plus.js is rebuilt from the
        /// remaining records.
        /// </summary>
        public bool UnInstall(string ID)
        {
            bool State = false;
            Web.Model.Admin.Plus.Management PlusModel = PlusBLL.View(ID);
            if (PlusModel != null)
            {
                if (PlusModel.Path.Length > 0)
                {
                    Management.UnInstallPlus(PlusModel);
                    PlusBLL.Del(ID);
                    Management.CreateJs();
                    State = true;
                }
            }
            return State;
        }       

        /// <summary>
        /// 读取插件Javascript
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="NameList"></param>
        /// <param name="NamePass"></param>
        /// <returns></returns>
        public static string ReadJavascript(string Path, string NameList, string NamePass)
        {
            // Physical location of the plugin's install description, under the management
            // directory's Plus folder.
            string ManDir = Base.Fun.Management.RealManagementDirectory();
            string PlusDir = ManDir + "Plus/";
            Base.Xml.XmlHelper xml = new Base.Xml.XmlHelper(PlusDir + Path + "/Install/ReadName.xml", "");
            // Only plugins whose isautojs element has auto="1" produce data; otherwise the method
            // returns the encoding of an empty string.
            string AutoJs = xml.GetAttributeValue("isautojs", "auto");
            string xmlData = "";
            string PlusName = xml.GetValue("name");
            xml.Dispose();
            if (AutoJs.Equals("1"))
            {
                // The root element carries the plugin's display name and its folder path.
                xmlData = "<velbevio type=\"Plus\" name=\"" + PlusName + "\" plusname=\"" + Path + "\">";
                string[] NameArr = NameList.Split(',');
                string DataValue = "";
                for (int i = 0; i < NameArr.Length; i++)
                {
                    // Each listed field name is read from the current request; its value is
                    // URL-encoded with spaces as %20, so the item text holds no raw markup
                    // characters.
                    DataValue = Base.Fun.Fetch.getpost(NameArr[i]);

                    DataValue = HttpUtility.UrlEncode(DataValue).Replace("+", "%20");

                    // Wrapping both the list and the name in commas makes the test whole-word:
                    // with NamePass "pwd,key", "pwd" gets pass="true" but "pw" does not.
                    xmlData += "\r\n <item value=\"" + NameArr[i] + "\"" + (("," + NamePass + ",").Contains("," + NameArr[i] + ",") ? " pass=\"true\"" : "") + ">" + DataValue + "</item>";
                }
                xmlData += "</velbevio>";
            }
            // The whole fragment is encoded again as UTF-8 URL text, with + turned into %20.
            return HttpUtility.UrlEncode(xmlData, Encoding.UTF8).Replace("+", "%20");
        }

        /// <summary>
        /// 从ZIP插件包文件中自动安装插件（动态SQL）
        /// </summary>
        /// <param name="PlusFile"></param>
        /// <param name="ErrorMessage"></param>
        /// <returns></returns>
        public bool Install(string PlusFile, ref string ErrorMessage)
        {
            // Site root and management directory as physical paths; the random suffix names a
            // scratch folder under TemPlate for the unpacked package.
            string BasDir = Base.Fun.Management.RealDirectory();
            string ManDir = Base.Fun.Management.RealManagementDirectory();
            string DelGuid = "Plus_" + Base.Fun.fun.GetGuidRandom(5, "1");
            bool State = true;
            Web.Model.Admin.Plus.Management PlusModel = new Web.Model.Admin.Plus.Management();

            // An empty PlusFile skips unpacking; Path then stays empty and the method returns true
            // without installing anything.
            if (PlusFile.Length > 0)
            {
                Base.IO.ZipClass zip = new Base.IO.ZipClass();
                Base.IO.Dir.CheckDir(BasDir + "TemPlate/" + DelGuid);
                // The uploaded ZIP, given as a site-relative path, is unpacked into the scratch
                // folder and then deleted whatever the result.
                State = zip.UnZipFile(BasDir + PlusFile.TrimStart('/'), BasDir + "TemPlate/" + DelGuid);
                Base.IO.File.DelFile(BasDir + PlusFile.TrimStart('/'));
                if (State)
                {
                    List<string> Files = new List<string>();
                    // The package must hold exactly one folder under Admin/Plus/, and its name
                    // becomes the plugin path; with none or several, Path stays empty and no
                    // install step runs.
                    if (PlusModel.Path.Length == 0)
                    {
                        Files = Base.IO.Dir.ReadDir(BasDir + "TemPlate/" + DelGuid + "/Admin/Plus/");
                        if (Files.Count == 1)
                            PlusModel.Path = Files[0].ToString();
                    }
                    if (PlusModel.Path.Length > 0)
                    {
                        Base.Xml.XmlHelper xml = new Base.Xml.XmlHelper(BasDir + "TemPlate/" + DelGuid + "/Admin/Plus/" + PlusModel.Path + "/Install/ReadName.xml", "");
                        string Sql = xml.GetValue("sql");
                        // The packaged description is checked before any file is copied: database
                        // support first, then the minimum site version.
                        if (IsSqlVersion(Sql, ""))
                        {
                            string MinVer = Base.Fun.fun.IsZero(xml.GetValue("minver"));
                            SiteInfo S = new Web.UI.Admin.System.SiteInfo().GetInfo();

                            // Both versions are parsed as decimals, so "2.10" counts as 2.1 and is
                            // lower than "2.9".
                            if (double.Parse(S.VerSion) >= double.Parse(MinVer))
                            {
                                Files = Base.IO.Dir.ReadDir(BasDir + "TemPlate/" + DelGuid);
                                // Top-level package entries are copied: one equal to "admin" goes
                                // into the management directory, every other one into the
                                // same-named folder under the site root.
                                for (int i = 0; i < Files.Count; i++)
                                {
                                    if (Files[i].ToString().Equals("admin"))
                                    {
                                        Base.IO.Dir.CopyDir(BasDir + "TemPlate/" + DelGuid + "/Admin/", ManDir);
                                    }
                                    else
                                    {
                                        Base.IO.Dir.CopyDir(BasDir + "TemPlate/" + DelGuid + "/" + Files[i].ToString(), BasDir + Files[i].ToString());
                                    }
                                }
                                Files.Clear();
                            }
                            else
                            {
                                ErrorMessage = "错误：主程序版本[" + S.VerSion + "]比插件要求版本[" + MinVer + "]低。";
                                State = false;
                            }
                        }
                        else
                        {
                            ErrorMessage = "错误：插件支持的数据库版本与当前不符。";
                            State = false;
                        }
                        xml.Dispose();
                    }
                }
                // Runs whether or not the checks passed: all unpacked file paths are handed to
                // DoMain.CreateConSole before the scratch folder is deleted.
                List<string> TemFiles = Base.IO.Dir.ReadDirFile(BasDir + "TemPlate/" + DelGuid, "/", true, "*.*");
                Web.UI.Admin.WebIIS.DoMain.CreateConSole(BasDir, "", TemFiles);
                Base.IO.Dir.DelDir(BasDir + "TemPlate/" + DelGuid);
            }
            // The second phase works on the copied files in the management Plus folder and runs
            // only when a path was found and every check passed.
            if (PlusModel.Path.Length > 0)
            {
                if (State)
                {
                    //安装插件部分开始
                    string PlusDir = ManDir + "Plus/";
                    // The description is read from its installed location, since the scratch copy
                    // is already gone.
                    Base.Xml.XmlHelper xml = new Base.Xml.XmlHelper(PlusDir + PlusModel.Path + "/Install/ReadName.xml", "");
                    PlusModel.Title = xml.GetValue("name");
                    PlusModel.Content = xml.GetValue("content");
                    PlusModel.Version = xml.GetValue("version");
                    PlusModel.PlusID = xml.GetValue("plusid");
                    PlusModel.FieldCall = xml.GetValue("fieldcall");
                    // JsAuto comes from the auto attribute of isautojs, normalized through IsZero;
                    // CreateJs later lists only plugins where it is "1".
                    PlusModel.JsAuto = Base.Fun.fun.IsZero(xml.GetAttributeValue("isautojs", "auto"));
                    string Dll = xml.GetValue("dll");
                    // isexist decides between a fresh install and a reinstall or upgrade; when it
                    // is true, the existing record is reloaded by the ID left in PlusModel.
                    bool PlusIsExist = PlusBLL.isexist(ref PlusModel);
                    // Previously installed version, kept as "0" for a fresh install; it is the
                    // lower bound for the upgrade scripts to run.
                    string ReVersion = "0";
                    if (!PlusIsExist)
                    {
                        PlusBLL.Add(ref PlusModel);
                    }
                    else
                    {
                        PlusModel = PlusBLL.View(PlusModel.ID);
                        // The old version is saved before the fields are overwritten from the new
                        // description; the record is then updated in place.
                        ReVersion = PlusModel.Version;
                        PlusModel.Title = xml.GetValue("name");
                        PlusModel.Content = xml.GetValue("content");
                        PlusModel.Version = xml.GetValue("version");
                        PlusModel.PlusID = xml.GetValue("plusid");
                        PlusModel.FieldCall = xml.GetValue("fieldcall");
                        PlusModel.JsAuto = Base.Fun.fun.IsZero(xml.GetAttributeValue("isautojs", "auto"));
                        PlusBLL.UpdateVerSion(PlusModel);
                    }

                    //生成菜单
                    int MenuNumber = xml.GetNodeLength("menu");
                    Web.Model.Admin.Manager.MenuClass ModelM = new Web.Model.Admin.Manager.MenuClass();
                    MenuFiles ModelF = null;
                    // The plugin's menu sits under the plugins parent menu and is marked as shown
                    // and as a system menu.
                    ModelM.Pid = MenuClass.GetPlusID();
                    ModelM.Name = PlusModel.Title;
                    ModelM.DirectoryName = PlusModel.Path;
                    ModelM.Ishow = "1";
                    ModelM.Issys = "1";
                    MenuClass MenuM = new MenuClass();
                    // && binds tighter than ||: on a reinstall whose menu directory already exists
                    // nothing is added; otherwise a new menu is added, and if that fails State
                    // ends false.
                    if (PlusIsExist && MenuM.DirectoryNameIsExist(ModelM.DirectoryName) || MenuM.Add(ref ModelM))
                    {
                        // 重装、升级时菜单已有，用已有菜单的ID
                        string Fid = Base.Fun.fun.pnumeric(ModelM.Id) ? ModelM.Id : new Web.BLL.Admin.Manager.MenuClass().GetDirectoryNameID(ModelM.DirectoryName);
                        if (Base.Fun.fun.pnumeric(Fid))
                        {
                            if (MenuNumber > 0)
                            {
                                ModelF = new MenuFiles();
                                Web.Model.Admin.Manager.MenuFiles ModelFile = null;
                                for (int m = 0; m < MenuNumber; m++)
                                {
                                    ModelFile = new Web.Model.Admin.Manager.MenuFiles();
                                    ModelFile.Mcid = Fid;
                                    ModelFile.FileName = xml.GetAttributeValue("menu/list", m, "name");
                                    ModelFile.Url = xml.GetAttributeValue("menu/list", m, "url");
                                    ModelFile.Ishow = Base.Fun.fun.IsZero(xml.GetAttributeValue("menu/list", m, "show"));
                                    ModelFile.Issys = "1";
                                    // A menu file is added only when no file of the same name
                                    // exists under this menu, so reinstalling does not duplicate
                                    // entries.
                                    if (ModelF.GetFileNameCount(ModelFile.Mcid, ModelFile.FileName) <= 0)
                                        ModelF.Add(ref ModelFile);
                                }
                            }

                            int WebConfigNumber = xml.GetNodeLength("webconfig");

                            //处理总Web.Config文件
                            if (WebConfigNumber > 0)
                            {
                                Base.Xml.Config XMLFile = new Base.Xml.Config(BasDir + "web.config");
                                Dictionary<string, string> configKey = new Dictionary<string, string>();
                                string K1 = "", K2 = "";
                                for (int n = 0; n < WebConfigNumber; n++)
                                {
                                    // XPath positions start at 1, so list item n is addressed as
                                    // [n + 1] to count its con children.
                                    int Number = xml.GetNodeListLength("(webconfig/list)[" + (n + 1) + "]/con");
                                    if (Number > 0)
                                    {
                                        configKey.Clear();
                                        for (int n1 = 0; n1 < Number; n1++)
                                        {
                                            // K1 and K2 take the first con's name and value;
                                            // modifyElement receives them separately along with
                                            // the full key set of all con children.
                                            if (n1 == 0)
                                            {
                                                K1 = xml.GetAttributeValue("webconfig/list", n, "con", n1, "name");
                                                K2 = xml.GetValue("webconfig/list", n, "con", n1);
                                            }
                                            // Dictionary.Add throws on a repeated con name; that
                                            // exception is raised outside the try block below and
                                            // propagates out of Install.
                                            configKey.Add(xml.GetAttributeValue("webconfig/list", n, "con", n1, "name"), xml.GetValue("webconfig/list", n, "con", n1));
                                        }
                                        XMLFile.modifyElement(xml.GetAttributeValue("webconfig/list", n, "wz"), xml.GetAttributeValue("webconfig/list", n, "name"), K1, K2, configKey);
                                    }
                                }
                                configKey.Clear();
                                XMLFile.saveConfigDoc();
                                File.createfile("/web.config");
                                //处理多站Web.Config文件
                                List<DoMain> LD = Web.UI.Admin.WebIIS.DoMain.ViewDataTable();
                                string[] DllList = new string[0];
                                // An empty dll value leaves DllList empty so no copy runs; DLLs
                                // are copied only when the description has webconfig nodes, since
                                // this code sits inside that branch.
                                if (Dll.Length > 0)
                                    DllList = Dll.Split(',');

                                if (Base.Fun.Management.GetDirectory().Equals("/"))
                                {
                                    for (int m = 0; m < DllList.Length; m++)
                                    {
                                        // DLLs are copied from the site Bin into the management
                                        // Bin only when the management directory is the site root.
                                        Base.IO.File.CopyFile(BasDir + "Bin/" + DllList[m], ManDir + "/Bin/" + DllList[m]);
                                    }
                                }
                                // Each domain site gets the DLLs in its own Bin and the same
                                // web.config edits, saved to its own file.
                                foreach (DoMain MD in LD)
                                {
                                    for (int m = 0; m < DllList.Length; m++)
                                    {
                                        Base.IO.File.CopyFile(BasDir + "Bin/" + DllList[m], BasDir + MD.Path + "/Bin/" + DllList[m]);
                                        File.createfile(int.Parse(MD.ID), MD.Path + "/Bin/" + DllList[m]);
                                    }
                                    XMLFile = new Base.Xml.Config(BasDir + MD.Path + "web.config");
                                    for (int n = 0; n < WebConfigNumber; n++)
                                    {
                                        int Number = xml.GetNodeListLength("(webconfig/list)[" + (n + 1) + "]/con");
                                        if (Number > 0)
                                        {
                                            configKey.Clear();
                                            for (int n1 = 0; n1 < Number; n1++)
                                            {
                                                if (n1 == 0)
                                                {
                                                    K1 = xml.GetAttributeValue("webconfig/list", n, "con", n1, "name");
                                                    K2 = xml.GetValue("webconfig/list", n, "con", n1);
                                                }
                                                configKey.Add(xml.GetAttributeValue("webconfig/list", n, "con", n1, "name"), xml.GetValue("webconfig/list", n, "con", n1));
                                            }

                                            XMLFile.modifyElement(xml.GetAttributeValue("webconfig/list", n, "wz"), xml.GetAttributeValue("webconfig/list", n, "name"), K1, K2, configKey);
                                        }
                                    }
                                    configKey.Clear();
                                    XMLFile.saveConfigDoc();
                                    File.createfile(int.Parse(MD.ID), MD.Path + "web.config");
                                }
                            }
                            //处理自动运行-----------------START
                            int NumberAutoPlay = xml.GetNodeLength("autoplay");
                            // One marked block is appended per autoplay entry, all named by
                            // PlusID, so RemoveAutoPlay can strip them together; each URL is
                            // prefixed with "../".
                            if (NumberAutoPlay > 0)
                            {
                                string AutoPlayContent = Base.IO.File.ReadFile(ManDir + "AdminFun/AutoPlay.aspx");
                                for (int i = 0; i < NumberAutoPlay; i++)
                                {
                                    AutoPlayContent = AddAutoPlay(AutoPlayContent, PlusModel.PlusID, "../" + xml.GetAttributeValue("autoplay/list", i, "url"));
                                }
                                Base.IO.File.createfile(AutoPlayContent, ManDir + "AdminFun/AutoPlay.aspx");
                            }
                            //处理自动运行-----------------END
                        }
                        // Database and script steps run inside this try, so a failure is logged
                        // and State becomes false; files, menus and config changes already made
                        // are not undone.
                        try
                        {
                            string Content = "";
                            //存储SQL的XML文件，删除之前
                            if (PlusIsExist)
                            {
                                double fileVer = 0;
                                // Upgrade scripts are named by version, such as 1.1.syxml; each
                                // runs when its version is above the old one and not above the new
                                // one. From 1.0 to 1.2, files 1.1 and 1.2 run and 1.0 does not.
                                List<string> fileList = Base.IO.Dir.ReadDirFile(PlusDir + PlusModel.Path + "/Install/Upgrade/", "*.syxml");
                                if (fileList.Count > 0)
                                {
                                    for (int i = 0; i < fileList.Count; i++)
                                    {
                                        fileVer = 0;
                                        // A file name that is not a number parses to 0 and is
                                        // skipped whenever the old version is 0 or more.
                                        double.TryParse(Base.Fun.fun.Replace(fileList[i].ToString(), ".syxml", ""), out fileVer);
                                        if (double.Parse(ReVersion) < fileVer && double.Parse(PlusModel.Version) >= fileVer)
                                        {
                                            Content = Base.IO.File.ReadFile(PlusDir + PlusModel.Path + "/Install/Upgrade/" + fileList[i]);
                                            // The script content is applied through DataWordType
                                            // twice, once for structure and once for values.
                                            Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", Content);
                                            Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", Content);
                                        }
                                    }
                                }
                                //存储ASPX的文件，删除之前
                                fileList = Base.IO.Dir.ReadDirFile(PlusDir + PlusModel.Path + "/Install/Upgrade/", "*.aspx");
                                if (fileList.Count > 0)
                                {
                                    string ManagementDier = Base.Fun.Management.GetManagementDirectory();
                                    for (int i = 0; i < fileList.Count; i++)
                                    {
                                        fileVer = 0;
                                        double.TryParse(Base.Fun.fun.Replace(fileList[i].ToString(), ".aspx", ""), out fileVer);
                                        if (double.Parse(ReVersion) < fileVer && double.Parse(PlusModel.Version) >= fileVer)
                                        {
                                            // Matching upgrade pages run in the current request
                                            // through Server.Execute, using the virtual management
                                            // path rather than the physical one.
                                            HttpContext.Current.Server.Execute(ManagementDier + "Plus/" + PlusModel.Path + "/Install/Upgrade/" + fileList[i]);
                                        }
                                    }
                                }
                                // The whole Upgrade folder is deleted afterwards, so these scripts
                                // cannot run again on a later reinstall.
                                Base.IO.Dir.DelDir(PlusDir + PlusModel.Path + "/Install/Upgrade/");
                            }
                            else
                            {
                                // On a fresh install the structure script runs once, and the
                                // delete is attempted whether or not the file was there.
                                if (Base.IO.File.isexist(PlusDir + PlusModel.Path + "/Install/AutoSql.syxml"))
                                {
                                    Content = Base.IO.File.ReadFile(PlusDir + PlusModel.Path + "/Install/AutoSql.syxml");
                                    Base.DataBase.DataWordType.XmlToDataBase("VelbeVio", Content);
                                }
                                Base.IO.File.DelFile(PlusDir + PlusModel.Path + "/Install/AutoSql.syxml");
                                // Each install page in Install/ is executed and deleted right
                                // after, so if one throws, it stays on disk while the pages before
                                // it are already gone.
                                List<string> InstallFileList = Base.IO.Dir.ReadDirFile(PlusDir + PlusModel.Path + "/Install/", "", false, "*.aspx");
                                for (int i = 0; i < InstallFileList.Count; i++)
                                {
                                    HttpContext.Current.Server.Execute(Base.Fun.Management.GetManagementDirectory() + "Plus/" + PlusModel.Path + "/Install/" + InstallFileList[i]);
                                    Base.IO.File.DelFile(PlusDir + PlusModel.Path + "/Install/" + InstallFileList[i]);
                                }


                                // Initial data is applied, and the returned map of table name to
                                // values drives the follow-up creation of style modules and
                                // database items.
                                Dictionary<string, List<string>> TableList = Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", Base.IO.File.ReadFile(PlusDir + PlusModel.Path + "/Install/AutoTableValue.xml"));
                                if (TableList.ContainsKey("tem_tem_stylemodule"))
                                {
                                    StyleModule CreateStyleM = new StyleModule();
                                    foreach (string s in TableList["tem_tem_stylemodule"])
                                    {
                                        CreateStyleM.ViewCreate(s);
                                    }
                                }
                                if (TableList.ContainsKey("tem_mdb_list"))
                                {
                                    foreach (string s in TableList["tem_mdb_list"])
                                    {
                                        Mdb.Create(s);
                                    }
                                }
                                Mdb M = new Mdb();
                                // Mdb.CreateJS runs once after any items are created; the value
                                // file is then deleted.
                                M.CreateJS();
                                Base.IO.File.DelFile(PlusDir + PlusModel.Path + "/Install/AutoTableValue.xml");
                            }
                            //生成JS
                            Management.CreateJs();
                        }
                        catch (Exception er)
                        {
                            // The error is written to the log and the install reports failure to
                            // the caller.
                            Base.Error.Error.WriteError(er);
                            State = false;
                        }
                    }
                    else
                    {
                        // Reached when the menu could not be added; none of the try block runs.
                        State = false;
                    }
                    xml.Dispose();
                }
            }

            return State;
        }

        /// <summary>
        /// 更新SQL数据并获取存储过程执行条数
        /// </summary>
        /// <param name="Content"></param>
        /// <param name="SplitString"></param>
        /// <returns></returns>
        private static List<string> UpdateSql(string Content, char[] SplitString)
        {
            // Runs SQL taken from either plain text or a per-database XML document and returns the
            // IDs or counts the statements produce.
            List<string> LS = new List<string>();
            using (Base.Conn.Database Conn = new Base.Conn.Database())
            {
                string SQL = "";
                string IsRun = "";
                // Content counts as XML only when it has angle brackets and an XML declaration;
                // otherwise the whole text is taken as SQL.
                if (Content.Contains("<") && Content.Contains(">") && Content.Contains("<?xml "))
                {
                    Base.Xml.XmlHelper xml = new Base.Xml.XmlHelper("", Content);
                    // The database type of the open connection selects which section of the
                    // document is used.
                    switch (Conn.GetSQL())
                    {
                        case DataBaseType.Access:
                            // Access reads each access/sql node separately; the nodes run one by
                            // one only when SplitString is null, and SQL is reset after each, so
                            // the shared step below then has nothing left to run.
                            int SqlListCc = xml.GetNodeListLength("access/sql");
                            if (SqlListCc > 0)
                            {
                                for (int kk = 0; kk < SqlListCc; kk++)
                                {
                                    SQL = xml.GetValue("access/sql", kk);
                                    // When SplitString is given, nothing runs here, and SQL keeps
                                    // the last node read, which then goes through the split step.
                                    if (!string.IsNullOrEmpty(SQL) && SplitString == null)
                                    {
                                        if (SQL.Trim().StartsWith("insert", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            // Insert statements go through GetNewID and their
                                            // result text is collected; other statements are
                                            // executed without collecting a result.
                                            IsRun = Conn.GetNewID(SQL).ToString();
                                            if (IsRun.Length > 0)
                                            {
                                                LS.Add(IsRun);
                                            }
                                        }
                                        else
                                        {
                                            Conn.ExeSql(SQL);
                                        }
                                        SQL = "";
                                    }
                                }
                            }
                            break;
                        // The other databases take one element's whole text; SQL Server and any
                        // unlisted type use the sql element.
                        case DataBaseType.Oracle:
                            SQL = xml.GetValue("oracle");
                            break;
                        case DataBaseType.SQLite:
                            SQL = xml.GetValue("sqlite");
                            break;
                        case DataBaseType.MySql:
                            SQL = xml.GetValue("mysql");
                            break;
                        default:
                            SQL = xml.GetValue("sql");
                            break;
                    }
                    xml.Dispose();
                }
                else
                {
                    SQL = Content;
                }

                if (!string.IsNullOrEmpty(SQL))
                {
                    if (SplitString != null)
                    {
                        // Empty pieces between separators are dropped; each piece starting with
                        // insert, ignoring case, adds its GetValue result, and the others only
                        // execute.
                        string[] SqlList = SQL.Split(SplitString, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string SqlString in SqlList)
                        {
                            if (SqlString.StartsWith("insert", StringComparison.InvariantCultureIgnoreCase))
                            {
                                IsRun = Conn.GetValue(SqlString).ToString();
                                if (IsRun.Length > 0)
                                {
                                    LS.Add(IsRun);
                                }
                            }
                            else
                            {
                                Conn.ExeSql(SqlString);
                            }
                        }
                    }
                    else
                    {
                        // Without a separator the whole SQL goes to GetRowCount, and its result
                        // text is added as a single entry.
                        IsRun = Conn.GetRowCount(SQL).ToString();
                        if (IsRun.Length > 0)
                        {
                            LS.Add(IsRun);
                        }
                    }
                }
            }
            return LS;
        }
    }
}
