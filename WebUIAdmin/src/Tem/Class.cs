/*
 * Manages template groups. Each group row has a Path naming a folder under /Template/, and the
 * methods keep the rows, their template lists and the folders in line. Adding inserts the row
 * first, then either registers the subfolders already on disk as templates or creates the folder
 * with images and style subfolders. Deleting removes the template rows and the group row before
 * the folder. The remaining methods render option lists, JSON and JavaScript data for admin pages,
 * merge a stylesheet into the group's Style/all.Css, and pass the stored CSS change marker
 * through.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.IO;
using Base.Fun;

namespace Web.UI.Admin.Tem
{
    /// <summary>
    /// 模板组
    /// </summary>
    public class Class
    {
        /// <summary>
        /// Business object shared by the instance methods; the static methods create their own.
        /// </summary>
        Web.BLL.Admin.Tem.Class CBLL = new Web.BLL.Admin.Tem.Class();

        /// <summary>
        /// 添加效验
        /// </summary>
        /// <param name="CModel">对象</param>
        /// <returns></returns>
        public bool AddTrue(Web.Model.Admin.Tem.Class CModel)
        {
            bool flag = false;
            // A numeric Id is checked with ExistID and any other value with Exist; true means the
            // business layer counted at least one match.
            if (fun.pnumeric(CModel.Id))
            {
                flag = CBLL.ExistID(CModel) > 0;
            }
            else
            {
                flag = CBLL.Exist(CModel) > 0;
            }
            return flag;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="CModel">对象</param>
        /// <returns></returns>
        public bool Add(ref Web.Model.Admin.Tem.Class CModel)
        {
            bool flag = true;
            // CModel is replaced by what Insert returns, so the caller's reference gets the stored
            // Id; a non-numeric Id there counts as a failed insert.
            CModel = CBLL.Insert(CModel);

            if (!fun.pnumeric(CModel.Id))
            {
                flag = false;
            }
            else
            {
                string TemPath = Management.RealDirectory("Template/");

                // An existing folder is taken as templates already on disk. Each subfolder except
                // images and style (compared in lower case) is registered as a template of the new
                // group.
                if (Base.IO.Dir.IsDir(TemPath + CModel.Path))
                {
                    List<string> TemList = Base.IO.Dir.ReadDir(TemPath + CModel.Path);

                    string ReadName = "";


                    // The same lmodel is passed by ref for every subfolder: Classid is set once,
                    // and Title and Path are overwritten on each pass.
                    List lbll = new List();
                    Web.Model.Admin.Tem.List lmodel = new Web.Model.Admin.Tem.List();
                    lmodel.Classid = CModel.Id;
                    for (int i = 0; i < TemList.Count; i++)
                    {
                        if ((!TemList[i].ToString().ToLower().Equals("images")) && (!TemList[i].ToString().ToLower().Equals("style")))
                        {
                            // The display title comes from ReadName.txt in the subfolder; when
                            // ReadFile returns an empty string the folder name is used, so a
                            // folder "news" without a title gets the title "news".
                            ReadName = Base.IO.File.ReadFile(TemPath + CModel.Path + "/" + TemList[i].ToString() + "/ReadName.txt");

                            if (ReadName.Length == 0)
                            {
                                ReadName = TemList[i].ToString();
                            }
                            lmodel.Title = ReadName;
                            lmodel.Path = TemList[i].ToString();
                            lbll.Add(ref lmodel);
                        }
                    }
                }
                else
                {
                    // Otherwise the folder and its images and style subfolders are created through
                    // Dir with site-relative paths, not the physical path used above.
                    Dir.CheckDir("/Template/" + CModel.Path + "/");
                    Dir.CheckDir("/Template/" + CModel.Path + "/images/");
                    Dir.CheckDir("/Template/" + CModel.Path + "/style/");
                }
                // Logged after every successful insert, whichever branch ran.
                Base.Log.Log.Add(1, "Tem_Tem_Class");
            }

            return flag;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <returns></returns>
        public bool Modiy(Web.Model.Admin.Tem.Class CModel)
        {
            bool flag = true;
            // An Update result of 0 means failure, and only a success is logged.
            if (CBLL.Update(CModel) == 0)
            {
                flag = false;
            }
            else
            {
                Base.Log.Log.Add(2, Web.BLL.TablePrefix.GetTableName("Tem_Tem_Class"));
            }
            return flag;
        }

        /// <summary>
        /// 删除表ID所有模板组
        /// </summary>
        /// <param name="mdbid">表ID</param>
        /// <returns></returns>
        public bool MdbDel(string mdbid)
        {
            bool flag = true;
            // The groups are read before deleting so that their paths are still known when the
            // folders are removed afterwards.
            List<Web.Model.Admin.Tem.Class> tclist = CBLL.ReadMdbID(mdbid);
            if (tclist.Count > 0)
            {
                // The group rows are deleted first, then each group's templates and folder. A
                // template failure sets false, but the loop goes on, so later groups are still
                // cleaned up.
                if (CBLL.DeleteMdbID(mdbid) == 0)
                {
                    flag = false;
                }
                else
                {
                    foreach (Web.Model.Admin.Tem.Class tc in tclist)
                    {
                        List bll = new List();
                        if (bll.ClassDel(tc.Id))
                        {
                            if (!string.IsNullOrEmpty(tc.Path))
                            {
                                // The folder is removed twice: once through the physical path from
                                // RealDirectory and once through Dir with a site-relative path.
                                Base.IO.Dir.DelDir(Management.RealDirectory("/Template/") + tc.Path);
                                Dir.DelDir("/Template/" + tc.Path);
                            }
                        }
                        else
                        {
                            flag = false;
                        }
                    }
                }
                // Logged whenever groups were found, even when some deletes failed; no groups for
                // this mdbid counts as failure.
                Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Tem_Tem_Class"));
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="action">值</param>
        /// <param name="id">模板组ID</param>
        /// <returns></returns>
        public string Del(string action, string id)
        {
            // Results are array text: first '1' for success or '0' for an error, then the message.
            string outstr = "['1','模板组删除成功。']";
            // Unless action is "del", Relationship.DelClassView is asked first, and any non-empty
            // answer is returned as it is with nothing deleted. "del" skips this check.
            if (!action.Equals("del"))
            {
                outstr = Relationship.DelClassView(id);
            }

            if ((action.Equals("del")) || (string.IsNullOrEmpty(outstr)))
            {
                List<Web.Model.Admin.Tem.Class> tclist = CBLL.Read(id);
                if (tclist.Count > 0)
                {
                    List bll = new List();
                    // Templates are deleted first, then the group row, and folders are removed
                    // only after both succeed. An unknown id or a failure at either step returns
                    // the error text.
                    if (bll.ClassDel(id))
                    {
                        if (CBLL.Delete(id) == 0)
                        {
                            outstr = "['0','模板板删除调入出错。']";
                        }
                        else
                        {
                            foreach (Web.Model.Admin.Tem.Class tc in tclist)
                            {
                                if (!string.IsNullOrEmpty(tc.Path))
                                {
                                    // UserDeleteLikeRootDir gets the ~ path before Dir.DelDir
                                    // removes the folder itself.
                                    Web.UI.Admin.System.User_CreateDir.UserDeleteLikeRootDir("~/Template/" + tc.Path + "/");
                                    Dir.DelDir("/Template/" + tc.Path);
                                }
                            }
                            Base.Log.Log.Add(3, Web.BLL.TablePrefix.GetTableName("Tem_Tem_Class"));
                            outstr = "['1','模板组删除成功。']";
                        }
                    }
                    else
                    {
                        outstr = "['0','模板板删除调入出错。']";
                    }
                }
                else
                {
                    outstr = "['0','模板板删除调入出错。']";
                }
            }
            return outstr;
        }

        /// <summary>
        /// 属性
        /// </summary>
        /// <param name="id">模板组ID</param>
        /// <returns></returns>
        public bool Property(string id)
        {
            bool flag = true;
            Web.Model.Admin.Tem.Class CModel = View(id);
            if (CModel != null)
            {
                // Toggles Isyes: "1" becomes "0" and any other value becomes "1". An unknown id
                // returns true with nothing changed.
                string Isyes = "1";
                if (CModel.Isyes.Equals("1"))
                {
                    Isyes = "0";
                }

                if (CBLL.SetIsys(id, Isyes) == 0)
                {
                    flag = false;
                }
                else
                {
                    Base.Log.Log.Add(4, Web.BLL.TablePrefix.GetTableName("Tem_Tem_Class"));
                }
            }
            return flag;
        }

        /// <summary>
        /// 显示模板组Model
        /// </summary>
        /// <param name="id">模板组ID</param>
        /// <returns></returns>
        public Web.Model.Admin.Tem.Class View(string id)
        {
            List<Web.Model.Admin.Tem.Class> list = CBLL.Read(id);
            Web.Model.Admin.Tem.Class model = null;
            // Only the first row Read returns is used, and null means no group has this id.
            if (list.Count > 0)
            {
                model = list[0];
            }
            return model;
        }
        #region 独立页面中调取方法

        /// <summary>
        /// 模板组列表
        /// </summary>
        /// <param name="Where">条件</param>
        /// <param name="ClassId">当前模板组ID</param>
        /// <returns></returns>
        public static string GetPage(string Where, string ClassId)
        {
            // Where and ClassId are handed to the shared pager for table Tem_Tem_Class, together
            // with the site page size.
            return Web.BLL.Admin.PageMessage.ReadPage(ClassId, Web.UI.Admin.System.SiteInfo.GetPageSize(), "Tem_Tem_Class", Where);
        }
        #endregion

        /// <summary>
        /// 模板组列表
        /// </summary>
        /// <param name="MdbId">模板组ID</param>
        /// <returns></returns>
        public string ViewList(string MdbId)
        {
            return CBLL.View(MdbId, Web.UI.Admin.System.SiteInfo.GetPageSize());
        }

        /// <summary>
        /// 模板组JS数据
        /// </summary>
        /// <returns></returns>
        public string ViewJavaScript()
        {
            StringBuilder builder = new StringBuilder();
            List<Web.Model.Admin.Tem.Class> list = CBLL.Read();
            int count = list.Count;
            // Builds an object literal keyed Class_{Id}, with commas only between items; ids 3 and
            // 7 give {Class_3:'A',Class_7:'B'}. With no groups the result is an empty string, not
            // {}.
            if (count > 0)
            {
                builder.Append("{");
                for (int i = 0; i < count; i++)
                {
                    builder.Append("Class_" + list[i].Id + ":'" + HttpUtility.JavaScriptStringEncode(list[i].Title) + "'" + (i + 1 < count ? "," : ""));
                }
                builder.Append("}");
            }
            return builder.ToString();
        }
        /// <summary>
        /// 模板组列表数据
        /// </summary>
        /// <returns></returns>
        public static string MdbViewOption()
        {
            StringBuilder builder = new StringBuilder();

            string Mdb = "";
            Web.BLL.Admin.Tem.Class classbll = new Web.BLL.Admin.Tem.Class();
            List<Web.Model.Admin.Tem.ClassAndMdb> list = classbll.ReadMdbList();
            int listcount = list.Count;
            if (listcount > 0)
            {
                int I = 0;
                foreach (Web.Model.Admin.Tem.ClassAndMdb cam in list)
                {
                    // Rows are grouped by MdbName as they arrive, so they must come sorted by it,
                    // or a name appears again as a second optgroup. Opening a new group closes the
                    // one before it.
                    if (Mdb != cam.MdbName)
                    {
                        if (Mdb.Length > 0)
                        {
                            builder.Append("</optgroup>");
                        }
                        Mdb = cam.MdbName;
                        builder.Append("<optgroup label=\"" + Mdb + "\">");
                    }
                    // The option value is the group's Path, and only the very first option overall
                    // is marked selected.
                    builder.Append("<option value=\"" + cam.Path + "\"" + (I.Equals(0) ? " selected" : "") + ">" + cam.Title + "</option>");
                    I++;
                }
                builder.Append("</optgroup>");
            }
            return builder.ToString();
        }

        /// <summary>
        /// 模板组列表数据
        /// </summary>
        /// <returns></returns>
        public string ViewOption(string id)
        {
            StringBuilder builder = new StringBuilder();

            string Mdb = "";
            List<Web.Model.Admin.Tem.ClassAndMdb> list = CBLL.ReadMdbListonSys(id);
            int listcount = list.Count;
            if (listcount > 0)
            {
                foreach (Web.Model.Admin.Tem.ClassAndMdb cam in list)
                {
                    if (Mdb != cam.MdbName)
                    {
                        if (Mdb.Length > 0)
                        {
                            builder.Append("</optgroup>");
                        }
                        Mdb = cam.MdbName;
                        builder.Append("<optgroup label=\"" + Mdb + "\">");
                    }
                    // The option value is the group Id, and the option equal to id is selected; id
                    // must not be null.
                    builder.Append("<option value=\"" + cam.Id + "\" " + (id.Equals(cam.Id) ? "selected" : "") + ">" + cam.Title + "</option>");

                }
                builder.Append("</optgroup>");
            }
            return builder.ToString();
        }
        /// <summary>
        /// 模板CSS文件列表
        /// </summary>
        /// <returns></returns>
        public string ViewCssList(string id)
        {
            StringBuilder builder = new StringBuilder();
            Web.Model.Admin.Tem.Class classmod = View(id);
            // An unknown id returns an empty string instead of JSON.
            if (classmod != null)
            {
                string dir = Management.RealDirectory("/Template/" + classmod.Path);
                // Default.yq names the default stylesheet; when it is empty, the first file's name
                // up to its last dot becomes the default.
                string CssDefault = Base.IO.File.ReadFile(dir + "/default.yq");

                List<string> list = Base.IO.Dir.ReadDirFile(dir, "", false, "*.css");

                // The JSON always has page 1 and the .css file count; rows are added only when
                // files exist, each holding an index from 1, the name, and "1" for the default or
                // "0" otherwise.
                builder.Append("{");
                builder.Append("\"page\":1,");
                builder.Append("\"total\":" + list.Count.ToString());
                if (list.Count > 0)
                {
                    string read = "";

                    if (string.IsNullOrEmpty(CssDefault))
                    {
                        CssDefault = list[0].ToString().Substring(0, list[0].ToString().LastIndexOf("."));
                    }

                    builder.Append(",\"rows\": [");
                    for (int i = 0; i < list.Count; i++)
                    {
                        // read runs up to the last dot and is compared with the default, while the
                        // displayed name stops at the first dot. For "main.v2.css", read is
                        // "main.v2" and name is "main".
                        read = list[i].ToString().Substring(0, list[i].ToString().LastIndexOf("."));

                        builder.Append("{\"id\":\"" + JScript.htmltojavascriptNoD(read) + "\", \"cell\":[");
                        string name = list[i].ToString().Split('.')[0];


                        builder.Append("\"" + (i + 1).ToString() + "\",");
                        builder.Append("\"" + JScript.htmltojavascriptNoD(name) + "\",");
                        builder.Append("\"" + (CssDefault.Equals(read) ? "1" : "0") + "\"");
                        builder.Append("]}" + (i + 1 < list.Count ? "," : ""));

                    }
                    builder.Append("]");
                }

                builder.Append("}");
            }

            return builder.ToString();
        }

        /// <summary>
        /// 整合程序CSS
        /// </summary>
        /// <param name="csscontent"></param>
        public static void CreateClassCss(string csscontent, string path)
        {
            Web.UI.Admin.System.SiteInfo bll = new Web.UI.Admin.System.SiteInfo();
            Web.Model.Admin.System.SiteInfo siteinfo = bll.GetInfo();

            if (siteinfo.IsOpenSecondDomain.Equals(1))
            {
                string ModelDomainUrl = "";
                string UpFilePath = "";
                string PicDomainUrl = "";

                if (siteinfo.ModelDomainUrl.Length > 0)
                { ModelDomainUrl = siteinfo.ModelDomainUrl; }

                UpFilePath = siteinfo.UpFilePath;
                PicDomainUrl = siteinfo.PicDomainUrl;
            }
            csscreate.csscreate bllcss = new csscreate.csscreate();
            // Both brace styles of the path placeholders become relative paths, {$Path$} to .. and
            // {$TemPath$} to ../.., because the output file sits in the group's Style folder, one
            // level below the group and two below /Template.
            csscontent = csscontent.Replace("{$Path$}", "..").Replace("[$Path$]", "..").Replace("{$TemPath$}", "../..").Replace("[$TemPath$]", "../..");
            // The merged text from AllIntegrationStyle replaces the input, and File.createfile
            // then writes it to a site-relative path.
            csscontent = bllcss.AllIntegrationStyle(csscontent);//整合CSS

            // 创建素材文件
            File.createfile(csscontent, "/Template/" + path + "/Style/all.Css");
        }

        #region 静态模式生成后自动更新样式表
        /// <summary>
        /// 修改is_ChangeTime为1
        /// </summary>
        /// <param name="ClassID"></param>
        public static void ModiCssTime(string ClassID)
        {
            Web.BLL.Admin.Tem.Class bll = new Web.BLL.Admin.Tem.Class();
            // Sets the group's stored CSS change marker, which GetModiCssTime reads back.
            bll.UpdateCssTime(ClassID);
        }


        /// <summary>
        /// is_ChangeTime
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public static string GetModiCssTime(string ClassID)
        {
            Web.BLL.Admin.Tem.Class bll = new Web.BLL.Admin.Tem.Class();
            // Returns the stored marker as text from the business layer.
            return bll.ReadCssTime(ClassID);
        }
        #endregion
    }
}
