/*
 * Maps a style name to its image folder (action "0") or its script folder under the template
 * directory. If the folder exists on disk, it emits script that opens DirImgWin on it; otherwise
 * it alerts that the style has no files of its own. An empty Path writes nothing.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;
using Base.Fun;
using Web.Model.Admin.Manager;
using Base.IO;
using Web.Model.Admin.Tem;
using Web.BLL.Admin.Tem;
using Web.BLL.Admin.Manager;
using Web.BLL;
namespace VelbeVio.Admin.Tem.StyleModule
{
    public class Lists_SysFile : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string path = Fetch.getpost("Path");
            string action = Fetch.getpost("action");
            if (!string.IsNullOrEmpty(path))
            {
                // Any action other than "0", including an empty one, selects the Js folder.
                if (action.Equals("0"))
                    path = "/Template/Images/StyleModule/" + path + "/";
                else
                    path = "/Template/Js/StyleModule/" + path + "/";
                if (Dir.IsDir(Management.RealDirectory(path)))
                {
                    // The path is URL-encoded because it travels inside a query-string fragment
                    // passed to DirImgWin.
                    Response.Write("<script type=\"text/javascript\">DirImgWin(null,'0','&UploadPath="+Server.UrlEncode(path)+"');</script>");
                }
                else
                {
                    // The message matches the folder kind chosen above: images for "0", scripts
                    // otherwise.
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(action.Equals("0") ? "此样式没有自己的图片文件。" : "此样式没有自己的JS文件。");
                }
            }

            Response.End();
        }
    }
}
