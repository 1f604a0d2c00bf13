/*
 * Manages domain and site records for an admin backend through the BLL DoMain class: it checks,
 * inserts, updates, deletes and toggles records, and can set up IIS sites and folders when a
 * record is added. When a record is added it can also copy site files from the server root and
 * edit the new site's Web.Config. Several static helpers map between physical site paths and
 * domain URLs by picking, among active records with IsDoMain "1", the one whose prefix has the
 * most '/'-separated segments. FTP work is queued rather than done inline: the CreateConSole
 * overloads build a key:"value" job string, encrypt it, write it under FtpFile/ and start
 * Bin/FtpCmd.exe with the web path and that file. FtpFile consumes such a job's content: it
 * decrypts and parses it, runs the upload or delete with retries, and then records or clears the
 * matching FtpLog entry.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Base.Fun;
using Base.Log;
using Base.Xml;
using Base.Ftp;
using Base.IO;
using Base.IIS;
using Base.Process;

using Web.Model.Admin.WebIIS;
using Web.UI.Admin.System;

using Web.UI.Admin.NoTable;

namespace Web.UI.Admin.WebIIS
{
    using Config = Base.Xml.Config;
    /// <summary>
    /// 域名管理
    /// </summary>
    public class DoMain
    {
        #region 域名管理

        /// <summary>
        /// 域名管理
        /// </summary>
        private Web.BLL.Admin.WebIIS.DoMain DoMainBLL = new Web.BLL.Admin.WebIIS.DoMain();

        /// <summary>
        /// 添加验证
        /// </summary>
        public bool AddTrue(Web.Model.Admin.WebIIS.DoMain DMModel)
        {
            // Returns whatever the BLL reports: ExistID is used when fun.pnumeric accepts the
            // model's ID, and Exist otherwise. In both cases a count above zero gives true, so
            // true means a match was found and not that adding may go ahead.
            bool re = true;
            if (fun.pnumeric(DMModel.ID))
            {
                re = DoMainBLL.ExistID(DMModel) > 0;
            }
            else
            {
                re = DoMainBLL.Exist(DMModel) > 0;
            }
            return re;
        }

        /// <summary>
        /// 快速创建站点
        /// </summary>
        /// <param name="path"></param>
        /// <param name="webname"></param>
        /// <param name="srvip"></param>
        /// <param name="domainname"></param>
        /// <param name="post"></param>
        /// <param name="UserName"></param>
        /// <param name="DoMain"></param>
        /// <param name="UserPassWord"></param>
        /// <returns></returns>
        public static bool CreateSite(string path, string webname, string srvip, string domainname, string post, string UserName, string DoMain, string UserPassWord)
        {
            // The caller's path goes through Management.RealDirectory(path) first, and the result
            // is the Re property read straight after constructing addsite; nothing else is called
            // on the instance.
            addsite addsiteinfo = new addsite(Management.RealDirectory(path), webname, srvip, domainname, post, UserName, DoMain, UserPassWord);

            return addsiteinfo.Re;
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void Modiy(Web.Model.Admin.WebIIS.DoMain DoMainModel)
        {
            DoMainBLL.Update(DoMainModel);
        }

        /// <summary>
        /// 添加
        /// </summary>
        public bool Add(ref Web.Model.Admin.WebIIS.DoMain DoMainModel)
        {
            // bl is the result and becomes false only when the insert yields no usable ID or the
            // IIS site step fails. The model is passed by ref because the inserted model returned
            // by the BLL replaces the caller's reference.
            bool bl = true;

            // The log entry is written before any check, so a call later rejected by IsSubPath is
            // still logged.
            Log.Add(1, "WebIIS_DoMain");

            Setup Set = new Setup();
            Web.Model.Admin.WebIIS.Setup Setting = Set.view();

            bool Re = true;
            bool IsCreateWeb = true;

            // Normalizes the path to forward slashes with one leading and one trailing slash, e.g.
            // "site\\a" becomes "/site/a/". The concatenations below, such as Path + "Bin" and
            // Path + "404.html", depend on that trailing slash.
            DoMainModel.Path = DoMainModel.Path.Replace("\\", "/");
            if (!DoMainModel.Path.StartsWith("/")) DoMainModel.Path = "/" + DoMainModel.Path;
            if (!DoMainModel.Path.EndsWith("/")) DoMainModel.Path = DoMainModel.Path + "/";

            // A path with a ".." segment is rejected here, before any folder, IIS site or record
            // is created, and false is returned.
            if (!IsSubPath(DoMainModel.Path)) return false;

            string ServerDir = Management.RealDirectory();

            Dir.CheckDir(ServerDir + DoMainModel.Path);

            // The same host IP is used for site creation, for the rollback delete and for the
            // redirect, so all three address the same IIS binding.
            string SrvIp = fun.GetHostIp();

            //是否快速创建IIS站点
            if (Setting.IsCreate.Equals("1") && DoMainModel.IsDoMain != "1")
            {
                // Site creation runs only when Setup.IsCreate is "1" and the record is not
                // IsDoMain "1". The path is turned back into backslashes for CreateSite, and if
                // creation fails the record is never inserted.
                IsCreateWeb = CreateSite(DoMainModel.Path.Replace("/", "\\"), DoMainModel.WebName, SrvIp,
                    DoMainModel.DoMainName,
                    Setting.PostValue, Setting.UserName, Setting.DoMain, Setting.UserPassWord);

                Re = IsCreateWeb;
            }

            if (Re)
            {
                // Success of the insert is judged only by whether the returned model carries an ID
                // that fun.pnumeric accepts.
                DoMainModel = DoMainBLL.Insert(DoMainModel);

                // Rollback after a failed insert: the condition repeats the creation test, so only
                // an IIS site made by this call is removed.
                if (!fun.pnumeric(DoMainModel.ID))
                {
                    bl = false;

                    if (Setting.IsCreate.Equals("1") && DoMainModel.IsDoMain != "1")
                    {
                        //是否快速创建IIS站点
                        if (IsCreateWeb)
                        {
                            // The IIS call runs only when beginIMP returns true, and endIMP is
                            // called afterwards in either case. The site name goes through
                            // fun.FNoSql, just as in Del.
                            imp CreWeb = new imp(Setting.UserName, Setting.UserPassWord, Setting.DoMain);
                            if (CreWeb.beginIMP())
                            {
                                getiisinfo iis = new getiisinfo();
                                iis.DeleteWebSiteByName(fun.FNoSql(DoMainModel.WebName),
                                                                  SrvIp);
                            }
                            CreWeb.endIMP();
                        }
                    }
                }
                else
                {

                    //创建目录
                    Dir.CheckDir(ServerDir + DoMainModel.Path);

                    // Records with IsDoMain "1" get only their folder. All other records get a
                    // site skeleton copied from the server root: Bin, the DefaultReWriter page,
                    // Web.Config and the 404 and 500 pages.
                    if (DoMainModel.IsDoMain != "1")
                    {
                        //创建目录
                        Dir.CheckDir(ServerDir + DoMainModel.Path + "Bin");
                        Dir.CheckDir(ServerDir + DoMainModel.Path + "Plus");
                        Dir.CheckDir(ServerDir + DoMainModel.Path + "Plus/DefaultReWriter");

                        // Plus/DefaultReWriter is created just above so that this copy target
                        // already exists.
                        Base.IO.File.CopyFile(ServerDir + "Plus/DefaultReWriter/DefaultReWriter.aspx", ServerDir + DoMainModel.Path + "Plus/DefaultReWriter/");

                        Dir.CopyDir(ServerDir + "Bin/", ServerDir + DoMainModel.Path + "Bin");

                        DelFile.CreateDoMainDelFile(ServerDir + DoMainModel.Path + "Bin");
                        //复制WEB.Conig文件
                        Base.IO.File.CopyFile(ServerDir + "Web.Config", ServerDir + DoMainModel.Path);
                        //处理找不到页的方法
                        Base.IO.File.CopyFile(ServerDir + "404.html", ServerDir + DoMainModel.Path);
                        //处理服务器错误页方法
                        Base.IO.File.CopyFile(ServerDir + "500.html", ServerDir + DoMainModel.Path);

                        //是否快速创建IIS站点
                        if (Setting.IsCreate.Equals("1"))
                        {
                            imp CreWeb = new imp(Setting.UserName, Setting.UserPassWord, Setting.DoMain);
                            if (CreWeb.beginIMP())
                            {
                                //创建重定向
                                getiisinfo iis = new getiisinfo();
                                try
                                {
                                    // The server root is trimmed of trailing '/' or '\\' and
                                    // converted to backslashes before HttpRedirect. Any exception
                                    // is caught and discarded, so a failed redirect does not stop
                                    // the Web.Config edits that follow.
                                    iis.HttpRedirect(ServerDir.TrimEnd('/').TrimEnd('\\').Replace("/", "\\"), SrvIp, DoMainModel.Path, DoMainModel.DoMainName);
                                }
                                catch (Exception ex)
                                {
                                    ex.ToString();
                                }
                            }
                            CreWeb.endIMP();
                        }

                        // The depth is the count of path segments, e.g. "/a/b/" gives 2; it is
                        // written into the copied Web.Config as HtmlPathDepth.
                        int DirDepth = DirNum(DoMainModel.Path);

                        //修改当前域名下的级数
                        Config config = new Config(ServerDir + DoMainModel.Path + "/Web.Config");
                        config.modifyElement("HtmlPathDepth", DirDepth.ToString());
                        // FtpFile is set to "1" only when FTP IP, user and password are all
                        // non-empty, which is the same test that decides below whether an upload
                        // is queued.
                        config.modifyElement("FtpFile", !string.IsNullOrEmpty(DoMainModel.FtpIP) && !string.IsNullOrEmpty(DoMainModel.FtpUName) && !string.IsNullOrEmpty(DoMainModel.FtpUPass) ? "1" : "0");
                        config.saveConfigDoc();
                        config = null;
                    }

                    // This queues an upload of the whole new folder (IsDir and IsCreate are true).
                    // Like the ID-based overload, it is queued only when IP, user and password are set.
                    if (!string.IsNullOrEmpty(DoMainModel.FtpIP) && !string.IsNullOrEmpty(DoMainModel.FtpUName) && !string.IsNullOrEmpty(DoMainModel.FtpUPass))
                        CreateConSole(ServerDir, DoMainModel.FtpIP, DoMainModel.FtpUName, DoMainModel.FtpUPass, DoMainModel.FtpPort, DoMainModel.FtpPassive, DoMainModel.FtpPath, true, true, DoMainModel.DelSourceFile == "1" ? true : false, DoMainModel.Path, DoMainModel.Path);
                }
            }
            else
            {
                // IIS creation failed, so no record is inserted and no folders beyond the first
                // one are made.
                bl = false;
            }

            return bl;
        }

        /// <summary>
        /// URL重写路径的级数
        /// </summary>
        /// <param name="path"></param>
        public static int DirNum(string path)
        {
            // Separators are normalized and edge slashes trimmed before counting, e.g. "\\a\\b\\"
            // becomes "a/b", which splits into 2 parts.
            path = path.Replace("\\", "/");
            path = path.Replace("//", "/");
            path = path.Trim('/');

            // A path with no inner slash counts as depth 1, so "/a/" and "/" (trimmed to "") both
            // give 1.
            int depth = 0;
            if (path.Contains("/"))
            {
                depth = path.Split('/').Length;
            }
            else
            { depth = 1; }

            return depth;
        }

        /// <summary>
        /// 目录是否位于站点根目录之下
        /// </summary>
        private static bool IsSubPath(string path)
        {
            // A null path counts as unsafe; the empty segments produced by leading or trailing
            // slashes pass.
            if (path == null) return false;
            foreach (string part in path.Replace("\\", "/").Split('/'))
            {
                // A segment is rejected when it contains ".." and is made only of dots and
                // trailing spaces, e.g. "..", "..." or ".. ". A name such as "a..b" or "..a" still
                // passes because trimming leaves characters behind.
                if (part.Contains("..") && part.TrimEnd(' ', '.').Length == 0) return false;
            }
            return true;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        public bool Del(string id)
        {
            // If Read finds no record, nothing is deleted and true is returned.
            bool bl = true;

            Log.Add(3, "WebIIS_DoMain");

            // The record is read before the delete so that its WebName and Path are still
            // available for the IIS and file cleanup.
            Web.Model.Admin.WebIIS.DoMain DMModel = DoMainBLL.Read(id);

            if (DMModel != null)
            {
                if (DoMainBLL.Delete(id) > 0)
                {
                    #region 删除IIS站点

                    // IIS cleanup runs only after the row has been deleted. If beginIMP fails, the
                    // result is false even though the record is already gone.
                    Setup Set = new Setup();

                    Web.Model.Admin.WebIIS.Setup SetModel = Set.view();

                    imp CreWeb = new imp(SetModel.UserName, SetModel.UserPassWord, SetModel.DoMain);
                    if (CreWeb.beginIMP())
                    {
                        getiisinfo iis = new getiisinfo();

                        #region 删除网站
                        // The site is removed by its fun.FNoSql-processed name on this host's IP,
                        // the same key that Add uses for its rollback.
                        iis.DeleteWebSiteByName(fun.FNoSql(DMModel.WebName), fun.GetHostIp());
                        #endregion

                        #region 删除网站重定向
                        try
                        {
                            // HttpRedirect is called for the record's path with an empty domain;
                            // exceptions are caught and discarded so that file cleanup still runs.
                            iis.HttpRedirect(Management.RealDirectory().TrimEnd('\\').TrimEnd('/'), fun.GetHostIp(), DMModel.Path, "");
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                        }
                        #endregion

                        if (IsSubPath(DMModel.Path))
                        {
                            // Hold and Reload wrap the removal of Bin, the 404 and 500 pages and
                            // Web.Config. The site folder itself and any other files stay, and
                            // nothing is removed when the stored path fails IsSubPath.
                            ConfigWrite.Hold();
                            Dir.DelDir(Management.RealDirectory() + DMModel.Path + "Bin");

                            Base.IO.File.DelFile(Management.RealDirectory() + DMModel.Path + "404.html");

                            Base.IO.File.DelFile(Management.RealDirectory() + DMModel.Path + "500.html");

                            Base.IO.File.DelFile(Management.RealDirectory() + DMModel.Path + "Web.Config");
                            ConfigWrite.Reload();
                        }
                    }
                    else
                    { bl = false; }
                    // endIMP is called whether or not beginIMP succeeded.
                    CreWeb.endIMP();

                    #endregion
                }
                else
                { bl = false; }
            }

            return bl;
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        public void StatusModiy(string id, string status)
        {
            DoMainBLL.SetStatus(status, id);
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string StatusFun(string id)
        {
            // Toggles a site: returns the new status ("0" or "1"), or "" when no record exists or
            // the IIS call reports failure.
            Log.Add(4, "WebIIS_DoMain");

            string result = "";

            // A site whose status is "1" is asked to "Stop"; any other status leads to "Start".
            string MName = "Start";

            Web.Model.Admin.WebIIS.DoMain DMModel = DoMainBLL.Read(id);

            if (DMModel == null) return result;

            if (DMModel.Status.Equals("1"))
            {
                MName = "Stop";
            }

            Setup Set = new Setup();

            Web.Model.Admin.WebIIS.Setup SetModel = Set.view();


            // The mainsite record, or a setup missing any IIS credential, skips IIS and only flips
            // the stored flag. DMModel still holds the old status, so "1" yields "0" and anything
            // else yields "1".
            if (DMModel.DoMainName != "mainsite" && !string.IsNullOrEmpty(SetModel.UserName) && !string.IsNullOrEmpty(SetModel.UserPassWord) && !string.IsNullOrEmpty(SetModel.DoMain))
            {

                imp CreWeb = new imp(SetModel.UserName, SetModel.UserPassWord, SetModel.DoMain);
                if (CreWeb.beginIMP())
                {
                    getiisinfo iis = new getiisinfo();

                    // The stored status changes only when WebSiteStatus returns true; otherwise
                    // the record is unchanged and "" is returned.
                    if (iis.WebSiteStatus(fun.FNoSql(DMModel.WebName), fun.GetHostIp(), MName))
                    {
                        DoMainBLL.SetStatus(DMModel.Status.Equals("1") ? "0" : "1", id);
                        result = DMModel.Status == "1" ? "0" : "1";
                    }
                    CreWeb.endIMP();
                }
            }
            else
            {
                {
                    DoMainBLL.SetStatus(DMModel.Status.Equals("1") ? "0" : "1", id);
                    result = DMModel.Status == "1" ? "0" : "1";
                }
            }
            return result;
        }

        /// <summary>
        /// 查看
        /// </summary>
        public Web.Model.Admin.WebIIS.DoMain view(string id)
        {
            return DoMainBLL.Read(id);
        }

        public string ViewList(string webname, string doaminname, string path)
        {
            // The page size comes from SiteInfo, and the three filters are passed to the BLL
            // unchanged.
            return DoMainBLL.View(SiteInfo.GetPageSize(), webname, doaminname, path);
        }

        /// <summary>
        /// 输出下拉菜单
        /// </summary>
        public static string ViewOption(string id, string Type, string ClassId)
        {
            // Builds HTML option elements for a select list. Type "1" reads the Special list and
            // any other value reads the Category list, both filtered by ClassId and id.
            Web.BLL.Admin.WebIIS.DoMain BLL = new Web.BLL.Admin.WebIIS.DoMain();

            StringBuilder option = new StringBuilder();
            // Both inputs pass through fun.IsZero, and the normalized id is what is compared
            // against each record's ID to mark the selected option.
            ClassId = fun.IsZero(ClassId);
            id = fun.IsZero(id);


            List<Web.Model.Admin.WebIIS.DoMain> into = new List<Web.Model.Admin.WebIIS.DoMain>();

            if (Type.Equals("1"))
            {
                into = BLL.ReadList_Special(ClassId, id);
            }
            else
            {
                into = BLL.ReadList_Category(ClassId, id);
            }

            foreach (Web.Model.Admin.WebIIS.DoMain imodel in into)
            {
                if (imodel.DoMainName != "mainsite")
                {
                    // The label has the form WebName{state}[DoMainName], where status "1" shows 打开
                    // and any other status shows 关闭. The mainsite record is left out.
                    option.Append("<option value=\"" + imodel.ID + "\"" + (id.Equals(imodel.ID) ? "selected" : "") + ">" + imodel.WebName + "{" + (imodel.Status.Equals("1") ? "打开" : "关闭") + "}[" + imodel.DoMainName + "]</option>");
                }
            }
            return option.ToString();
        }

        /// <summary>
        /// 输出下拉菜单
        /// </summary>
        public static string ViewOption(string id)
        {
            // The same option markup as the three-argument overload, but built over every record
            // from ReadList without category filtering.
            Web.BLL.Admin.WebIIS.DoMain BLL = new Web.BLL.Admin.WebIIS.DoMain();

            id = fun.IsZero(id);

            StringBuilder option = new StringBuilder();

            List<Web.Model.Admin.WebIIS.DoMain> into = BLL.ReadList();

            foreach (Web.Model.Admin.WebIIS.DoMain imodel in into)
            {
                if (imodel.DoMainName != "mainsite")
                {
                    option.Append("<option value=\"" + imodel.ID + "\"" + (id.Equals(imodel.ID) ? "selected" : "") + ">" + imodel.WebName + "{" + (imodel.Status.Equals("1") ? "打开" : "关闭") + "}[" + imodel.DoMainName + "]</option>");
                }
            }
            return option.ToString();
        }

        /// <summary>
        /// 数据源
        /// </summary>
        /// <returns></returns>
        public static List<Web.Model.Admin.WebIIS.DoMain> ViewDataTable()
        {
            // Unlike ViewOption, the mainsite record is not filtered out here.
            Web.BLL.Admin.WebIIS.DoMain BLL = new Web.BLL.Admin.WebIIS.DoMain();

            return BLL.ReadList();
        }
        #endregion

        #region 网站配置文件
        /// <summary>
        /// 复制Web配置文件
        /// </summary>
        public static void CopyWebConfig()
        {
            // Overwrites each sub-site's Web.Config with the root copy, then sets its
            // HtmlPathDepth again from the stored path. The mainsite record and any path failing
            // IsSubPath are skipped.
            Web.BLL.Admin.WebIIS.DoMain BLL = new Web.BLL.Admin.WebIIS.DoMain();

            List<Web.Model.Admin.WebIIS.DoMain> ILst = BLL.ReadList();

            string ServerDir = Management.RealDirectory();

            foreach (Web.Model.Admin.WebIIS.DoMain model in ILst)
            {
                if (model.DoMainName != "mainsite" && IsSubPath(model.Path))
                {
                    // The copy replaces the whole file, so earlier per-site edits such as Add's
                    // FtpFile element are not carried over; only HtmlPathDepth is written back.
                    Base.IO.File.CopyFile(ServerDir + "Web.Config", ServerDir + model.Path);

                    #region 修改递归目录限制
                    Config config = new Config(ServerDir + model.Path + "Web.Config");
                    config.modifyElement("HtmlPathDepth", DirNum(model.Path).ToString());
                    config.saveConfigDoc();
                    config = null;
                    #endregion

                    #region 缓存文件
                    // int.Parse throws on a non-numeric ID, which ends the loop for the remaining
                    // records.
                    File.createfile(int.Parse(model.ID), model.Path + "Web.Config");
                    #endregion
                }
            }
        }
        #endregion


        #region 创建FTP文件
        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="WebPath"></param>
        /// <param name="DoMainID"></param>
        /// <param name="FileList"></param>
        #region 指定多目录并上传FTP数据
        public static void CreateConSole(string WebPath, string DoMainID, List<string> FileList)
        {
            // Each file is queued as a single-file upload through the IsDel overload with IsDel
            // false. FileList must not be null.
            if (FileList.Count > 0)
            {
                foreach (string str in FileList)
                {
                    CreateConSole(WebPath, DoMainID, false, str);
                }
            }
        }
        #endregion

        #region 上传FTP创建文件
        public static string CreateConSole(string DoMainID, bool IsDel, string FilePath)
        {
            // Uses the server root from Management.RealDirectory() as WebPath.
            return CreateConSole(Management.RealDirectory(), DoMainID, IsDel, FilePath);
        }

        public static string CreateConSole(string WebPath, string DoMainID, bool IsDel, string FilePath)
        {
            // Maps IsDel to the full overload as IsDir false and IsCreate = !IsDel, so IsDel true
            // queues a single-file delete and false queues an upload.
            return CreateConSole(WebPath, DoMainID, false, IsDel ? false : true, FilePath);
        }

        public static void CreateConSole(string DoMainID, bool IsDir, bool IsCreate, string FilePath)
        {
            CreateConSole(Management.RealDirectory(), DoMainID, IsDir, IsCreate, FilePath);
        }
        #endregion

        #region 获取域名指定的物理目录
        /// <summary>
        /// 获取域名指定的物理目录
        /// </summary>
        public static string FilePath(string WebFilePath)
        {
            // Maps a URL to a physical path. Among active IsDoMain "1" records whose DoMainName
            // prefixes the input (ignoring case), it picks one and passes the input, its
            // DoMainName and its Path to fun.Replace. With no match the input is returned
            // unchanged.
            string result = WebFilePath;

            Web.BLL.Admin.WebIIS.DoMain DM = new Web.BLL.Admin.WebIIS.DoMain();

            List<Web.Model.Admin.WebIIS.DoMain> DoMainLst = DM.ReadList();

            if (DoMainLst.Count > 0)
            {
                // The prefix test uses the current culture and ignores case.
                List<Web.Model.Admin.WebIIS.DoMain> Lst = DoMainLst.FindAll(
                    dm =>
                        dm.Status.Equals("1") && dm.IsDoMain == "1" && WebFilePath.StartsWith(dm.DoMainName, StringComparison.CurrentCultureIgnoreCase)
                );

                if (Lst.Count > 0)
                {
                    Web.Model.Admin.WebIIS.DoMain Model = null;
                    if (Lst.Count == 1)
                    {
                        Model = Lst[0];
                    }
                    else
                    {
                        int PathLen = 0;
                        int PathSign = 0;
                        foreach (Web.Model.Admin.WebIIS.DoMain dm in Lst)
                        {
                            if (WebFilePath.StartsWith(dm.DoMainName, StringComparison.CurrentCultureIgnoreCase))
                            {
                                // The part count includes the empty strings around "//" and a
                                // trailing slash, so it is a relative measure and not a folder
                                // depth.
                                PathSign = dm.DoMainName.Split('/').Length;

                                if (PathSign > PathLen)
                                {
                                    Model = dm;
                                    PathLen = PathSign;
                                }
                            }
                        }
                    }

                    // A matched record with an empty DoMainName leaves the result unchanged.
                    if (Model != null && Model.DoMainName.Length > 0)
                    {
                        result = fun.Replace(WebFilePath, Model.DoMainName, Model.Path);
                    }
                }
            }
            return result;
        }
        #endregion

        /// <summary>
        /// Same selection as FilePath, but it matches on the record's Path and writes Path and
        /// DoMainName into the ref arguments. When nothing matches, the caller's values are left as
        /// they were, so they act as defaults.
        /// </summary>
        public static void WebFilePath(string FilePath, ref string Path, ref string WebPath)
        {
            Web.BLL.Admin.WebIIS.DoMain DM = new Web.BLL.Admin.WebIIS.DoMain();

            List<Web.Model.Admin.WebIIS.DoMain> DoMainLst = DM.ReadList();

            if (DoMainLst.Count > 0)
            {
                List<Web.Model.Admin.WebIIS.DoMain> Lst = DoMainLst.FindAll(
                    dm =>
                        dm.Status.Equals("1") && dm.IsDoMain == "1" && FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase)
                );

                if (Lst.Count > 0)
                {
                    Web.Model.Admin.WebIIS.DoMain Model = null;
                    if (Lst.Count == 1)
                    {
                        Model = Lst[0];
                    }
                    else
                    {
                        int PathLen = 0;
                        int PathSign = 0;
                        foreach (Web.Model.Admin.WebIIS.DoMain dm in Lst)
                        {
                            if (FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase))
                            {
                                PathSign = dm.Path.Split('/').Length;

                                if (PathSign > PathLen)
                                {
                                    Model = dm;
                                    PathLen = PathSign;
                                }
                            }
                        }
                    }

                    // Both outputs are assigned only together, and only for a record with a
                    // non-empty DoMainName.
                    if (Model != null && Model.DoMainName.Length > 0)
                    {
                        Path = Model.Path;
                        WebPath = Model.DoMainName;
                    }
                }
            }
        }

        /// <summary>
        /// 获取域名指定的根目录
        /// </summary>
        public static string WebFilePath(string FilePath)
        {
            // Maps a physical path to a URL, using the same longest-Path match as the ref
            // overload.
            string result = FilePath;

            Web.BLL.Admin.WebIIS.DoMain DM = new Web.BLL.Admin.WebIIS.DoMain();

            List<Web.Model.Admin.WebIIS.DoMain> DoMainLst = DM.ReadList();

            if (DoMainLst.Count > 0)
            {
                List<Web.Model.Admin.WebIIS.DoMain> Lst = DoMainLst.FindAll(
                    dm =>
                        dm.Status.Equals("1") && dm.IsDoMain == "1" && FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase)
                );

                if (Lst.Count > 0)
                {
                    Web.Model.Admin.WebIIS.DoMain Model = null;
                    if (Lst.Count == 1)
                    {
                        Model = Lst[0];
                    }
                    else
                    {
                        int PathLen = 0;
                        int PathSign = 0;
                        foreach (Web.Model.Admin.WebIIS.DoMain dm in Lst)
                        {
                            if (FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase))
                            {
                                PathSign = dm.Path.Split('/').Length;

                                if (PathSign > PathLen)
                                {
                                    Model = dm;
                                    PathLen = PathSign;
                                }
                            }
                        }
                    }

                    if (Model != null && Model.DoMainName.Length > 0)
                    {
                        string Doamin = Model.DoMainName.TrimEnd('/');
                        result = Doamin + "/" + fun.Replace(FilePath, Model.Path, "/").TrimStart('/');
                    }
                }
            }
            return result;
        }

        #region 创建文件
        /// <summary>
        /// 创建文件
        /// </summary>
        /// <param name="FilePath">文件路径</param>
        /// <returns></returns>
        public static string CreateConSoleMainSite(string WebPath, string WherePath, bool IsDir, bool IsCreate, string FilePath)
        {
            // Picks an active IsDoMain "1" record, can convert FilePath between URL and physical
            // forms, and queues an FTP job for that record when it has full FTP settings. It
            // returns the converted path, "" in one delete case, or FilePath unchanged when no
            // record fits.
            string result = FilePath;

            Web.BLL.Admin.WebIIS.DoMain DM = new Web.BLL.Admin.WebIIS.DoMain();

            List<Web.Model.Admin.WebIIS.DoMain> DoMainLst = DM.ReadList();

            if (DoMainLst.Count > 0)
            {
                List<Web.Model.Admin.WebIIS.DoMain> Lst;

                // A non-empty WherePath restricts the candidates to records whose Path equals it
                // (ignoring case). An empty WherePath allows every active IsDoMain "1" record.
                if (WherePath.Length > 0)
                {
                    Lst = DoMainLst.FindAll(
                        dm =>
                            dm.Path.Equals(WherePath, StringComparison.CurrentCultureIgnoreCase) && dm.Status.Equals("1") && dm.IsDoMain == "1"
                    );
                }
                else
                {
                    Lst = DoMainLst.FindAll(
                        dm =>
                            dm.Status.Equals("1") && dm.IsDoMain == "1"
                    );
                }
                if (Lst.Count > 0)
                {
                    int PathLen = 0;
                    int PathSign = 0;

                    Web.Model.Admin.WebIIS.DoMain Model = null;

                    foreach (Web.Model.Admin.WebIIS.DoMain dm in Lst)
                    {
                        // With a WherePath, the first candidate whose Path WherePath starts with
                        // is taken and the loop stops. Since the filter already required equality,
                        // this is the first equal record.
                        if (WherePath.Length > 0)
                        {
                            if (!WherePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase))
                            {
                                continue;
                            }
                            else
                            {
                                Model = dm;
                                break;
                            }
                        }
                        else
                        {
                            // Without a WherePath, a URL input is matched on DoMainName and
                            // anything else on Path. The match with the most '/'-separated parts
                            // wins, as in FilePath.
                            if (FilePath.Contains("://"))
                            {
                                if (FilePath.StartsWith(dm.DoMainName, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    PathSign = dm.DoMainName.Split('/').Length;

                                    if (PathSign > PathLen)
                                    {
                                        Model = dm;
                                        PathLen = PathSign;
                                    }
                                }
                            }
                            else
                            {
                                if (FilePath.StartsWith(dm.Path, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    PathSign = dm.Path.Split('/').Length;

                                    if (PathSign > PathLen)
                                    {
                                        Model = dm;
                                        PathLen = PathSign;
                                    }
                                }
                            }
                        }
                    }

                    // When no record is chosen, FilePath comes back unchanged and nothing is
                    // queued.
                    if (Model != null)
                    {
                        if (Model.DoMainName.Length > 0 && Model.DoMainName.Contains("://"))
                        {
                            if (IsCreate)
                            {
                                string Doamin = Model.DoMainName.TrimEnd('/');
                                result = Doamin + "/" + fun.Replace(FilePath, Model.Path, "/").TrimStart('/');
                            }
                            else
                            {
                                // In delete mode a URL input is turned into the physical path for
                                // the result, and FilePath into the FTP-side path built from
                                // FtpPath. That FTP-side path is what the delete job receives.
                                if (FilePath.Contains("://"))
                                {
                                    result = fun.Replace(FilePath, Model.DoMainName, Model.Path);

                                    FilePath = fun.Replace(FilePath, Model.DoMainName, Model.FtpPath);

                                    // The physical path is returned only when the record deletes
                                    // source files; otherwise the result is "".
                                    if (!Model.DelSourceFile.Equals("1"))
                                    {
                                        result = "";
                                    }
                                }
                            }
                        }
                        // Jobs are queued only for a non-URL FilePath and only when IP, user and
                        // password are all set; the record's Path is passed as the prefix to
                        // strip.
                        if (!FilePath.Contains("://"))
                        {
                            if (!string.IsNullOrEmpty(Model.FtpIP) && !string.IsNullOrEmpty(Model.FtpUName) && !string.IsNullOrEmpty(Model.FtpUPass))
                            {
                                CreateConSole(WebPath, Model.FtpIP, Model.FtpUName, Model.FtpUPass, Model.FtpPort, Model.FtpPassive, Model.FtpPath, IsDir, IsCreate, Model.DelSourceFile == "1" ? true : false, FilePath, Model.Path);
                            }
                        }
                    }
                }
            }
            return result;
        }
        #endregion

        #region 创建文件 不指定域名
        public static string CreateConSole(string WebPath, string DoMainID, bool IsDir, bool IsCreate, string FilePath)
        {
            // An empty or null FilePath is returned at once and nothing is queued.
            string result = FilePath;

            if (!string.IsNullOrEmpty(FilePath))
            {
                // An ID that fun.pnumeric accepts selects one record, and its FTP settings are
                // used while the result stays FilePath. Any other ID falls back to matching by
                // path in CreateConSoleMainSite, and that method's result is returned.
                if (fun.pnumeric(DoMainID))
                {
                    Web.BLL.Admin.WebIIS.DoMain DM = new Web.BLL.Admin.WebIIS.DoMain();

                    Web.Model.Admin.WebIIS.DoMain Model = DM.Read(DoMainID);

                    if (Model != null)
                    {
                        if (!string.IsNullOrEmpty(Model.FtpIP) && !string.IsNullOrEmpty(Model.FtpUName) && !string.IsNullOrEmpty(Model.FtpUPass))
                        {
                            CreateConSole(WebPath, Model.FtpIP, Model.FtpUName, Model.FtpUPass, Model.FtpPort, Model.FtpPassive, Model.FtpPath, IsDir, IsCreate, Model.DelSourceFile == "1" ? true : false, FilePath, Model.Path);
                        }
                    }
                }
                else
                {
                    // The empty WherePath makes CreateConSoleMainSite match on the URL's domain or
                    // the file's path prefix.
                    result = CreateConSoleMainSite(WebPath, "", IsDir, IsCreate, FilePath);
                }
            }
            return result;
        }
        #endregion

        public static string CreateConSole(string DoMainID, string FilePath)
        {
            // Shortcut for a single-file upload job under the server root.
            return CreateConSole(DoMainID, false, FilePath);
        }

        #region 指定多目录并上传FTP数据
        public static void CreateConSole(string DoMainID, bool IsDir, bool IsCreate, List<string> FileList)
        {
            if (FileList.Count > 0)
            {
                foreach (string str in FileList)
                {
                    CreateConSole(DoMainID, IsDir, IsCreate, str);
                }
            }
        }
        #endregion

        #region 创建文件 提供DLL调用
        /// <summary>
        /// Builds and queues one FTP job. For a single-file upload it first works out the remote
        /// folder from the file's path relative to RemoveDirPath.
        /// </summary>
        public static void CreateConSole(string WebPath, string FtpIP, string FtpUName, string FtpUPass, string FtpPort, string FtpPassive, string FtpPath, bool IsDir, bool IsCreate, bool DelSourceFile, string DirFilePath, string RemoveDirPath)
        {
            if (IsCreate)
            {
                if (!IsDir)
                {
                    // Backslashes become '/' and doubled slashes are collapsed before the prefix
                    // is removed.
                    string FtpFileName = DirFilePath.Replace("\\", "/").Replace("//", "/");

                    if (RemoveDirPath.Length > 0)
                    {
                        FtpFileName = fun.Replace(FtpFileName, RemoveDirPath, "/");
                    }

                    if (FtpFileName.Contains("/"))
                    {
                        // Keeps the folder part only, so after stripping to "/a/b.html" the folder
                        // is "/a". FtpPath "root" then becomes "root//a", is collapsed to "root/a"
                        // and gets a trailing slash, giving "root/a/". A file at the root leaves
                        // an empty folder part, so FtpPath is unchanged.
                        FtpFileName = FtpFileName.Substring(0, FtpFileName.LastIndexOf("/"));

                        if (!string.IsNullOrEmpty(FtpFileName))
                        {
                            FtpPath = FtpPath + "/" + FtpFileName;
                            FtpPath = FtpPath.Replace("//", "/").TrimEnd('/') + "/";
                        }
                    }
                }

                // Only create jobs are made absolute by prefixing WebPath; delete jobs keep the
                // path they were given.
                DirFilePath = WebPath + DirFilePath;
                DirFilePath = DirFilePath.Replace("\\", "/").Replace("//", "/");
            }

            // Every value is wrapped as key:"value"; and Error always starts at "0". No FtpID is
            // written here; ftpmessage still reads one if the content carries it.
            string FileContent = "FtpIP:\"" + FtpIP + "\";FtpUName:\"" + FtpUName +
                                 "\";FtpUPass:\"" + FtpUPass + "\";FtpPort:\"" + FtpPort +
                                 "\";FtpPassive:\"" + FtpPassive +
                                 "\";FtpPath:\"" + FtpPath + "\";IsDir:\"" + (IsDir ? "1" : "0") +
                                 "\";IsCreate:\"" + (IsCreate ? "1" : "0") +
                                 "\";DelFile:\"" + (DelSourceFile ? "1" : "0") +
                                 "\";FilePath:\"" + DirFilePath + "\";Error:\"0\";";
            CreateConSoleFile(WebPath, FileContent);
        }

        /// <summary>
        /// 创建上传FTP文件地址
        /// </summary>
        public static void CreateConSoleFile(string WebPath, string FileContent)
        {
            // The file name is the MD5 of the job content, so identical jobs map to the same file.
            // WebPath must end with a separator for both this path and the exe path to be valid.
            string ConsolePath = WebPath + "FtpFile/" + Md5.MD5(FileContent) + ".txt";

            Base.IO.File.createfile(Encrypt.Basic_Encrypt(FileContent), ConsolePath);

            ProcessFun Pro = new ProcessFun();
            // Both arguments are quoted so that paths with spaces stay single arguments.
            Pro.RunExe(WebPath + "Bin/FtpCmd.exe", QuoteArg(WebPath) + " " + QuoteArg(ConsolePath));
        }

        /// <summary>
        /// A trailing backslash is doubled so that it is not read as escaping the closing quote
        /// under Windows command-line parsing, e.g. C:\web\ becomes "C:\web\\".
        /// </summary>
        private static string QuoteArg(string arg)
        {
            if (arg.EndsWith("\\")) arg = arg + "\\";
            return "\"" + arg + "\"";
        }
        #endregion

        #region 上传目录
        /// <summary>
        /// Recursively uploads a local folder: it first uploads the files directly inside path into
        /// ftp.FtpPath joined with ftppath, then creates each remote subfolder and descends into
        /// it. It acts only on a path containing ":/", such as a drive-rooted path with forward
        /// slashes.
        /// </summary>
        private static void FtpDir(FTP FTP, FtpMessage ftp, string ftppath, string path)
        {
            if (path.Contains(":/"))
            {
                // Subfolder names are read before the uploads, so a subfolder emptied by DelFile
                // is still visited.
                List<string> dlst = Dir.ReadDir(path);

                List<string> lst = Dir.ReadDirFile(path, true);
                foreach (string fpath in lst)
                {
                    // Names from ReadDirFile are appended directly to path, so path must end with
                    // '/'. A local file is removed only after its own upload succeeds and when
                    // DelFile is "1".
                    if (FTP.Upload((ftp.FtpPath + "/" + ftppath).Replace("//", "/"), path + fpath))
                    {
                        if (ftp.DelFile.Equals("1"))
                        {
                            Base.IO.File.DelFile(path + fpath);
                        }
                    }
                }

                // Each subfolder's remote and local paths are rebuilt with collapsed slashes and a
                // trailing '/' before the recursive call.
                foreach (string fpath in dlst)
                {
                    string tftppath = (ftp.FtpPath + "/" + ftppath + "/" + fpath + "/").Replace("\\", "/").Replace("//", "/");
                    FTP.MakeDir(tftppath.TrimStart('/'));

                    FtpDir(FTP, ftp, (ftppath + "/" + fpath + "/").Replace("\\", "/").Replace("//", "/").TrimStart('/'), (path + "/" + fpath + "/").Replace("\\", "/").Replace("//", "/").TrimStart('/'));
                }
            }
        }

        #endregion

        #region 创建目录
        /// <summary>
        /// Creates a remote folder chain one level at a time, e.g. "a/b/c" calls MakeDir for "a",
        /// then "a/b", then "a/b/c". Empty segments after the first are skipped.
        /// </summary>
        private static bool CreateDir(FTP FTP, string FtpPath)
        {
            bool bl = true;
            if (!string.IsNullOrEmpty(FtpPath))
            {
                string[] T = FtpPath.Split('/');

                string Dir = T[0];

                bl = FTP.MakeDir(Dir);

                // The result reflects only the last MakeDir call. A null or empty path returns
                // true without contacting the server.
                for (int i = 1; i < T.Length; i++)
                {
                    if (!string.IsNullOrEmpty(T[i]))
                    {
                        Dir = Dir + "/" + T[i];
                        bl = FTP.MakeDir(Dir);
                    }
                }
            }
            // Callers in FtpFile ignore this value, so a failed MakeDir surfaces only through the
            // later upload.
            return bl;
        }
        #endregion

        #region FTP合并文件
        /// <summary>
        /// Parses a job string written by the CreateConSole builder back into an FtpMessage.
        /// </summary>
        public static FtpMessage ftpmessage(string Content)
        {
            // Each field is read by its key through Regxp.RegExpValue and stripped of quotes.
            // Error passes through fun.IsZero before int.Parse, and a non-numeric value throws;
            // FtpFile catches that and keeps a default FtpMessage.
            FtpMessage ftp = new FtpMessage()
            {
                FtpIP = Regxp.RegExpValue(Content, "FtpIP").Trim('"'),
                FtpUName = Regxp.RegExpValue(Content, "FtpUName").Trim('"'),
                FtpUPass = Regxp.RegExpValue(Content, "FtpUPass").Trim('"'),
                FtpPort = Regxp.RegExpValue(Content, "FtpPort").Trim('"'),
                FtpPassive = Regxp.RegExpValue(Content, "FtpPassive").Trim('"'),
                FtpPath = Regxp.RegExpValue(Content, "FtpPath").Trim('"'),
                IsDir = Regxp.RegExpValue(Content, "IsDir").Trim('"'),
                IsCreate = Regxp.RegExpValue(Content, "IsCreate").Trim('"'),
                DelFile = Regxp.RegExpValue(Content, "DelFile").Trim('"'),
                FilePath = Regxp.RegExpValue(Content, "FilePath").Trim('"'),
                FtpID = Regxp.RegExpValue(Content, "FtpID").Trim('"'),
                Error = int.Parse(fun.IsZero(Regxp.RegExpValue(Content, "Error")).Trim('"')),
            };

            return ftp;
        }


        /// <summary>
        /// Runs one queued job and returns true when it succeeded, when it was logged after its
        /// retries ran out, or when Content is empty.
        /// </summary>
        public static bool FtpFile(string WebPath, string Content, int RetryNum)
        {
            StringBuilder result = new StringBuilder();
            bool bl = true;
            if (!string.IsNullOrEmpty(Content))
            {
                FtpMessage ftp = new FtpMessage();
                try
                {
                    // Decrypt and parse failures are swallowed, so the job then runs with a
                    // default FtpMessage.
                    Content = Encrypt.Basic_Decrypt(Content);

                    ftp = ftpmessage(Content);
                }
                catch (Exception)
                {

                }
                if (ftp != null)
                {
                    // Retries while the attempt failed and Error <= RetryNum. Starting from Error
                    // 0 with RetryNum 3, failures raise Error to 1, 2, 3 and 4, so there are four
                    // attempts before the loop stops.
                    do
                    {
                        bl = true;
                        try
                        {
                            // The port goes through int.Parse and throws on a non-numeric value.
                            // The passive flag is inverted: FtpPassive "1" passes false and any
                            // other value passes true.
                            FTP FTP = new FTP(ftp.FtpIP, ftp.FtpUName, ftp.FtpUPass, int.Parse(ftp.FtpPort), ftp.FtpPassive.Equals("1") ? false : true);


                            // IsDir "0" is a single file: with IsCreate "1" the folder chain is
                            // created and the file uploaded; otherwise the remote file is deleted.
                            if (ftp.IsDir.Equals("0"))
                            {
                                if (ftp.IsCreate.Equals("1"))
                                {
                                    //创建目录
                                    CreateDir(FTP, ftp.FtpPath);


                                    // The local file is deleted only after a successful upload and
                                    // when DelFile is "1".
                                    if (FTP.Upload(ftp.FtpPath, ftp.FilePath))
                                    {
                                        if (ftp.DelFile.Equals("1"))
                                        {
                                            Base.IO.File.DelFileNoDir(ftp.FilePath);
                                        }
                                    }
                                    else
                                    {
                                        // Each distinct FTP error message is kept once, so
                                        // repeated identical failures do not pile up in the log
                                        // text.
                                        if (!result.ToString().Contains(FTP.StrErrormessage + "\r\n-------------------------------------\r\n"))
                                        {
                                            result.Append(FTP.StrErrormessage);
                                            result.Append("\r\n-------------------------------------\r\n");
                                        }
                                        // Only upload failures and exceptions raise Error. Delete
                                        // results are not checked, so a delete job that throws
                                        // nothing succeeds on its first pass.
                                        ftp.Error = ftp.Error + 1;

                                        bl = false;
                                    }
                                }
                                else
                                {
                                    // The file is deleted remotely using FtpPath and FilePath
                                    // exactly as they appear in the job.
                                    FTP.DeleteFileName(ftp.FtpPath, ftp.FilePath);
                                }
                            }
                            else
                            {
                                // A folder job targets FtpPath joined with the folder path relative to the site root.
                                string firstpath = (ftp.FtpPath + "/" + (ftp.IsCreate.Equals("1") ? ftp.FilePath.Replace(WebPath.Replace("\\", "/"), "/") : ftp.FilePath)).Replace("//", "/").TrimStart('/'); ;

                                //创建目录
                                if (ftp.IsCreate.Equals("1"))
                                {
                                    // The remote chain for firstpath is created, then the local
                                    // folder is walked starting from an empty relative path.
                                    CreateDir(FTP, firstpath);

                                    FtpDir(FTP, ftp, "", ftp.FilePath);
                                }
                                else
                                {
                                    // In delete mode the whole remote folder at firstpath is
                                    // removed.
                                    FTP.DeleteDir(firstpath);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exception details are added only once Error reaches RetryNum, so
                            // only the last attempts' stack traces end up in the log.
                            ftp.Error = ftp.Error + 1;

                            if (ftp.Error >= RetryNum)
                            {
                                result.Append("异常信息:" + ex.Message + "\r\n");
                                result.Append("错误源:" + ex.Source + "\r\n");
                                result.Append("堆栈信息:" + ex.StackTrace + "\r\n");
                                result.Append("-------------------------------------\r\n");
                            }
                            bl = false;
                        }
                    } while (!bl && ftp.Error <= RetryNum);

                    Web.BLL.Admin.WebIIS.FtpLog BLL = new Web.BLL.Admin.WebIIS.FtpLog();

                    // A job that failed after its retries is written to FtpLog and then reported
                    // as handled (true). A successful job removes its old log entry when it
                    // carries an FtpID.
                    if (ftp.Error >= RetryNum && !bl)
                    {
                        Web.Model.Admin.WebIIS.FtpLog model = new Web.Model.Admin.WebIIS.FtpLog();
                        model.IsDir = ftp.IsDir;
                        model.IsCreate = ftp.IsCreate;
                        // The stored name is FilePath with the web root replaced by "/", so that
                        // it reads as a site-relative path.
                        model.Name = ftp.FilePath.Replace(WebPath.Replace("\\", "/"), "/");
                        model.addTime = DateTime.Now.ToString();
                        model.ErrorMess = result.ToString();
                        model.FtpContent = Content;
                        // Without a usable FtpID a new log row is inserted. With one, that row is
                        // updated, and its FtpID pair is removed from the stored content so the
                        // job string reads as it did before logging.
                        if (!fun.pnumeric(ftp.FtpID))
                        {
                            BLL.Insert(model);
                        }
                        else
                        {
                            model.id = ftp.FtpID;
                            model.FtpContent = Content.Replace("FtpID:\"" + ftp.FtpID + "\"", "");
                            BLL.Update(model);
                        }
                        // The failure is already recorded, so true is returned and the caller does
                        // not treat the job as pending.
                        bl = true;
                    }
                    else
                    {
                        //删除
                        if (fun.pnumeric(ftp.FtpID))
                        {
                            // A successful retry of a previously logged job deletes that log row.
                            BLL.Delete(ftp.FtpID);
                        }
                    }
                }
            }
            return bl;
        }
        #endregion
        #endregion
    }
}
