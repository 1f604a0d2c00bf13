/*
 * Sends a file to the browser under a chosen download name, as linked by Lists_Export. It requires
 * a same-site referer, a logged-in user and non-empty FileName and FileUrl. The resolved path must
 * lie under /Template/, /UpLoadFile/ or the site's configured upload path. Otherwise nothing is
 * sent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using VelbeVio.Window;

using Web.UI.Admin.Manager;
using Base.IO;

using Web.BLL.Admin.Content;
using Web.Model.Admin.Content;

using Web.BLL.Admin.System;
using Web.Model.Admin.System;
using Base.Xml;

using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.System;

 

namespace VelbeVio.Admin.Sys.Acquisition
{
    public partial class Lists_DownFile : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!fun.IsSelfRefer())
            {
                return;
            }

            if (Users.CheckLogin())
            {
                string FileName = Fetch.getpost("FileName");
                if (FileName.Length > 0)
                {
                    string FileUrl = Fetch.getpost("FileUrl");
                    if (FileUrl.Length > 0)
                    {
                        //导出的文件在模板目录或上传目录下
                        FileUrl = System.IO.Path.GetFullPath(Management.RealDirectory(FileUrl));
                        string[] folders = { "/Template/", "/UpLoadFile/", new Web.UI.Admin.System.SiteInfo().GetInfo().UpFilePath };
                        // Array.Exists is true when any of the three folder prefixes matches. For
                        // example, /Template/Acquisition/12.xml matches /Template/.
                        if (Array.Exists(folders, folder => FileUrl.StartsWith(System.IO.Path.GetFullPath(Management.RealDirectory(folder)))))
                        {
                            Base.IO.File.DownFile(FileUrl, FileName);
                        }
                    }
                }
            }
        }
    }
}
