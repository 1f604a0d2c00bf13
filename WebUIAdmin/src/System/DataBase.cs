/*
 * Backs up, restores and lists the site's databases for the admin back end, and keeps the named
 * connection strings in the config files in step. BackUp type "0" asks the database to write a
 * native .bak file. Type "1" writes, for each table, a structure file (.syxml) and a schema and
 * data XML pair, plus one script of stored routines, into a temporary folder that is then zipped
 * under DbBack. Restore unzips such an archive into its own temporary folder, creates missing
 * tables, replaces table rows from the XML pairs and clears every cache; RestoreVelbeVio then
 * rebuilds the template, list and field files from the restored tables. DataList and DataBakList
 * return HTML table rows whose action links call the admin pages, while Del, Down and DelDay
 * remove or serve files inside DbBack.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Data;
using System.Web;
using System.Xml;
using Base.Conn;
using Base.DataBase;
using Base.DataBase.Model;
using Base.Xml;
using Web.UI.Admin.WebIIS;
using Web.UI.Admin.Content;
using static Web.Model.Admin.ArtiFun.InfoView;
using Web.UI.Admin.ArtiFun;
using Web.BLL;

namespace Web.UI.Admin.System
{
    using Config = Base.Xml.Config;
    /// <summary>
    /// 数据库操作
    /// </summary>
    public class DataBase
    {
        /// <summary>
        /// 备份目录
        /// </summary>
        private const string DataBaseDir = "DbBack/";

        #region sy范围内数据恢复
        /// <summary>
        /// sy范围内数据恢复  模板、数据等
        /// </summary>
        /// <param name="path"></param>
        /// <param name="mdbname"></param>
        /// <param name="Message"></param>
        /// <returns></returns>
        public static bool RestoreVelbeVio(string path, string mdbname, ref string Message)
        {
            // Stays false unless every step in the try block completes; on false the caller gets
            // the exception text through Message. Files already written before a failure are left
            // in place.
            bool blret = false;
            // The page object is only used for this one Create call on the admin folder, which
            // runs before any database work.
            Web.UI.Admin.Manager.Page mp = new Web.UI.Admin.Manager.Page();
            mp.Create(path + "/admin/");
            mp = null;
            // Connection opened by configured name; the finally block disposes it together with
            // both tables.
            Database db = new Database(mdbname);
            // Both tables start as empty instances so the Dispose calls in finally never meet
            // null, even when the first query throws.
            DataTable dt = new DataTable();
            DataTable dt2 = new DataTable();
            string mstr="";
            try
            {
                //模板
                dt = db.GetData("select [id],[Title],[Html],[Listid],[Css],[Label],[Isjs] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] order by id");
                // Reads columns by position in the select list: 0 id, 2 Html, 4 Css, 5 Label, 6
                // Isjs. Each template row gives four files in Template/Velbevio_Tem named by kind
                // and id; for id 3 these are Html_3.yq, Label_3.yq, Css_3.yq and IsJs_3.yq.
                foreach (DataRow dr in dt.Rows)
                {
                    Base.IO.File.createfile(dr[2].ToString(), path + "Template/Velbevio_Tem/Html_" + dr[0].ToString() + ".yq");
                    Base.IO.File.createfile(dr[5].ToString(), path + "Template/Velbevio_Tem/Label_" + dr[0].ToString() + ".yq");
                    Base.IO.File.createfile(dr[4].ToString(), path + "Template/Velbevio_Tem/Css_" + dr[0].ToString() + ".yq");
                    Base.IO.File.createfile(dr[6].ToString(), path + "Template/Velbevio_Tem/IsJs_" + dr[0].ToString() + ".yq");
                }
                dt.Dispose();
                //组图分布
                dt = db.GetData("SELECT [Id],[CssName],[Css],[StyleModuleId],[Listid] FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "]");
                // List-spread rows give three files each in Template/Velbevio_Spread: CssName_,
                // Css_ and StyleModule_ followed by the row id, from columns 1 to 3.
                foreach (DataRow dr in dt.Rows)
                {
                    Base.IO.File.createfile(dr[1].ToString(), path + "Template/Velbevio_Spread/CssName_" + dr[0].ToString() + ".yq");
                    Base.IO.File.createfile(dr[2].ToString(), path + "Template/Velbevio_Spread/Css_" + dr[0].ToString() + ".yq");
                    Base.IO.File.createfile(dr[3].ToString(), path + "Template/Velbevio_Spread/StyleModule_" + dr[0].ToString() + ".yq");
                }
                dt.Dispose();
                //模板组件
                dt = db.GetData("select [ID],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[Css],[mdbid],[IsTem] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]");
                // Each of the seven text columns (1 to 7) follows one rule. Non-empty text is
                // written to its own file, and empty text deletes that file so a file from an
                // earlier state does not outlive a now-empty column. Example: row ID 12 with an
                // empty NoItem column removes Template/Velbevio_StyleModule/NoItem_12.yq.
                foreach (DataRow dr in dt.Rows)
                {
                    // mstr is reused for every column of the row; each branch reads it straight
                    // after assignment, so no value carries over between columns.
                    mstr = dr[1].ToString();//循环体
                    if (mstr.Length > 0)
                    {
                        Base.IO.File.createfile(mstr, path + "Template/Velbevio_StyleModule/Item_" + dr[0].ToString() + ".yq");
                    }
                    else
                    {
                        Base.IO.File.DelFile(path + "Template/Velbevio_StyleModule/Item_" + dr[0].ToString() + ".yq");
                    }
                    mstr = dr[2].ToString();//无循序数据时
                    if (mstr.Length > 0)
                    {
                        Base.IO.File.createfile(mstr, path + "Template/Velbevio_StyleModule/NoItem_" + dr[0].ToString() + ".yq");
                    }
                    else
                    {
                        Base.IO.File.DelFile(path + "Template/Velbevio_StyleModule/NoItem_" + dr[0].ToString() + ".yq");
                    }
                    mstr = dr[3].ToString();//写头部信息
                    if (mstr.Length > 0)
                    {
                        Base.IO.File.createfile(mstr, path + "Template/Velbevio_StyleModule/HeaderItem_" + dr[0].ToString() + ".yq");
                    }
                    else
                    {
                        Base.IO.File.DelFile(path + "Template/Velbevio_StyleModule/HeaderItem_" + dr[0].ToString() + ".yq");
                    }
                    mstr = dr[4].ToString();//写底部信息
                    if (mstr.Length > 0)
                    {
                        Base.IO.File.createfile(mstr, path + "Template/Velbevio_StyleModule/FooterItem_" + dr[0].ToString() + ".yq");
                    }
                    else
                    {
                        Base.IO.File.DelFile(path + "Template/Velbevio_StyleModule/FooterItem_" + dr[0].ToString() + ".yq");
                    }
                    mstr = dr[5].ToString();//分隔条目
                    if (mstr.Length > 0)
                    {
                        Base.IO.File.createfile(mstr, path + "Template/Velbevio_StyleModule/SeparItem_" + dr[0].ToString() + ".yq");
                    }
                    else
                    {
                        Base.IO.File.DelFile(path + "Template/Velbevio_StyleModule/SeparItem_" + dr[0].ToString() + ".yq");
                    }
                    mstr = dr[6].ToString();//交替条目
                    if (mstr.Length > 0)
                    {
                        Base.IO.File.createfile(mstr, path + "Template/Velbevio_StyleModule/AlterItem_" + dr[0].ToString() + ".yq");
                    }
                    else
                    {
                        Base.IO.File.DelFile(path + "Template/Velbevio_StyleModule/AlterItem_" + dr[0].ToString() + ".yq");
                    }
                    mstr = dr[7].ToString();//样式
                    if (mstr.Length > 0)
                    {
                        Base.IO.File.createfile(mstr, path + "Template/Velbevio_StyleModule/Css_" + dr[0].ToString() + ".yq");
                    }
                    else
                    {
                        Base.IO.File.DelFile(path + "Template/Velbevio_StyleModule/Css_" + dr[0].ToString() + ".yq");
                    }
                }
                dt.Dispose();
                //列表
                dt = db.GetData("select [ID],[Path],[IsNoClassCss] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "]");
                // One List instance serves every row; it only computes the parent path for each
                // list id.
                Web.UI.Admin.Tem.List mlist = new Web.UI.Admin.Tem.List();
                string pstr = "";
                foreach (DataRow dr in dt.Rows)
                {
                    //还原的模板可能属于别的模板组：不读旧的路径缓存
                    Base.IO.File.DelFile(path + "Template/Velbevio_List/ParentPath_" + dr[0].ToString() + ".yq");
                    // Runs after the old ParentPath file is deleted, so the path is rebuilt from
                    // the restored tables. The Path file joins that result with the row's own Path
                    // column: parent "news" and Path "sports" give "news/sports".
                    pstr = mlist.ReadParentPath(dr[0].ToString());
                    Base.IO.File.createfile(pstr, path + "Template/Velbevio_List/ParentPath_" + dr[0].ToString() + ".yq");
                    Base.IO.File.createfile(pstr + "/" + dr[1].ToString(), path + "Template/Velbevio_List/Path_" + dr[0].ToString() + ".yq");
                    // The NoClassCss marker file is written only when the column equals "1"; for
                    // any other value this loop writes or deletes nothing for it.
                    if (dr[2].ToString().Equals("1"))//是否允许ListClass
                    {
                        Base.IO.File.createfile("1", path + "Template/Velbevio_List/NoClassCss_" + dr[0].ToString() + ".yq");
                    }
                }
                dt.Dispose();
                //码表
                dt = db.GetData("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "]");
                foreach (DataRow dr in dt.Rows)
                {
                    // Regenerates the files of each code table by id, one static call per row,
                    // before the shared script is built below.
                    Web.UI.Admin.Tem.Mdb.Create(dr[0].ToString(), path);
                }
                dt.Dispose();
                // CreateJS runs once, after every code table has been recreated, taking the site
                // path and its admin folder.
                Web.UI.Admin.Tem.Mdb mdb = new Web.UI.Admin.Tem.Mdb();
                mdb.CreateJS(path, path + "admin/");
                //单一栏目页面信息重写
                dt = db.GetData("SELECT [ModelID] FROM [" + TablePrefix.GetTableName("Content_Model") + "]");
                foreach (DataRow dr in dt.Rows)
                {
                    // Calls the static Model_Field.Dispose once for each content model id, passing
                    // the site path.
                    Model_Field.Dispose(dr[0].ToString(), path);
                }
                //分类器更新
                dt.Dispose();
                // Each distinct FieldType value is expected as "fieldName_modelId". The split uses
                // the last underscore so field names that contain underscores survive. Example:
                // "Brand_Info_7" gives field "Brand_Info" and model id "7"; a value with no
                // underscore is skipped.
                dt = db.GetData("SELECT distinct [FieldType] FROM [" + TablePrefix.GetTableName("Sys_Arti_Info") + "]");
                int fieldtypenum = -1;
                foreach (DataRow dr in dt.Rows)
                {
                    fieldtypenum = dr[0].ToString().LastIndexOf("_");
                    if (fieldtypenum != -1)
                    {
                        // The query is passed through Difference.SelectTop with the database name
                        // before it runs. The field name part has its single quotes doubled; the
                        // model id part goes into the query as it stands.
                        dt2 = db.GetData(Difference.SelectTop(mdbname, "Select Top 1 [fieldType],[Parameters] From [" + TablePrefix.GetTableName("Content_Model_Field") + "] Where [fieldName]='" + dr[0].ToString().Substring(0, fieldtypenum).Replace("'", "''") + "' and [Modelid]=" + dr[0].ToString().Substring(fieldtypenum + 1)));
                        // When no field definition matches, no Link_Update call is made for this
                        // value.
                        if (dt2.Rows.Count > 0)
                        {
                            // Parameters is split on '|', and its second element picks the single
                            // or multiple variant: "0" means single, and a missing element falls
                            // back to "1". Example: "x|0" with fieldType "classify" gives
                            // OneClassify, while "x" alone gives Classify.
                            string[] newpara = dt2.Rows[0][1].ToString().Split('|');
                            string singinttoud = "";
                            // The field type is compared in lower case: "classify" and
                            // "intelligent" choose by the flag above, "oneclassify" always maps to
                            // OneClassify, and any other type maps to None.
                            if (dt2.Rows[0][0].ToString().ToLower().Equals("classify"))
                            {
                                singinttoud = newpara.Length >= 2 ? newpara[1] : "1";
                                Info_Setup.Link_Update(dr[0].ToString(), singinttoud.Equals("0") ? InfoViewSelect.OneClassify : InfoViewSelect.Classify, path);
                            }
                            else if (dt2.Rows[0][0].ToString().ToLower().Equals("intelligent"))
                            {
                                singinttoud = newpara.Length >= 2 ? newpara[1] : "1";
                                Info_Setup.Link_Update(dr[0].ToString(), singinttoud.Equals("0") ? InfoViewSelect.OneIntelligent : InfoViewSelect.Intelligent, path);
                            }
                            else if (dt2.Rows[0][0].ToString().ToLower().Equals("oneclassify"))
                            {
                                Info_Setup.Link_Update(dr[0].ToString(), InfoViewSelect.OneClassify, path);
                            }
                            else
                            {
                                Info_Setup.Link_Update(dr[0].ToString(), InfoViewSelect.None, path);
                            }
                        }
                        // dt2 is disposed after each lookup; the finally block disposes it again,
                        // after the loop or after a failure.
                        dt2.Dispose();
                    }
                }
                dt.Dispose();
                // Set only after all regeneration steps have run, just before the caches are
                // cleared.
                blret = true;
                //上面按模型读过字段(缓存了模型名单)，还原后不能留下旧缓存
                Base.Cache.Cache.RemoveAllCache();
            }
            catch (Exception ex)
            {
                // Only the message text is handed back. The method then returns false without
                // undoing files already created or deleted.
                Message = ex.Message;
            }
            finally
            {
                dt2.Dispose();
                dt.Dispose();
                db.Dispose();
            }
            return blret;
        }

        #endregion

        #region 恢复数据库
        /// <summary>
        /// Restores a zip backup made by BackUp type "1", where FileName is relative to WebPath.
        /// NoAddDataTableName is a comma list of table names that are skipped entirely. Returns
        /// true only when the archive unzipped and every later step ran without an exception; an
        /// error is logged with WebPath and not thrown, and the temporary folder is removed in
        /// every case.
        /// </summary>
        public static bool Restore(string mdbname, string SqlLinkString, string providerName, string FileName, string WebPath, string NoAddDataTableName)
        {
            bool redata = false;
            // Without an explicit connection string, both the string and its provider are read
            // from configuration by mdbname; a supplied string keeps the providerName the caller
            // passed.
            if (string.IsNullOrEmpty(SqlLinkString))
            {
                SqlLinkString = Base.Fun.fun.GetConnectionstrings(mdbname);
                providerName = Base.Fun.fun.GetProviderName(mdbname);
            }
            // An empty connection string after the lookup means nothing is touched and false is
            // returned.
            if (SqlLinkString.Length > 0)
            {
                //备份线程随机目录
                string GuidDir = Base.Fun.fun.GetGuidRandom(5, "1");
                string BackDir = WebPath + DataBaseDir + mdbname + GuidDir + "/";
                Base.IO.Dir.CheckDir(BackDir);

                // Two wrappers over the same connection: mdb runs raw scripts and supplies
                // ViewSQL, while mdbname1 checks whether a table exists and bulk-copies
                // DataTables. Both are disposed in finally, before the folder is removed.
                Database mdb = new Database(SqlLinkString, providerName);
                Base.DataBase.DataBase mdbname1 = new Base.DataBase.DataBase(SqlLinkString, providerName);
                try
                {
                    //解压缩文件到指定文件夹
                    Base.IO.ZipClass Zipfile = new Base.IO.ZipClass();
                    // A failed unzip skips the whole import; redata stays false and the finally
                    // block still cleans up.
                    if (Zipfile.UnZipFile(WebPath + FileName, BackDir))
                    {
                        //XML文件
                        string XmlFile = "";
                        string SchemaFile = "";
                        string nowtablepath = "";
                        //文件名
                        List<string> filelist = new List<string>();
                        string tablename = "";
                        //特殊栏目
                        string categoryTableName = "";
                        string specialTableName = "";
                        //如果是SyCms系统库 则删除很模型的栏目自定义字段
                        // 导入时，要开清除栏目和专题的自定义字段。
                        if (mdbname.Equals("VelbeVio") || mdbname.Length == 0)
                        {
                            // The lookup values are kept in outer variables because the rebuild
                            // step after the import reuses them.
                            categoryTableName = Web.UI.Admin.Content.Model.GetTableName("Category");
                            specialTableName = Web.UI.Admin.Content.Model.GetTableName("Special");
                            //栏目
                            if (Base.Fun.fun.pnumeric(categoryTableName))
                            {
                                // The field list is read with WebPath, and each field's FieldID is
                                // collected so all of them are removed in one call.
                                List<Web.Model.Admin.Content.Model_Field> catemodelfield = Model_Field.GetModel_Field(categoryTableName, WebPath);
                                List<string> delmfields = new List<string>();
                                foreach (Web.Model.Admin.Content.Model_Field mf in catemodelfield)
                                {
                                    delmfields.Add(mf.FieldID);
                                }
                                if (delmfields.Count > 0)
                                {
                                    // IDs are joined with commas: fields 3, 8 and 15 become
                                    // "3,8,15".
                                    Model_Field.Del(categoryTableName, string.Join(",", delmfields.ToArray()));
                                }
                            }
                            //专题
                            if (Base.Fun.fun.pnumeric(specialTableName))
                            {
                                // Same steps as the Category branch, applied to the Special
                                // model's fields.
                                List<Web.Model.Admin.Content.Model_Field> specialmodelfield = Model_Field.GetModel_Field(specialTableName, WebPath);
                                List<string> delmfields = new List<string>();
                                foreach (Web.Model.Admin.Content.Model_Field mf in specialmodelfield)
                                {
                                    delmfields.Add(mf.FieldID);
                                }
                                if (delmfields.Count > 0)
                                {
                                    Model_Field.Del(specialTableName, string.Join(",", delmfields.ToArray()));
                                }
                            }
                        }
#region  新的文档类型
                        // The presence of any .sql file marks the newer archive format; in that
                        // case the .syxml files are never read.
                        List<string> dirfilelist = Base.IO.Dir.ReadDirFile(BackDir, "*.sql");
                        string[] nowpaths;
                        if (dirfilelist.Count > 0)//新文档类型
                        {
                            for (int i = 0; i < dirfilelist.Count; i++)
                            {
                                // Dropping the extension leaves the archive-relative base path.
                                // The .Index, .Help, .Xml and _Schema.Xml companions are found
                                // from that base, and the last '/' segment is taken as the table
                                // name.
                                nowtablepath = Base.Fun.fun.Replace(dirfilelist[i].ToString(), ".SQL", "");
                                nowpaths = nowtablepath.Split('/');
                                tablename = nowpaths[nowpaths.Length - 1];
                                // Wrapping both sides in commas makes this a whole-name,
                                // case-insensitive match. Example: "Admin,Log" becomes
                                // ",admin,log,", so table "Log" (",log,") is skipped while "Logs"
                                // (",logs,") is not.
                                if (!("," + NoAddDataTableName.ToLower() + ",").Contains("," + tablename.ToLower() + ","))//表名不能是系统保留的，如SyAdmin
                                {
                                    // The create script runs only for a table that does not exist
                                    // yet, or for any table whose name starts with "velbevio_"
                                    // (any case). An existing table keeps its structure, but its
                                    // rows are still replaced in the import pass below.
                                    if (!mdbname1.ExistsMdb(tablename) || tablename.ToLower().StartsWith("velbevio_"))
                                    {
                                        mdb.ExeSql(Base.IO.File.ReadFile(BackDir + dirfilelist[i].ToString()));
                                    }
                                    // Index and extra scripts run in their own try blocks, so a
                                    // failing script is ignored and does not stop the restore.
                                    if (Base.IO.File.isexist(BackDir + nowtablepath + ".Index"))
                                    {
                                        try
                                        {
                                            mdb.ExeSql(Base.IO.File.ReadFile(BackDir + nowtablepath + ".Index"));
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    if (Base.IO.File.isexist(BackDir + nowtablepath + ".Help"))
                                    {
                                        try
                                        {
                                            mdb.ExeSql(Base.IO.File.ReadFile(BackDir + nowtablepath + ".Help"));
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    // Every table that is not reserved is queued for data import,
                                    // including those whose create script was skipped.
                                    filelist.Add(nowtablepath);
                                }
                            }
                        }
                        //创建表和导入数据XML
                        else
                        {
                            // Older archives describe each table in a .syxml file, which
                            // XmlToDataBase turns into the table using the connection's SQL view
                            // and provider name.
                            dirfilelist = Base.IO.Dir.ReadDirFile(BackDir, "*.syxml");
                            for (int i = 0; i < dirfilelist.Count; i++)
                            {
                                nowtablepath = Base.Fun.fun.Replace(dirfilelist[i].ToString(), ".syxml", "");
                                nowpaths = nowtablepath.Split('/');
                                tablename = nowpaths[nowpaths.Length - 1];
                                if (!("," + NoAddDataTableName.ToLower() + ",").Contains("," + tablename.ToLower() + ","))//表名不能是系统保留的，如SyAdmin
                                {
                                    if (!mdbname1.ExistsMdb(tablename) || tablename.ToLower().StartsWith("velbevio_"))
                                    {
                                        DataWordType.XmlToDataBase(mdb.ViewSQL(), providerName, Base.IO.File.ReadFile(BackDir + dirfilelist[i].ToString()));
                                    }
                                    // Same queueing rule as the .sql branch: queued whether or not
                                    // the table was created just now.
                                    filelist.Add(nowtablepath);
                                }
                            }
                        }
#endregion

                        #region 全局导入
                        //创建表和导入数据XML
                        foreach (string singlepath in filelist)
                        {
                            // The file list holds archive-relative base paths, so the table name
                            // and both XML file names come from each entry.
                            nowpaths = singlepath.Split('/');
                            tablename = nowpaths[nowpaths.Length - 1];
                            XmlFile = singlepath + ".Xml";
                            // The next condition imports every queued table in this pass, except
                            // category and special when the target is the system database; those
                            // two wait until their custom fields are rebuilt. Example: mdbname
                            // "Shop" imports "category" here, while an empty mdbname defers
                            // "Special".
                            SchemaFile = singlepath + "_Schema.Xml";
                            //存储栏目数据不导入数据
                            if ((!mdbname.Equals("VelbeVio", StringComparison.CurrentCultureIgnoreCase) && mdbname.Length != 0) || (!tablename.Equals("category", StringComparison.CurrentCultureIgnoreCase) && !tablename.Equals("special", StringComparison.CurrentCultureIgnoreCase)))//特殊栏目是动态生成字段和表的
                            {
                                // Both files must exist. The backup writes them only for tables
                                // with rows, so a table without them is not cleared and keeps its
                                // current rows.
                                if (Base.IO.File.isexist(BackDir + XmlFile) && Base.IO.File.isexist(BackDir + SchemaFile))
                                {
                                    DataTable dt = new DataTable();
                                    // The table name is set before reading so it matches the name
                                    // the backup gave the DataTable when it wrote the schema and
                                    // data.
                                    dt.TableName = tablename;
                                    // Both files are read through CreateXmlReader, with the schema
                                    // first so the data loads into typed columns.
                                    using (XmlReader schemaReader = CreateXmlReader(BackDir + SchemaFile))
                                    {
                                        dt.ReadXmlSchema(schemaReader);
                                    }
                                    using (XmlReader dataReader = CreateXmlReader(BackDir + XmlFile))
                                    {
                                        dt.ReadXml(dataReader);
                                    }
                                    // All current rows are deleted before the copy, which makes
                                    // the import a full replacement. A ']' in the name is doubled
                                    // so the bracketed name stays one identifier: "a]b" becomes
                                    // "[a]]b]".
                                    mdb.ExeSql("Delete From [" + tablename.Replace("]", "]]") + "]");
                                    mdbname1.CopyDataTable(tablename, dt);
                                    dt.Dispose();
                                    dt = null;
                                }
                            }
                        }
                        //此次修改应用于系统库sysy
                        //对栏目和专题的自定义字段进行还原

                        if (mdbname.Equals("VelbeVio", StringComparison.CurrentCultureIgnoreCase) || mdbname.Length == 0)//特殊栏目是动态生成字段和表的
                        {
                            //栏目
                            if (Base.Fun.fun.pnumeric(categoryTableName))
                            {
                                // Runs after the first pass has imported the other tables, so the
                                // field list read here comes from the imported data. Each field is
                                // then created again on the Category model.
                                Model_Field.Dispose(categoryTableName, WebPath);
                                List<Web.Model.Admin.Content.Model_Field> fmodelfiled = Model_Field.GetModel_Field(categoryTableName, "");
                                foreach (Web.Model.Admin.Content.Model_Field mf in fmodelfiled)
                                {
                                    Model_Field.CreateField(categoryTableName, mf.FieldName, mf.FieldType, mf.Parameters, mf.LongRange, mf.Description, Web.Model.Admin.Content.Model.TypeEnum.Category);
                                }
                            }
                            //专题
                            if (Base.Fun.fun.pnumeric(specialTableName))
                            {
                                // Same rebuild for the Special model, passing the same TypeEnum
                                // value as the Category branch.
                                Model_Field.Dispose(specialTableName, WebPath);
                                List<Web.Model.Admin.Content.Model_Field> fmodelfiled = Model_Field.GetModel_Field(specialTableName, "");
                                foreach (Web.Model.Admin.Content.Model_Field mf in fmodelfiled)
                                {
                                    Model_Field.CreateField(specialTableName, mf.FieldName, mf.FieldType, mf.Parameters, mf.LongRange, mf.Description, Web.Model.Admin.Content.Model.TypeEnum.Category);
                                }
                            }
                            //存储栏目数据不导入数据
                            foreach (string singlepath in filelist)
                            {
                                nowpaths = singlepath.Split('/');
                                tablename = nowpaths[nowpaths.Length - 1];
                                XmlFile = singlepath + ".Xml";
                                SchemaFile = singlepath + "_Schema.Xml";
                                // Only the two deferred tables are imported here, now that their
                                // custom fields exist again.
                                if (tablename.Equals("category", StringComparison.CurrentCultureIgnoreCase) || tablename.Equals("special", StringComparison.CurrentCultureIgnoreCase))//特殊栏目是动态生成字段和表的
                                {
                                    // Same file check and full-replace import as the first pass.
                                    if (Base.IO.File.isexist(BackDir + XmlFile) && Base.IO.File.isexist(BackDir + SchemaFile))
                                    {
                                        DataTable dt = new DataTable();
                                        dt.TableName = tablename;
                                        using (XmlReader schemaReader = CreateXmlReader(BackDir + SchemaFile))
                                        {
                                            dt.ReadXmlSchema(schemaReader);
                                        }
                                        using (XmlReader dataReader = CreateXmlReader(BackDir + XmlFile))
                                        {
                                            dt.ReadXml(dataReader);
                                        }
                                        mdb.ExeSql("Delete From [" + tablename.Replace("]", "]]") + "]");
                                        mdbname1.CopyDataTable(tablename, dt);
                                        dt.Dispose();
                                        dt = null;
                                    }
                                }
                            }
                        }

                        // The stored-routine script, written by BackUp type "1", runs last so the
                        // tables it may refer to already exist. A failure is ignored.
                        if (Base.IO.File.isexist(BackDir + "VelbeVioSysTem_Storage.Fun"))
                        {
                            try
                            {
                                mdb.ExeSql(Base.IO.File.ReadFile(BackDir + "VelbeVioSysTem_Storage.Fun"));
                            }
                            catch (Exception)
                            {
                            }
                        }

                        #endregion
                        // Reached only after a successful unzip and import; the caches are cleared
                        // straight after.
                        redata = true;
                        //恢复后的表不能再读旧的缓存
                        Base.Cache.Cache.RemoveAllCache();
                    }
                    Zipfile = null;
                }
                catch (Exception excpt)
                {
                    // Errors are logged under WebPath instead of thrown, so the caller sees only
                    // the false result.
                    Base.Error.Error.WriteError(excpt, WebPath);
                }
                finally
                {
                    mdb.Dispose();
                    mdbname1.Dispose();
                    // The unzip folder is deleted whether or not the restore succeeded.
                    Base.IO.Dir.DelDir(BackDir);
                }
            }
            return redata;
        }

        /// <summary>
        /// 读取XML文件（不解析外部实体）
        /// </summary>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        private static XmlReader CreateXmlReader(string FilePath)
        {
            // Builds the reader for backup schema and data files. DTD content is ignored, and a
            // null XmlResolver means no external resource is loaded while parsing. Callers own the
            // reader and dispose it through using.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            return XmlReader.Create(FilePath, settings);
        }

        #endregion

        /// <summary>
        /// 自动备份数据库列表
        /// </summary>
        /// <param name="Dir"></param>
        /// <returns></returns>
        public static string AutoTaskList(string Dir)
        {
            // Returns one checkbox per configured connection; column 0 of the array is the
            // connection name. The "velbevio" connection (any case) is always checked and
            // disabled. Others are checked when their name is in the comma list Dir, matched as a
            // whole name without regard to case: Dir "Shop,Log" checks "shop" but not "shop2".
            StringBuilder Result = new StringBuilder();
            string[,] MDBLink = Base.Fun.fun.WebConfigSqlLinkString();
            for (int i = 0; i < MDBLink.GetLength(0); i++)
            {
                Result.Append("<li><input type=\"checkbox\" name=\"MdbLink\" value=\"" + MDBLink[i, 0] + "\"" + (MDBLink[i, 0].ToLower().Equals("velbevio") ? " disabled=\"disabled\" checked=\"checked\"" : ("," + Dir.ToLower() + ",").Contains("," + MDBLink[i, 0].ToLower() + ",") ? " checked=\"checked\"" : "") + " id=\"MdbLink_" + i.ToString() + "\"/><label for=\"MdbLink_" + i.ToString() + "\">" + MDBLink[i, 0] + "</label></li>");
            }
            return Result.ToString();
        }

        /// <summary>
        /// 数据库列表
        /// </summary>
        public static string DataList(bool IsAdd, bool IsModi, bool IsDel)
        {
            // Returns one table row per configured connection: number, name, location, data size,
            // log size and action links. cz collects the links and czzip collects the zip links,
            // and both are cleared at the start of each row.
            StringBuilder Result = new StringBuilder();
            string[,] MDBLink = Base.Fun.fun.WebConfigSqlLinkString();
            bool blisconna = false;
            double dosizenum = 0;
            List<string> cz = new List<string>();
            List<string> czzip = new List<string>();
            // Column 1 of the connection array gives the provider, which picks the row layout
            // below.
            for (int i = 0; i < MDBLink.GetLength(0); i++)
            {
                cz.Clear();
                czzip.Clear();
                Result.Append("<tr><td>" + (i + 1).ToString() + "</td><td style=\"text-align:left;padding-left:5px;\">" + MDBLink[i, 0] + "</td>");
                // File databases (Access, SQLite) show their file path and size. SqlServer asks
                // the server for data and log file details. Any other type shows only a notice and
                // the links.
                Base.DataBase.Difference.DataBaseType databaseType = Base.DataBase.Difference.GetDataBaseType(MDBLink[i, 1]);
                string PathString;
                string MdbSize;
                switch (databaseType)
                {
                    case Base.DataBase.Difference.DataBaseType.Access:
                    case Base.DataBase.Difference.DataBaseType.SQLite:
                        PathString = Base.Fun.fun.GetConnectionstrings(MDBLink[i, 0]);
                        // The file path is the text after the last '=' of the connection string,
                        // with any trailing ';' removed. Example: "Data
                        // Source={app}App_Data/site.db;" gives "{app}App_Data/site.db".
                        PathString = PathString.Substring(PathString.LastIndexOf("=") + 1).TrimEnd(';');
                        // The "{app}" marker is replaced with the site's real folder before the
                        // size is read. The size is divided by 1024 here and again for dosizenum.
                        double dbxx = double.Parse(Base.IO.File.FileSize(PathString.Replace("{app}", Base.Fun.Management.RealDirectory()))) / 1024;
                        MdbSize = dbxx.ToString();
                        Result.Append("<td style=\"text-align:left;padding-left:5px;\">" + PathString.Replace("{app}", "站点目录：") + "</td><td style=\"text-align:left;padding-left:5px;\">" + Base.Fun.fun.ByteSizeKB(MdbSize) + "</td><td style=\"text-align:left;padding-left:5px;\">&nbsp;</td><td style=\"text-align:left;padding-left:5px;\">");
                        // The zip backup link appears only when dosizenum is 40 or less. Example:
                        // 52,428,800 becomes 51,200 and then 50, so no zip backup link is shown;
                        // the restore link depends only on IsModi.
                        dosizenum = double.Parse(MdbSize) / 1024;
                        if ((IsAdd && dosizenum <= 40) || IsModi)
                        {
                            if (IsAdd && dosizenum <= 40)
                            {
                                czzip.Add("<a href=\"#\" name=\"备份zip说明\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-dataBase-lists-backup-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=1&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在备份Zip，请稍候...');return false;\">备份</a>");
                            }
                            if (IsModi)
                            {
                                czzip.Add("<a href=\"#\" name=\"还原Zip文件\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-restore-rar\" onclick=\"UploadFile('DataBaseFileZip', '|zip|', null, 1, '" + MDBLink[i, 0] + "', '还原数据库');return false;\">还原</a>");
                            }
                        }
                        // The zip links are grouped as "Zip(backup | restore)" only when at least
                        // one of them was allowed.
                        if (czzip.Count > 0)
                        {
                            cz.Add("Zip(" + string.Join(" | ", czzip.ToArray()) + ")");
                        }
                        cz.Add("<a href=\"#\" onclick=\"AjaxFun('System/DataBase/Lists_Log.aspx?action=view', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', ' ', '.Rnr', '.Rnr');return false;\">日志</a>");
                        // The "velbevio" connection never gets modify or delete links, whatever
                        // the flags say.
                        if (IsModi && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                        {
                            cz.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '修改数据库连接','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">修改</a>");
                        }
                        if (IsDel && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                        {
                            cz.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在删除数据库连接，请稍候...');return false;\">删除</a>");
                        }
                        Result.Append(string.Join(" | ", cz.ToArray()));
                        Result.Append("</td>");
                        break;
                    case Base.DataBase.Difference.DataBaseType.SqlServer:
                        // Assumes the connection works until reading the database details throws.
                        // The three outcomes are: both details read, connected but a detail came
                        // back null, or the read failed.
                        blisconna = true;
                        MdbMessage mdbMessage = null;
                        MdbMessage logMessage = null;
                        Base.DataBase.DataBase mdbData = new Base.DataBase.DataBase(MDBLink[i, 0]);
                        try
                        {
                            mdbMessage = mdbData.ReadMdbMessage();
                            logMessage = mdbData.ReadLogMessage();
                        }
                        catch (Exception)
                        {
                            blisconna = false;
                        }
                        finally
                        {
                            mdbData.Dispose();
                        }
                        // Both the data file and the log file details are needed for the full row;
                        // the backup link here is the native .bak backup (type=0).
                        if (mdbMessage != null && logMessage != null)
                        {
                            Result.Append("<td style=\"text-align:left;padding-left:5px;\">" + mdbMessage.FileName + "<br>" + logMessage.FileName + "</td><td style=\"text-align:left;padding-left:5px;\">" + Base.Fun.fun.ByteSizeKB(mdbMessage.Size) + "</td><td style=\"text-align:left;padding-left:5px;\">" + Base.Fun.fun.ByteSizeKB(logMessage.Size) + "</td><td style=\"text-align:left;padding-left:5px;\">");
                            if (IsAdd)
                            {
                                cz.Add("<a href=\"#\" name=\"备份bak说明\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=0&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在备份中，请稍候...');return false;\">备份</a>");
                            }
                            //百分比
                            dosizenum = double.Parse(mdbMessage.Size) / 1024;
                            if ((IsAdd && dosizenum <= 40) || IsModi)
                            {
                                if (IsAdd && dosizenum <= 40)
                                {
                                    czzip.Add("<a href=\"#\" name=\"备份zip说明\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-dataBase-lists-backup-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=1&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在备份Zip，请稍候...');return false;\">备份</a>");
                                }
                                if (IsModi)
                                {
                                    czzip.Add("<a href=\"#\" name=\"还原Zip文件\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-restore-rar\" onclick=\"UploadFile('DataBaseFileZip', '|zip|', null, 1, '" + MDBLink[i, 0] + "', '还原数据库');return false;\">还原</a>");
                                }
                            }
                            if (czzip.Count > 0)
                            {
                                cz.Add("Zip(" + string.Join(" | ", czzip.ToArray()) + ")");
                            }
                            cz.Add("<a href=\"#\" onclick=\"AjaxFun('System/DataBase/Lists_Log.aspx?action=view', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', ' ', '.Rnr', '.Rnr');return false;\">日志</a>");
                            // Only SqlServer rows get the compress link, and only with IsModi.
                            if (IsModi)
                            {
                                cz.Add("<a href=\"#\" name=\"压缩数据库\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-compression\" onclick=\"AjaxFun('System/DataBase/Modi.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', ' ');return false;\">压缩</a>");
                            }
                            if (IsModi && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                            {
                                cz.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '修改数据库连接','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">修改</a>");
                            }
                            if (IsDel && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                            {
                                cz.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在删除数据库连接，请稍候...');return false;\">删除</a>");
                            }
                            Result.Append(string.Join(" | ", cz.ToArray()));
                            Result.Append("</td>");
                        }
                        else
                        {
                            // Connected but without file details: the size cells show
                            // placeholders, and the zip backup is offered without the size check
                            // because no size is known.
                            if (blisconna)//可以连接，但是读取不到数据库级别的属性
                            {
                                Result.Append("<td style=\"text-align:left;padding-left:5px;\">获取不到</td><td style=\"text-align:left;padding-left:5px;\">获取不到</td><td style=\"text-align:left;padding-left:5px;\">获取不到</td><td style=\"text-align:left;padding-left:5px;\">");
                                if (IsAdd)
                                {
                                    cz.Add("<a href=\"#\" name=\"备份bak说明\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-dataBase-lists-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=0&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在备份中，请稍候...');return false;\">备份</a>");
                                }
                                if (IsAdd || IsModi)
                                {
                                    if (IsAdd)
                                    {
                                        czzip.Add("<a href=\"#\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=1&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在备份Zip，请稍候...');return false;\">备份</a>");
                                    }
                                    if (IsModi)
                                    {
                                        czzip.Add("<a href=\"#\" name=\"还原zip文件\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-restore-zip\" onclick=\"UploadFile('DataBaseFileZip', '|zip|', null, 1, '" + MDBLink[i, 0] + "', '还原数据库');return false;\">还原</a>");
                                    }
                                }
                                if (czzip.Count > 0)
                                {
                                    cz.Add("Zip(" + string.Join(" | ", czzip.ToArray()) + ")");
                                }
                                cz.Add("<a href=\"#\" onclick=\"AjaxFun('System/DataBase/Lists_Log.aspx?action=view', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', ' ', '.Rnr', '.Rnr');return false;\">日志</a>");
                                if (IsModi)
                                {
                                    cz.Add("<a href=\"#\" name=\"压缩数据库\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-compression\" onclick=\"AjaxFun('System/DataBase/Modi.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', ' ');return false;\">压缩</a>");
                                }
                                if (IsModi && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                                {
                                    cz.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '修改数据库连接','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">修改</a>");
                                }
                                if (IsDel && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                                {
                                    cz.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在删除数据库连接，请稍候...');return false;\">删除</a>");
                                }
                                Result.Append(string.Join(" | ", cz.ToArray()));
                                Result.Append("</td>");
                            }
                            else//不能连接
                            {
                                // colspan 3 covers the location, data size and log size cells. A
                                // failed connection offers only the modify and delete links.
                                Result.Append("<td style=\"text-align:left;padding-left:5px;\" colspan=\"3\">连接数据库出错，请检查数据库连接字符串。</td><td style=\"text-align:left;padding-left:5px;\">");
                                if (IsModi && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                                {
                                    cz.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '修改数据库连接','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">修改</a>");
                                }
                                if (IsDel && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                                {
                                    cz.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在删除数据库连接，请稍候...');return false;\">删除</a>");
                                }
                                Result.Append(string.Join(" | ", cz.ToArray()));
                                Result.Append("</td>");
                            }
                        }
                        break;
                    default:
                        // Unknown types show no file details; the zip backup and restore are
                        // offered without any size limit.
                        Result.Append("<td style=\"text-align:left;padding-left:5px;\" colspan=\"3\">暂不支持此数据库类型显示信息。</td><td style=\"text-align:left;padding-left:5px;\">");
                        if (IsAdd)
                        {
                            czzip.Add("<a href=\"#\" name=\"备份zip说明\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-dataBase-lists-backup-zip\" onclick=\"AjaxFun('System/DataBase/Add.aspx', 'type=1&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在备份Zip，请稍候...');return false;\">备份</a>");
                        }
                        if (IsModi)
                        {
                            czzip.Add("<a href=\"#\" name=\"还原zip文件，如果数据库太大超G大小，请不要使用此备份。\" class=\"jTip\" title=\"Help/Lists.aspx?action=system-database-lists-restore-zip\" onclick=\"UploadFile('DataBaseFileZip', '|zip|', null, 1, '" + MDBLink[i, 0] + "', '还原数据库');return false;\">还原</a>");
                        }
                        if (czzip.Count > 0)
                        {
                            cz.Add("Zip(" + string.Join(" | ", czzip.ToArray()) + ")");
                        }
                        cz.Add("<a href=\"#\" onclick=\"AjaxFun('System/DataBase/Lists_Log.aspx?action=view', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', ' ', '.Rnr', '.Rnr');return false;\">日志</a>");
                        if (IsModi && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                        {
                            cz.Add("<a href=\"\" onclick=\"CreateWindow('System/DataBase/Modi_DataBase.aspx?mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '修改数据库连接','System/DataBase/Modi_DataBase.aspx?action=save&mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "',600, 150,'Modi_DataBase');return false;\">修改</a>");
                        }
                        if (IsDel && !MDBLink[i, 0].ToLower().Equals("velbevio"))
                        {
                            cz.Add("<a href=\"\" onclick=\"AjaxFun('System/DataBase/Del_DataBase.aspx', 'mdbname=" + HttpContext.Current.Server.UrlEncode(MDBLink[i, 0]) + "', '正在删除数据库连接，请稍候...');return false;\">删除</a>");
                        }
                        Result.Append(string.Join(" | ", cz.ToArray()));
                        Result.Append("</td>");
                        break;
                }
            }
            return Result.ToString();
        }

        /// <summary>
        /// 数据库备份记录
        /// </summary>
        /// <returns></returns>
        public static string DataBakList(string MdbName, bool IsAdd, bool IsModi, bool IsDel, bool IsOperate)
        {
            // FileType is read from the named database; it stays empty when MdbName is empty or
            // the read throws. An empty FileType lists every .bak and .zip file.
            string FileType = "";
            if (MdbName.Length > 0)
            {
                Base.DataBase.DataBase mdb = new Base.DataBase.DataBase(MdbName);
                try
                {
                    FileType = mdb.ReadName();
                }
                catch (Exception)
                {
                    //首页加载时用到
                }
                finally
                {
                    mdb.Dispose();
                }
            }
            sFileInfo[] mFiles;
            int mFileCount = 0;
            StringBuilder Result = new StringBuilder();
            DirectoryInfo myDirectory = new DirectoryInfo(Base.Fun.Management.RealDirectory("DbBack//"));
            try
            {
                //判断类型，目前只有本程序使用
                FileInfo[] fileInfos = myDirectory.GetFiles("*.bak");
                FileInfo[] zipfileInfos = myDirectory.GetFiles("*.zip");
                // The array is sized for every file found. Slots left unused by the filter keep
                // their default values (null name, minimum date) and are skipped when printing.
                mFileCount = fileInfos.Length + zipfileInfos.Length;
                mFiles = new sFileInfo[mFileCount];
                //统计
                int Num = 0;
                foreach (FileInfo fileInfo in fileInfos)
                {
                    // Keeps files whose names start with MdbName + "_" + FileType, which is the
                    // prefix BackUp gives both kinds of archive. Example: "Shop_ShopDb_" for
                    // connection "Shop" whose database reads as "ShopDb".
                    if (FileType.Length == 0 || fileInfo.Name.StartsWith(MdbName + "_" + FileType))//读取栏目的
                    {
                        mFiles[Num].FileName = fileInfo.Name;
                        mFiles[Num].FileCreateTime = fileInfo.CreationTime;
                        mFiles[Num].FileSize = Base.Fun.fun.ByteSize(fileInfo.Length.ToString());
                        Num = Num + 1;
                    }
                }
                foreach (FileInfo zipfileInfo in zipfileInfos)
                {
                    if (FileType.Length == 0 || zipfileInfo.Name.StartsWith(MdbName + "_" + FileType))//读取栏目的
                    {
                        mFiles[Num].FileName = zipfileInfo.Name;
                        mFiles[Num].FileCreateTime = zipfileInfo.CreationTime;
                        mFiles[Num].FileSize = Base.Fun.fun.ByteSize(zipfileInfo.Length.ToString());
                        Num = Num + 1;
                    }
                }
                //重排序
                sFileInfo mTmpData;
                int i, j;
                // Exchange sort, newest creation time first. Empty slots carry the minimum date
                // and so sink to the end.
                for (i = 0; i < mFileCount; i++)
                {
                    for (j = i + 1; j < mFileCount; j++)
                    {
                        if (DateTime.Compare(mFiles[i].FileCreateTime, mFiles[j].FileCreateTime) < 0)
                        {
                            mTmpData = mFiles[i];
                            mFiles[i] = mFiles[j];
                            mFiles[j] = mTmpData;
                        }
                    }
                }
                // Num counts only printed rows for the visible numbering, while each row's element
                // id uses the array index i, which the delete callback uses to remove that row.
                Num = 0;
                for (i = 0; i < mFileCount; i++)
                {
                    if (mFiles[i].FileName != null && mFiles[i].FileName.Length > 0)
                    {
                        if (IsOperate)
                        {
                            // With IsOperate the row also gets a download link that loads
                            // Operate.aspx into the DownFileWin frame. The restore link targets
                            // Modi_Restore.aspx and adds type=bak unless IsModi is set and the
                            // file is a .zip. The delete link appears only with IsDel.
                            Result.Append("<tr id=\"DataBaseLog_" + i.ToString() + "\"><td>" + (Num + 1).ToString() + "</td><td style=\"text-align:left;padding-left:5px;\">" + mFiles[i].FileName + "&nbsp;&nbsp;[" + mFiles[i].FileSize + "]</td><td>" + mFiles[i].FileCreateTime + "</td><td>" + "<a href=\"#\" onclick=\"$('#DownFileWin').attr('src','System/DataBase/Operate.aspx?FileName=" + HttpContext.Current.Server.UrlEncode(mFiles[i].FileName) + "');return false;\">下载</a>" + " | " + (IsModi && mFiles[i].FileName.ToLower().EndsWith(".zip") ? "<a href=\"#\" onclick=\"Dialog.confirm('警告：您确认要还原此数据库文件吗？', function() {AjaxFun('System/DataBase/Modi_Restore.aspx','action=save&FileName=" + HttpContext.Current.Server.UrlEncode(mFiles[i].FileName) + "',' ');});return false;return false;\">还原</a>" : "<a href=\"#\" onclick=\"Dialog.confirm('警告：您确认要还原此数据库文件吗？', function() {AjaxFun('System/DataBase/Modi_Restore.aspx','action=save&type=bak&FileName=" + HttpContext.Current.Server.UrlEncode(mFiles[i].FileName) + "','正在还原数据库，请稍候......');});return false;return false;\">还原</a>") + " | " + (IsDel ? "<a href=\"\" onclick=\"Dialog.confirm('警告：您确认要删除所选吗？', function() {AjaxFun('System/DataBase/Del.aspx','FileName=" + HttpContext.Current.Server.UrlEncode(mFiles[i].FileName) + "',' ',function(){$('#DataBaseLog_" + i.ToString() + "').remove();});});return false;\">删除</a>" : "") + "</td></tr>");
                        }
                        else
                        {
                            Result.Append("<tr id=\"DataBaseLog_" + i.ToString() + "\"><td>" + (Num + 1).ToString() + "</td><td style=\"text-align:left;padding-left:5px;\">" + mFiles[i].FileName + "&nbsp;&nbsp;[" + mFiles[i].FileSize + "]</td><td>" + mFiles[i].FileCreateTime + "</td><td>" + (IsModi && mFiles[i].FileName.ToLower().EndsWith(".zip") ? "<a href=\"#\" onclick=\"Dialog.confirm('警告：您确认要还原此数据库文件吗？', function() {AjaxFun('System/DataBase/Modi_Restore.aspx','action=save&FileName=" + HttpContext.Current.Server.UrlEncode(mFiles[i].FileName) + "',' ');});return false;return false;\">还原</a>" : "<a href=\"#\" onclick=\"Dialog.confirm('警告：您确认要还原此数据库文件吗？', function() {AjaxFun('System/DataBase/Modi_Restore.aspx','action=save&type=bak&FileName=" + HttpContext.Current.Server.UrlEncode(mFiles[i].FileName) + "','正在还原数据库，请稍候......');});return false;return false;\">还原</a>") + " | " + (IsDel ? "<a href=\"\" onclick=\"Dialog.confirm('警告：您确认要删除所选吗？', function() {AjaxFun('System/DataBase/Del.aspx','FileName=" + HttpContext.Current.Server.UrlEncode(mFiles[i].FileName) + "',' ',function(){$('#DataBaseLog_" + i.ToString() + "').remove();});});return false;\">删除</a>" : "") + "</td></tr>");
                        }
                        Num = Num + 1;
                    }
                }
            }
            catch (Exception excpt)
            {
                Base.Error.Error.WriteError(excpt);
            }
            finally
            {
                myDirectory = null;
                GC.Collect();
            }
            return Result.ToString();
        }

        /// <summary>
        /// 数据库备份结构体
        /// </summary>
        public struct sFileInfo
        {
            /// <summary>
            /// Null name marks a slot that the filter left unused; such slots are never printed.
            /// </summary>
            public string FileName;
            public DateTime FileCreateTime;
            /// <summary>
            /// Size text already formatted by ByteSize for display.
            /// </summary>
            public string FileSize;
        }

        /// <summary>
        /// 计划任务数据库备份
        /// </summary>
        /// <param name="Content"></param>
        public static void AutoTaskBak(string Content, string WebPath)
        {
            // Content is XML holding url-encoded mdblink (comma list of connection names) and
            // baktype values. A name runs a native backup when baktype contains "bak" and a zip
            // backup when it contains "zip". Example: mdblink "A,B" with baktype "bak,zip" gives
            // four backups. Empty names are skipped and the result strings are dropped.
            if (!string.IsNullOrEmpty(Content))
            {
                XmlHelper xml = new XmlHelper("", Content);
                string mdblink = HttpUtility.UrlDecode(xml.GetValue("mdblink"));
                string backtype = HttpUtility.UrlDecode(xml.GetValue("baktype"));
                xml.Dispose();
                if (!string.IsNullOrEmpty(mdblink))
                {
                    string[] mdblinka = mdblink.Split(',');
                    foreach (string singmdblinka in mdblinka)
                    {
                        if (!string.IsNullOrEmpty(singmdblinka))
                        {
                            if (backtype.Contains("bak"))
                            {
                                BackUp("0", singmdblinka, WebPath);
                            }
                            if (backtype.Contains("zip"))
                            {
                                BackUp("1", singmdblinka, WebPath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 备份
        /// </summary>
        /// <param name="Type">备份类型</param>
        /// <param name="mdbname">数据库名称</param>
        /// <returns></returns>
        public static string BackUp(string Type, string mdbname)
        {
            // Uses the site's real folder as WebPath.
            return BackUp(Type, mdbname, Base.Fun.Management.RealDirectory());
        }
        /// <summary>
        /// 备份
        /// </summary>
        /// <param name="Type">备份类型</param>
        /// <param name="mdbname">数据库名称</param>
        /// <returns></returns>
        public static string BackUp(string Type, string mdbname, string WebPath)
        {
            // Returns a JavaScript array literal as text: first element '1' for success or '0' for
            // failure, then the message. A Type other than "0" or "1" returns an empty string.
            string mapStr = "";
            //备份BAK数据库文件
            if (Type.Equals("0"))
            {
                string backfilepath = "";
                bool blisAccess = false;
                bool blisOtherdb = false;
                try
                {
                    // The data file name the server reports decides the target folder. If that
                    // file exists on this machine, the backup goes to DbBack under the site.
                    // Otherwise it goes to the folder of the server's own file. If the lookup
                    // throws, DbBack is used.
                    Base.DataBase.DataBase databas = new Base.DataBase.DataBase(mdbname);
                    MdbMessage loadDB = databas.ReadMdbMessage();
                    databas.Dispose();
                    if (loadDB != null)
                    {
                        blisAccess = Base.IO.File.isexist(loadDB.FileName);
                        if (!blisAccess)
                        {
                            backfilepath = loadDB.FileName.Replace("\\", "/");
                            // Example: "D:\Data\Site.mdf" becomes "D:/Data/Site.mdf", then
                            // "D:/Data", then "D:/Data/".
                            backfilepath = backfilepath.Substring(0, backfilepath.LastIndexOf("/"));
                            if (!backfilepath.EndsWith("/"))
                            {
                                backfilepath = backfilepath + "/";
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    //数据库服务器数据库获取物理硬盘错误
                    blisOtherdb = true;
                }
                if (blisAccess || blisOtherdb)
                {
                    backfilepath = "DbBack//";
                    if (!Directory.Exists(WebPath + backfilepath))
                    {
                        Directory.CreateDirectory(WebPath + backfilepath);
                    }
                }
                // Empty only when the details came back null without an exception; the caller then
                // gets the no-permission message.
                if (!string.IsNullOrEmpty(backfilepath))
                {
                    Base.DataBase.DataBase databas = new Base.DataBase.DataBase(mdbname);
                    try
                    {
                        string dbName = databas.ReadName();
                        // Names the file as mdbname_dbName_yyyy-MM-dd_random.bak, the prefix
                        // DataBakList filters on.
                        string toPath = backfilepath + mdbname + "_" + dbName + "_" + DateTime.Now.ToString("yyyy-MM-dd") + "_" + Base.Fun.fun.GetGuidRandom(5, "1") + ".bak";
                        // A path containing ':' is taken as absolute (the server folder);
                        // otherwise it is relative "DbBack//..." and gets WebPath in front.
                        bool blReturn = databas.BackupDatabase(dbName, toPath.Contains(":") ? toPath : WebPath + toPath);
                        if (blReturn)//相对于安装目录的路径
                        {
                            if (blisAccess)
                            {
                                // Only backups stored under the site are passed on with their
                                // relative path; a server-side backup reports its folder instead.
                                DoMain.CreateConSoleMainSite(WebPath, "/DbBack/", false, true, toPath);
                                mapStr = "['1','备份网站数据库成功。']";
                            }
                            else
                            {
                                mapStr = "['1','备份网站数据库成功【数据库服务器】。<br>位置为：" + backfilepath + "','','0']";
                            }
                        }
                        else
                        {
                            mapStr = "['0','无权对数据库进行备份。','',0]";
                        }
                    }
                    catch (Exception ex)
                    {
                        // The message is escaped by htmltojavascriptNoS so it fits inside the
                        // quoted array element.
                        mapStr = "['0','" + Base.Fun.JScript.htmltojavascriptNoS(ex.Message) + "','',0]";
                    }
                    finally
                    {
                        databas.Dispose();
                    }
                }
                else
                {
                    mapStr = "['0','无权对数据库进行备份。','',0]";
                }
            }
            else if (Type.Equals("1"))//zip导出支持偏大的数据库
            {
                DataTable bdt = new DataTable();
                string selectcolumn = "*";
                string doguid = Base.Fun.fun.GetGuidRandom(5, "1");
                // Temporary export folder, unique per call through the random part, deleted in
                // finally after zipping.
                string telpath = WebPath + "DbBack//" + mdbname + doguid + "/";
                Base.IO.Dir.CheckDir(telpath);//备份临时目录
                Base.DataBase.DataBase mdbd = new Base.DataBase.DataBase(mdbname);
                Database ddbd = new Database(mdbname);

                string xmlstr = "";
                try
                {
                    string mdbname1 = mdbd.ReadName();
                    //数据库生成XML
                    List<Table> st = mdbd.ReadDataBase();
                    foreach (Table singt in st)
                    {
                        // Each table gets a .syxml structure file when DataBaseToXml returns text.
                        // The data and schema XML files are written only when the table has rows,
                        // which is the pair Restore checks for before clearing a table.
                        xmlstr = DataWordType.DataBaseToXml(mdbname, singt.Name);
                        if (xmlstr.Length > 0)
                        {
                            Base.IO.File.createfile(xmlstr, telpath + singt.Name + ".syxml");
                        }
                        bdt = ddbd.GetData("Select " + selectcolumn + " From [" + singt.Name + "]");
                        if (bdt.Rows.Count > 0)
                        {
                            // The DataTable gets the table name so Restore, which sets the same
                            // name before reading, can load the files.
                            bdt.TableName = singt.Name;
                            bdt.WriteXmlSchema(telpath + singt.Name + "_Schema.Xml");
                            bdt.WriteXml(telpath + singt.Name + ".Xml");
                        }
                        bdt.Clear();
                        bdt.Dispose();
                    }
                    //存储过程
                    xmlstr = mdbd.ReadAllStoreFunction();
                    if (xmlstr.Length > 0)
                    {
                        Base.IO.File.createfile(xmlstr, telpath + "VelbeVioSysTem_Storage.Fun");
                    }
                    //压缩指定目录文件
                    Base.IO.ZipClass Zipfile = new Base.IO.ZipClass();
                    // Archive name mdbname_dbName_yyyy-MM-dd_random.zip, matching the .bak naming
                    // so both kinds list together.
                    string filenamezip = "DbBack//" + mdbname + "_" + mdbname1 + "_" + DateTime.Now.ToString("yyyy-MM-dd") + "_" + Base.Fun.fun.GetGuidRandom(5, "1") + ".zip";
                    if (!Zipfile.Compress(telpath, WebPath + filenamezip, true))
                    {
                        mapStr = "['0','数据库导出ZIP文件失败。']";
                    }
                    else
                    {
                        // The relative zip path is passed to CreateConSoleMainSite only after
                        // compression succeeds.
                        DoMain.CreateConSoleMainSite(WebPath, "/DbBack/", false, true, filenamezip);
                        mapStr = "['1','数据库导出ZIP文件成功。']";
                    }
                }
                catch (Exception excpt)
                {
                    Base.Error.Error.WriteError(excpt);
                    // Errors are both logged and returned to the caller as an escaped message.
                    mapStr = "['0','" + Base.Fun.JScript.htmltojavascriptNoS(excpt.Message) + "','',0]";
                }
                finally
                {
                    Base.IO.Dir.DelDir(telpath);//备份临时目录
                    mdbd.Dispose();
                    ddbd.Dispose();
                }
                bdt.Dispose();
            }
            return mapStr;
        }

        /// <summary>
        /// 删除数据库备份文件
        /// </summary>
        /// <param name="FileName"></param>
        public static void Del(string FileName)
        {
            // The name is joined to the backup folder and checked first; a path that resolves
            // outside DbBack returns without doing anything.
            string realpath = Base.Fun.Management.RealDirectory();
            if (!IsInDirectory(realpath + "DbBack//", realpath + "DbBack//" + FileName))
            {
                return;
            }
            Base.IO.File.DelFileNoDir(realpath + "DbBack//" + FileName);
            //删除电视台，但是 总台支持删除
            DoMain.CreateConSoleMainSite(realpath, "/DbBack/", false, false, "/DbBack//" + FileName);
        }

        /// <summary>
        /// 下载数据库备份文件
        /// </summary>
        /// <param name="FileName"></param>
        public static void Down(string FileName)
        {
            // Same folder check as Del before the file is sent with its plain name.
            string filepath = Base.Fun.Management.RealDirectory("DbBack//") + FileName;
            if (!IsInDirectory(Base.Fun.Management.RealDirectory("DbBack//"), filepath))
            {
                return;
            }
            Base.IO.File.DownFile(filepath, FileName);
        }

        /// <summary>
        /// 判断文件路径是否位于指定目录内
        /// </summary>
        /// <param name="BaseDir"></param>
        /// <param name="FilePath"></param>
        /// <returns></returns>
        private static bool IsInDirectory(string BaseDir, string FilePath)
        {
            // Both paths are resolved to absolute form and compared without regard to case, with a
            // separator added to the base. Example: base "C:/site/DbBack//" with file
            // "../web.config" resolves to C:\site\web.config, which does not start with
            // "C:\site\DbBack\", so the result is false; the separator also keeps "DbBack2" from
            // matching.
            string fullBase = Path.GetFullPath(BaseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(FilePath);
            return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 删除web.config数据库连接修改webconfig文件
        /// </summary>
        /// <param name="LinkName"></param>
        /// <returns></returns>
        public static bool DelWebConfigDataBase(string LinkName)
        {
            // Removes the <add> entry whose name is LinkName under connectionStrings from
            // web.config and bin/CmsHtmlCmd.exe.config, first for the main site and then for each
            // domain folder. Each file is loaded, changed and saved before the next one. Always
            // returns true; exceptions reach the caller.
            string WebPath = Base.Fun.Management.RealDirectory();
            Config xml = new Config(WebPath + "/web.config");
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The dictionary matches on the name attribute only, so every attribute of a matching
            // entry goes with it.
            dic.Add("name", LinkName);
            xml.removeElement("//connectionStrings", "add", dic);
            xml.saveConfigDoc();
            xml = null;
            //处理数据库目录下配置连接字符串
            xml = new Config(WebPath + "/bin/CmsHtmlCmd.exe.config");
            xml.removeElement("//connectionStrings", "add", dic);
            xml.saveConfigDoc();
            xml = null;
            //生成缓存文件
            File.createfile("/web.config");
            File.createfile("/bin/CmsHtmlCmd.exe.config");
            //多数据执行
            List<Web.Model.Admin.WebIIS.DoMain> readdomains = DoMain.ViewDataTable();
            foreach (Web.Model.Admin.WebIIS.DoMain dom in readdomains)
            {
                xml = new Config(WebPath + dom.Path + "web.config");
                xml.removeElement("//connectionStrings", "add", dic);
                xml.saveConfigDoc();
                xml = null;
                xml = new Config(WebPath + dom.Path + "bin/CmsHtmlCmd.exe.config");
                xml.removeElement("//connectionStrings", "add", dic);
                xml.saveConfigDoc();
                xml = null;
                // int.Parse throws FormatException when a domain ID is not an integer string,
                // which ends the loop for the remaining domains.
                File.createfile(int.Parse(dom.ID), dom.Path + "web.config");
                File.createfile(int.Parse(dom.ID), dom.Path + "bin/CmsHtmlCmd.exe.config");
            }
            dic.Clear();
            return true;
        }

        /// <summary>
        /// 添加web.config数据库连接修改webconfig文件
        /// </summary>
        /// <param name="LinkName"></param>
        /// <returns></returns>
        public static bool AddWebConfigDataBase(string LinkName, string LinkType, string LikeContent)
        {
            // LinkType "1" gives the Oracle provider name, "2" the MySql name, and anything else
            // SqlClient. The connection is opened first, and nothing is written unless Open
            // returns true; an exception counts as a failed test. Returns whether the test
            // connection succeeded.
            bool blconnect = false;
            string pat = "";
            switch (LinkType)
            {
                case "1":
                    pat = "System.Data.OracleClient";
                    break;
                case "2":
                    pat = "System.Data.MySqlClient";
                    break;
                default:
                    pat = "System.Data.SqlClient";
                    break;
            }
            Database dtd = null;
            try
            {
                dtd = new Database(LikeContent, pat);
                if (dtd.Open())
                {
                    blconnect = true;
                }
            }
            catch (Exception)
            {
            }
            // Close is called whenever the wrapper was built, whether or not Open succeeded.
            if (dtd != null) dtd.Close();
            if (blconnect)
            {
                string WebPath = Base.Fun.Management.RealDirectory();
                //首先配置当前权限的目标连接字符串webconfig文件
                Config xml = new Config(WebPath + "web.config");
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("name", LinkName);//修改部分
                dic.Add("connectionString", LikeContent);
                dic.Add("providerName", pat);//提供的名称
                // The entry is found by its name attribute and given all three attributes from the
                // dictionary.
                xml.modifyElement("//connectionStrings", "add", "name", LinkName, dic);//name做为节点中唯一的识别手段
                xml.saveConfigDoc();
                xml = null;
                //生成缓存文件
                File.createfile("/web.config");
                //处理数据库目录下配置连接字符串
                List<string> odirfils = Base.IO.Dir.ReadDirFile(WebPath + "/bin/", "", false, "*.config");
                foreach (string singlesub in odirfils)
                {
                    //首先配置当前权限的目标连接字符串webconfig文件
                    xml = new Config(WebPath + "/bin/" + singlesub);
                    xml.modifyElement("//connectionStrings", "add", "name", LinkName, dic);//name做为节点中唯一的识别手段
                    xml.saveConfigDoc();
                    xml = null;
                    //生成缓存文件
                    File.createfile("/bin/" + singlesub);
                }
                odirfils.Clear();
                odirfils = null;
                //多数据执行
                List<Web.Model.Admin.WebIIS.DoMain> readdomains = DoMain.ViewDataTable();
                foreach (Web.Model.Admin.WebIIS.DoMain dom in readdomains)
                {
                    // A domain with its own web.config only gets the connection entry.
                    if (Base.IO.File.isexist(WebPath + dom.Path + "web.config"))
                    {
                        xml = new Config(WebPath + dom.Path + "web.config");
                        xml.modifyElement("//connectionStrings", "add", "name", LinkName, dic);//name做为节点中唯一的识别手段
                        xml.saveConfigDoc();
                        xml = null;
                    }
                    else
                    {
                        //不存在web.config复制新的
                        Base.IO.File.CopyFile(WebPath + "/Web.Config", WebPath + dom.Path);//复制配置文件
                        int HtmlPathDepth = DoMain.DirNum(dom.Path);
                        xml = new Config(WebPath + dom.Path + "Web.Config");
                        xml.modifyElement("HtmlPathDepth", HtmlPathDepth.ToString());
                        DoMain dodomain = new DoMain();
                        Web.Model.Admin.WebIIS.DoMain domreadtable = dodomain.view(dom.ID);
                        // Console settings are created only when the domain record is found; the
                        // config is saved either way.
                        if (domreadtable != null)//创建console配置文件，Html生成器使用
                        {
                            xml.modifyElement("FtpFile", !string.IsNullOrEmpty(domreadtable.FtpIP) && !string.IsNullOrEmpty(domreadtable.FtpUName) && !string.IsNullOrEmpty(domreadtable.FtpUPass) ? "1" : "0");
                            // DelSourceFile "1" is passed as true; any other value, including
                            // null, as false.
                            DoMain.CreateConSole(WebPath, domreadtable.FtpIP, domreadtable.FtpUName, domreadtable.FtpUPass, domreadtable.FtpPort, domreadtable.FtpPassive, domreadtable.FtpPath, false, true, domreadtable.DelSourceFile == "1" ? true : false, dom.Path + "Web.Config", dom.Path);
                        }
                        xml.saveConfigDoc();
                        xml = null;
                    }
                    File.createfile(dom.Path + "web.config");
                }
                dic.Clear();
            }
            return blconnect;
        }

        /// <summary>
        /// Deletes every file in DbBack whose age in days, measured by TimeBad from its creation
        /// time to now, is at least Day. Example: Day "7" removes a file 8 days old and keeps one 6
        /// days old; "0" removes all. A non-numeric Day throws FormatException at the first file.
        /// </summary>
        public static void DelDay(string Day, string WebPath)
        {
            string TimePath = WebPath + DataBaseDir;
            List<string> FileList = Base.IO.Dir.ReadDirFile(TimePath, true);
            foreach (string FileName in FileList)
            {
                // The creation date is read as text and parsed back with DateTime.Parse, then
                // formatted again for TimeBad.
                DateTime FileCreateTime = DateTime.Parse(Base.IO.File.ReadFileCreateDate(TimePath + FileName));
                if (Base.Time.Time.TimeBad(FileCreateTime.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "天") >= int.Parse(Day))
                {
                    // Each removal is passed on to CreateConSoleMainSite with the same path form
                    // that Del uses.
                    Base.IO.File.DelFileNoDir(TimePath + FileName);
                    //删除电视台，但是 总台支持删除
                    DoMain.CreateConSoleMainSite(WebPath, "/DbBack/", false, false, "/DbBack//" + FileName);
                }
            }
        }
    }
}
