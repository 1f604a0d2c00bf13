/*
 * Runs the database step of the installer. A form post with a non-empty "set" field carries the
 * connection settings, which are first written into web.config and the other XML .config files in
 * the site root, and then used to create or check the database. On a fresh install the table
 * definitions under Install\SQL\Table are applied and a super-administrator role row is inserted;
 * when requested, sample values and a test-data archive are loaded too. When the SetupVelbeVio app
 * setting is "1", only the database itself is created or checked. Each outcome is written back as
 * an HTML fragment and the response ends, while a plain first request instead prefills the form
 * from the current connection string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base.Fun;
using System.Xml;
using System.IO;
using Web.UI.Install;

namespace VelbeVio.Install
{
    public partial class Setup3 : System.Web.UI.Page
    {
        /// <summary>
        /// Value of the SetupVelbeVio app setting, read in Page_Load; "1" switches
        /// StartInstall_Click into the mode that only creates or checks the database and leaves
        /// tables and data alone.
        /// </summary>
        protected string SetupVelbeVio = "";
        /// <summary>
        /// Caption exposed to the page markup; Page_Load replaces it with the next-step caption
        /// when SetupVelbeVio is "1".
        /// </summary>
        protected string SetupVelbeVioName = "创建数据库";
        /// <summary>
        /// Database type name for the markup, overwritten by getConnstrInfo with "Access",
        /// "SQLite", "MySql" or "SqlServer" according to the configured connection.
        /// </summary>
        protected string ConnStringVersion = "SqlServer";
        /// <summary>
        /// Physical path of the site root from Server.MapPath("~/"). Every install file path and
        /// config path below is built by appending to it, so it must be set before
        /// StartInstall_Click runs.
        /// </summary>
        string sitedir;
        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();
            Response.CacheControl = "no-cache";
            //判断是否已经完成安装
            SetupVelbeVio = fun.getapp("SetupVelbeVio");
            // The flag is read on every request, including the posted install, so
            // StartInstall_Click works in the same mode the page showed.
            if (SetupVelbeVio.Equals("1")) { SetupVelbeVioName = "进入下一步"; }
            sitedir = Server.MapPath("~/");
            // ScriptTimeout is in seconds; table creation and archive restores can run long, so
            // the limit is raised to 10000.
            this.Page.Server.ScriptTimeout = 10000;
            string set = Request.Form["set"];
            // A non-empty "set" field marks the posted install request. Its HTML result is the
            // whole response, so the request ends here and the form is never rebuilt.
            if (set != null && set != string.Empty)
            {
                StartInstall_Click();
                Response.End();
            }
            // Defaults are loaded only on the initial request so a postback keeps what the user
            // typed.
            if (!this.Page.IsPostBack)
            {
                getConnstrInfo();
            }
        }
        /// <summary>
        /// Drives the install from posted form values. The helpers report success differently:
        /// setWebConfig and CreateDataBase return "0", while CreateData, ExistData and TestData
        /// return an empty string. Any other value is shown to the user together with a link that
        /// closes the dialog, and every path ends the response.
        /// </summary>
        protected void StartInstall_Click()
        {
            //获取参数
            string s_DbType = Fetch.post("DbType");
            // Values come from Fetch.post. autocreate and testdata are compared with "1", and
            // s_DbType with "Access", "SQLite" or "MySql"; any other type is handled as SQL Server
            // by CreateMdbSqlStr.
            string server = Fetch.post("datasource");
            string dbname = Fetch.post("initialcatalog");
            string user = Fetch.post("userid");
            string pwd = Fetch.post("password");
            string VelbeVio_RunKeystr = Fetch.post("VelbeVio_RunKey");
            string s_autocreate = Fetch.post("autocreate");
            string s_TablePrefix = Fetch.post("TablePrefix");
            string c_testdata = Fetch.post("testdata");
            string s_AccessPath = Fetch.post("AccessPath");


            // Configuration is written before any database work, so a later database failure still
            // leaves the config files holding the newly entered connection.
            string Message = setWebConfig(s_DbType, server, user, pwd, dbname, s_AccessPath, VelbeVio_RunKeystr, s_TablePrefix);
            if (Message != "0")
            {
                Response.Write(Message + "&nbsp; &nbsp; <a href=\"#\" onclick=\"closediv();return false;\"> <span style=\"color:Blue\">重新操作</span>");
                Response.End();
            }


            // Modify mode. Only the database container is created (autocreate "1") or its file or
            // connection is checked; no tables or values are loaded.
            if (SetupVelbeVio.Equals("1"))
            {
                //修改模式
                string ErrMsg = "";
                if (s_autocreate.Equals("1"))
                {
                    ErrMsg = CreateData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                }
                else
                {
                    ErrMsg = ExistData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                }
                // An empty string from CreateData or ExistData means success; anything else is the
                // message to show.
                if (!string.IsNullOrEmpty(ErrMsg))
                {
                    Response.Write(ErrMsg + "&nbsp; &nbsp; <a href=\"#\" onclick=\"closediv();return false;\"><span style=\"color:Blue\">重新操作</span>");
                    Response.End();
                }
                else
                {
                    // An Access install goes straight to the login page; other types move on to
                    // Setup_Restore.aspx, where a backup in DbBack can be restored.
                    if (s_DbType.Equals("Access"))
                    {
                        Message = "<span style=\"font-weight:bold;font-size:16px;color:Green;\">恭喜！操作成功!</span><br><a href=\"Login.aspx\"><span style=\"color:blue\">单击登录</span>";
                    }
                    else
                    {
                        Message = "<span style=\"font-weight:bold;font-size:16px;color:Green;\">恭喜！操作成功!</span><br><a href=\"Setup_Restore.aspx\"><span style=\"color:blue\">进行下一步操作</span>";
                    }
                }
            }
            else
            {
                // Fresh install: CreateDataBase creates or checks the database, then builds the
                // tables and the super-administrator role.
                Message = CreateDataBase(s_autocreate, s_DbType, server, user, pwd, dbname, s_AccessPath, c_testdata);
                if (Message != "0")
                {
                    Response.Write(Message + " &nbsp; &nbsp; <a href=\"#\" onclick=\"closediv();return false;\"><span style=\"color:Blue\">重新操作</span>");
                    Response.End();
                }
                else
                {
                    // The test-data archive is restored only for non-Access types, and its success
                    // link adds testdata=true to the Setup4.aspx address; Access, or no test data,
                    // gets the plain link.
                    if (c_testdata.Equals("1") && !s_DbType.Equals("Access"))
                    {
                        Message = TestData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                        if (string.IsNullOrEmpty(Message))
                        {
                            Message = "<span style=\"font-weight:bold;font-size:16px;color:Green;\">恭喜！操作成功!</span><br><a href=\"Setup4.aspx?testdata=true\"><span style=\"color:blue\">进行下一步操作</span>";
                        }
                        else
                        {
                            Response.Write(Message + " &nbsp; &nbsp; <a href=\"#\" onclick=\"closediv();return false;\"><span style=\"color:Blue\">重新操作</span>");
                            Response.End();
                        }
                    }
                    else
                    {
                        //用户导入数据库
                        Message = "<span style=\"font-weight:bold;font-size:16px;color:Green;\">恭喜！操作成功!</span><br><a href=\"Setup4.aspx\"><span style=\"color:blue\">进行下一步操作</span>";
                    }
                }
            }
            // Only success messages reach this point; every failure branch has already written its
            // own fragment and ended the response.
            Response.Write(Message);
            Response.End();

        }
        /// <summary>
        /// 测试数据与自定义模板
        /// </summary>
        /// <param name="s_DbType"></param>
        /// <param name="server"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="dbname"></param>
        /// <param name="s_AccessPath"></param>
        /// <returns></returns>
        protected string TestData(string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath)
        {
            // An empty string means success. Every failure path sets the same message, and the
            // unzip error text is appended when extraction fails.
            string ErrMsg = "";
            Base.IO.ZipClass zc = new Base.IO.ZipClass();
            // The test archive is unpacked over the site root; the next step then looks for a .zip
            // backup in DbBack.
            if (zc.UnZipFile(sitedir + "Install/TestData/VelbeVio_Test.zip", sitedir))
            {
                // Only the first file in the returned list is restored; with no .zip present the
                // step fails.
                List<string> li = Base.IO.Dir.ReadDirFile(sitedir + "DbBack/", "", false, "*.zip");
                if (li.Count > 0)
                {
                    string SqlLinkStr = "";
                    // The connection string is built from the posted values, using the real
                    // database name, rather than read back from config.
                    string DBConnstring = CreateMdbSqlStr(s_DbType, server, dbname, user, pwd, s_AccessPath, ref SqlLinkStr);
                    // Restore receives the connection string and provider name explicitly, and as
                    // its last argument the table list Manager_MenuClass, Manager_MenuFiles and
                    // WebSiteInfo.
                    bool flag = Web.UI.Admin.System.DataBase.Restore("VelbeVio", DBConnstring, SqlLinkStr, "/DbBack/" + li[0].ToString(), sitedir, "Manager_MenuClass,Manager_MenuFiles,WebSiteInfo");
                    // && short-circuits, so RestoreVelbeVio runs only after a successful restore;
                    // any text it puts into ErrMsg is replaced by the generic message below if the
                    // result is false.
                    flag = flag && Web.UI.Admin.System.DataBase.RestoreVelbeVio(sitedir, "VelbeVio", ref ErrMsg);
                    if (!flag)
                    {
                        ErrMsg = "错误：还原测试数据及模板失败。";
                    }
                }
                else
                {
                    ErrMsg = "错误：还原测试数据及模板失败。";
                }
            }
            else
            {
                ErrMsg = "错误：还原测试数据及模板失败。" + zc.ErrMessage;
            }
            return ErrMsg;
        }
        /// <summary>
        /// 现有数据库
        /// </summary>
        /// <param name="s_DbType"></param>
        /// <param name="server"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="dbname"></param>
        /// <param name="s_AccessPath"></param>
        /// <returns></returns>
        protected string ExistData(string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath)
        {
            string ErrMsg = "";
            // File-based types are checked for existence only, while server types must accept a
            // connection; an empty return means the database is usable.
            if (s_DbType.Equals("Access") || s_DbType.Equals("SQLite"))
            {
                // The path is checked exactly as posted, without the Server.MapPath mapping under
                // the site root that CreateData applies.
                if (!Base.IO.File.isexist(s_AccessPath))
                {
                    ErrMsg = "数据库文件不存在，请检查数据库地址或选择自动建立数据库。";
                }
            }
            else
            {
                string SqlLinkStr = "";
                string DBConnstring = CreateMdbSqlStr(s_DbType, server, dbname, user, pwd, s_AccessPath, ref SqlLinkStr);
                Base.Conn.Database db = new Base.Conn.Database(DBConnstring, SqlLinkStr);
                try
                {
                    // A false return from Open and an exception from it both count as failure; the
                    // exception text goes through fun.NoSql before it is shown.
                    if (!db.Open())
                    {
                        ErrMsg = "连接失败，请检查输入项。";
                    }
                }
                catch (Exception error)
                {
                    ErrMsg = fun.NoSql(error.Message);
                }
                finally
                {
                    // The connection object is disposed on every path, including after an
                    // exception.
                    db.Dispose();
                }
            }
            return ErrMsg;
        }
        /// <summary>
        /// 创建数据库
        /// </summary>
        /// <param name="s_DbType"></param>
        /// <param name="server"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="dbname"></param>
        /// <param name="s_AccessPath"></param>
        /// <returns></returns>
        protected string CreateData(string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath)
        {
            // Creates the database only when it does not exist yet. An existing Access or SQLite
            // file is left as it is and reported as success with an empty string.
            string ErrMsg = "";
            string SqlLinkStr = "";
            // Server types connect to a database that already exists: "master" for SQL Server and
            // an empty Database value for MySQL, because the target database is what is about to
            // be created. For example, SqlServer with server "db1" and dbname "shop" gives
            // "Server=db1;Database=master;..." and CreateDataBase("shop") then runs over it.
            string DBConnstring = CreateMdbSqlStr(s_DbType, server, s_DbType.Equals("MySql") ? "" : "master", user, pwd, s_AccessPath, ref SqlLinkStr);
            Base.DataBase.DataBase dbhelper = new Base.DataBase.DataBase(DBConnstring, SqlLinkStr);

            if (s_DbType.Equals("Access"))
            {

                // File databases are given relative to the site root, so "/DataBase/VelbeVio.mdb"
                // maps to that file under the physical root.
                s_AccessPath = Server.MapPath("~/" + s_AccessPath);
                if (!Base.IO.File.isexist(s_AccessPath))
                {
                    // The parent folder is created first so the new file has a directory to go
                    // into.
                    string MyFilePath = System.IO.Path.GetDirectoryName(s_AccessPath);
                    if (!System.IO.Directory.Exists(MyFilePath))
                    {
                        System.IO.Directory.CreateDirectory(MyFilePath);
                    }
                    ErrMsg = dbhelper.CreateDataBase(s_AccessPath);
                }

            }
            else if (s_DbType.Equals("SQLite"))
            {
                s_AccessPath = Server.MapPath("~/" + s_AccessPath);
                if (!System.IO.File.Exists(s_AccessPath))
                {
                    string MyFilePath = System.IO.Path.GetDirectoryName(s_AccessPath);
                    if (!System.IO.Directory.Exists(MyFilePath))
                    {
                        System.IO.Directory.CreateDirectory(MyFilePath);
                    }
                    ErrMsg = dbhelper.CreateDataBase(s_AccessPath);
                }

            }
            else
            {
                // For SQL Server and MySQL, the posted database name is created through the master
                // or empty-database connection built above.
                ErrMsg = dbhelper.CreateDataBase(dbname);
            }

            return ErrMsg;
        }
        /// <summary>
        /// 创建连接字符串
        /// </summary>
        /// <param name="s_DbType"></param>
        /// <param name="server"></param>
        /// <param name="dbname"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="s_AccessPath"></param>
        /// <param name="SqlLinkStr"></param>
        /// <returns></returns>
        private string CreateMdbSqlStr(string s_DbType, string server, string dbname, string user, string pwd, string s_AccessPath, ref string SqlLinkStr)
        {
            // ErrMsg holds the connection string that is returned, and the provider invariant name
            // is passed back through SqlLinkStr. Any type other than "Access", "SQLite" or "MySql"
            // produces a SQL Server string.
            string ErrMsg = "";
            if (s_DbType.Equals("Access"))
            {
                // File paths get the "{app}" marker in front; getConnstrInfo strips the same
                // marker when it reads the string back.
                ErrMsg = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};", "{app}" + s_AccessPath);
                SqlLinkStr = "System.Data.OleDb";
            }
            else if (s_DbType.Equals("SQLite"))
            {
                ErrMsg = string.Format("New=False;Compress=True;Synchronous=Off;UTF8Encoding=True;Version=3;Data Source={0};Pooling=True;Min Pool Size=3;Max Pool Size=10;Connect Timeout=30;", "{app}" + s_AccessPath);
                SqlLinkStr = "System.Data.SQLite";
            }
            else if (s_DbType.Equals("MySql"))
            {
                // Example: server "localhost", dbname "cms", user "u" and pwd "p" yield
                // "Server=localhost;Database=cms;Uid=u;Pwd=p;Charset=utf8;" with provider
                // "MySql.Data.MySqlClient".
                ErrMsg = string.Format("Server={0};Database={1};Uid={2};Pwd={3};Charset=utf8;", server, dbname, user, pwd);
                SqlLinkStr = "MySql.Data.MySqlClient";
            }
            else
            {
                // The SQL Server form uses the User and Password keys, which is why getConnstrInfo
                // falls back to them when uid and pwd are absent.
                ErrMsg = string.Format("Server={0};Database={1};User={2};Password={3};", server, dbname, user, pwd); ;
                SqlLinkStr = "System.Data.SqlClient";
            }
            return ErrMsg;
        }
        /// <summary>
        /// 创建数据
        /// </summary>
        /// <param name="s_DbType"></param>
        /// <param name="server"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="dbname"></param>
        /// <param name="s_AccessPath"></param>
        /// <returns></returns>
        protected string CreateDataBase(string s_autocreate, string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath, string c_testdata)
        {
            // Returns "0" on success, or otherwise the first error met; any exception becomes its
            // message plus stack trace, passed through fun.NoSql.
            string ErrMsg = "0";
            try
            {
                string ERormsg = "";
                if (s_autocreate.Equals("1"))
                {
                    ERormsg = CreateData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                }
                else
                {
                    ERormsg = ExistData(s_DbType, server, user, pwd, dbname, s_AccessPath);
                }
                // A failed create or check stops here, before any table is built.
                if (!string.IsNullOrEmpty(ERormsg))
                {
                    return ERormsg;
                }

                string SqlLinkStr = "";
                // This string points at the target database, unlike the master connection
                // CreateData used.
                string DBConnstring = CreateMdbSqlStr(s_DbType, server, dbname, user, pwd, s_AccessPath, ref SqlLinkStr);

                string filename = "";
                string stxt = "";
                bool sflag = false;
                // Every file in Install\SQL\Table is applied in the order ReadDirFile returns
                // them, and the loop stops at the first table file that fails. With no files,
                // sflag stays true and installation continues.
                List<string> rlist = Base.IO.Dir.ReadDirFile(sitedir + "Install\\SQL\\Table\\", true);
                sflag = true;
                foreach (string file in rlist)
                {
                    filename = file;
                    sflag = Base.DataBase.DataWordType.XmlToDataBase(DBConnstring, SqlLinkStr, Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Table\\" + filename));
                    if (!sflag)
                    {
                        break;
                    }
                }
                if (sflag)
                {
                    Base.Conn.Database db = new Base.Conn.Database(DBConnstring, SqlLinkStr);
                    // The role insert decides the outcome: only when it succeeds are the optional
                    // values loaded, and when it fails the database error message is returned.
                    if (db.ExeSql("INSERT INTO [Manager_Roles]([RoleName],[RoleDescription])VALUES (@RoleName,@RoleDescription)",
                        db.CreateParameter("@RoleName", "超级管理员", DbType.String),
                        db.CreateParameter("@RoleDescription", "超级管理员具有所有权限", DbType.String)))
                    {
                        // With test data requested, Other.xml is loaded only when its text is
                        // non-empty; after it come the Menu, All_Users and WebSiteInfo values.
                        if (c_testdata.Equals("1"))
                        {
                            stxt = Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Value\\Other.xml");
                            if (stxt.Length > 0)
                            {
                                Base.DataBase.DataWordType.XmlToDataBaseValue(DBConnstring, SqlLinkStr, stxt);
                            }
                        }

                        if (c_testdata.Equals("1"))
                        {
                            Base.DataBase.DataWordType.XmlToDataBaseValue(DBConnstring, SqlLinkStr, Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Value\\Menu.xml"));
                            Base.DataBase.DataWordType.XmlToDataBaseValue(DBConnstring, SqlLinkStr, Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Value\\All_Users.xml"));
                            Base.DataBase.DataWordType.XmlToDataBaseValue(DBConnstring, SqlLinkStr, Base.IO.File.ReadFile(sitedir + "Install\\SQL\\Value\\WebSiteInfo.xml"));
                        }
                    }
                    else
                    {
                        // db.ErrMessage from the failed insert is passed through fun.NoSql before
                        // it is shown.
                        ErrMsg = "数据库创建失败，<br/>请选择其它数据库类型再次安装。<br/>" + fun.NoSql(db.ErrMessage) + "]。";
                    }
                    // Disposed after either branch of the insert.
                    db.Dispose();
                }
                else
                {
                    ErrMsg = "数据库创建失败。";
                }

            }
            catch (Exception ex)
            {
                ErrMsg = fun.NoSql(ex.Message + ex.StackTrace);
            }
            return ErrMsg;
        }
        /// <summary>
        /// 配置WEB.config
        /// </summary>
        /// <param name="s_DbType"></param>
        /// <param name="server"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="dbname"></param>
        /// <param name="s_AccessPath"></param>
        /// <param name="VelbeVio_RunKeystr"></param>
        /// <param name="s_TablePrefix"></param>
        /// <returns></returns>
        protected string setWebConfig(string s_DbType, string server, string user, string pwd, string dbname, string s_AccessPath, string VelbeVio_RunKeystr, string s_TablePrefix)
        {
            // Returns "0" on success. There are two passes: the first sets the VelbeVio_RunKey app
            // setting in web.config, and the second rewrites the VelbeVio connection string, plus
            // TablePrefix when a prefix is given, in every XML .config file in the site root.
            string ErrMsg = "0";
            try
            {
                // Hold and Reload bracket all the file writes; Reload is reached only when nothing
                // throws.
                Base.Xml.ConfigWrite.Hold();
                FileInfo fileInfo = new FileInfo(sitedir + "web.config");
                XmlDocument xml = new XmlDocument();
                xml.Load(fileInfo.FullName);

                // flag records that at least one appSettings add element was seen, and flag1 the
                // same for connectionStrings. If either stays false the mismatch message is
                // returned; the matching keys themselves need not exist.
                bool flag = false;
                bool flag1 = false;
                // A missing configuration or appSettings element makes the indexer return null so
                // the loop throws, and the outer catch turns that into the returned message.
                foreach (XmlNode xn in xml["configuration"]["appSettings"])
                {
                    if (xn.Name == "add")
                    {
                        // Keys are compared after lower-casing, so "VelbeVio_RunKey" in any letter
                        // case matches.
                        if (xn.Attributes.GetNamedItem("key").Value.ToLower().Equals("velbevio_runkey"))
                        {
                            xn.Attributes.GetNamedItem("value").Value = VelbeVio_RunKeystr;
                        }
                        flag = true;
                    }
                }
                // web.config is saved before the same XmlDocument is reloaded from each file in
                // the second pass, which can include web.config itself since it matches *.config.
                xml.Save(fileInfo.FullName);

                List<string> filelist = Base.IO.Dir.ReadDirFile(sitedir, "*.config");

                string SqlLinkStr = "";
                for (int i = 0; i < filelist.Count; i++)
                {
                    fileInfo = new FileInfo(sitedir + filelist[i]);
                    // Files whose full name contains "_Log.config" are skipped.
                    if (!fileInfo.FullName.Contains("_Log.config"))
                    {
                        // Only files whose text contains an XML declaration with version "1.0" are
                        // parsed; other configs are left untouched.
                        if (Base.IO.File.ReadFile(fileInfo.FullName).Contains("<?xml version=\"1.0\""))
                        {
                            xml.Load(fileInfo.FullName);

                            // Files without a connectionStrings element are never saved, so their
                            // TablePrefix setting is not changed either.
                            if (xml.SelectNodes("//configuration//connectionStrings").Count > 0)
                            {
                                foreach (XmlNode xn in xml["configuration"]["connectionStrings"])
                                {
                                    if (xn.Name == "add")
                                    {
                                        if (xn.Attributes.GetNamedItem("name").Value.ToLower().Equals("velbevio"))
                                        {
                                            // Each matching entry gets a fresh string from
                                            // CreateMdbSqlStr, which also sets SqlLinkStr for the
                                            // provider name below.
                                            xn.Attributes.GetNamedItem("connectionString").Value = CreateMdbSqlStr(s_DbType, server, dbname, user, pwd, s_AccessPath, ref SqlLinkStr);
                                            // GetNamedItem returns null when the entry has no
                                            // providerName attribute, so setting Value throws and
                                            // the catch adds the attribute instead.
                                            try
                                            {
                                                xn.Attributes.GetNamedItem("providerName").Value = SqlLinkStr;
                                            }
                                            catch (Exception)
                                            {
                                                XmlAttribute attr;
                                                attr = xml.CreateAttribute("providerName");
                                                attr.Value = SqlLinkStr;
                                                xn.Attributes.SetNamedItem(attr);
                                            }

                                        }
                                        flag1 = true;
                                    }
                                }
                                // An empty prefix leaves the existing TablePrefix value as it was.
                                if (!string.IsNullOrEmpty(s_TablePrefix))
                                {
                                    foreach (XmlNode xn in xml["configuration"]["appSettings"])
                                    {
                                        if (xn.Name == "add")
                                        {
                                            if (xn.Attributes.GetNamedItem("key").Value.ToLower().Equals("tableprefix"))
                                            {
                                                xn.Attributes.GetNamedItem("value").Value = s_TablePrefix;
                                            }
                                            flag = true;
                                        }
                                    }
                                }
                                xml.Save(fileInfo.FullName);
                            }
                        }
                    }
                }
                // Runs once, after every file has been saved.
                Base.Xml.ConfigWrite.Reload();
                if (!(flag) || !(flag1))
                {
                    ErrMsg = "配置Web.Config文件出错!请检查此文件的节点是否与原安装包内此文件节点是否一致";
                }
                xml = null;
            }
            catch (Exception ex)
            {
                // The message and stack trace are passed through fun.NoSql before being returned.
                ErrMsg = fun.NoSql(ex.Message + ex.StackTrace);
            }
            return ErrMsg;
        }
        /// <summary>
        /// Writes the given text as the whole response and ends it.
        /// </summary>
        protected void showError(string errinfo)
        {
            Response.Write(errinfo);
            Response.End();
        }
        /// <summary>
        /// 读取默认值
        /// </summary>
        protected void getConnstrInfo()
        {
            // Fills the install form from the current VelbeVio connection; the inputs are found by
            // id on the page.
            string ConnDatasouce = "";
            string ConnUseID = "";
            string ConnPassword = "";
            string ConnDatabase = "";
            string localpath = "";
            string connstr = "Server=(local);User=sa;Password=sa;Database=VelbeVio;";

            // The literal above is replaced by the configured connection string named VelbeVio,
            // and its provider name is read alongside it.
            connstr = Base.Fun.fun.GetConnectionstrings("VelbeVio");
            string providername = Base.Fun.fun.GetProviderName("VelbeVio");

            // The type comes from Difference.GetDataBaseType rather than from parsing the string;
            // each case sets ConnStringVersion for the markup.
            Base.DataBase.Difference.DataBaseType DatatType = Base.DataBase.Difference.GetDataBaseType("VelbeVio");
            switch (DatatType)
            {
                case Base.DataBase.Difference.DataBaseType.Access:
                    // Takes the Data Source value and removes the {app} marker that
                    // CreateMdbSqlStr added, so "{app}/DataBase/x.mdb" becomes "/DataBase/x.mdb".
                    localpath = Base.Fun.Regxp.RegExpValue(connstr, "Data Source", "=", ";").Replace("{app}", "");
                    ConnStringVersion = "Access";
                    break;
                case Base.DataBase.Difference.DataBaseType.SQLite:
                    localpath = Base.Fun.Regxp.RegExpValue(connstr, "Data Source", "=", ";").Replace("{app}", "");
                    ConnStringVersion = "SQLite";
                    break;
                case Base.DataBase.Difference.DataBaseType.MySql:
                    ConnDatasouce = Base.Fun.Regxp.RegExpValue(connstr, "server", "=", ";");
                    ConnUseID = Base.Fun.Regxp.RegExpValue(connstr, "uid", "=", ";");
                    // MySQL strings written by CreateMdbSqlStr use Uid and Pwd, and SQL Server
                    // ones use User and Password, so each branch tries both spellings.
                    if (ConnUseID.Length == 0)
                    {
                        ConnUseID = Base.Fun.Regxp.RegExpValue(connstr, "User", "=", ";");
                    }
                    ConnPassword = Base.Fun.Regxp.RegExpValue(connstr, "pwd", "=", ";");
                    if (ConnPassword.Length == 0)
                    {
                        ConnPassword = Base.Fun.Regxp.RegExpValue(connstr, "password", "=", ";");
                    }
                    ConnDatabase = Base.Fun.Regxp.RegExpValue(connstr, "database", "=", ";");
                    ConnStringVersion = "MySql";
                    break;
                default:
                    ConnDatasouce = Base.Fun.Regxp.RegExpValue(connstr, "server", "=", ";");
                    ConnUseID = Base.Fun.Regxp.RegExpValue(connstr, "uid", "=", ";");
                    if (ConnUseID.Length == 0)
                    {
                        ConnUseID = Base.Fun.Regxp.RegExpValue(connstr, "User", "=", ";");
                    }
                    ConnPassword = Base.Fun.Regxp.RegExpValue(connstr, "pwd", "=", ";");
                    if (ConnPassword.Length == 0)
                    {
                        ConnPassword = Base.Fun.Regxp.RegExpValue(connstr, "password", "=", ";");
                    }
                    ConnDatabase = Base.Fun.Regxp.RegExpValue(connstr, "database", "=", ";");
                    ConnStringVersion = "SqlServer";
                    break;
            }
            // Server types, and file types whose path came back empty, show the default Access
            // file path.
            if (localpath.Length == 0)
            {
                localpath = "/DataBase/VelbeVio.mdb";
            }

            // Each input must exist on the page under these ids as an HTML input control;
            // FindControl returns null otherwise and the assignment throws.
            System.Web.UI.HtmlControls.HtmlInputControl AccessPath = (System.Web.UI.HtmlControls.HtmlInputControl)this.Page.FindControl("AccessPath");
            AccessPath.Value = localpath;
            System.Web.UI.HtmlControls.HtmlInputControl datas = (System.Web.UI.HtmlControls.HtmlInputControl)this.Page.FindControl("datasource");
            datas.Value = ConnDatasouce;
            System.Web.UI.HtmlControls.HtmlInputControl inicat = (System.Web.UI.HtmlControls.HtmlInputControl)this.Page.FindControl("initialcatalog");
            inicat.Value = ConnDatabase;
            System.Web.UI.HtmlControls.HtmlInputControl userid = (System.Web.UI.HtmlControls.HtmlInputControl)this.Page.FindControl("userid");
            userid.Value = ConnUseID;
            System.Web.UI.HtmlControls.HtmlInputControl password = (System.Web.UI.HtmlControls.HtmlInputControl)this.Page.FindControl("password");
            password.Value = ConnPassword;
            System.Web.UI.HtmlControls.HtmlInputControl VelbeVio_RunKey = (System.Web.UI.HtmlControls.HtmlInputControl)this.Page.FindControl("VelbeVio_RunKey");
            // An empty run key setting shows the text "Free Version" instead.
            string VelbeVio_RunKeystr = Base.Fun.fun.getapp("VelbeVio_RunKey");
            if (VelbeVio_RunKeystr.Length > 0)
            {
                VelbeVio_RunKey.Value = VelbeVio_RunKeystr;
            }
            else
            {
                VelbeVio_RunKey.Value = "Free Version";
            }
        }
    }
}
