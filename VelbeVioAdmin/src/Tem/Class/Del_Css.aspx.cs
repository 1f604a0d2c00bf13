/*
 * Deletes one CSS style file from a template group's folder and, when that file was the group's
 * default, picks a new default or clears the default. The request gives the style name (id) and
 * the group number (ClassID). The group record's Path locates the folder under /Template/. In that
 * folder, default.yq holds the default style name. If that name matches the deleted file, the
 * first remaining .css becomes the default and the group CSS is rebuilt from it through
 * CreateClassCss. If no .css is left, default.yq and Style/all.Css are removed, the group's CSS
 * time is updated and the list CSS is regenerated.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Base.Fun;
using Web.UI.Admin.Tem;
using Base.PassKey;
using Base.IO;

namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板Css选择层调入
    /// </summary>
    public partial class Del_Css : Web.UI.Permissions
    {
        /// <summary>
        /// 页面载入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            string classid = Fetch.getpost("ClassID");
            // id must be non-empty and contain no slash, backslash or colon, so it stays a bare
            // file name inside the group folder. ClassID must pass pnumeric.
            if (!string.IsNullOrEmpty(id) && IsPlainName(id) && classid.pnumeric())
            {
                Web.UI.Admin.Tem.Class BllClass = new Web.UI.Admin.Tem.Class();
                Web.Model.Admin.Tem.Class ClassModel = BllClass.View(classid);
                if (ClassModel != null)
                {
                    string classpath = ClassModel.Path;
                    if (classpath.Length > 0)
                    {
                        string classpathdir = Management.RealDirectory("/Template/" + classpath + "/");
                        //读取默认样式文件
                        string defaultkey = File.ReadFile(classpathdir + "default.yq");
                        File.DelFileNoDir(classpathdir + id + ".css");
                        // The comparison is against the name without extension. For example,
                        // default.yq holding "blue" matches id "blue" after blue.css has been
                        // deleted.
                        if (defaultkey.Equals(id))
                        {
                            List<string> CssList = Dir.ReadDirFile(classpathdir, "", false, "*.css");
                            if (CssList.Count > 0)
                            {
                                // For example, CssList[0] of "red.css" gives "red", and that name
                                // is written to default.yq as the new default.
                                defaultkey = System.IO.Path.GetFileNameWithoutExtension(CssList[0].ToString());
                                File.createfile(defaultkey, classpathdir + "default.yq");
                                string csscontent = File.ReadFile(classpathdir + CssList[0].ToString());
                                Web.UI.Admin.Tem.Class.CreateClassCss(csscontent, classpath);
                            }
                            else
                            {
                                File.DelFileNoDir(classpathdir + "default.yq");
                                File.DelFileNoDir(classpathdir + "Style/all.Css");
                                Web.UI.Admin.Tem.Class.ModiCssTime(classid);
                                //更新发布列表Css样式
                                Web.UI.Admin.Tem.List.CreateCss("4", classid);
                            }
                        }
                    }
                }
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
