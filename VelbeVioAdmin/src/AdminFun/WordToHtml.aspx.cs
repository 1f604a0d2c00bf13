/*
 * Converts an uploaded Word file, named by the posted WordFileUrl, into HTML, writes that HTML or
 * a bracketed error array to the response, and then deletes the source file. If fun.IsSelfRefer or
 * fun.ispost fails, the request ends with an empty response. The same happens for users who fail
 * CheckLogin and for paths that resolve outside the site's upload folder. IsInFolder makes that
 * folder check by comparing fully resolved paths.
 */
using System;
using System.Web;
using Base.Fun;

namespace VelbeVio.Admin.AdminFun
{
    public partial class WordToHtml : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!fun.IsSelfRefer() || !fun.ispost())
            {
                this.Response.End();
                return;
            }
            if (Web.UI.Admin.Manager.Users.CheckLogin())
            {
                string filepath = Fetch.post("WordFileUrl");
                if (filepath.Length > 0)
                {
                    Web.UI.Admin.System.SiteInfo siteinfo = new Web.UI.Admin.System.SiteInfo();
                    Web.Model.Admin.System.SiteInfo sitemodel = siteinfo.GetInfo();

                    string realPath = Management.RealDirectory(filepath);
                    // The file is converted and then deleted, so its path must resolve inside the
                    // upload folder from site info. Any other path ends the response before a Word
                    // object is built.
                    if (!IsInFolder(realPath, Management.RealDirectory(sitemodel.UpFilePath)))
                    {
                        this.Response.End();
                        return;
                    }

                    Base.Office.Word Word = new Base.Office.Word();

                    Word.fileName = realPath;
                    Word.UploadFilePath = sitemodel.UpFilePath;

                    string strhtml = Base.EditorCode.EditorCode.ThidNameClass(Word.WordToHtml());
                    if (Word.ErrorString.Length == 0)
                    {
                        Response.Write(strhtml.Replace("<title></title>", ""));
                    }
                    else
                    {
                        Response.Write("['0','" + fun.NoSql(Word.ErrorString) + "']");
                    }

                    // Deletion follows both the success and the error branch, so a failed
                    // conversion also removes the uploaded file.
                    Base.IO.File.DelFile(Word.fileName);
                }
            }
            this.Response.End();
        }

        private static bool IsInFolder(string path, string folder)
        {
            try
            {
                string root = System.IO.Path.GetFullPath(folder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                string full = System.IO.Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // A path that GetFullPath cannot resolve throws, and is then treated as lying
                // outside the folder.
                return false;
            }
        }
    }
}
