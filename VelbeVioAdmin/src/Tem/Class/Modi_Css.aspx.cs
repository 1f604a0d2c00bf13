/*
 * Shows and saves one CSS style file of a template group. ClassID and FileName locate FileName.css
 * in the group folder. A missing group, empty path or missing file gives a parameter error alert
 * and ends the response. Without action=save, the file's content and name are loaded for editing.
 * With save, the posted content is written under the posted Title; a changed Title renames the
 * file by deleting the old one. When the file is the default, or is the only style with no default
 * set, default.yq and the group's combined CSS are refreshed. Every successful save is then logged
 * and the grid reloaded.
 */
using System;
using System.Collections.Generic;

using Base.Fun;
using Base.PassKey;
using Base.IO;

using Web.UI.Html;
using Web.UI.Admin.Tem;
using Web.Model.Admin.Tem;
using Web.UI.Admin.System;

using Web.BLL;
using VelbeVio.Window;
using File = Base.IO.File;


namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板Css修改
    /// </summary>
    public partial class Modi_Css : Web.UI.Permissions
    {
        protected string action = "";
        protected string csscontent = "";
        protected string ClassID;
        protected string FileName = "";
        protected string Title = "";

        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            ClassID = Fetch.getpost("ClassID");
            FileName = Fetch.getpost("FileName");
            // FileName must be non-empty and contain no slash, backslash or colon, which keeps it
            // inside the group folder.
            if (ClassID.pnumeric() && !string.IsNullOrEmpty(FileName) && IsPlainName(FileName))
            {
                Web.UI.Admin.Tem.Class BllClass = new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class ClassModel = BllClass.View(ClassID);
                if (ClassModel != null)
                {
                    string classpath = ClassModel.Path;
                    if (classpath.Length > 0)
                    {
                        string classpathdir = Management.RealDirectory("/Template/" + classpath + "/");
                        if (File.isexist(classpathdir + FileName + ".css"))
                        {
                             if (action.Equals("save"))
                            {
                                csscontent = Fetch.post("csscontent");
                                Title = Fetch.post("Title");
                                // Each failed check ends the response with Response.End, so no
                                // file is written after an alert.
                                if (string.IsNullOrEmpty(csscontent.Trim()))
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：样式内容没有填写。");
                                    Response.End();
                                }
                                if (string.IsNullOrEmpty(Title.Trim()))
                                {
                                    WindowsReturn.WindowsReturnAlert("错误：样式名称没有填写。");
                                    Response.End();
                                }
                                if (!IsPlainName(Title))
                                {
                                    WindowsReturn.WindowsReturnAlert("参数传递错误。");
                                    Response.End();
                                }
                                // A rename needs a free target name. For example, renaming "blue"
                                // to "red" is refused if red.css exists; otherwise blue.css is
                                // deleted before red.css is written.
                                if (!Title.Equals(FileName))
                                {
                                    if (File.isexist(classpathdir + Title + ".css"))
                                    {
                                        WindowsReturn.WindowsReturnAlert("错误：名称已经存在。");
                                        Response.End();
                                    }
                                    File.DelFileNoDir(classpathdir + FileName + ".css");
                                }

                                File.createfile(csscontent, classpathdir + Title + ".css");

                                //读取默认样式文件
                                string defaultkey = File.ReadFile(classpathdir + "default.yq");

                                // There are two default cases. In the first, default.yq is empty
                                // and exactly one .css exists after the write, namely the one just
                                // saved. In the second, default.yq names the edited file by its
                                // old name.
                                if ((string.IsNullOrEmpty(defaultkey) 
                                    && Dir.ReadDirFileCount(classpathdir, "*.css") == 1)
                                    || defaultkey.Equals(FileName))
                                {
                                    // default.yq still holds the old name, so a rename rewrites it
                                    // to Title; an unchanged name needs no write.
                                    if (!FileName.Equals(Title))
                                    {
                                        File.createfile(Title, classpathdir + "default.yq");
                                    }
                                    // The group's combined CSS is regenerated from the content
                                    // just saved.
                                    Web.UI.Admin.Tem.Class.CreateClassCss(csscontent, classpath);
                                }

                                Base.Log.Log.Add(2, TablePrefix.GetTableName("Tem_Tem_Class"),"ClassCss="+ClassID );
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "模板全局Css样式保存成功。");
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1Css",true));
                                Response.End();
                            }
                             else
                             {
                                  // Loads the current file content for the edit form.
                                  csscontent = File.ReadFile(Management.RealDirectory("Template/" + classpath + "/" + FileName + ".css"));
                                 // Title is the part of FileName before the first dot. For
                                 // example, "blue" stays "blue" and "a.b" becomes "a".
                                 Title = FileName.Split('.') [0];
                             }
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
                            Response.End();
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
                        Response.End();
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
                        Response.End();
                }
            }
            else
            {
                 VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
                            Response.End();
            }
        }

        /// <summary>
        /// True only when the name contains none of the path separators or the drive colon.
        /// </summary>
        private static bool IsPlainName(string name)
        {
            return name.IndexOfAny(new char[] { '/', '\\', ':' }) < 0;
        }
    }
}
