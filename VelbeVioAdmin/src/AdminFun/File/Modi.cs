/*
 * Loads a site file for editing or saves posted content back to it. FileName is first normalized
 * by Web.UI.File.FilePath. It must stay inside the root from Management.RealDirectory, must exist,
 * and must have one of a fixed set of text extensions. With action=save, the posted FileContent is
 * written and logged; otherwise the current text is read into FileContent for the page to show.
 */
namespace VelbeVio.Admin.AdminFun.File
{
    using System;
    using System.Web;
    using System.Web.UI;

    public class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// Holds the text read from the file, or the posted text on save; it stays empty when
        /// neither happens.
        /// </summary>
        protected string FileContent = "";

        /// <summary>
        /// Resolves root plus relative to an absolute path and returns true only when it starts
        /// with the absolute root plus a separator, compared case-insensitively; any exception
        /// while resolving yields false.
        /// </summary>
        private static bool IsUnderRoot(string root, string relative)
        {
            try
            {
                string basePath = System.IO.Path.GetFullPath(string.IsNullOrEmpty(root) ? "." : root);
                // The trailing separator stops a sibling path such as "/site2" from passing the
                // prefix test for "/site".
                if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    basePath += System.IO.Path.DirectorySeparatorChar;
                }
                // When root and relative are both empty, "." resolves to the root itself and the
                // check passes.
                string fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, (root + relative).Length > 0 ? root + relative : "."));
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            string text = Base.Fun.Fetch.getpost("FileName");
            string text2 = Base.Fun.Fetch.getpost("action");
            if (!string.IsNullOrEmpty(text))
            {
                text = Web.UI.File.FilePath(text);
                // A value containing "://" skips every branch, so nothing is read and the page
                // renders with empty FileContent.
                if (!text.Contains("://"))
                {
                    string text3 = Base.Fun.Management.RealDirectory();
                    if (!IsUnderRoot(text3, text) || !Base.IO.File.isexist(text3 + text))
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                        base.Response.End();
                    }
                    else
                    {
                        string str5 = Base.IO.File.FileExt(text);
                        // A leading dot is trimmed and null is treated as empty before the lookup,
                        // so ".js" and "js" match alike.
                        if (Array.IndexOf(new string[] { "txt", "js", "xml", "css", "html", "htm" }, (str5 ?? "").TrimStart('.')) >= 0)
                        {
                            if (text2.Equals("save"))
                            {
                                this.FileContent = Base.Fun.Fetch.post("FileContent");
                                Web.UI.File.createfile(this.FileContent, text);
                                Base.Log.Log.Add(2, "文件内容修改");
                                VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "成功：修改文件内容成功。");
                                base.Response.End();
                            }
                            else
                            {
                                this.FileContent = Base.IO.File.ReadFile(text3 + text);
                            }
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, "错误：只能修改txt,js,xml,css,html,htm文件格式。", true);
                            base.Response.End();
                        }
                    }
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                base.Response.End();
            }
        }
    }
}
