/*
 * Imports the installer's default data one step at a time. A request with a non-empty "start"
 * names a step in "set", and InsertValue loads the matching XML file from Install\SQL\Value into
 * the configured VelbeVio database. Some steps then run follow-up generation for models, label
 * modules or the default page, and each writes a progress string such as "3/9". Requests without
 * error=false are refused, and testdata=true goes straight to the login page.
 */
using System;
using System.IO;
using Base.Fun;
using Base.IO;
using Base.DataBase;
using Base.Conn;
using System.Data;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using Web.UI.Install;

namespace VelbeVio.Install
{
    public partial class Setup_End : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Installed.IsContinue();
            Response.CacheControl = "no-cache";
            string error = Fetch.getpost("error");
            string testdata = Fetch.getpost("testdata");
            // Anything but the exact string "false" in error, including an empty value, ends the
            // request with the message asking for the administrator to be installed first.
            if (error != "false")
            {
                Response.Write("请安装管理员，再进行此操作！");
                Response.End();
                return;
            }
            if (testdata.Equals("true"))
            {
                // Server.Transfer runs Login.aspx within the same request, so the browser's
                // address stays unchanged.
                Server.Transfer("Login.aspx");
                return;
            }

            string start = Fetch.getpost("start");
            // Without a start value the page renders normally.
            if (start != string.Empty && start != null)
            {
                Response.Write(InsertValue(Fetch.getpost("set")));
                Response.End();
            }
        }
        /// <summary>
        /// 导入数据
        /// </summary>
        /// <param name="par">参数</param>
        /// <returns></returns>
        protected string InsertValue(string par)
        {
            // Returns NextMessage on success, or an error prefix plus the exception message. A par
            // that matches no step and is not "end" leaves FileName empty, so nothing runs and the
            // empty string is returned.
            string sitedir = Server.MapPath("~/");
            string ResoultStr = string.Empty;
            string FileName = string.Empty;
            // Step names map to a count out of nine: site_param 1, menu 2, label 3, news 4,
            // newslabel 5, page 6, user 7, other 8, and end 9.
            string NextMessage = "0/9";

            try
            {
                Base.Conn.Database db = new Base.Conn.Database();
                switch (par)
                {
                    case "site_param":
                        FileName = sitedir + "Install\\SQL\\Value\\WebSiteInfo.xml";
                        NextMessage = "1/9，参数设置导入成功。";
                        break;
                    case "menu":
                        FileName = sitedir + "Install\\SQL\\Value\\Menu.xml";
                        NextMessage = "2/9，功能菜单导入成功。";
                        break;
                    case "label":
                        FileName = sitedir + "Install\\SQL\\Value\\Tem_StyleModule.xml";
                        NextMessage = "3/9，内置标签导入成功。";
                        break;
                    case "news":
                        FileName = sitedir + "Install\\SQL\\Value\\Content_Model.xml";
                        NextMessage = "4/9，新闻模型导入成功。";
                        break;
                    case "newslabel":
                        FileName = sitedir + "Install\\SQL\\Value\\Tem_Mdb.xml";
                        NextMessage = "5/9，新闻标签模块导入成功。";
                        break;
                    case "page":
                        FileName = sitedir + "Install\\SQL\\Value\\Page.xml";
                        NextMessage = "6/9，前台默认分页导入成功。";
                        break;
                    case "user":
                        FileName = sitedir + "Install\\SQL\\Value\\All_Users.xml";
                        NextMessage = "7/9，前台用户配置导入成功。";
                        break;
                    case "other":
                        FileName = sitedir + "Install\\SQL\\Value\\Other.xml";
                        NextMessage = "8/9，配置信息导入成功。";
                        break;
                    default:
                        NextMessage = "9/9，配置信息生成成功。";
                        break;
                }

                // Only "end" generates the script files through CreateJS for the site root and the
                // Admin folder; it imports no XML.
                if (par.Equals("end"))
                {
                    Web.UI.Admin.Tem.Mdb tm = new Web.UI.Admin.Tem.Mdb();
                    tm.CreateJS(sitedir, sitedir + "Admin/");
                    ResoultStr = NextMessage;

                }
                else if (FileName.Length > 0)
                {
                    if (FileName.Length > 0)
                    {
                        // A file read as empty is skipped, and the step still reports success.
                        string doc = Base.IO.File.ReadFile(FileName);
                        if (doc.Length > 0)
                        {
                            // The named connection "VelbeVio" is used, so the config must already
                            // hold the connection written by the earlier install step.
                            Base.DataBase.DataWordType.XmlToDataBaseValue("VelbeVio", doc);
                        }
                    }
                    switch (par)
                    {
                        case "news":
                            // After the models are imported, the model cache is cleared and
                            // Model_Field.Dispose is called with every ModelID and the site root.
                            Web.UI.Admin.Content.Model.ClearCache();
                            DataTable dtn = db.GetData("SELECT [ModelID] FROM [Content_Model]");
                            for (int i = 0; i < dtn.Rows.Count; i++)
                            {
                                Web.UI.Admin.Content.Model_Field.Dispose(dtn.Rows[i][0].ToString(), sitedir);
                            }
                            dtn.Dispose();
                            break;
                        case "newslabel":
                            DataTable dt = db.GetData("SELECT [Id] FROM [Tem_Mdb_List]");
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                // Mdb.Create is called with each Id in Tem_Mdb_List and the site
                                // root.
                                Web.UI.Admin.Tem.Mdb.Create(dt.Rows[i][0].ToString(), sitedir);
                            }
                            dt.Dispose();
                            break;
                        case "page":
                            Web.UI.Admin.Manager.Page mp = new Web.UI.Admin.Manager.Page();
                            mp.Create(sitedir + "Admin/");
                            // Page "1" is written out as a .yq template named by its ID under
                            // Template/System/Page; if View returns null, no file is written.
                            Web.Model.Admin.Manager.Page p = mp.View("1");
                            if (p != null)
                            {
                                Base.IO.File.createfile(p.Content, Management.RealDirectory("Template/System/Page/" + p.ID + ".yq"));
                            }
                            break;
                    }
                    ResoultStr = NextMessage;
                }
                db.Dispose();
            }
            catch (Exception error)
            {
                ResoultStr = "发生错误." + error.Message;
            }
            return ResoultStr;
        }
    }
}
